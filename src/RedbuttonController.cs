/*
 * Dispatches slot 7's reaction each frame the button is touched while slot 7's task is active;
 * ghostHandAction dispatches it with no task check.
 */
using UnityEngine;

public class RedbuttonController : ReactionController {

	private ObjectSettings _ObjectSettings;

	void Awake() {
		base.Awake ();
	}

	void Start () {
		_ObjectSettings = GetComponent<ObjectSettings> ();
	}

	void Update () {
		if (_Database._tMana [_TaskConfig.Changer [7]].Task && _ObjectSettings.isTouching) {
			DispatchEvent (_TaskConfig._tConfig [7].Reaction);
		}
	}

	public void ghostHandAction(){
		DispatchEvent (_TaskConfig._tConfig [7].Reaction);
	}
}
