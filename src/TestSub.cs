/*
 * Keyboard test harness for the copy hand. J turns the copy arm to the push pose, K turns every
 * finger joint to the push pose, and L logs the current world rotations so pose values can be read
 * off.
 */
using UnityEngine;

public class TestSub : SubMaster
{
    /// <summary>
    /// Never assigned, so it stays 0 and every RotateTo below applies its pose at once.
    /// </summary>
    private float RotationTime;

    void Awake()
    {
        base.Awake();
    }

    // Update is called once per frame
    void Update()
    {
        //移動テスト
        if (Input.GetKeyDown(KeyCode.J))
        {
            iTween.RotateTo(_Database._Sub2Arm, _Database.PushArm, RotationTime);
        }
        //回転テスト
        if (Input.GetKeyDown(KeyCode.K))
        {
            for (int i = 0; i < 3; i++)
            {
                iTween.RotateTo(_Database.Sub2_thumb[i], _Database.PushThumb[i], RotationTime);
                iTween.RotateTo(_Database.Sub2_index[i], _Database.PushIndex[i], RotationTime);
                iTween.RotateTo(_Database.Sub2_middle[i], _Database.PushMiddle[i], RotationTime);
                iTween.RotateTo(_Database.Sub2_ring[i], _Database.PushRing[i], RotationTime);
                iTween.RotateTo(_Database.Sub2_pinky[i], _Database.PushPinky[i], RotationTime);
            }
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            Debug.Log(_Database._Sub2Arm.transform.rotation);
            // One log line per finger, with its three joints' world rotations joined by commas in
            // index order 0 to 2.
            Debug.Log(_Database.Sub2_thumb[0].transform.rotation + "," + _Database.Sub2_thumb[1].transform.rotation + "," + _Database.Sub2_thumb[2].transform.rotation);
            Debug.Log(_Database.Sub2_index[0].transform.rotation + "," + _Database.Sub2_index[1].transform.rotation + "," + _Database.Sub2_index[2].transform.rotation);
            Debug.Log(_Database.Sub2_middle[0].transform.rotation + "," + _Database.Sub2_middle[1].transform.rotation + "," + _Database.Sub2_middle[2].transform.rotation);
            Debug.Log(_Database.Sub2_ring[0].transform.rotation + "," + _Database.Sub2_ring[1].transform.rotation + "," + _Database.Sub2_ring[2].transform.rotation);
            Debug.Log(_Database.Sub2_pinky[0].transform.rotation + "," + _Database.Sub2_pinky[1].transform.rotation + "," + _Database.Sub2_pinky[2].transform.rotation);
        }
    }
}
