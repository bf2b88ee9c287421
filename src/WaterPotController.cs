/*
 * While slot 5's task is active, dispatches its reaction on every physics step the water pot
 * overlaps the target named for the side of the grasping hand.
 */
using UnityEngine;

public class WaterPotController : ReactionController {

	private ObjectSettings _ObjectSettings;

	void Awake() {
		base.Awake ();
	}

	void Start () {
		_ObjectSettings = GetComponent<ObjectSettings> ();
	}

	private void OnTriggerStay(Collider collider){
		if (_Database._tMana[_TaskConfig.Changer[5]].Task) {
			if(_ObjectSettings.r_grasped && collider.gameObject.name == "WaterPotTargetRight" ) {
				DispatchEvent(_TaskConfig._tConfig [5].Reaction); 
			} 
			if (_ObjectSettings.l_grasped && collider.gameObject.name == "WaterPotTargetLeft") {
				DispatchEvent(_TaskConfig._tConfig [5].Reaction); 
			}
		}
	}
}
