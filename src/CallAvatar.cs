/*
 * Spawns the ALICE prefab from Resources at Start, placing it at the InductivePos of the avatar
 * configuration row selected by Base.
 */
using UnityEngine;

public class CallAvatar : AvatarMaster {

    // Use this for initialization
    void Awake()
    {
        base.Awake();
    }
	void Start () {
    GameObject alice = (GameObject)Instantiate(Resources.Load("ALICE"));
    alice.transform.position = new Vector3(_AvatarConfig._aConfig[_AvatarConfig.Base].InductivePos.x, _AvatarConfig._aConfig[_AvatarConfig.Base].InductivePos.y, _AvatarConfig._aConfig[_AvatarConfig.Base].InductivePos.z);
	}
}
