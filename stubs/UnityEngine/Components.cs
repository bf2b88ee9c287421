// Stand-in for Unity's built-in components that the scripts use: audio, animator, renderers and
// materials, lights, cameras, particles, rigid bodies, the UI graphics, the NavMeshAgent, and the
// VR settings. They keep their flags and values; AudioSource tells the host what it plays, and
// NavMeshAgent walks straight to its destination once one is set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; internal set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        float startedAt = float.NaN;

        public AudioClip clip;

        public void Play()
        {
            startedAt = Time.time;
            Player.Output("Playing clip " + (clip == null ? "(none)" : clip.name));
        }

        public void Stop() { startedAt = float.NaN; }

        public bool isPlaying { get { return clip != null && Time.time - startedAt < clip.length; } }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) { bools[name] = value; }
        /// <summary>
        /// A name that was never set reads as false here, and SetBool adds any name it is given;
        /// Unity's Animator knows only the parameters of its controller and warns about any other
        /// name.
        /// </summary>
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        Material shared;

        public Material material
        {
            get { return shared ??= new Material { name = "Default-Material" }; }
            set { shared = value == null ? null : new Material { name = value.name + " (Instance)", color = value.color }; }
        }
    }

    public class LineRenderer : Renderer
    {
        readonly List<Vector3> points = new List<Vector3>();

        public void SetVertexCount(int count)
        {
            while (points.Count < count) points.Add(Vector3.zero);
            points.RemoveRange(count, points.Count - count);
        }

        public void SetPosition(int index, Vector3 position) { points[index] = position; }
    }

    public class Light : Behaviour { }

    public class Camera : Behaviour
    {
        float fieldOfView = 60f;
        public Rect rect = new Rect(0, 0, 1, 1);

        // The main camera: the first active one tagged MainCamera, else the first active one.
        public static Camera current
        {
            // Unity's Camera.current is the camera rendering at that moment, meant for rendering
            // callbacks; this stub returns a camera whenever any camera is active.
            get { return FindActive(c => c.tag == "MainCamera") ?? FindActive(c => true); }
        }

        static Camera FindActive(System.Func<Camera, bool> match)
        {
            foreach (GameObject go in Player.Objects())
                if (go.GetComponent<Camera>() is Camera c && c.isActiveAndEnabled && match(c)) return c;
            return null;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float w = rect.width * Screen.width, h = rect.height * Screen.height;
            float half = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * p.z;
            return new Vector3(rect.x * Screen.width + (p.x / (half * w / h) + 1f) * 0.5f * w,
                rect.y * Screen.height + (p.y / half + 1f) * 0.5f * h, p.z);
        }
    }

    public class ParticleSystem : Component
    {
        bool playing;

        public struct Particle
        {
            public Vector3 position;
            public Color startColor;
            public float startSize;
        }

        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public bool isPlaying { get { return playing; } }
    }

    public enum ForceMode { Acceleration }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // The velocity changes at once, and nothing here moves the body by it or applies
            // gravity; Unity applies the force in the next physics step and moves the body by its
            // velocity.
            if (!isKinematic) velocity += force * Time.fixedDeltaTime;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        Vector3 target;
        bool hasPath;

        /// <summary>Where the agent walks; it has no path, and stays where it is, until one is set.</summary>
        public Vector3 destination { get { return target; } set { target = value; hasPath = true; } }

        public void SetDestination(Vector3 target) { destination = target; isStopped = false; }
        public void Stop() { isStopped = true; }
        public void Resume() { isStopped = false; }

        void Update()
        {
            if (hasPath && !isStopped) transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        }
    }
}

namespace UnityEngine.VR
{
    public enum VRDeviceType { Oculus }

    public static class VRSettings
    {
        public static bool enabled { get; set; }
        public static float renderScale { get; set; } = 1f;
        public static VRDeviceType loadedDevice { get; set; }
    }
}
