/*
 * While slot 10's task is active, dispatches its reaction on every physics step the milk overlaps
 * the target named for the side of the hand that grasps it.
 */
using UnityEngine;

public class MilkController : ReactionController {

	private ObjectSettings _ObjectSettings;

	void Awake() {
		base.Awake ();
	}

	void Start () {
		_ObjectSettings = GetComponent<ObjectSettings> ();
	}

	private void OnTriggerStay(Collider collider){
		if (_Database._tMana[_TaskConfig.Changer[10]].Task) {
			if (_ObjectSettings.r_grasped && collider.gameObject.name == "MilkTargetRight") {
				DispatchEvent(_TaskConfig._tConfig [10].Reaction);
			}
			if (_ObjectSettings.l_grasped && collider.gameObject.name == "MilkTargetLeft") {
				DispatchEvent(_TaskConfig._tConfig [10].Reaction);
			}
		}
	}
}
