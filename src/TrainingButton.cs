/*
 * Runs the in-scene options menu, toggled with the M key. OnGUI draws the buttons while the menu
 * is visible and only changes flags and fields on the shared singletons. When Pushed is set,
 * Update performs the task reset on its next call, clearing the task-manager rows and
 * re-completing the rows before taskNum. The other buttons switch handedness, adjust
 * errorlessTime, toggle TrackIR, cycle the language, toggle scene-specific text and voice options,
 * load the Start scene, or quit outside the editor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


[ExecuteInEditMode]
public class TrainingButton : EventDispatcher
{
	private TaskConfiguration _TaskConfig;
	private Database _Database;
	private AvatarConfiguration _AvatarConfig;
	private TrackIRCamera _TrackIR;


	public GUISkin TrainingGUI;
	/// <summary>
	/// Task to restart from; the Reset Task button sets it to 1.
	/// </summary>
	int taskNum;
	bool ReInst;
	/// <summary>
	/// Whether OnGUI draws the menu; every change to it here also changes _Database.menuViewable.
	/// </summary>
	bool appear = false;
	/// <summary>
	/// Request flag that Update consumes, performing the reset once and clearing it.
	/// </summary>
	public bool Pushed;

	/// <summary>
	/// Position the sub camera returns to when "all over" is pressed.
	/// </summary>
	Vector3 SubCameraStartPos = new Vector3 (0.1387362f, 14.3639f, -10.70586f);
	private Vector3 rotation_right = new Vector3(0, 0, 0);
	/// <summary>
	/// A 180-degree turn about Y, applied to the four handed objects for left-handed use;
	/// rotation_right is no rotation.
	/// </summary>
	private Vector3 rotation_left = new Vector3(0, 180f, 0);


	/// <summary>
	/// Update and OnGUI use these cached singletons without null checks, so they need to exist by
	/// the time this component wakes.
	/// </summary>
	void Awake()
	{
		_TaskConfig = TaskConfiguration._tConfigInstance;
		_Database = Database._DatabaseInstance;
		_AvatarConfig = AvatarConfiguration._aConfigInstance;
		_TrackIR = TrackIRCamera._TrackIRInstance;
	}

	void Update () {

		// When set, reloads the current row's instruction time from the configuration row at
		// NowLine, then clears the flag.
		if(ReInst){				
			_Database._tMana[_Database.Now].InstTime = _TaskConfig._tConfig[_Database.NowLine].InstructTime;
			ReInst=false;
		}
//input
		if (Pushed) {
			//data reset
			for (int i = 1; i < _TaskConfig.MAXLINE; i++) {
				// Rows 1 to MAXLINE-1 are cleared and their instruction times reloaded; row 0 is
				// left untouched because its TransTime is copied below.
				_Database._tMana[i].Task = false;
				_Database._tMana[i].time = 0;
				_Database._tMana[i].Comp = false;
				_Database._tMana[i].TransTime = 0;
				_Database._tMana [i].InstTime = _TaskConfig._tConfig [i].InstructTime;
			}
			// Restarting past task 1 marks each earlier row complete and re-dispatches its
			// Reaction in order. For example, taskNum 4 replays rows 1, 2 and 3, while starting at
			// 1 dispatches only row 0's Reaction.
			if (taskNum != 1) {
				if (taskNum < 9) {
					// Raised only when taskNum is below 9 and not 1.
					_Database._ReactionCtr._CCreset = true;
				}
				for (int i = 1; i < taskNum; i++) {
					_Database._tMana[i].TransTime = _Database._tMana[0].TransTime;
					_Database._tMana[i].Comp = true;
					DispatchEvent(_TaskConfig._tConfig[i].Reaction);
				}
			}
			else{
				DispatchEvent(_TaskConfig._tConfig[0].Reaction);
			}

			// Now points at the restarted task and its row becomes active; clearing Pushed keeps
			// the reset to a single Update.
			_Database.Now = taskNum;
			_Database._tMana[taskNum].Task = true;
			Pushed = false;
		}
			
		//menu
		if (Input.GetKeyDown(KeyCode.M))
		{
			// GetKeyDown fires once per press, so holding M flips the menu only once.
			appear = !appear;
			_Database.menuViewable = !_Database.menuViewable;
		}
	}

	/// <summary>
	/// Cycles fr to jp to en and back to fr; any other value, including en, becomes fr.
	/// </summary>
	void changeLanguage(){
		if (_Database.language == "fr") {
			_Database.language = "jp";
		} else if (_Database.language == "jp") {
			_Database.language = "en";
		} else {
			_Database.language = "fr";
		}
		_AvatarConfig.editLanguage ();
		Debug.Log ("Language : " + _Database.language);
	}


	void OnGUI()
	{
		// Without a skin, this message is logged on every OnGUI call, which runs several times per
		// frame.
		if (TrainingGUI) {GUI.skin = TrainingGUI;}
		else {Debug.Log ("TrainingButton: No GUI skin has been set!");}
		if (appear) {
			// Rows are laid out from the bottom of the screen upward in steps of 50 pixels, so
			// positions follow Screen.height.
			if (GUI.Button (new Rect (0, Screen.height - 100, 200, 50), "Main menu")) {
				SceneManager.LoadScene ("Start");
			}
			// Acts as a label: its click result is ignored, and the value editor sits beside it at
			// x 200.
			GUI.Button (new Rect (0, Screen.height - 150, 200, 50), "ErrorlessTime:");
			if (GUI.Button (new Rect (0, Screen.height - 200, 200, 50), "Reset Task")) {
				// Ignored while GhostPerformAction is set.
				if (!(_Database.GhostPerformAction)) {
					// Only requests the reset, which Update runs on its next call. The scene
					// objects are restored right away: the agent, the coffee bean's position and
					// zero scale, the cup material, and the first ten collaborative positions.
					taskNum = 1;
					Pushed = true;
					appear = _Database.menuViewable = false;
					_Database._agent.transform.position = new Vector3 (0, 6.46047f, 0);
					_Database._CoffeeBean.position = new Vector3(-0.01f,0.287f,-0.53f);
					_Database._CoffeeBean.localScale = new Vector3(0f, 0f, 0f);
					_Database._CupContent.GetComponent<Renderer>().material = Resources.Load("Materials/CupContent", typeof(Material)) as Material;
					for (int i = 0; i < 10; i++) {
						_AvatarConfig._aConfig [i].CollaborativePos=new Vector3 (0, 0, 0);
					}
				}
			}

			//for debug
			if (_Database.ErrorFlag != 0) {
				// Shown only while ErrorFlag is nonzero. "at hand" makes the sub camera follow the
				// arm, and "all over" stops following and returns it to its start position.
				if (GUI.Button (new Rect (120, Screen.height - 150, 150, 50), "at hand")) {
					_Database._SmoothFollow.enabled = true;
					_Database._SmoothFollow.target = _Database._Sub2Arm.transform;
				}
				if (GUI.Button (new Rect (250, Screen.height - 150, 150, 50), "all over")) {
					_Database._SmoothFollow.enabled = false;
					_Database._SubCamera.position = SubCameraStartPos;
				}
			}

			//change handedness
			if (_Database.handedness == 0) {
				// Both branches draw R and L, only swapping the style names so the current side
				// shows as Enabled; any nonzero handedness is shown as left. A choice sets
				// handedness on the Database and the four views, rotates the four objects, and
				// closes the menu.
				if (GUI.Button (new Rect (200, Screen.height - 100, 100, 50), "R", "Enabled")) {
					_Database.handedness = 0;
					_Database._CoffeePotView.handedness = 0;
					_Database._GroundCoffeeView.handedness = 0;
					_Database._MilkView.handedness = 0;
					_Database._WaterPotView.handedness = 0;
					_Database._CoffeePot.rotation = Quaternion.Euler (rotation_right);
					_Database._GroundCoffee.rotation = Quaternion.Euler (rotation_right);
					_Database._Milk.rotation = Quaternion.Euler (rotation_right);
					_Database._WaterPot.rotation = Quaternion.Euler (rotation_right);
					appear = _Database.menuViewable = false;
				}
				if (GUI.Button (new Rect (300, Screen.height - 100, 100, 50), "L", "Disabled")) {
					_Database.handedness = 1;
					_Database._CoffeePotView.handedness = 1;
					_Database._GroundCoffeeView.handedness = 1;
					_Database._MilkView.handedness = 1;
					_Database._WaterPotView.handedness = 1;
					_Database._CoffeePot.rotation = Quaternion.Euler (rotation_left);
					_Database._GroundCoffee.rotation = Quaternion.Euler (rotation_left);
					_Database._Milk.rotation = Quaternion.Euler (rotation_left);
					_Database._WaterPot.rotation = Quaternion.Euler (rotation_left);
					appear = _Database.menuViewable = false;
				}
			} else {
				if (GUI.Button (new Rect (200, Screen.height - 100, 100, 50), "R", "Disabled")) {
					_Database.handedness = 0;
					_Database._CoffeePotView.handedness = 0;
					_Database._GroundCoffeeView.handedness = 0;
					_Database._MilkView.handedness = 0;
					_Database._WaterPotView.handedness = 0;
					_Database._CoffeePot.rotation = Quaternion.Euler (rotation_right);
					_Database._GroundCoffee.rotation = Quaternion.Euler (rotation_right);
					_Database._Milk.rotation = Quaternion.Euler (rotation_right);
					_Database._WaterPot.rotation = Quaternion.Euler (rotation_right);
					appear = _Database.menuViewable = false;
				}
				if (GUI.Button (new Rect (300, Screen.height - 100, 100, 50), "L", "Enabled")) {
					_Database.handedness = 1;
					_Database._CoffeePotView.handedness = 1;
					_Database._GroundCoffeeView.handedness = 1;
					_Database._MilkView.handedness = 1;
					_Database._WaterPotView.handedness = 1;
					_Database._CoffeePot.rotation = Quaternion.Euler (rotation_left);
					_Database._GroundCoffee.rotation = Quaternion.Euler (rotation_left);
					_Database._Milk.rotation = Quaternion.Euler (rotation_left);
					_Database._WaterPot.rotation = Quaternion.Euler (rotation_left);
					appear = _Database.menuViewable = false;
				}
			}
			// The value box is drawn first, and the "-" and "+" buttons, each a third of its
			// width, cover its ends; after a click the box is drawn again so the new value shows
			// in the same pass.
			GUI.Box (new Rect (200, Screen.height - 150, 200, 50), _Database.errorlessTime.ToString (), GUI.skin.GetStyle ("Button"));
			// The button is evaluated before the bound, so a click is consumed but decrements only
			// while the value is above 1; for example, 2 becomes 1 and then stays there, while "+"
			// has no upper limit.
			if (GUI.Button (new Rect (200, Screen.height - 150, 66.6f, 50), "-") && _Database.errorlessTime>1) {
				_Database.errorlessTime--;
				GUI.Box (new Rect (200, Screen.height - 150, 200, 50), _Database.errorlessTime.ToString (), GUI.skin.GetStyle ("Button"));
			}
			if (GUI.Button (new Rect (333.2f, Screen.height - 150, 66.6f, 50), "+")) {
				_Database.errorlessTime++;
                GUI.Box (new Rect (200, Screen.height - 150, 200, 50), _Database.errorlessTime.ToString (), GUI.skin.GetStyle ("Button"));
			}
			// The style reflects the current TrackIR state; a click stops or starts the camera and
			// logs the state read immediately afterwards.
			if (_TrackIR.running) {
				if (GUI.Button (new Rect (0, Screen.height - 250, 200, 50), "TrackIR on/off", "Enabled")) {
					_TrackIR.StopCamera ();
					Debug.Log ("TrackIR : " + _TrackIR.running);
				}
			} else {
				if (GUI.Button (new Rect (0, Screen.height - 250, 200, 50), "TrackIR on/off", "Disabled")) {
					_TrackIR.StartCamera ();
					Debug.Log ("TrackIR : " + _TrackIR.running);
				}
			}
            // The label shows the current language; each click advances it through changeLanguage.
            if (_Database.language == "fr") {
                if (GUI.Button(new Rect(0, Screen.height - 400, 200, 50), "Dialect : FR")) {
                    changeLanguage();
                }
            }
            else if (_Database.language == "jp") {
                if (GUI.Button(new Rect(0, Screen.height - 400, 200, 50), "Dialect : JP")) {
                    changeLanguage();
                }
            }
            else {
                if (GUI.Button(new Rect(0, Screen.height - 400, 200, 50), "Dialect : EN")) {
                    changeLanguage();
                }
            }

			// Options depend on the active scene name: Training toggles avatar text and voice with
			// styled buttons, PreTraining toggles the task manager's text and voice, and other
			// scenes show neither.
			if(SceneManager.GetActiveScene().name == "Training"){
				if (_Database._AvatarWords.On_speech) {
					if (GUI.Button (new Rect (0, Screen.height - 300, 200, 50), "Written on/off", "Enabled")) {
						_Database._AvatarWords.On_speech = !_Database._AvatarWords.On_speech;
						Debug.Log ("Speech : " + _Database._AvatarWords.On_speech);
					}
				} else {
					if (GUI.Button (new Rect (0, Screen.height - 300, 200, 50), "Written on/off", "Disabled")) {
						_Database._AvatarWords.On_speech = !_Database._AvatarWords.On_speech;
						Debug.Log ("Speech : " + _Database._AvatarWords.On_speech);
					}
				}
				if (_Database._AvatarSounds.On_sound) {
					if (GUI.Button (new Rect (0, Screen.height - 350, 200, 50), "Voice on/off", "Enabled")) {
						_Database._AvatarSounds.On_sound = !_Database._AvatarSounds.On_sound;
						Debug.Log ("Voice : " + _Database._AvatarSounds.On_sound);
					}
				} else {
					if (GUI.Button (new Rect (0, Screen.height - 350, 200, 50), "Voice on/off", "Disabled")) {
						_Database._AvatarSounds.On_sound = !_Database._AvatarSounds.On_sound;
						Debug.Log ("Voice : " + _Database._AvatarSounds.On_sound);
					}
				}
			}
			else if(SceneManager.GetActiveScene().name == "PreTraining"){
				if (GUI.Button (new Rect (0, Screen.height - 300, 200, 50), "Text on/off")) {
					_Database._TaskManager.On_text = !_Database._TaskManager.On_text;
					Debug.Log ("Text : " + _Database._TaskManager.On_text);
				}
				if (GUI.Button (new Rect (0, Screen.height - 350, 200, 50), "Voice on/off")) {
					_Database._TaskManager.On_sound = !_Database._TaskManager.On_sound;
					Debug.Log("Voice : " + _Database._TaskManager.On_sound);
				}
			}

			// Exit appears only in a built player, because Application.Quit is ignored in the
			// macOS and Windows editors.
			bool bDebugPlatform = (Application.platform == RuntimePlatform.OSXEditor) || (Application.platform == RuntimePlatform.WindowsEditor);
			if (!bDebugPlatform) {
				//	terminate the program
				if (GUI.Button (new Rect (0, Screen.height - 50, 100, 50), "Exit")) {
            		// The three singletons' OnDestroy methods are called explicitly, database
            		// first, before quitting.
            		_Database.OnDestroy();
					_TaskConfig.OnDestroy();
					_AvatarConfig.OnDestroy();
					Application.Quit ();
				}
			}
		}
	}
	
}
