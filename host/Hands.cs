// The tracked hands: the host plays the Leap service's part. Each kitchen scene gets a hand rig a
// side (in VR under HandControllerVR, the right model the full one), shown while that hand is
// tracked and moved as the hand commands say; the Leap stand-in reports the same hands to
// Controller.Frame().
using System.Linq;
using Leap.Unity;
using UnityEngine;

public static class Hands
{
    static readonly string[] Fingers = { "Thumb", "Index", "Middle", "Ring", "Pinky" };

    /// <summary>The rig of one side: the models (hidden until tracked) under the hand controller given.</summary>
    public static GameObject Rig(bool left, GameObject controller)
    {
        string s = left ? "L" : "R";
        var model = new GameObject(Model(left));
        model.transform.SetParent(controller.transform);
        var rigid = new GameObject("RigidRoundHand_" + s);
        rigid.transform.SetParent(controller.transform);
        var container = new GameObject("HandContainer_" + s);
        container.transform.SetParent(rigid.transform);
        var palm = new GameObject("palm_" + s);
        palm.transform.SetParent(rigid.transform);
        new GameObject("forearm_" + s).transform.SetParent(rigid.transform);
        for (int f = 0; f < 5; f++)
            for (int b = 0; b < 4; b++)
            {
                var bone = new GameObject(s + f + b) { tag = s + Fingers[f] };
                bone.transform.SetParent(container.transform, false);
                var collider = bone.AddComponent<BoxCollider>();
                collider.isTrigger = true;
                collider.size = Vector3.one * 0.3f;
            }
        rigid.AddComponent<RigidHand>().palm = palm.transform;
        model.AddComponent<RiggedHand>().palm = palm.transform;
        var trigger = model.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.center = new Vector3(0, 0, 0.9f);
        trigger.size = new Vector3(2, 1, 2.2f);
        if (left) { model.AddComponent<LeftModelController>(); model.AddComponent<LeftGrasp>(); }
        else { model.AddComponent<RightModelController>(); model.AddComponent<RightGrasp>(); }
        Pose(s, false);
        model.SetActive(false);
        rigid.SetActive(false);
        return controller;
    }

    /// <summary>Puts the finger bones of a side open, or closed toward the thumb; the tip is bone 3.</summary>
    static void Pose(string s, bool closed)
    {
        float mirror = s == "L" ? -1 : 1;
        for (int f = 0; f < 5; f++)
        {
            Vector3 tip = f == 0 ? new Vector3(-0.7f, 0, 0) : new Vector3(-0.5f + 0.2f * f, 0, closed ? 0.2f : 1.8f);
            for (int b = 0; b < 4; b++)
                Object(s + f + b).transform.localPosition = Vector3.Scale(tip * ((b + 1) / 4f), new Vector3(mirror, 1, 1));
        }
    }

    static GameObject Object(string name) { return Player.FindAny(name); }

    /// <summary>The hand model's name: in VR the right hand is PepperBaseFullRightHand.</summary>
    static string Model(bool left) { return "PepperBase" + (Scenes.VREnabled && !left ? "Full" : "Cut") + (left ? "Left" : "Right") + "Hand"; }

    static Leap.Hand Sensor(bool left) { return Leap.Controller.Tracked.FirstOrDefault(h => h.IsLeft == left); }

    /// <summary>hand R|L X Y Z: the hand appears at, or moves to, that point; hand R|L off: it is lost.</summary>
    public static bool Move(bool left, string where)
    {
        string s = left ? "L" : "R";
        GameObject model = Object(Model(left)), rigid = Object("RigidRoundHand_" + s);
        if (model == null) return false;
        if (where == "off")
        {
            model.SetActive(false);
            rigid.SetActive(false);
            Leap.Controller.Tracked.Remove(Sensor(left));
            return true;
        }
        Vector3 point = Parse(where);
        model.transform.position = point;
        Object("HandContainer_" + s).transform.position = point;
        if (Sensor(left) == null) Leap.Controller.Tracked.Add(new Leap.Hand(left) { Confidence = 1 });
        model.SetActive(true);
        rigid.SetActive(true);
        return true;
    }

    /// <summary>turn R|L X Y Z: the hand's rotation, in euler degrees.</summary>
    public static bool Turn(bool left, string euler)
    {
        GameObject container = Object("HandContainer_" + (left ? "L" : "R"));
        if (container == null) return false;
        Quaternion rotation = Quaternion.Euler(Parse(euler));
        container.transform.rotation = rotation;
        Object(Model(left)).transform.rotation = rotation;
        return true;
    }

    /// <summary>grip R|L / open R|L: the fingers close toward the thumb, or open again.</summary>
    public static bool Grip(bool left, bool closed)
    {
        if (Object("HandContainer_" + (left ? "L" : "R")) == null) return false;
        Pose(left ? "L" : "R", closed);
        Leap.Hand hand = Sensor(left);
        if (hand != null) hand.GrabStrength = hand.PinchStrength = closed ? 1 : 0;
        return true;
    }

    static Vector3 Parse(string xyz)
    {
        float[] v = xyz.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)
            .Select(w => float.Parse(w, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        return new Vector3(v[0], v[1], v[2]);
    }
}
