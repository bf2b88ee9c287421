// Stand-in for Unity's physics, plain: rigid bodies fall and stop at the first solid collider in
// their way, box colliders with world boxes, trigger and collision messages for overlapping pairs
// each frame, and RaycastAll against the same boxes, missing the boxes the ray starts inside.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A plain physics step: a falling body moves one fixed step and is put back with zero velocity
    /// if its swept box meets another solid collider, and every overlapping pair gets trigger or
    /// collision messages.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal virtual Bounds WorldBox() { return new Bounds(transform.position, Vector3.zero); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Bounds WorldBox()
        {
            Vector3 min = Vector3.positiveInfinity, max = Vector3.negativeInfinity;
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                // The world box is the axis-aligned box around the turned corners, so a rotated
                // collider is larger here than Unity's oriented box.
                Vector3 p = transform.TransformPoint(center + Vector3.Scale(corner, size));
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
            return new Bounds { min = min, max = max };
        }
    }

    public struct Bounds
    {
        public Vector3 min, max;

        public Bounds(Vector3 center, Vector3 size) { min = center - size * 0.5f; max = center + size * 0.5f; }

        internal bool Intersects(Bounds b)
        {
            return min.x <= b.max.x && max.x >= b.min.x && min.y <= b.max.y && max.y >= b.min.y && min.z <= b.max.z && max.z >= b.min.z;
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Live()
        {
            return Player.registered.OfType<Collider>().Where(c => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy).ToList();
        }

        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        static void Move(List<Collider> all, Dictionary<Collider, Bounds> boxes)
        {
            foreach (Rigidbody body in Player.registered.OfType<Rigidbody>().Where(b => !b.destroyed && !b.isKinematic && b.gameObject.activeInHierarchy))
            {
                if (body.useGravity) body.velocity += gravity * Time.fixedDeltaTime;
                Collider own = all.FirstOrDefault(c => c.gameObject == body.gameObject && !c.isTrigger);
                // A body with no solid collider of its own gains velocity from gravity but never
                // moves, whereas in Unity it still falls.
                if (own == null) continue;
                Vector3 step = body.velocity * Time.fixedDeltaTime;
                body.transform.position += step;
                Bounds moved = own.WorldBox(), swept = new Bounds { min = Vector3.Min(boxes[own].min, moved.min), max = Vector3.Max(boxes[own].max, moved.max) };
                if (all.Any(c => c.gameObject != body.gameObject && !c.isTrigger && boxes[c].Intersects(swept)))
                {
                    body.transform.position -= step;
                    body.velocity = Vector3.zero;
                }
            }
        }

        internal static void Simulate()
        {
            List<Collider> all = Live();
            Move(all, all.ToDictionary(c => c, c => c.WorldBox()));
            var box = all.ToDictionary(c => c, c => c.WorldBox());
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    // Unity sends these messages only when a Rigidbody is involved and also sends
                    // OnCollisionStay and OnCollisionExit; here any two overlapping colliders
                    // qualify, and collisions get only OnCollisionEnter.
                    if (a.gameObject == b.gameObject || !box[a].Intersects(box[b])) continue;
                    var pair = (a, b);
                    now.Add(pair);
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!touching.Contains(pair))
                    {
                        if (trigger) Notify(a, b, "OnTriggerEnter");
                        else
                        {
                            Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                            Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
                        }
                    }
                    else if (trigger) Notify(a, b, "OnTriggerStay");
                }
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p)))
                if ((a.isTrigger || b.isTrigger) && a && b) Notify(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Notify(Collider a, Collider b, string message)
        {
            Send(a.gameObject, message, b);
            Send(b.gameObject, message, a);
        }

        static void Send(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour && c.Active && c.awoken) Player.Send(c, message, arg);
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Live())
            {
                Bounds b = c.WorldBox();
                float near = 0f, far = maxDistance;
                bool hit = true, inside = true;
                for (int k = 0; k < 3 && hit; k++)
                {
                    float o = ray.origin[k], d = ray.direction[k];
                    inside &= o > b.min[k] && o < b.max[k];
                    if (Mathf.Abs(d) < 1e-9f) { hit = o >= b.min[k] && o <= b.max[k]; continue; }
                    float t1 = (b.min[k] - o) / d, t2 = (b.max[k] - o) / d;
                    near = Mathf.Max(near, Mathf.Min(t1, t2));
                    far = Mathf.Min(far, Mathf.Max(t1, t2));
                    hit = near <= far;
                }
                if (hit && !inside) hits.Add(new RaycastHit { collider = c, distance = near });
            }
            return hits.ToArray();
        }
    }
}
