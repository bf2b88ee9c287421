/*
 * Each frame, appends one CSV row to a file named by the start time in the application's data
 * folder: elapsed time, current task, grabbed object names, hand and finger poses, tracked object
 * poses, hand confidence, pinch and grab values and a B-key flag. Start fixes the file name and
 * writes the header row; Update then builds and writes a data row, so the header's column order
 * must match the order of the concatenation in Update. Hand values come from the HandData base
 * fields, copied only for the hand the database's HandGet names, so the other hand's columns
 * repeat their last copied values.
 */
using UnityEngine;
using System.IO;
using System.Globalization;



public class DataExporter : HandData {
	/// <summary>
	/// Finger joint rotations indexed [finger, joint], five fingers by three joints; the header
	/// names finger 0 thumb, then index, middle, ring and pinky, with joints 1 to 3 at indexes 0 to
	/// 2.
	/// </summary>
	public Quaternion[,] r_finger_rotation = new Quaternion[5, 3];
	public Quaternion[,] l_finger_rotation = new Quaternion[5, 3];

	private Database _Database;
	/// <summary>
	/// Set once in Start and reused by every WriteData call, so all rows of a run go to the same
	/// file.
	/// </summary>
	private string dateTime;


	/// <summary>
	/// Holds the grabbed name for the hand chosen by the database's handedness; the other hand's
	/// field is set to null every frame.
	/// </summary>
	public string r_grabbed_object;
	public string l_grabbed_object;

	public Vector3 coffeePotPosition;
	public Vector3 filterPosition;
	public Vector3 groundCoffeePosition;
	public Vector3 milkPosition;
	public Vector3 cubeSugarPosition;
	public Vector3 waterPotPosition;
	public Vector3 coffeeMakerPosition;
	public Vector3 filterDoorPosition;
	public Quaternion coffeePotRotation;
	public Quaternion groundCoffeeRotation;
	public Quaternion milkRotation;
	public Quaternion waterPotRotation;
	public Quaternion r_hand_rotation;
	public Quaternion l_hand_rotation;
	public Vector3 r_hand_position;
	public Vector3 l_hand_position;
	private string dataName;
	private string data;
	/// <summary>
	/// Accumulated from frame deltas before each row is built, so the first row already holds one
	/// frame's delta rather than zero.
	/// </summary>
	private float time = 0;
	/// <summary>
	/// True only on the frame B goes down, since GetKeyDown is true for a single frame and Update
	/// clears it on all others.
	/// </summary>
	private bool push= false;
	private int task = 1;

	void Awake () {
		// The database reference is taken in Awake, which runs before the first Update reads it.
		_Database = Database._DatabaseInstance; 
	}

	void Start() {
		// The format uses dots and underscores instead of slashes and colons, so the text can go
		// in a file name.
		dateTime = System.DateTime.Now.ToString("yyyy.MM.dd_HH.mm.ss");
		// 185 columns: 4 leading, 14 for hand positions and rotations, 120 for finger joints, 40
		// for object poses and 7 trailing; a value added to the row in Update needs its name at
		// the same place here.
		dataName = "Time, Task , RObject , LObject , RHandPos.x , RHandPos.y , RHandPos.z , RHandRot.x , RHandRot.y , RHandRot.z , RHandRot.w , LHandPos.x , LHandPos.y , LHandPos.z , LHandRot.x , LHandRot.y , LHandRot.z , LHandRot.w , RThumb1.x , RThumb1.y , RThumb1.z , RThumb1.w , RThumb2.x , RThumb2.y , RThumb2.z , RThumb2.w , RThumb3.x , RThumb3.y , RThumb3.z , RThumb3.w , RIndex1.x , RIndex1.y , RIndex1.z , RIndex1.w , RIndex2.x , RIndex2.y , RIndex2.z , RIndex2.w , RIndex3.x , RIndex3.y , RIndex3.z , RIndex3.w , RMiddle1.x , RMiddle1.y , RMiddle1.z , RMiddle1.w , RMiddle2.x , RMiddle2.y , RMiddle2.z , RMiddle2.w , RMiddle3.x , RMiddle3.y , RMiddle3.z , RMiddle3.w , RRing1.x , RRing1.y , RRing1.z , RRing1.w , RRing2.x , RRing2.y , RRing2.z , RRing2.w , RRing3.x , RRing3.y , RRing3.z , RRing3.w , RPinky1.x , RPinky1.y , RPinky1.z , RPinky1.w , RPinky2.x , RPinky2.y , RPinky2.z , RPinky2.w , RPinky3.x , RPinky3.y , RPinky3.z , RPinky3.w ,"
			+ "LThumb1.x , LThumb1.y , LThumb1.z , LThumb1.w , LThumb2.x , LThumb2.y , LThumb2.z , LThumb2.w , LThumb3.x , LThumb3.y , LThumb3.z , LThumb3.w , LIndex1.x , LIndex1.y , LIndex1.z , LIndex1.w , LIndex2.x , LIndex2.y , LIndex2.z , LIndex2.w , LIndex3.x , LIndex3.y , LIndex3.z , LIndex3.w , LMiddle1.x , LMiddle1.y , LMiddle1.z , LMiddle1.w , LMiddle2.x , LMiddle2.y , LMiddle2.z , LMiddle2.w , LMiddle3.x , LMiddle3.y , LMiddle3.z , LMiddle3.w , LRing1.x , LRing1.y , LRing1.z , LRing1.w , LRing2.x , LRing2.y , LRing2.z , LRing2.w , LRing3.x , LRing3.y , LRing3.z , LRing3.w , LPinky1.x , LPinky1.y , LPinky1.z , LPinky1.w , LPinky2.x , LPinky2.y , LPinky2.z , LPinky2.w , LPinky3.x , LPinky3.y , LPinky3.z , LPinky3.w ,"
			+ "CPotPos.x , CPotPos.y , CPotPos.z , CPotRot.x , CPotRot.y , CPotRot.z , CPotRot.w , GCoffeePos.x , GCoffeePos.y , GCoffeePos.z , GCoffeeRot.x , GCoffeeRot.y , GCoffeeRot.z , GCoffeeRot.w , MilkPos.x , MilkPos.y , MilkPos.z , MilkRot.x , MilkRot.y , MilkRot.z , MilkRot.w , WPotPos.x , WPotPos.y , WPotPos.z , WPotRot.x , WPotRot.y , WPotRot.z , WPotRot.w , FilterPos.x , FilterPos.y , FilterPos.z , CSugarPos.x , CSugarPos.y , CSugarPos.z , CMakerPos.x , CMakerPos.y , CMakerPos.z , FDoorPos.x , FDoorPos.y , FDoorPos.z , "
			+ "RConfidence , RPinch , RGrab , LConfidence , LPinch , LGrab , Push";
		// Sent through the same append path as the data rows, so it is the first line only when
		// the file did not already exist.
		WriteData (dataName);
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.B)) {
			push = true;
		} else {
			push = false;
		}
		time += Time.deltaTime;
		// Object poses are read from the database's transforms each frame; only the coffee pot,
		// ground coffee, milk and water pot have rotations recorded, the other four positions
		// only.
		coffeePotPosition = _Database._CoffeePot.position;
		filterPosition = _Database._Filter.position;
		groundCoffeePosition = _Database._GroundCoffee.position;
		milkPosition = _Database._Milk.position;
		cubeSugarPosition = _Database._CubeSugar.position;
		waterPotPosition = _Database._WaterPot.position;
		coffeeMakerPosition = _Database._CoffeeMaker.position;
		filterDoorPosition = _Database._FilterDoor.position;
		coffeePotRotation = _Database._CoffeePot.rotation;
		groundCoffeeRotation = _Database._GroundCoffee.rotation;
		milkRotation = _Database._Milk.rotation;
		waterPotRotation = _Database._WaterPot.rotation;

		// HandGet selects the hand copied this frame; for any value other than "R" or "L" neither
		// hand updates and the row repeats earlier values, which are zero before any copy.
		if (_Database.HandGet == "R") {
			r_hand_rotation = r_handRot;
			r_hand_position = r_handPos;
			for (int i = 0; i < 5; i++) {
				for (int j = 0; j < 3; j++) {
					// Quaternion is a struct, so each element is copied by value and the logged
					// array does not follow later changes to the base array.
					r_finger_rotation [i, j] = r_fingerRot [i, j];
				}
			}
		}
		if (_Database.HandGet == "L") {
			l_hand_rotation = l_handRot;
			l_hand_position = l_handPos;
			for (int i = 0; i < 5; i++) {
				for (int j = 0; j < 3; j++) {
					l_finger_rotation [i, j] = l_fingerRot [i, j];
				}
			}
		}
		// handedness 0 puts the grabbed name in the right-hand column, any other value in the
		// left-hand one.
		if (_Database.handedness == 0) {
			r_grabbed_object = _Database._grabbedName;
			l_grabbed_object = null;
		} else {
			l_grabbed_object = _Database._grabbedName;
			r_grabbed_object = null;
		}
		task = _Database.Now;


		// Values are written with the invariant number format, a dot as the decimal separator
		// whatever the machine's culture; a null grabbed name gives an empty field.
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Values follow the header order from Start, thumb to pinky and joint 1 to 3 for each
		// hand; Push is written as the bool text True or False.
		data = time + " , " + task + "," + r_grabbed_object + "," + l_grabbed_object + "," + r_hand_position.x + "," + r_hand_position.y + "," + r_hand_position.z + "," + r_hand_rotation.x + "," + r_hand_rotation.y + "," + r_hand_rotation.z + "," + r_hand_rotation.w + ","
			+ l_hand_position.x + "," + l_hand_position.y + "," + l_hand_position.z + "," + l_hand_rotation.x + "," + l_hand_rotation.y + "," + l_hand_rotation.z + "," + l_hand_rotation.w + "," + r_finger_rotation [0, 0].x + "," + r_finger_rotation [0, 0].y + "," + r_finger_rotation [0, 0].z + "," + r_finger_rotation [0, 0].w + "," + r_finger_rotation [0, 1].x + "," + r_finger_rotation [0, 1].y + "," + r_finger_rotation [0, 1].z + "," + r_finger_rotation [0, 1].w + "," + r_finger_rotation [0, 2].x + "," + r_finger_rotation [0, 2].y + "," + r_finger_rotation [0, 2].z + "," + r_finger_rotation [0, 2].w + "," + r_finger_rotation [1, 0].x + "," + r_finger_rotation [1, 0].y + "," + r_finger_rotation [1, 0].z + "," + r_finger_rotation [1, 0].w + "," + r_finger_rotation [1, 1].x + "," + r_finger_rotation [1, 1].y + "," + r_finger_rotation [1, 1].z + "," + r_finger_rotation [1, 1].w + "," + r_finger_rotation [1, 2].x + "," + r_finger_rotation [1, 2].y + "," + r_finger_rotation [1, 2].z + "," + r_finger_rotation [1, 2].w + "," + r_finger_rotation [2, 0].x + "," + r_finger_rotation [2, 0].y + "," + r_finger_rotation [2, 0].z + "," + r_finger_rotation [2, 0].w + "," + r_finger_rotation [2, 1].x + "," + r_finger_rotation [2, 1].y + "," + r_finger_rotation [2, 1].z + "," + r_finger_rotation [2, 1].w + "," + r_finger_rotation [2, 2].x + "," + r_finger_rotation [2, 2].y + "," + r_finger_rotation [2, 2].z + "," + r_finger_rotation [2, 2].w + "," + r_finger_rotation [3, 0].x + "," + r_finger_rotation [3, 0].y + "," + r_finger_rotation [3, 0].z + "," + r_finger_rotation [3, 0].w + "," + r_finger_rotation [3, 1].x + "," + r_finger_rotation [3, 1].y + "," + r_finger_rotation [3, 1].z + "," + r_finger_rotation [3, 1].w + "," + r_finger_rotation [3, 2].x + "," + r_finger_rotation [3, 2].y + "," + r_finger_rotation [3, 2].z + "," + r_finger_rotation [3, 2].w + "," + r_finger_rotation [4, 0].x + "," + r_finger_rotation [4, 0].y + "," + r_finger_rotation [4, 0].z + "," + r_finger_rotation [4, 0].w + "," + r_finger_rotation [4, 1].x + "," + r_finger_rotation [4, 1].y + "," + r_finger_rotation [4, 1].z + "," + r_finger_rotation [4, 1].w + "," + r_finger_rotation [4, 2].x + "," + r_finger_rotation [4, 2].y + "," + r_finger_rotation [4, 2].z + "," + r_finger_rotation [4, 2].w + ","
			+ l_finger_rotation [0, 0].x + "," + l_finger_rotation [0, 0].y + "," + l_finger_rotation [0, 0].z + "," + l_finger_rotation [0, 0].w + "," + l_finger_rotation [0, 1].x + "," + l_finger_rotation [0, 1].y + "," + l_finger_rotation [0, 1].z + "," + l_finger_rotation [0, 1].w + "," + l_finger_rotation [0, 2].x + "," + l_finger_rotation [0, 2].y + "," + l_finger_rotation [0, 2].z + "," + l_finger_rotation [0, 2].w + "," + l_finger_rotation [1, 0].x + "," + l_finger_rotation [1, 0].y + "," + l_finger_rotation [1, 0].z + "," + l_finger_rotation [1, 0].w + "," + l_finger_rotation [1, 1].x + "," + l_finger_rotation [1, 1].y + "," + l_finger_rotation [1, 1].z + "," + l_finger_rotation [1, 1].w + "," + l_finger_rotation [1, 2].x + "," + l_finger_rotation [1, 2].y + "," + l_finger_rotation [1, 2].z + "," + l_finger_rotation [1, 2].w + "," + l_finger_rotation [2, 0].x + "," + l_finger_rotation [2, 0].y + "," + l_finger_rotation [2, 0].z + "," + l_finger_rotation [2, 0].w + "," + l_finger_rotation [2, 1].x + "," + l_finger_rotation [2, 1].y + "," + l_finger_rotation [2, 1].z + "," + l_finger_rotation [2, 1].w + "," + l_finger_rotation [2, 2].x + "," + l_finger_rotation [2, 2].y + "," + l_finger_rotation [2, 2].z + "," + l_finger_rotation [2, 2].w + "," + l_finger_rotation [3, 0].x + "," + l_finger_rotation [3, 0].y + "," + l_finger_rotation [3, 0].z + "," + l_finger_rotation [3, 0].w + "," + l_finger_rotation [3, 1].x + "," + l_finger_rotation [3, 1].y + "," + l_finger_rotation [3, 1].z + "," + l_finger_rotation [3, 1].w + "," + l_finger_rotation [3, 2].x + "," + l_finger_rotation [3, 2].y + "," + l_finger_rotation [3, 2].z + "," + l_finger_rotation [3, 2].w + "," + l_finger_rotation [4, 0].x + "," + l_finger_rotation [4, 0].y + "," + l_finger_rotation [4, 0].z + "," + l_finger_rotation [4, 0].w + "," + l_finger_rotation [4, 1].x + "," + l_finger_rotation [4, 1].y + "," + l_finger_rotation [4, 1].z + "," + l_finger_rotation [4, 1].w + "," + l_finger_rotation [4, 2].x + "," + l_finger_rotation [4, 2].y + "," + l_finger_rotation [4, 2].z + "," + l_finger_rotation [4, 2].w + ","
			+ coffeePotPosition.x + " , " + coffeePotPosition.y + " , " + coffeePotPosition.z + " , " + coffeePotRotation.x + " , " + coffeePotRotation.y + " , " + coffeePotRotation.z + " , " + coffeePotRotation.w + " , " + groundCoffeePosition.x + " , " + groundCoffeePosition.y + " , " + groundCoffeePosition.z + " , " + groundCoffeeRotation.x + " , " + groundCoffeeRotation.y + " , " + groundCoffeeRotation.z + " , " + groundCoffeeRotation.w + " , " + milkPosition.x + " , " + milkPosition.y + " , " + milkPosition.z + " , " + milkRotation.x + " , " + milkRotation.y + " , " + milkRotation.z + " , " + milkRotation.w + " , " + waterPotPosition.x + " , " + waterPotPosition.y + " , " + waterPotPosition.z + " , " + waterPotRotation.x + " , " + waterPotRotation.y + " , " + waterPotRotation.z + " , " + waterPotRotation.w + " , " + filterPosition.x + " , " + filterPosition.y + " , " + filterPosition.z + " , " + cubeSugarPosition.x + " , " + cubeSugarPosition.y + " , " + cubeSugarPosition.z + " , " + coffeeMakerPosition.x + " , " + coffeeMakerPosition.y + " , " + coffeeMakerPosition.z + " , " + filterDoorPosition.x + " , " + filterDoorPosition.y + " , " + filterDoorPosition.z + " , "
			+ r_confidence + "," + r_pinchStrength + "," + r_grabStrength + "," + l_confidence + "," + l_pinchStrength + "," + l_grabStrength + "," + push;
		// Restoring the saved culture right after the row is built keeps the invariant setting
		// from affecting other formatting on this thread.
		CultureInfo.CurrentCulture = culture;

		// One append per frame, each opening and closing the file.
		WriteData(data);
	}
		
	/// <summary>
	/// AppendText creates the file if needed and opens it for appending; flushing and closing after
	/// each line leaves every written row on disk if the application stops later.
	/// </summary>
	private void WriteData(string text) {
		// In the Unity editor Application.dataPath is the project's Assets folder, so logs land
		// there when run from the editor.
		FileInfo fi = new FileInfo(Application.dataPath + "/Data_" + dateTime + ".csv");
		StreamWriter sw = fi.AppendText();
		sw.WriteLine(text);
		sw.Flush ();
		sw.Close ();
	}
}
