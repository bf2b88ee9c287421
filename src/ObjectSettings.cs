/*
 * Holds per-object grasp settings and contact state, read and written by the left and right grasp
 * scripts. The trigger callbacks keep one contact flag per finger of each hand from collider tags.
 * Update turns these into isTouching, the r_trigger and l_trigger flags, hand-tilt angles and the
 * combined grasped flag. RotateObject turns a rotatable held object with the hand's tilt, and
 * FixedUpdate adds extra downward pull while nothing holds the object.
 */
using UnityEngine;

public class ObjectSettings : HandData {

	//Databaseインスタンス
	public Database _Database;

	//掴む物体が動くか動かないか
	public bool movable = true;
	//重力（そのままでいいです）
	public bool gravity = true;
	//物体の大きさ
	public int objectSize = 1;
	public bool animation = true;


	//掴む指(5本版)
	public bool pinch;
	/// <summary>
	/// Index 0 is the thumb through 4 for the pinky, matching the tag order in OnTriggerStay.
	/// </summary>
	public bool[] r_fingerTrigger = new bool[5];
	public bool[] l_fingerTrigger = new bool[5];

	//掴む位置の微調整
	public Vector3 r_adjustPos;
	public Vector3 l_adjustPos;
	//回転するかどうかの判定
	public bool rotatable;

	//掴む指のデバイス
	public bool r_trigger;
	public bool l_trigger;

	//掴んでいるか
	public bool grasped;
	public bool r_grasped;
	public bool l_grasped;

	//触れているか
	public bool isTouching;

	//以下、回転
	public bool r_rotate;
	public bool l_rotate;
	public Vector3 r_eulerRot;
	public Vector3 l_eulerRot;
	float r_rot;
	float l_rot;
	public float r_objectRot;
	public float l_objectRot;




	protected void Awake()
	{
		_Database = Database._DatabaseInstance;
	}


	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		isTouching = false;
		// Thumb contact alone does not count as touching; only fingers 1 to 4 are checked.
		for(int i = 1; i < 5; i++)
		{
			if ( r_fingerTrigger[i] == true || l_fingerTrigger[i] == true )
			{
				isTouching = true;
			}
		}

		//右手
		if ( GameObject.Find("RigidRoundHand_R") == null )
		{
			for(int i = 0; i < r_fingerTrigger.Length; i++)
			{
				r_fingerTrigger[i] = false;
			}
			r_grasped = false;
			r_trigger = false;
			r_rotate = false;
		}
		else
		{
			// r_trigger needs the thumb plus at least one other finger in contact. The left
			// detector uses l_trigger the same way to accept a target.
			if ( r_fingerTrigger[0] == true )
			{
				if ( r_fingerTrigger[1] == true || r_fingerTrigger[2] == true || r_fingerTrigger[3] == true || r_fingerTrigger[4] == true )
				{
					r_trigger = true;
				}
				else
				{
					r_trigger = false;
				}
			}
			else
			{
				r_trigger = false;
			}
			r_eulerRot = HandData.r_handRot.eulerAngles;
			r_rot = r_eulerRot.x;
			// eulerAngles.x lies in 0 to 360. Example: x = 350 gives r_rot -10 and r_objectRot
			// clamp(50, 0, 90) = 50, while x = 10 gives 330, clamped to 90.
			if ( 0 <= r_eulerRot.x && r_eulerRot.x <= 180 )
			{
				r_rot = r_eulerRot.x + 320;
			}
			else if ( 180 < r_eulerRot.x )
			{
				r_rot = r_eulerRot.x - 360;
			}
			r_objectRot = Mathf.Clamp(r_rot + 60, 0, 90);

			r_rotate = false;
			if ( r_rot > -30 && r_eulerRot.y > 200)
			{
				r_rotate = true;
			}


			// Runs once per tracked hand, so it can run twice a frame.
			RotateObject();
		}



		//左手
		if ( GameObject.Find("RigidRoundHand_L") == null )
		{
			for(int i = 0; i < l_fingerTrigger.Length; i++)
			{
				l_fingerTrigger[i] = false;
			}
			l_grasped = false;
			l_trigger = false;
			l_rotate = false;
		}
		else
		{
			if ( l_fingerTrigger[0] == true )
			{
				if ( l_fingerTrigger[1] == true || l_fingerTrigger[2] == true || l_fingerTrigger[3] == true || l_fingerTrigger[4] == true )
				{
					l_trigger = true;
				}
				else
				{
					l_trigger = false;
				}
			}
			else
			{
				l_trigger = false;
			}
			l_eulerRot = HandData.l_handRot.eulerAngles;
			//右手と違って計算できないので直接オブジェクトの角度に代入します☆
			l_rot = l_eulerRot.x;
			// Makes the angle signed within -180 to 180. Example: x = 20 gives l_objectRot -40,
			// and x = 340 gives l_rot -20 and l_objectRot -80.
			if ( 0 <= l_eulerRot.x && l_eulerRot.x <= 180 )
			{
				l_rot = l_eulerRot.x;
			}
			else if ( 180 < l_eulerRot.x )
			{
				l_rot = l_eulerRot.x - 360;
			}
			l_objectRot = Mathf.Clamp(l_rot - 60, -90, 0);

			l_rotate = false;
			if ( l_rot < 60 && l_eulerRot.y > 200)
			{
				l_rotate = true;
			}


			RotateObject();
		}



		//片手でも掴んでいたら処理
		if ( r_grasped == true || l_grasped == true )
		{
			// Either hand holding counts, which stops the extra gravity in FixedUpdate.
			grasped = true;
		}
		else
		{
			grasped = false;
		}
	}


	void FixedUpdate()
	{
		if ( grasped == false && GetComponent<Rigidbody>() != null )
		{
			if ( gravity == true )
			{
				// Acceleration mode ignores mass, so every object gets the same extra 400 units
				// per second squared.
				GetComponent<Rigidbody>().AddForce(Vector3.down * 400, ForceMode.Acceleration);
			}
		}
	}



	/// <summary>
	/// Because of the else-if chain, one collider sets at most one flag. Flags stay set until
	/// OnTriggerExit, or a missing hand, clears them.
	/// </summary>
	void OnTriggerStay(Collider colliderInfo)
	{
		//右手
		if ( colliderInfo.tag == "RThumb" )
		{
			r_fingerTrigger[0] = true;
		}
		else if ( colliderInfo.tag == "RIndex" )
		{
			r_fingerTrigger[1] = true;
		}
		else if ( colliderInfo.tag == "RMiddle" )
		{
			r_fingerTrigger[2] = true;
		}
		else if ( colliderInfo.tag == "RRing" )
		{
			r_fingerTrigger[3] = true;
		}
		else if ( colliderInfo.tag == "RPinky" )
		{
			r_fingerTrigger[4] = true;
		}
		//左手
		else if ( colliderInfo.tag == "LThumb" )
		{
			l_fingerTrigger[0] = true;
		}
		else if ( colliderInfo.tag == "LIndex" )
		{
			l_fingerTrigger[1] = true;
		}
		else if ( colliderInfo.tag == "LMiddle" )
		{
			l_fingerTrigger[2] = true;
		}
		else if ( colliderInfo.tag == "LRing" )
		{
			l_fingerTrigger[3] = true;
		}
		else if ( colliderInfo.tag == "LPinky" )
		{
			l_fingerTrigger[4] = true;
		}
	}

	void OnTriggerExit(Collider colliderInfo)
	{
		//右手
		if ( colliderInfo.tag == "RThumb" )
		{
			r_fingerTrigger[0] = false;
		}
		else if ( colliderInfo.tag == "RIndex" )
		{
			r_fingerTrigger[1] = false;
		}
		else if ( colliderInfo.tag == "RMiddle" )
		{
			r_fingerTrigger[2] = false;
		}
		else if ( colliderInfo.tag == "RRing" )
		{
			r_fingerTrigger[3] = false;
		}
		else if ( colliderInfo.tag == "RPinky" )
		{
			r_fingerTrigger[4] = false;
		}
		//左手
		else if ( colliderInfo.tag == "LThumb" )
		{
			l_fingerTrigger[0] = false;
		}
		else if ( colliderInfo.tag == "LIndex" )
		{
			l_fingerTrigger[1] = false;
		}
		else if ( colliderInfo.tag == "LMiddle" )
		{
			l_fingerTrigger[2] = false;
		}
		else if ( colliderInfo.tag == "LRing" )
		{
			l_fingerTrigger[3] = false;
		}
		else if ( colliderInfo.tag == "LPinky" )
		{
			l_fingerTrigger[4] = false;
		}
	}


	/// <summary>
	/// The right hand wins when both hold. Quaternion.Euler replaces the whole rotation, so x is
	/// set to 0, and y becomes 0 for the right hand or 180 for the left.
	/// </summary>
	void RotateObject()
	{
		if ( rotatable == true )
		{
			if ( r_grasped && r_eulerRot.y > 200 )
			{
				//Unity仕様（iTweenでやりたかったら変えてくだされ）
				transform.rotation = Quaternion.Euler(new Vector3(0,0,r_objectRot));
			}
			else if ( l_grasped && l_eulerRot.y > 200 )
			{
				//Unity仕様（iTweenでやりたかったら変えてくだされ）
				transform.rotation = Quaternion.Euler(new Vector3(0,180,-l_objectRot));
			}
			else
			{
				// Without a qualifying grasp, the object eases its z angle back to 0 over one
				// second.
				iTween.RotateTo( gameObject, iTween.Hash(  "z", 0, "time", 1.0f ));
			}
		}
	}
}
