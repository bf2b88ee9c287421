using UnityEngine;

public class RightTargetObjectDetector : HandData {
	// Detect Target Object
	public static GameObject targetObject = null;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {

	}

	void OnTriggerStay(Collider colliderInfo){
		if (colliderInfo.GetComponent<ObjectSettings> ()) {
			// Detect signal from triggers and decide it as target object
			ObjectSettings settings = colliderInfo.GetComponent<ObjectSettings> ();
			if (settings.movable && settings.r_trigger) {
				targetObject = colliderInfo.gameObject;
				settings.isTouching = true;
			}
		}
	}

	void OnTriggerExit(Collider colliderInfo){
		// If Target object and the object the hand leaves are identical, set target object as invalid
		if (targetObject != null && colliderInfo.gameObject == targetObject) {
			targetObject = null;
		}

	}
}
