using UnityEngine;

public class Framerate : MonoBehaviour
{

    // Use this for initialization
    void Start ()
    {
       // Playback advances by rendered frames, so this rate sets how fast records play back.
       Application.targetFrameRate = 60;
    }

    // Update is called once per frame
    void Update () {

    }
}
