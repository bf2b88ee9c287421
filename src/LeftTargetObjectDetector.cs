using UnityEngine;

/// <summary>
/// Records the last movable object that the left hand's collider touched while the left fingers are
/// gripping it.
/// </summary>
public class LeftTargetObjectDetector : HandData {

	static public GameObject targetObject;



	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}


	//物体に手（当たり判定）が当たっているときにタグを探して物体の情報を取得
	//下はヒットした物体の情報（void OnTriggerEnter(Collider colliderInfo)だと困る時がある）
	void OnTriggerStay(Collider colliderInfo)
	{
		//First, Check ObjectSettings Script
		if(colliderInfo.GetComponent<ObjectSettings> ())
		{
			ObjectSettings settings = colliderInfo.GetComponent<ObjectSettings> ();
			if(settings.movable == true && settings.l_trigger == true)
			{
				targetObject = colliderInfo.gameObject;
				settings.isTouching = true;
			}
		}
	}


	/// <summary>
	/// Clears the target only when the hand leaves that same object.
	/// </summary>
	void OnTriggerExit(Collider colliderInfo)
	{
		//離れたColliderと指定しているColliderが同じならリセット
		if ( targetObject != null && colliderInfo.gameObject == targetObject )
		{
			targetObject = null;
		}
	}
}
