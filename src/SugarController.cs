/*
 * Dispatches slot 9's reaction once per entry of the sugar into SugarTarget while slot 9's task is
 * active.
 */
using UnityEngine;

public class SugarController : ReactionController {

	void Awake() {
		base.Awake ();
	}

	void OnTriggerEnter(Collider collider){
		if(collider.gameObject.name == "SugarTarget" && _Database._tMana[_TaskConfig.Changer[9]].Task) {
			DispatchEvent(_TaskConfig._tConfig [9].Reaction); 
		}
	}
}
