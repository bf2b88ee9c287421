/*
 * Each frame casts a ray from the "RArm" object toward "Milk" and records both the distance along
 * the ray to Milk's collider and the straight-line distance to that object.
 */
using UnityEngine;


public class RaycastTest : MonoBehaviour
{

	public Vector3 pos1 ;
	public Vector3 pos2 ;
	public GameObject obj;
	public GameObject target;
	public float distance;
	public float distance_fixed;
	

	
	void Start () {
	}

	// Update is called once per frame
	void Update () {

		obj = GameObject.Find ("Milk");

		// When "RArm" is absent, pos1 keeps its previous value.
		if (GameObject.Find ("RArm") != null) {
						pos1 = GameObject.Find ("RArm").transform.position;
				}
		pos2 = obj.transform.position;
		
		Ray ray = new Ray (pos1, (pos2-pos1));
		RaycastHit[] hits = Physics.RaycastAll (ray,Mathf.Infinity);
		for(int i=0; i < hits.Length; i++){
			// If several hits match the name, the last one in the array wins.
			if(hits[i].collider.name == obj.name){
				target = hits[i].collider.gameObject;
				distance_fixed = hits[i].distance;
			}
		}

		// This measures to the object's transform position, not to the surface point that the ray
		// hit.
		distance = (pos1 - target.transform.position).magnitude;
	}
}
