/*
 * Dispatches slot 1's and slot 4's reactions each frame the button's ObjectSettings reports a
 * touch and that slot's task flag is set.
 */
using UnityEngine;

public class BluebuttonController : ReactionController {

	private ObjectSettings _ObjectSettings;

	void Awake() {
		base.Awake ();
	}

	void Start () {
		_ObjectSettings = GetComponent<ObjectSettings> ();
	}
		
	void Update () {
		if (_Database._tMana [_TaskConfig.Changer [1]].Task && _ObjectSettings.isTouching) {
			DispatchEvent (_TaskConfig._tConfig [1].Reaction);
		}
		if (_Database._tMana [_TaskConfig.Changer [4]].Task && _ObjectSettings.isTouching) {
			DispatchEvent (_TaskConfig._tConfig [4].Reaction);
		}
	}

	/// <summary>
	/// Push number 1 picks slot 1 and 2 picks slot 4, with no task check; any other number
	/// dispatches nothing.
	/// </summary>
	public void ghostHandAction(int pushNumber){
		if (pushNumber == 1) {
			DispatchEvent (_TaskConfig._tConfig [1].Reaction);
		}
		if (pushNumber == 2) {
			DispatchEvent (_TaskConfig._tConfig [4].Reaction);
		}
	}
}
