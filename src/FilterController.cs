/*
 * Dispatches slot 2's reaction on every physics step the filter overlaps FilterDoor while slot 2's
 * task flag is set.
 */
using UnityEngine;

public class FilterController : ReactionController {

	void Awake() {
		base.Awake ();
	}

	private void OnTriggerStay(Collider collider) {
		if (collider.gameObject.name == "FilterDoor" && _Database._tMana[_TaskConfig.Changer[2]].Task) {
			DispatchEvent (_TaskConfig._tConfig [2].Reaction);
		}
	}
}
