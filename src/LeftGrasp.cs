/*
 * Detects left-hand grasps and releases from thumb-to-finger distances, and carries the held
 * object with the hand. Update measures each finger's distance to the thumb and samples its change
 * every tenth frame. It compares that change with deltaThreshold: a fast closing of a finger that
 * touches the allowed target calls GraspObject, and reopening calls ReleaseObject. The held object
 * and its size, animation and pinch settings live in static fields, so LeftModelController reads
 * them without holding an instance.
 */
using UnityEngine;

public class LeftGrasp : LeftTargetObjectDetector {

	//Databaseインスタンス
	public Database _Database;

	/// <summary>
	/// Null means nothing is held.
	/// </summary>
	public static GameObject graspedObject;
	public int interval;
	public Vector3 graspPos;
	private Vector3 followPos;

	private Vector3 offset;
	public static int objectSize;
	public static bool animation;
	public static bool pinch;
	public float[] fingerDistance = new float[5];
	public float[] fingerDistancePrevious = new float[5];
	/// <summary>
	/// Holds its value between samples, so a closing seen on a sample frame stays visible for ten
	/// frames.
	/// </summary>
	public float[] fingerDistanceDelta = new float[5];
	private float deltaThreshold = 0.7f;
	private float[] fingerDistanceThreshold = new float[5];
	public bool[] closeFinger = new bool[5];
	public bool[] openFinger = new bool[5];
	public bool[] openFingerDist = new bool[5];
	private GameObject[] finger = new GameObject[2];



	protected void Awake()
	{
		_Database = Database._DatabaseInstance;
	}


	// Use this for initialization
	void Start ()
	{
		//最初はどの指も開かれている状態とする
		for(int i = 1; i < 5; i++)
		{
			closeFinger[i] = false;
			openFinger[i] = true;
		}

		finger[0] = GameObject.Find( "L03" );
		finger[1] = GameObject.Find( "L13" );
	}

	
	// Update is called once per frame
	void Update ()
	{
		finger[0] = GameObject.Find( "L03" );
		finger[1] = GameObject.Find( "L13" );

		for(int i = 1; i < 5; i++)
		{
			closeFinger[i] = false;
		}


		if ( GameObject.Find("RigidRoundHand_L") != null )	//ここにif文がないとSetIndexArrayOutOfBoundsExceptionで落ちる（左手を追いかけているときに使用）
		{
			for(int i = 1; i <= 4; i++)
			{
				// Index 0 is never written, so distances and deltas cover fingers 1 to 4.
				fingerDistance[i] = (HandData.l_fingerPos[0] - HandData.l_fingerPos[i]).magnitude;
			}

			interval++;
			// Example: an index distance of 2.5, then 1.6 ten frames later, gives a delta of -0.9.
			// That is past -deltaThreshold, so it counts as closing.
			if ( interval % 10 == 0 )
			{
				for ( int i = 1; i <= 4; i++ )
				{
					fingerDistanceDelta[i] = fingerDistance[i] - fingerDistancePrevious[i];
					fingerDistancePrevious[i] = fingerDistance[i];
				}
			}


			if ( targetObject != null && checkGrabbedObject(targetObject) )
			{
				for(int i = 1; i < 5; i++)
				{
					// A finger closes only if it moved in fast enough and its left trigger on the
					// target reports contact.
					if(fingerDistanceDelta[i] <= -deltaThreshold)	
					{
						ObjectSettings settings = targetObject.GetComponent<ObjectSettings>();
						if ( settings.l_fingerTrigger[i] == true )
						{
							closeFinger[i] = true;
							openFinger[i] = false;
						}
					}
				}
			}

			for(int i = 0; i < 5; i++)
			{
				if(fingerDistanceDelta[i] > deltaThreshold)
				{
					openFinger[i] = true;
				}
			}



			if ( graspedObject == null )
			{
				if ( closeFinger[1] == true || closeFinger[2] == true || closeFinger[3] == true || closeFinger[4] == true )
				{
					GraspObject();
				}

				for ( int i = 1; i < 5; i++ )
				{
					openFingerDist[i] = false;
				}
			}
			else
			{
				// Fingers that never closed keep openFinger true. So after a grasp by the index
				// alone, that finger opening by more than 0.7 releases.
				if ( openFinger[1] && openFinger[2] && openFinger[3] && openFinger[4] )
				{
					ReleaseObject();
				}

				for ( int i = 1; i < 5; i++ )
				{
					// Latches per finger: once a finger is past its release distance while
					// opening, the flag stays set until release.
					if ( fingerDistance[i] > fingerDistanceThreshold[i] && fingerDistanceDelta[i] > 0 )
					{
						openFingerDist[i] = true;
					}
				}

				if ( openFingerDist[1] && openFingerDist[2] && openFingerDist[3] && openFingerDist[4] )
				{
					ReleaseObject();
					
					for ( int i = 1; i < 5; i++ )
					{
						openFinger[i] = true;
						openFingerDist[i] = false;
					}
				}
			}


			Vector3 finger0Pos = finger[0].transform.position;
			Vector3 finger1Pos = finger[1].transform.position;
			graspPos = new Vector3((finger0Pos.x + finger1Pos.x)/2, (finger0Pos.y + finger1Pos.y)/2, (finger0Pos.z + finger1Pos.z)/2);

			if ( graspedObject != null )
			{
				followPos = graspPos + offset;
				graspedObject.transform.position = followPos;
			}
		}
		else
		{
			// ReleaseObject returns at once when nothing is held, so calling it on every hand-less
			// frame does nothing more.
			ReleaseObject();
		}
	}





	bool checkGrabbedObject(GameObject go)
	{
		// Allows one object name per value of _Database.Now. For example, 6 and 8 both allow only
		// CoffeePot, while 1, 4, 7 and unlisted values allow nothing.
		switch(_Database.Now)
		{
			case 1:
				return false;

			case 2:
				if(go.name == "Filter")return true;
				return false;

			case 3:
				if(go.name == "GroundCoffee")return true;
				return false;

			case 4:
				return false;

			case 5:
				if(go.name == "WaterPot")return true;
				return false;

			case 6:
				if(go.name == "CoffeePot")return true;
				return false;

			case 7:
				return false;

			case 8:
				if(go.name == "CoffeePot")return true;
				return false;

			case 9:
				if(go.name == "CubeSugar")return true;
				return false;

			case 10:
				if(go.name == "Milk")return true;
				return false;

			default:
				return false;
		}
	}



	void GraspObject()
	{
		graspedObject = targetObject;
		ObjectSettings settings = graspedObject.GetComponent<ObjectSettings>();
		settings.l_grasped = true;
		offset = settings.l_adjustPos;
		objectSize = settings.objectSize;
		animation = settings.animation;
		pinch = settings.pinch;
		// ReleaseObject sets this back to null.
		_Database._grabbedName = graspedObject.name;
		SetFingerDistance(objectSize);
	}



	void ReleaseObject()
	{
		if ( graspedObject == null )
		{
			return;
		}
		ObjectSettings settings = graspedObject.GetComponent<ObjectSettings>();
		settings.l_grasped = false;
		graspedObject = null;
		_Database._grabbedName = null;
	}



	void SetFingerDistance(int size)
	{
		// Example: objectSize 5 requires the index distance to pass 2.1 and the pinky 2.6 before
		// they latch as open. Sizes 1 and 4 share values, and sizes outside 0 to 5 use the
		// default.
		switch (size)
		{
			case 0:
				//Tall
				fingerDistanceThreshold[1] = 1.5f;
				fingerDistanceThreshold[2] = 1.6f;
				fingerDistanceThreshold[3] = 1.9f;
				fingerDistanceThreshold[4] = 1.9f;
				break;

			case 1:
				//Medium
				fingerDistanceThreshold[1] = 1.7f;
				fingerDistanceThreshold[2] = 1.8f;
				fingerDistanceThreshold[3] = 2.1f;
				fingerDistanceThreshold[4] = 2.1f;
				break;

			case 2:
				//Short
				fingerDistanceThreshold[1] = 1f;
				fingerDistanceThreshold[2] = 1f;
				fingerDistanceThreshold[3] = 1f;
				fingerDistanceThreshold[4] = 1f;
				break;

			case 3:
				//half-Tall
				fingerDistanceThreshold[1] = 1.6f;
				fingerDistanceThreshold[2] = 1.8f;
				fingerDistanceThreshold[3] = 2f;
				fingerDistanceThreshold[4] = 2f;
				break;

			case 4:
				//half-Medium
				fingerDistanceThreshold[1] = 1.7f;
				fingerDistanceThreshold[2] = 1.8f;
				fingerDistanceThreshold[3] = 2.1f;
				fingerDistanceThreshold[4] = 2.1f;
				break;

			case 5:
				//Big
				fingerDistanceThreshold[1] = 2.1f;
				fingerDistanceThreshold[2] = 2.3f;
				fingerDistanceThreshold[3] = 2.5f;
				fingerDistanceThreshold[4] = 2.6f;
				break;

			default:
				//Default(Middle)
				fingerDistanceThreshold[1] = 1.6f;
				fingerDistanceThreshold[2] = 1.8f;
				fingerDistanceThreshold[3] = 2f;
				fingerDistanceThreshold[4] = 2f;
				break;
		}
	}
}
