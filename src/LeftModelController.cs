/*
 * Drives the left hand model from tracking data and, while LeftGrasp holds an object, poses its
 * fingers instead. Update places the palm, and the forearm when fullModel is set, from HandData.
 * With no grasp or with animation off, every finger joint copies its tracked rotation; otherwise
 * RotateFinger tweens the joints to angles chosen by LeftGrasp.objectSize. When pinch is set,
 * fingers 2 to 4 keep tracking and only the thumb and index are posed. Update keeps calling
 * getObject to find the model parts by name until they exist.
 */
using UnityEngine;

public class LeftModelController : LeftGrasp {

	//CG手モデルを動かす場合
	public bool fullModel;


	GameObject handModel;
	GameObject forearmModel;
	/// <summary>
	/// Indexed [finger, joint]; getObject fills it from objects named L plus the two digits, L00 to
	/// L42.
	/// </summary>
	GameObject[,] fingerModel = new GameObject[5,3];
	/// <summary>
	/// Used only for objectSize 6: rot[f].x, .y and .z become the local z angles of joints 0, 1 and
	/// 2 of finger f.
	/// </summary>
	public Vector3[] rot = new Vector3[5];


	// Use this for initialization
	void Start ()
	{
		getObject();
	}

	void getObject()
	{
		handModel = GameObject.Find( "palm_L" );
		for(int i = 0; i < 5; i++)
		{
			for(int j = 0; j < 3; j++)
			{
				string f = i.ToString();
				string b = j.ToString();
				fingerModel[i,j] = GameObject.Find( "L" + f + b );
			}
		}
		if ( fullModel == true)
		{
			forearmModel = GameObject.Find("forearm_L");
		}
	}

	
	// Update is called once per frame
	void Update ()
	{
		// Only the palm and L00 are checked, so the lookup is retried until at least those two
		// exist.
		if ( handModel == null || fingerModel[0,0] == null )
		{
			getObject();
		}
		else
		{
			handModel.transform.position = HandData.l_handPos;
			handModel.transform.rotation = HandData.l_handRot;
			if ( fullModel == true )
			{
				forearmModel.transform.rotation = HandData.l_forearmRot;
			}




			if ( LeftGrasp.graspedObject != null )
			{
				if ( LeftGrasp.animation == true )
				{
					if ( LeftGrasp.pinch == true )
					{
						for(int i = 2; i < 5; i++)
						{
							for(int j = 0; j < 3; j++)
							{
								fingerModel[i,j].transform.rotation = HandData.l_fingerRot[i,j];
							}
						}
					}


					// Sizes 1 to 6 each have a pose. For any other size no pose is requested, so
					// only the pinch fingers get updated this frame.
					if ( LeftGrasp.objectSize == 1 )
					{
						RotateFinger(0, 305f,  75f, 290f,   0f, 10f,  0f,   0f, 0f, 320f);
						RotateFinger(1, 355f, 350f, 320f,  0f,  0f, 310f,  0f, 0f, 330f);
						if ( LeftGrasp.pinch == false )
						{
							RotateFinger(2,   5f, 350f, 320f,  0f, 0f, 310f,  0f, 0f, 330f);
							RotateFinger(3,  10f, 345f, 310f,  0f, 0f, 330f,  0f, 0f, 340f);
							RotateFinger(4,  20f, 340f, 310f,  0f, 0f, 320f,  0f, 0f, 340f);
						}
					}
					else if ( LeftGrasp.objectSize == 2 )
					{
						RotateFinger(0, 305f,  75f, 300f,   0f, 10f, 0f,   0f,  0f, 00f);
						RotateFinger(1, 355f, 355f, 330f,  -5f,  0f, 310f,  0f,  0f, 330f);
						if ( LeftGrasp.pinch == false )
						{
							RotateFinger(2,   5f, 350f, 330f,  0f,   0f, 315f,   0f,  0f, 330f);
							RotateFinger(3,  10f, 350f, 330f,  0f,   0f, 320f,  10f,  0f, 340f);
							RotateFinger(4,  20f, 340f, 320f,  0f,  5f, 340f,  10f, -5f, 350f);
						}
					}
					else if ( LeftGrasp.objectSize == 3 )
					{
						RotateFinger(0, 305f,  75f, 310f,    0f,  0f, 350f,    0f,  0f, 350f);
						RotateFinger(1, 355f, 350f, 350f,    5f, -8f, 330f,  -10f,  0f, 335f);
						if ( LeftGrasp.pinch == false )
						{
							RotateFinger(2,   4f, 345f, 344f,  0f,  5f, 330f,   0f,  0f, 335f);
							RotateFinger(3,  10f, 340f, 340f,  0f,  0f, 330f,   0f,  0f, 350f);
							RotateFinger(4,  20f, 330f, 320f, -5f, 5f, 345f,  -5f, -5f, 350f);
						}
					}
					else if ( LeftGrasp.objectSize == 4 )
					{
						RotateFinger(0, 305f,  75f, 300f,  0f, 10f, 0f,   0f, 0f, 0f);
						RotateFinger(1, 355f, 350f, 360f,  0f,  0f, 320f,  0f, 0f, 330f);
						if ( LeftGrasp.pinch == false )
						{
							RotateFinger(2,   5f, 350f, 360f,  0f, 0f, 320f,  0f, 0f, 330f);
							RotateFinger(3,  10f, 345f, 350f,  0f, 0f, 330f,  0f, 0f, 340f);
							RotateFinger(4,  20f, 340f, 350f,  0f, 0f, 330f,  0f, 0f, 340f);
						}
					}
					else if ( LeftGrasp.objectSize == 5 )
					{
						RotateFinger(0, 320f,  75f, 300f,  0f, 10f, 0f,   0f, 0f, 10f);
						RotateFinger(1, 355f, 350f, 370f,  0f,  0f, 320f,  0f, 0f, 330f);
						if ( LeftGrasp.pinch == false )
						{
							RotateFinger(2,   5f, 350f, 370f,  0f, 0f, 320f,  0f, 0f, 330f);
							RotateFinger(3,  10f, 345f, 360f,  0f, 0f, 330f,  0f, 0f, 340f);
							RotateFinger(4,  20f, 340f, 360f,  0f, 0f, 330f,  0f, 0f, 340f);
						}
					}
					else if ( LeftGrasp.objectSize == 6 )
					{
						// Angles are read from the public rot array, so this pose can be set in
						// the inspector.
						RotateFinger(0, 305f,  75f, rot[0].x,   0f, 10f, rot[0].y,   0f,  0f, rot[0].z);
						RotateFinger(1, 355f, 350f, rot[1].x,   0f,  0f, rot[1].y,   0f,  0f, rot[1].z);
						if ( LeftGrasp.pinch == false )
						{
							RotateFinger(2,   5f, 350f, rot[2].x,  0f,  0f, rot[2].y,   0f,  0f, rot[2].z);
							RotateFinger(3,  10f, 345f, rot[3].x,  0f,  0f, rot[3].y,   0f,  0f, rot[3].z);
							RotateFinger(4,  20f, 340f, rot[4].x,  0f,  0f, rot[4].y,   0f,  0f, rot[4].z);
						}
					}
				}
				else
				{
					TrackingAnimation();
				}
			}
			else	//物体を掴んでいないとき
			{
				// Tweens started while holding are stopped first so they do not keep turning
				// joints away from the tracked rotations set next.
				for(int i = 0; i < 5; i++)
				{
					StopiTween(i);
				}
				TrackingAnimation();
			}
		}
	}



	/// <summary>
	/// Sets world rotations, whereas RotateFinger tweens local ones.
	/// </summary>
	void TrackingAnimation()
	{
		for(int i = 0; i < 5; i++)
		{
			for(int j = 0; j < 3; j++)
			{
				fingerModel[i,j].transform.rotation = HandData.l_fingerRot[i,j];
			}
		}
	}


	//i行動する指, 1, 2, 3番目の指で指定した角度に動かす
	void RotateFinger(int finger, float x1, float y1, float z1, float x2, float y2, float z2, float x3, float y3, float z3)
	{
		// Argument triples are regrouped per joint: joint 0 gets (x1, y1, z1), joint 1 (x2, y2,
		// z2) and joint 2 (x3, y3, z3).
		float[] xArray = new float[3];
		float[] yArray = new float[3];
		float[] zArray = new float[3];
		xArray[0] = x1;
		xArray[1] = x2;
		xArray[2] = x3;
		yArray[0] = y1;
		yArray[1] = y2;
		yArray[2] = y3;
		zArray[0] = z1;
		zArray[1] = z2;
		zArray[2] = z3;
		for(int i = 0; i < 3; i++)
		{
			// Each joint eases to its target local Euler angles, in degrees, over one second.
			iTween.RotateTo(fingerModel[finger,i], iTween.Hash("x", xArray[i], "y", yArray[i], "z", zArray[i], "time", 1.0f, "islocal", true));
		}
	}


	void StopiTween(int finger)
	{
		for(int i = 0; i < 3; i++)
		{
			iTween.Stop(fingerModel[finger,i]);
		}
	}
}
