/*
 * Tracks whether a LeftFinger-tagged collider is inside this trigger, for GrabLeft's pickup check;
 * stay resets on exit or whenever the rigged left hand clone is gone.
 */
using UnityEngine;

public class GrabTriggerLeft : GrabMaster
{
    public bool stay;

    void Awake()
    {
        base.Awake();
    }

	void Update(){
		if(GameObject.Find("RiggedLeftHandForVK(Clone)")==null){
			stay = false;
		}
	}


	// 掴むためのトリガー（指にあるClender）が物に触れて_Trigger build-in関数→
	// 触れていない　＝　流れない→stay　=　false
	// 触れた　＝　流れる　→　stay = true

    void OnTriggerStay(Collider colliderInfo)
    {
		if (colliderInfo.tag == "LeftFinger")
        {
            stay = true;
        }

	}

    void OnTriggerExit(Collider colliderInfo)
    {
		if (colliderInfo.tag == "LeftFinger")
		{
			stay = false;
		}
    }
}
