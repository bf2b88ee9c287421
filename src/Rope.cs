/*
 * During slot 8's task, places one ROPE instance toward the coffee pot while the avatar state is
 * Pulling and destroys it otherwise; the rope flag stops a new instance every frame.
 */
using UnityEngine;

public class Rope : AvatarMaster {
	
	GameObject ROPE;
	Vector3 DVec;
	Vector3 baseVec = new Vector3 (0, 0, -1);
	float DRot;
	float X;
	float Z;
	bool rope;

	void Awake () {
		base.Awake ();
	}

	void _Rope(){
		if (_Database.Now == _TaskConfig.Changer [8]) {
			//重心から片手目標位置へのベクトル
			DVec = new Vector3 (_Database._CoffeePot.position.x - _Database._Avatar.position.x, 0 , _Database._CoffeePot.position.z - _Database._Avatar.position.z).normalized;

			// Because Z has the sign opposite to DVec.z, the rope's z offset DVec.z * Z is never
			// positive; a DVec.z of 0.6 gives -0.6.
			if (DVec.z > 0) {
				Z = -1;
			} else {
				Z = 1;
			}

			//ベースベクトルとDベクトルの最小回転角度(Rot)
			DRot = Mathf.Acos ((DVec.x * baseVec.x + DVec.y * baseVec.y + DVec.z * baseVec.z) / 1.0f) * 180 / Mathf.PI;

			//DRotの平面方向判定
			if (DVec.x > 0) {
				X = 90.0f;
			} else {
				X = -90.0f;
			}

			if (_Database._AvatarState == "Pulling") {
				if (rope == false) {
					ROPE = (GameObject)Instantiate (Resources.Load ("ROPE"));
					rope = true;
					// DRot is the angle in degrees from (0,0,-1) to DVec, 90 for a pot along +x; X
					// of 90 leaves roll at DRot, X of -90 adds 180.
					ROPE.transform.eulerAngles = new Vector3 (X, 0, DRot + (90.0f - X));
					ROPE.transform.position = new Vector3 (_Database._CoffeePot.position.x + DVec.x * -0.15f, 6.0f, _Database._CoffeePot.position.z + DVec.z * Z);
				}
			} else {
				Destroy (ROPE);
				rope = false;
			}
		} else {
			Destroy (ROPE);
			rope = false;
		}
	}

	void Start () {
		rope = false;
	}

	void Update () {
		_Rope ();
	}
}
