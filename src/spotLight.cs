using UnityEngine;
using System.Collections;

public class spotLight : AvatarMaster {

	private Transform aliceTransform;
	private bool isBlinking;
	private string lastState;

	void Start () {
	}

	void Update () {
		aliceTransform = GameObject.Find ("ALICE(Clone)").transform;
		transform.position = new Vector3 (aliceTransform.position.x, aliceTransform.position.y + 2.5f, aliceTransform.position.z);

		if (Input.GetKeyDown(KeyCode.B)) {  // Blinking 
			setBlinking();
		}

		if (Input.GetKeyDown(KeyCode.O)) {  // ON → OFF
			turnOff ();
		}

		if (Input.GetKeyDown(KeyCode.I)) {  // OFF → ON
			turnOn ();
		}

		// The state switches the light when it changes, so the keys and the blinking hold between.
		if (_Database._AvatarState != lastState) {
			lastState = _Database._AvatarState;
			// Walking, AutoCompletion and Thanks turn the light off, any other state on; lastState
			// starts null, so a non-null state applies on the first frame.
			if (_Database._AvatarState == "Walking" || _Database._AvatarState == "AutoCompletion" || _Database._AvatarState == "Thanks") {
				turnOff();
			} else {
				turnOn();
			}
		}
	}

	void turnOff(){
		gameObject.GetComponent<Light>().enabled = false;
	}
	void turnOn(){
		gameObject.GetComponent<Light>().enabled = true;
	}
	/// <summary>
	/// The first call starts blinking; the next stops every coroutine on this component and leaves
	/// the light on.
	/// </summary>
	void setBlinking(){
		if (!isBlinking) StartCoroutine (blinking ());
		else {
			StopAllCoroutines();
			GetComponent<Light>().enabled = true;
		}
		isBlinking = !isBlinking;
	}

	/// <summary>
	/// Flips the light every 0.2 seconds, a full on-off cycle every 0.4 seconds, until setBlinking
	/// stops it.
	/// </summary>
	IEnumerator blinking(){
		while (true) {
			GetComponent<Light>().enabled = !GetComponent<Light>().enabled;
			yield return new WaitForSeconds (0.2f);
		}
	}

}
