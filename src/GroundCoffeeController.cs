/*
 * Dispatches slot 3's reaction while the ground coffee, held in one hand, stays inside the target
 * trigger named for that hand's side.
 */
using UnityEngine;

public class GroundCoffeeController : ReactionController {

	private ObjectSettings _ObjectSettings;
	private bool ghostCompletion;

	void Awake() {
		base.Awake ();
	}

	void Start () {
		_ObjectSettings = GetComponent<ObjectSettings> ();
	}

	private void OnTriggerStay(Collider collider){//既に乗ってるバージョン(片手)
		// The task flag is tested first; a right-hand grasp inside the left target, or the
		// reverse, dispatches nothing.
		if (_Database._tMana[_TaskConfig.Changer[3]].Task) {
			if (_ObjectSettings.r_grasped && collider.gameObject.name == "GroundCoffeeTargetRight") {
				DispatchEvent(_TaskConfig._tConfig [3].Reaction);
			}
			if (_ObjectSettings.l_grasped && collider.gameObject.name == "GroundCoffeeTargetLeft") {
				DispatchEvent(_TaskConfig._tConfig [3].Reaction);
			}
		}
	}
		
	public void setGhostCompletion(bool state){
		ghostCompletion = state;
	}
}
