/*
 * Dispatches reactions while the pot stays inside a trigger: slot 6 at CoffeePotTarget, and slot 8
 * when the hand grasping the pot matches the side named by the pour target.
 */
using UnityEngine;

public class CoffeePotController : ReactionController {

	private ObjectSettings _ObjectSettings;

	void Awake() {
		base.Awake ();
	}

	void Start () {
		_ObjectSettings = GetComponent<ObjectSettings> ();
	}

	/// <summary>
	/// Runs on every physics step of the overlap, so a reaction repeats as long as its task flag
	/// stays set.
	/// </summary>
	private void OnTriggerStay(Collider collider){
		//Coffee Preparation
		if (_Database._tMana [_TaskConfig.Changer [6]].Task && collider.gameObject.name == "CoffeePotTarget") {
			DispatchEvent (_TaskConfig._tConfig [6].Reaction);
		}
		//Pour Coffee
		if (_Database._tMana[_TaskConfig.Changer[8]].Task) {
			if (_ObjectSettings.r_grasped && collider.gameObject.name == "PourCoffeeTargetRight") {
				DispatchEvent (_TaskConfig._tConfig [8].Reaction);
			}
			if (_ObjectSettings.l_grasped && collider.gameObject.name == "PourCoffeeTargetLeft") {
				DispatchEvent (_TaskConfig._tConfig [8].Reaction);
			}
		}
	}
}
