// Stand-in for the Standard Assets SmoothFollow camera script: each LateUpdate the camera's yaw and
// height are damped toward the target's, it is placed `distance` behind the target along the damped
// yaw, and it looks at the target.
using System;
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 10f;
    public float height = 5f;
    public float heightDamping = 2f;
    public float rotationDamping = 3f;

    void LateUpdate()
    {
        if (!target) return;

        float yaw = LerpAngle(transform.eulerAngles.y, target.eulerAngles.y, rotationDamping * Time.deltaTime);
        float y = Lerp(transform.position.y, target.position.y + height, heightDamping * Time.deltaTime);

        Vector3 position = target.position - Quaternion.Euler(0f, yaw, 0f) * Vector3.forward * distance;
        transform.position = new Vector3(position.x, y, position.z);
        transform.LookAt(target);
    }

    static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }

    // Lerp between angles in degrees the short way round.
    static float LerpAngle(float a, float b, float t)
    {
        float d = (b - a) % 360f;
        if (d > 180f) d -= 360f;
        else if (d < -180f) d += 360f;
        return Lerp(a, a + d, t);
    }
}
