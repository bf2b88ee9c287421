// Stand-in for the iTween tweening plug-in: MoveTo, RotateTo, Hash and Stop as the scripts call
// them. A tween is an iTween component on the tweened object. From the object's position (or euler
// rotation, each axis the short way round) at its first Update it moves toward the target over
// "time" seconds of game time, eased by "easeType" (linear, easeOutSine, default easeOutExpo), in
// world space or, with "islocal" true, local space; it lands exactly on the target, removes itself
// and sends "oncomplete" to "oncompletetarget" (default: the tweened object). Target keys:
// "position", then "x"/"y"/"z" for single axes; the axes not given keep their values at the start.
// A new tween of the same kind (move or rotate) replaces the running one, except that a request
// identical to the running one is dropped, so scripts that ask for the same move every frame still
// arrive. Stop removes every tween from the object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Hashtable args;
    bool rotate, local, begun, stopped;
    float duration, elapsed;
    Vector3 from, to;
    Func<float, float> ease;

    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0) throw new ArgumentException("iTween.Hash needs key and value pairs.");
        var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }

    public static void RotateTo(GameObject target, Vector3 eulerAngles, float time)
    {
        RotateTo(target, Hash("x", eulerAngles.x, "y", eulerAngles.y, "z", eulerAngles.z, "time", time));
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }

    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, true); }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>()) tween.Halt();
    }

    static void Launch(GameObject target, Hashtable args, bool rotate)
    {
        Func<float, float> ease = Ease(args["easeType"]?.ToString());
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            if (tween.stopped || tween.rotate != rotate) continue;
            if (Same(tween.args, args)) return;
            tween.Halt();
        }
        iTween added = target.AddComponent<iTween>();
        added.args = args;
        added.rotate = rotate;
        added.ease = ease;
    }

    static bool Same(Hashtable a, Hashtable b)
    {
        if (a.Count != b.Count) return false;
        foreach (DictionaryEntry e in a)
            if (!b.ContainsKey(e.Key) || !Equals(e.Value, b[e.Key])) return false;
        return true;
    }

    void Halt()
    {
        stopped = true;
        Destroy(this);
    }

    void Begin()
    {
        begun = true;
        local = args["islocal"] is bool isLocal && isLocal;
        duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        if (rotate) from = local ? transform.localEulerAngles : transform.eulerAngles;
        else from = local ? transform.localPosition : transform.position;
        to = args["position"] is Vector3 position ? position : from;
        for (int i = 0; i < 3; i++)
        {
            string axis = "xyz".Substring(i, 1);
            if (args.ContainsKey(axis)) to[i] = Convert.ToSingle(args[axis]);
        }
    }

    static Func<float, float> Ease(string name)
    {
        switch (name)
        {
            case "linear": return t => t;
            case "easeOutSine": return t => MathF.Sin(t * MathF.PI / 2f);
            case null:
            case "easeOutExpo": return t => 1f - MathF.Pow(2f, -10f * t);
            default: throw new ArgumentException("iTween: unsupported easeType " + name);
        }
    }

    void Update()
    {
        if (stopped) return;
        if (!begun) Begin();
        elapsed += Time.deltaTime;
        bool done = elapsed >= duration;
        Apply(done ? to : Step(ease(elapsed / duration)));
        if (!done) return;

        Halt();
        if (args["oncomplete"] is string message)
        {
            GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
            receiver.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        }
    }

    Vector3 Step(float e)
    {
        if (!rotate) return from + (to - from) * e;
        Vector3 v = from;
        for (int i = 0; i < 3; i++)
        {
            float d = (to[i] - from[i]) % 360f;
            if (d > 180f) d -= 360f;
            else if (d < -180f) d += 360f;
            v[i] += d * e;
        }
        return v;
    }

    void Apply(Vector3 v)
    {
        if (rotate && local) transform.localRotation = Quaternion.Euler(v);
        else if (rotate) transform.rotation = Quaternion.Euler(v);
        else if (local) transform.localPosition = v;
        else transform.position = v;
    }
}
