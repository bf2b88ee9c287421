/*
 * Picks the right hand's grab target each frame and writes it to GrabRight.targetObject on
 * "HandController". While a "KitchenStuff" collider stays in the trigger, that object is the
 * target. Otherwise each KitchenStuff-tagged object gets a ray from this position, and the one
 * whose own collider is hit at the shortest distance is chosen.
 */
using UnityEngine;

public class TargetSphereRight : GrabMaster
{
    public bool hit;
    public GameObject hitObject;        //ヒットしたオブジェクトを格納する
    public GameObject nearestObject;    //最も近いオブジェクトを入れる変数めんどくさかったから作った

    public GameObject grabTargetObject; //グラブ対象オブジェクト(ターゲットスフィア範囲内で最も手のひらの中心座標から近いオブジェクト)
    public float raycastDistance;

    public GameObject target;           //最短距離オブジェクトをGameObjectにして取得する

    // Use this for initialization
    private void Awake()
    {
        base.Awake();
    }
    // Update is called once per frame
    void Update () {
		if(hit)
        {
            grabTargetObject = hitObject;
        }
        else
        {
            grabTargetObject = SerchNearestObject(transform.position);
        }

        GameObject.Find("HandController").GetComponent<GrabRight>().targetObject = grabTargetObject;
    }

    /// 
    /// Trigger系
    /// 
    void OnTriggerStay(Collider colliderInfo)
    {
        // With several objects overlapping, the last one reported wins. Any exit clears hit until
        // the next stay callback sets it again.
        if (colliderInfo.tag == "KitchenStuff")
        {
            hit = true;
            hitObject = colliderInfo.gameObject;
        }
    }

    void OnTriggerExit(Collider colliderInfo)
    {
        if (colliderInfo.tag == "KitchenStuff")
        {
            hit = false;
            hitObject = null;
        }
    }


    /// <summary>
    /// Matches hits by collider name, so objects sharing a name are treated as one. nearestObject
    /// is never reset, so when no ray reaches its object the previous result is returned.
    /// </summary>
    GameObject SerchNearestObject(Vector3 grab_position)
    {
        float nearestDistance = Mathf.Infinity;//「∞」を示すInfinity 

        GameObject[] objectList = GameObject.FindGameObjectsWithTag("KitchenStuff");

        foreach (GameObject s in objectList)
        {

            Vector3 target_position = s.transform.position;

            Vector3 dir = target_position - grab_position;

            Ray ray = new Ray(grab_position, dir);                              //放つレイ determines向き・位置

            RaycastHit[] CastHit = Physics.RaycastAll(ray, Mathf.Infinity);
            raycastDistance = Mathf.Infinity;

            for (int i = 0; i < CastHit.Length; i++)
            {
                if (CastHit[i].collider.name == s.name)
                {
                    raycastDistance = CastHit[i].distance;//ここの距離測ってる
                    target = CastHit[i].collider.gameObject;//hitしたオブジェクト
                }
            }

            // A ray that hits no matching collider leaves raycastDistance infinite, so it never wins.
            if (raycastDistance < nearestDistance)
            {
                nearestObject = target;
                nearestDistance = raycastDistance;
            }
        }

        return nearestObject;
    }
}
