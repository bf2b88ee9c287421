/*
 * Chooses which KitchenStuff object the left hand would grab and pushes it each frame into the
 * GrabLeft on the object named HandController. A KitchenStuff object touching this trigger,
 * tracked through stay and exit events, takes priority. Otherwise the nearest one reached by
 * raycasts from this object's position is chosen.
 */
using UnityEngine;

public class TargetSphereLeft : GrabMaster
{
    public bool hit;
    public GameObject hitObject;
    public GameObject nearestObject;
    public GameObject grabTargetObject;
    public float raycastDistance;
    public GameObject target;

    void Awake()
    {
        base.Awake();
    }

    void Update()
    {
        if (hit)
        {
            grabTargetObject = hitObject;
        }
        else
        {
            grabTargetObject = SerchNearestObject(transform.position);
        }
		(GameObject.Find ("HandController")).GetComponent<GrabLeft>().targetObject = grabTargetObject;
    }

	// fingerColliderが物に接触しているとき、hit=true

	void OnTriggerStay(Collider colliderInfo)
	{
		if(colliderInfo.tag == "KitchenStuff")
		{
			hit=true;
			// With two overlapping objects, hitObject is whichever reported stay last, and leaving
			// either one clears hit even while the other still overlaps.
			hitObject = colliderInfo.gameObject;
		}
	}

	void OnTriggerExit(Collider colliderInfo)
	{
		if(colliderInfo.tag == "KitchenStuff")
		{
			hit=false;
			hitObject = null;
		}
	}

    // 掴めそうな物が（コライダーに重なり合っている状態で）複数あるとき、近くにある物を掴むため
    // 位置調整

    GameObject SerchNearestObject(Vector3 grab_position)
    {
		float nearestDistance = Mathf.Infinity ;

		GameObject[] targetObjects = GameObject.FindGameObjectsWithTag("KitchenStuff");

        foreach (GameObject targetObject in targetObjects)
        {
            Vector3 objectPosition = targetObject.transform.position;
            Ray ray = new Ray(grab_position, (objectPosition - grab_position));
            // RaycastAll returns every collider along the ray; the object's distance comes from
            // the hit whose collider name equals that object's name.
            RaycastHit[] raycastHits = Physics.RaycastAll(ray, Mathf.Infinity);
            raycastDistance = Mathf.Infinity;
            for (int j = 0; j < raycastHits.Length; j++)
            {
                if (raycastHits[j].collider.name == targetObject.name)
                {
                    raycastDistance = raycastHits[j].distance;
                    target = raycastHits[j].collider.gameObject;
                }
            }
			// A ray that hits nothing matching leaves raycastDistance infinite, so it never wins.
			if (raycastDistance < nearestDistance)
            {
                nearestObject = target;
				nearestDistance = raycastDistance;
            }
        }
        return nearestObject;
    }
}
