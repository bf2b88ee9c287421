// Stand-in for the camera-follow script of Unity's standard assets: while enabled, the camera glides
// at a steady speed toward a place above its target on the user's side and looks at the target.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;

    // The camera's place, from the target: up and back toward the user, as the main camera looks.
    static readonly Vector3 Offset = new Vector3(0f, 3f, -4f);
    const float Speed = 10f;

    void LateUpdate()
    {
        if (!target) return;
        transform.position = Vector3.MoveTowards(transform.position, target.position + Offset, Speed * Time.deltaTime);
        transform.LookAt(target);
    }
}
