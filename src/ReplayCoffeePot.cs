/*
 * During playback, places the object at values[138..140] and rotates it by values[141..144] as x,
 * y, z, w. The pour particles play while the rotation has a nonzero z Euler angle. While either
 * hand's grasped object is "CoffeePot", the local rotation is overridden with a fixed orientation,
 * and the left hand wins if both match.
 */
using UnityEngine;

public class ReplayCoffeePot : MonoBehaviour {

    public GameObject content;
    string object_left;
    string object_right;

    private DataImporter data_importer_script;
    float[] pos = new float[3];
    float[] rot = new float[4];

    Vector3 rotation_right = new Vector3(0, 0, 0);
    Vector3 rotation_left = new Vector3(0, 180, 0);

    public GameObject pivot;

    // Use this for initialization
    void Start () {
        data_importer_script = GameObject.Find("DataImporter").GetComponent<DataImporter>();
    }

    // Update is called once per frame
    void Update () {
        if (data_importer_script.playing){

            for (int i = 0; i < 3; i++)
            {
                pos[i] = data_importer_script.values[138 + i];
            }
            for (int i = 0; i < 4; i++)
            {
                rot[i] = data_importer_script.values[141 + i];
            }

            transform.position = new Vector3(pos[0], pos[1], pos[2]);
            transform.rotation = new Quaternion(rot[0], rot[1], rot[2], rot[3]);

            // The comparison is exact, so any z tilt starts the particles. The check runs before
            // the held-object override, which therefore changes only the rendered rotation, not
            // the particle state.
            if (transform.rotation.eulerAngles.z != 0)
            {
                content.GetComponent<ParticleSystem>().Play();
            }
            else
            {
                content.GetComponent<ParticleSystem>().Stop();
            }

            object_right = data_importer_script.object_right;
            object_left = data_importer_script.object_left;

            if (object_right == "CoffeePot")
            {
                transform.localRotation = Quaternion.Euler(rotation_right);
            }
            if (object_left == "CoffeePot")
            {
                transform.localRotation = Quaternion.Euler(rotation_left);
            }

        }
    }
}
