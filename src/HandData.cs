/*
 * Each frame, copies the pose of the rendered right and left hands into static fields that any
 * other script can read, finding the hand objects by their names in the scene. For the same hand
 * it adds confidence, grab strength and pinch strength from the Leap Motion Controller's current
 * frame. A hand is read only when its controller object, its base object and its RigidRoundHand
 * object are all present; otherwise its position and Leap values are zeroed. The left hand is
 * handled twice per Update, and the outcome of the second check is the one that remains.
 */
using UnityEngine;
using Leap;
using System.Collections.Generic;

public class HandData : MonoBehaviour{
    
	public static Vector3 r_handPos;
	public static Vector3 l_handPos;
	public static Quaternion r_handRot;
	public static Quaternion l_handRot;
	/// <summary>
	/// Indexed by finger 0 to 4; filled from the objects named with joint index 3.
	/// </summary>
	public static Vector3[] r_fingerPos = new Vector3[5];
	public static Vector3[] l_fingerPos = new Vector3[5];
	/// <summary>
	/// Indexed [finger, joint], with finger 0–4 and joint 0–2, matching the objects named R or L
	/// followed by those two digits.
	/// </summary>
	public static Quaternion[,] r_fingerRot = new Quaternion[5, 3];
	public static Quaternion[,] l_fingerRot = new Quaternion[5, 3];
    public static Quaternion r_forearmRot;
    public static Quaternion l_forearmRot;


    /// <summary>
    /// Created in Start, which Unity runs before the first Update, so GetHandInfo has a controller
    /// to poll.
    /// </summary>
    private Controller controller;

    private Leap.Hand r_hand;
    private Leap.Hand l_hand;

    public static float r_confidence;
    public static float l_confidence;
    public static float r_grabStrength;
    public static float l_grabStrength;
    public static float r_pinchStrength;
    public static float l_pinchStrength;

    // Use this for initialization
	void Start () {
        controller = new Controller();
	}

    private void Update() {

        // The right hand is read with either RightHandController and the cut base, or
        // HandControllerVR and the full base; any other setup zeroes both hands below.
        if (((GameObject.Find("RightHandController") != null) && GameObject.Find("PepperBaseCutRightHand") != null)
            || ((GameObject.Find("HandControllerVR") != null) && GameObject.Find("PepperBaseFullRightHand") != null)) {
            if (GameObject.Find("RigidRoundHand_R") != null) {
                r_handPos = GameObject.Find("HandContainer_R").transform.position;
                r_handRot = GameObject.Find("HandContainer_R").transform.rotation;

                for (int i = 0; i <= 4; i++) {
                    // For finger 2 this looks up "R23"; every named object must exist, since Find
                    // then returns null and .transform would throw.
                    r_fingerPos[i] = GameObject.Find("R" + i + "3").transform.position;
                }

                for (int i = 0; i < 5; i++)
                    for (int j = 0; j < 3; j++)
                        r_fingerRot[i, j] = GameObject.Find("R" + i + j).transform.rotation;

                GetHandInfo("Right");
            }

            if (GameObject.Find("RigidRoundHand_L") != null) {
                l_handPos = GameObject.Find("HandContainer_L").transform.position;
                l_handRot = GameObject.Find("HandContainer_L").transform.rotation;

                for (int i = 0; i <= 4; i++) {
                    l_fingerPos[i] = GameObject.Find("L" + i + "3").transform.position;
                }

                for (int i = 0; i < 5; i++)
                    for (int j = 0; j < 3; j++)
                        l_fingerRot[i, j] = GameObject.Find("L" + i + j).transform.rotation;

                GetHandInfo("Left");
            }
        } else {
            r_handPos = Vector3.zero;
            ResetHandInfo("Right");

            l_handPos = Vector3.zero;
            ResetHandInfo("Left");
        }

        // Checked after the block above, so when this fails it zeroes left-hand values that block
        // may have just set; rotations and finger data keep their last values.
        if (((GameObject.Find("LeftHandController") != null) || (GameObject.Find("HandControllerVR") != null))
            && GameObject.Find("PepperBaseCutLeftHand") != null && GameObject.Find("RigidRoundHand_L") != null) {
            l_handPos = GameObject.Find("HandContainer_L").transform.position;
            l_handRot = GameObject.Find("HandContainer_L").transform.rotation;

            for (int i = 0; i <= 4; i++) {
                l_fingerPos[i] = GameObject.Find("L" + i + "3").transform.position;
            }

            for (int i = 0; i < 5; i++)
                for (int j = 0; j < 3; j++)
                    l_fingerRot[i, j] = GameObject.Find("L" + i + j).transform.rotation;

            GetHandInfo("Left");
        } else {
            l_handPos = Vector3.zero;
            ResetHandInfo("Left");
        }

    }

    private void GetHandInfo(string handedness) {
        Frame frame = controller.Frame();
        List<Leap.Hand> hands = frame.Hands;

        if (handedness == "Right") {
            r_hand = null;
            // If several hands are flagged IsRight, the last one in the list wins.
            for (int i = 0; i < hands.Count; i++) {
                if (hands[i].IsRight) {
                    r_hand = hands[i];
                }
            }

            // With no matching hand, the previous confidence and strength values stay unchanged.
            if (r_hand != null) {
                r_confidence = r_hand.Confidence;
                r_grabStrength = r_hand.GrabStrength;
                r_pinchStrength = r_hand.PinchStrength;
            }
        }
        else {
            l_hand = null;

            for (int i = 0; i < hands.Count; i++) {
                if (hands[i].IsLeft) {
                    l_hand = hands[i];
                }
            }

            if (l_hand != null) {
                l_confidence = l_hand.Confidence;
                l_grabStrength = l_hand.GrabStrength;
                l_pinchStrength = l_hand.PinchStrength;
            }
        }
    }

    /// <summary>
    /// Zeroes only the Leap values; pose fields are untouched here.
    /// </summary>
    private void ResetHandInfo(string handedness) {
        if (handedness == "Right") {
            r_confidence = 0f;
            r_grabStrength = 0f;
            r_pinchStrength = 0f;
        }
        else {
            l_confidence = 0f;
            l_grabStrength = 0f;
            l_pinchStrength = 0f;
        }
    }
}
