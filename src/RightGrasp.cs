/*
 * Detects right-hand grasps and releases from thumb-to-finger distances, and moves the held object
 * with the hand. Each frame, Update measures how far each finger is from the thumb and, every
 * tenth frame, how much that distance changed. A fast closing of a finger touching the allowed
 * target calls GraspObject. Release happens when all fingers reopen fast or all pass a
 * size-dependent distance. The held object and its size, animation and pinch settings are static,
 * shared by every RightGrasp instance and subclass.
 */
using UnityEngine;

public class RightGrasp : RightTargetObjectDetector {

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
	/// Kept between sample frames, so one detected closing stays visible for ten frames.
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

		finger[0] = GameObject.Find( "R03" );
		finger[1] = GameObject.Find( "R13" );
	}

	
	// Update is called once per frame
	void Update ()
	{
		finger[0] = GameObject.Find( "R03" );
		finger[1] = GameObject.Find( "R13" );

		for(int i = 1; i < 5; i++)
		{
			closeFinger[i] = false;
		}


		if ( GameObject.Find("RigidRoundHand_R") != null )	//ここにif文がないとSetIndexArrayOutOfBoundsExceptionで落ちる
		{
			for(int i = 1; i <= 4; i++)
			{
				// Distances from the thumb to fingers 1 to 4; slot 0 stays unused.
				fingerDistance[i] = (HandData.r_fingerPos[0] - HandData.r_fingerPos[i]).magnitude;
			}

			interval++;
			// Example: a ring-finger distance of 2.4, then 1.5 ten frames later, gives -0.9, which
			// is at or below -0.7 and so counts as closing.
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
					// Closing also needs the target's right-hand trigger for that finger to report
					// contact.
					if(fingerDistanceDelta[i] <= -deltaThreshold)	
					{
						ObjectSettings settings = targetObject.GetComponent<ObjectSettings>();
						if ( settings.r_fingerTrigger[i] == true )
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
				// Fingers that never closed keep openFinger true, so only those that closed must
				// reopen by more than 0.7 to release.
				if ( openFinger[1] && openFinger[2] && openFinger[3] && openFinger[4] )
				{
					ReleaseObject();
				}

				for ( int i = 1; i < 5; i++ )
				{
					// Each finger latches once it is beyond its threshold and still opening, and
					// stays latched until release.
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
			// With the hand gone the object is dropped; ReleaseObject returns early when nothing
			// is held.
			ReleaseObject();
		}
	}





	bool checkGrabbedObject(GameObject go)
	{
		// Each value of _Database.Now permits at most one object name. For example, 9 permits only
		// CubeSugar, and 1, 4, 7 or any unlisted value permit none.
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
		settings.r_grasped = true;
		offset = settings.r_adjustPos;
		objectSize = settings.objectSize;
		animation = settings.animation;
		pinch = settings.pinch;
		// Cleared back to null by ReleaseObject.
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
		settings.r_grasped = false;
		graspedObject = null;
		_Database._grabbedName = null;
	}



	void SetFingerDistance(int size)
	{
		// Example: objectSize 0 sets 1.5 for the index and 1.9 for ring and pinky. Sizes 1 and 4
		// give equal values, and any size outside 0 to 5 falls to the default.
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
