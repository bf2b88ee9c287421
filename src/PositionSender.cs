/*
 * Computes a standing point for the avatar's current line by stepping radius units horizontally
 * away from the line's InductivePos, setting the height to posy and storing it as
 * CollaborativePos. Update does this for the current task's target object, and a collision with
 * anything not tagged Hand recomputes it, though only the target object stores the result.
 */
using UnityEngine;

public class PositionSender : EventDispatcher {

	private TaskConfiguration _TaskConfig;
	private Database _Database;
	private AvatarConfiguration _AvatarConfig;

	private Vector3 dir;
	private Vector3 pos;

	private void Awake() {
		_TaskConfig = TaskConfiguration._tConfigInstance;
		_Database = Database._DatabaseInstance;
		_AvatarConfig = AvatarConfiguration._aConfigInstance;
	}
		
	private void OnCollisionEnter (Collision col){
		if (col.collider.tag != "Hand") {
			// Example: object at (2, 1, 0), InductivePos at (0, 0, 0) and radius 0.5 give dir (1,
			// 0, 0) and pos (2.5, posy, 0); an object straight above InductivePos gives a zero
			// dir, so pos keeps its x and z.
			dir = new Vector3 (transform.position.x - _AvatarConfig._aConfig [_Database.Line].InductivePos.x, 0, transform.position.z - _AvatarConfig._aConfig [_Database.Line].InductivePos.z).normalized;
			pos = transform.position + dir * _TaskConfig.radius [_Database.Now];
			pos.y = _AvatarConfig.posy;

			if (gameObject.name == _TaskConfig._tConfig [_Database.Now].TargetObj) {
				_AvatarConfig._aConfig [_Database.Line].CollaborativePos = pos;
			}
		}
	}

	private void Update() {
		// Only the current task's target object writes the position: while none is stored yet, or
		// while the training button's push is pending.
		if (gameObject.name == _TaskConfig._tConfig [_Database.Now].TargetObj && (_AvatarConfig._aConfig [_Database.Line].CollaborativePos == new Vector3 (0, 0, 0) || _Database._TrainingButton.Pushed)) {
			dir = new Vector3 (transform.position.x - _AvatarConfig._aConfig [_Database.Line].InductivePos.x, 0, transform.position.z - _AvatarConfig._aConfig [_Database.Line].InductivePos.z).normalized;
			pos = transform.position + dir * _TaskConfig.radius [_Database.Now];
			pos.y = _AvatarConfig.posy;
			_AvatarConfig._aConfig [_Database.Line].CollaborativePos = pos;
		}
	}
}
