/*
 * Moves this object each frame: to a fixed point in the Thanks state, to InductivePos when
 * _grabbedCheck returns true or the current task's Comp is set, otherwise to CollaborativePos
 * unless that is still the zero vector.
 */
using UnityEngine;

public class TargetControl : AvatarMaster {

	void Awake() {
		base.Awake();
	}

	void _DecideTargetPos() {
		if (_Database._AvatarState == "Thanks") {
			transform.position = new Vector3 (0, 6.46047f, 0);
		} else if (_grabbedCheck () || _Database._tMana [_Database.Now].Comp) {
			transform.position = _AvatarConfig._aConfig[_Database.Line].InductivePos;
		} else {
			if (_AvatarConfig._aConfig [_Database.Line].CollaborativePos != new Vector3 (0, 0, 0)) {
				transform.position = _AvatarConfig._aConfig[_Database.Line].CollaborativePos;
			} else {
				transform.position = _AvatarConfig._aConfig[_Database.Line].InductivePos;
			}
		}
	}

	void Update() {
		_DecideTargetPos ();
	}
}
