/*
 * Poses a right hand model from tracking data inherited from RightGrasp. Each frame it places the
 * palm from tracked values. It then either copies tracked rotations onto 15 finger bones, or,
 * while an object is grasped with animation enabled, tweens the bones toward fixed poses chosen by
 * objectSize. Bones are looked up by scene object name, and the lookup is repeated whenever the
 * palm or the first bone is missing. When nothing is grasped, running tweens are stopped before
 * tracking resumes.
 */
using UnityEngine;

public class RightModelController : RightGrasp {
	public bool fullModel;
	GameObject handModel;
	GameObject forearmModel;
	public GameObject RigidRoundHand_L;
	public GameObject RigidRoundHand_R;
	/// <summary>
	/// Per-finger angles for the data-driven pose (case 6). For finger f, rot[f].x, .y and .z give
	/// the z angle of bones 0, 1 and 2.
	/// </summary>
	public Vector3[] rot = new Vector3[5];
	/// <summary>
	/// Indexed [finger, bone], with finger 0-4 and bone 0-2. Each entry is found by name, so [1,2]
	/// comes from the object named "R12".
	/// </summary>
	GameObject[,] fingerModel = new GameObject[5,3];

	// Use this for initialization
	void Start () {
		getObject ();
	}

	// Get models from a scene
	void getObject(){
		handModel = GameObject.Find ("palm_R");
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 3; j++) {
				string num_i = i.ToString (); string num_j = j.ToString ();
				fingerModel [i, j] = GameObject.Find ("R" + num_i + num_j);
			}
		}
		// The forearm is looked up only when fullModel is set, and Update rotates it only under
		// the same flag.
		if (fullModel) {
			forearmModel = GameObject.Find ("forearm_R");
		}
	}

	// Update is called once per frame
	void Update () {
		// The lookup is retried every frame until both the palm and bone [0,0] exist. The other
		// bones are not checked.
		if(handModel == null || fingerModel[0,0] == null) getObject();

		else{
			// Update position and rotation of finger bones
			handModel.transform.position = r_handPos;
			// The palm always follows tracking, even while the fingers are being tweened.
			handModel.transform.rotation = r_handRot;
			if (fullModel) forearmModel.transform.rotation = r_forearmRot;

			// If there is target object
			if (graspedObject != null) {
				// Grasping Animation
				if (animation) {
					// Track pinch finger's positions
					if (pinch) {
						// While pinching, the middle, ring and pinky fingers follow tracking each
						// frame. Only the thumb and index finger get tweened poses below.
						for (int i = 2; i < 5; i++) {
							for (int j = 0; j < 3; j++) {
								fingerModel [i, j].transform.rotation = r_fingerRot [i, j];
							}
						}
					}
					/* Animation of grasping
					 * Finger_Index, x1, y1, z1, x2, y2, z2, x3, y3, z3
					 * 0:Thumb,1:Index,2:Middle,3:Ring,4:Pinky; 
					 * bone01=x1,y1,z1;bone02=x2,y2,z2;bone03=x3,y3,z3
					 */
					switch (objectSize) {
					// objectSize picks the grasp pose. Any value outside 1-6 reaches default,
					// where no bone is updated and the fingers keep their last rotations.
					case 1:
						// 0:S1(Small object)
						RotateFinger (0, 305.0f, 75.0f, 290.0f, 0.0f, 10.0f, 0.0f, 0.0f, 0.0f, 320.0f); 
						RotateFinger (1, 355.0f, 350.0f, 320.0f, 0.0f, 0.0f, 310.0f, 0.0f, 0.0f, 330.0f);	
						// Without a pinch, the remaining three fingers are also tweened into the
						// grasp pose.
						if (!pinch) {
							// If the target is not within pinch range, other fingers' rotation
							RotateFinger (2, 5.0f, 350.0f, 320.0f, 0.0f, 0.0f, 310.0f, 0.0f, 0.0f, 330.0f);
							RotateFinger (3, 10.0f, 345.0f, 310.0f, 0.0f, 0.0f, 330.0f, 0.0f, 0.0f, 340.0f);
							RotateFinger (4, 20.0f, 340.0f, 310.0f, 0.0f, 0.0f, 320.0f, 0.0f, 0.0f, 340.0f);	
						}
						break;
					case 2:
						RotateFinger (0, 305.0f, 75.0f, 300.0f, 0.0f, 10.0f, 0.0f, 0.0f, 0.0f, 0.0f); 
						RotateFinger (1, 355.0f, 355.0f, 330.0f, -5.0f, 0.0f, 310.0f, 0.0f, 0.0f, 330.0f);
						if (!pinch) {
							RotateFinger (2, 5.0f, 350.0f, 330.0f, 0.0f, 0.0f, 315.0f, 0.0f, 0.0f, 330.0f);
							RotateFinger (3, 10.0f, 350.0f, 330.0f, 0.0f, 0.0f, 320.0f, 10.0f, 0.0f, 340.0f);
							RotateFinger (4, 20.0f, 340.0f, 320.0f, 0.0f, 5.0f, 340.0f, 10.0f, -5.0f, 350.0f);	
						}
						break;
					case 3:
						RotateFinger (0, 305.0f, 75.0f, 310.0f, 0.0f, 0.0f, 350.0f, 0.0f, 0.0f, 350.0f);
						RotateFinger (1, 355.0f, 350.0f, 350.0f, 5.0f, -8.0f, 330.0f, -10.0f, 0.0f, 335.0f);
						if (!pinch) {
							RotateFinger (2, 4.0f, 345.0f, 344.0f, 0.0f, 5.0f, 330.0f, 0.0f, 0.0f, 335.0f);
							RotateFinger (3, 10.0f, 340.0f, 340.0f, 0.0f, 0.0f, 330.0f, 0.0f, 0.0f, 350.0f);
							RotateFinger (4, 20.0f, 330.0f, 320.0f, -5.0f, 5.0f, 345.0f, -5.0f, -5.0f, 350.0f);	
						}
						break;
					case 4:
						RotateFinger (0, 305.0f, 75.0f, 300.0f, 0.0f, 10.0f, 0.0f, 0.0f, 0.0f, 0.0f);
						RotateFinger (1, 355.0f, 350.0f, 360.0f, 0.0f, 0.0f, 320.0f, 0.0f, 0.0f, 330.0f);
						if (!pinch) {
							RotateFinger (2, 5.0f, 350.0f, 360.0f, 0.0f, 0.0f, 320.0f, 0.0f, 0.0f, 330.0f);
							RotateFinger (3, 10.0f, 345.0f, 350.0f, 0.0f, 0.0f, 330.0f, 0.0f, 0.0f, 340.0f);
							RotateFinger (4, 20.0f, 340.0f, 350.0f, 0.0f, 0.0f, 330.0f, 0.0f, 0.0f, 340.0f);	
						}
						break;
					case 5:
						RotateFinger (0, 320.0f, 75.0f, 300.0f, 0.0f, 10.0f, 0.0f, 0.0f, 0.0f, 10.0f);
						RotateFinger (1, 355.0f, 350.0f, 370.0f, 0.0f, 0.0f, 320.0f, 0.0f, 0.0f, 330.0f);
						if (!pinch) {
							RotateFinger (2, 5.0f, 350.0f, 370.0f, 0.0f, 0.0f, 320.0f, 0.0f, 0.0f, 330.0f);
							RotateFinger (3, 10.0f, 345.0f, 360.0f, 0.0f, 0.0f, 330.0f, 0.0f, 0.0f, 340.0f);
							RotateFinger (4, 20.0f, 340.0f, 360.0f, 0.0f, 0.0f, 330.0f, 0.0f, 0.0f, 340.0f);	
						}
						break;
					case 6:
						// Optimal animation gets from data
						RotateFinger (0, 305.0f, 75.0f, rot[0].x, 0.0f, 10.0f, rot[0].y, 0.0f, 0.0f, rot[0].z); 
						RotateFinger (1, 355.0f, 350.0f, rot[1].x, 0.0f, 0.0f, rot[1].y, 0.0f, 0.0f, rot[1].z);
						if (!pinch) {
							RotateFinger (2, 5.0f, 350.0f, rot[2].x, 0.0f, 0.0f, rot[2].y, 0.0f, 0.0f, rot[2].z);
							RotateFinger (3, 10.0f, 345.0f, rot[3].x, 0.0f, 0.0f, rot[3].y, 0.0f, 0.0f, rot[3].z);
							RotateFinger (4, 20.0f, 340.0f, rot[4].x, 0.0f, 0.0f, rot[4].y, 0.0f, 0.0f, rot[4].z);	
						}
						break;
					default:
						break;
					}
				}
				else TrackingAnimation ();
			} else {// Track hand and finger positions
				// Tweens from an earlier grasp are stopped on all 15 bones, so they stop driving
				// the bones once tracked rotations are copied.
				for (int i = 0; i < 5; i++) {
					StopiTween (i);
				}
				TrackingAnimation ();
			}
		}
	}

	// Track hand and finger positions
	void TrackingAnimation(){
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 3; j++) {
				// Assigns world rotations directly, whereas RotateFinger tweens local angles.
				fingerModel [i, j].transform.rotation = r_fingerRot [i, j];
			}
		}
	}

	// Rotating a finger with iTween
	// Arguments are finger_Index(0-4), x1, y1, z1, x2, y2, z2, x3, y3, z3
	void RotateFinger(int finger, float x1, float y1, float z1,  float x2, float y2, float z2,  float x3, float y3, float z3){
		// Packs the per-bone arguments into arrays so loop index i selects bone i. For example, i
		// = 1 uses x2, y2 and z2.
		float[] x = new float[3]; float[] y = new float[3]; float[] z = new float[3];
		x [0] = x1; x [1] = x2; x [2] = x3; 
		y [0] = y1; y [1] = y2; y [2] = y3; 
		z [0] = z1; z [1] = z2; z [2] = z3;
		for (int i = 0; i < 3; i++) {
			// Each bone of the finger tweens over one second toward the given local Euler angles.
			iTween.RotateTo (fingerModel [finger, i], iTween.Hash ("x", x [i], "y", y [i], "z", z [i], "time", 1.0f, "islocal", true));
		}
	}


	// Stop iTween Animation
	void StopiTween(int finger){
		// Stops tweens on the three bones of a single finger.
		for (int i = 0; i < 3; i++) {
			iTween.Stop (fingerModel [finger, i]);
		}
	}
}
