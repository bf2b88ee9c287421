/*
 * Each frame, logs the offset from this object to the object tagged Point. When that offset's x
 * leaves the band from -3 to 3, slides this object 0.5 units toward the Point along x. The step is
 * allowed only while x is under 10, or above -10.
 */
using UnityEngine;

public class SandboxScript : MonoBehaviour
{
    private Vector3 distanceVector;
    private Vector3 handPosition;
    private Vector3 sandboxPosition;

    // Update is called once per frame
    void Update()
    {
        handPosition = GameObject.FindWithTag("Point").transform.position;
        sandboxPosition = this.gameObject.transform.position;
        distanceVector = handPosition - sandboxPosition;

        Debug.Log(distanceVector.ToString("F4"));

        // Example: Point at x 5 and this at x 1 gives 4, so x moves to 1.5. The limit is tested
        // before stepping, so from 9.9 x still reaches 10.4.
        if (distanceVector.x > 3)
        {
            if (transform.position.x < 10)
            {
                Vector3 pos = transform.position;
                pos.x += 0.5f;
                transform.position = pos;
            }
        }

        if (distanceVector.x < -3)
        {
            if (transform.position.x > -10)
            {
                Vector3 pos = transform.position;
                pos.x -= 0.5f;
                transform.position = pos;
            }
        }
    }
}
