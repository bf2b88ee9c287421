/*
 * Keeps stay true while a RightFinger-tagged collider overlaps this trigger, for GrabRight's
 * pickup check; it resets on exit or when the rigged right hand clone is gone.
 */
using UnityEngine;

public class GrabTriggerRight : GrabMaster
{
    public bool stay;

    void Awake()
    {
        base.Awake();
    }

	void Update(){
		if(GameObject.Find("RiggedRightHandForVK(Clone)")==null){
			stay = false;
		}
	}


	// 掴むためのトリガー（指にあるClender）が物に触れて_Trigger build-in関数→
	// 触れていない　＝　流れない→stay　=　false
	// 触れた　＝　流れる　→　stay = true

    void OnTriggerStay(Collider colliderInfo)
    {
		if (colliderInfo.tag == "RightFinger")
        {
            stay = true;
        }

	}

    void OnTriggerExit(Collider colliderInfo)
    {
		if (colliderInfo.tag == "RightFinger")
		{
			stay = false;
		}
    }
}
