/*
 * Draws the title screen with IMGUI. Its buttons appear only when the task and avatar
 * configurations report the same MAXLINE. Choosing a mode sets the static SFLAG, which Detector
 * reads, sets Database.on_inst and loads a scene. Exit calls OnDestroy on the three configuration
 * singletons before quitting.
 */
using UnityEngine;
using TrackIR;
using UnityEngine.SceneManagement;

[ExecuteInEditMode]

public class StartMenu : MonoBehaviour {
	/// <summary>
	/// Stays 0 until a button is pressed, then becomes 1 for "Avatar OFF" or 2 for "Training".
	/// Being static, it survives the scene load.
	/// </summary>
	public static int SFLAG = 0;
	public TaskConfiguration _TaskConfig;
	public Database _Database;
	public AvatarConfiguration _AvatarConfig;

	public GUISkin StartGUI;
	public Texture2D backdrop;
	private bool isLoading;

	protected void Awake() {
		_TaskConfig = TaskConfiguration._tConfigInstance;
		_Database = Database._DatabaseInstance;
		_AvatarConfig = AvatarConfiguration._aConfigInstance;
	}

	void OnGUI() {
		if(StartGUI)
		{
			GUI.skin = StartGUI;
		}
		else
		{
			Debug.Log ("StartMenu: No GUI skin has been set!");
		}

		// 画面いっぱいに、スタート画面を表示する
		GUIStyle style = new GUIStyle();
		style.normal.background = backdrop;   // backdrop には挿絵として表示するテクスチャを指定
		// The backdrop is drawn twice as wide as the screen is high. On a 1920x1080 screen the
		// width is 2160, so x = (1920 − 2160) × 0.75 = −180, and the image overhangs both edges.
		GUI.Label(new Rect((Screen.width - Screen.height*2)*0.75f, 0, Screen.height*2, Screen.height), string.Empty, style);
		// 必ず同じ値になるように設定
		if (_AvatarConfig.MAXLINE != _TaskConfig.MAXLINE) {
			GUI.Label(new Rect(Screen.width/2 - 350, 50, 400, 100), "Check input data!", "Title");
			Debug.Log( "You must uniform the number of line on data(InputTaskConfig = " + _TaskConfig.MAXLINE + " and InputAvatarConfig = " + _AvatarConfig.MAXLINE +")");
		} else {
			GUI.Label(new Rect(Screen.width/2 - 350, 50, 400, 100), "Virtual Kitchen", "Title");
			if(GUI.Button(new Rect(Screen.width/2 - 140, Screen.height - 320, 280, 70), "Avatar OFF")){
	            isLoading = true;
	            SFLAG = 1;
	            _Database.on_inst = true;
				SceneManager.LoadScene("PreTraining");
			}
			if(GUI.Button(new Rect(Screen.width/2 - 140, Screen.height - 240, 280, 70), "Training")){
	            isLoading = true;
	            SFLAG = 2;
	            _Database.on_inst = false;
				SceneManager.LoadScene("Training");
			}
			// The Exit button is hidden on web player platforms.
			bool isWebPlayer = Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer;
			if(!isWebPlayer && GUI.Button(new Rect(Screen.width - 140, Screen.height - 80, 140, 70), "Exit")) {
				_Database.OnDestroy();
				_TaskConfig.OnDestroy();
				_AvatarConfig.OnDestroy();
				Application.Quit();
			}
			
			// The label shows only after a button has set isLoading, until the new scene replaces
			// this one.
			if(isLoading){
	            GUI.Label(new Rect(Screen.width/2 - 120, Screen.height/2 - 160, 400, 70), "Loading...", "isLoading");
	        }
		}
    }
}
