/*
 * While the DataImporter reports playback, each frame copies a recorded position and quaternion
 * onto this object from the block right after Milk's. Any z tilt other than exactly 0 plays the
 * particle system on content, and z of 0 stops it. If the importer names WaterPot as held in a
 * hand, the local rotation is then replaced with that hand's fixed orientation. Start must find
 * the importer before Update runs.
 */
using UnityEngine;

public class ReplayWaterPot : MonoBehaviour
{
    //Start variable
    private DataImporter data_importer_script;
    //End variable

    private float[] pos = new float[3];
    private float[] rot = new float[4];

    public GameObject content;

    private string object_left;
    private string object_right;

    public GameObject pivot;
    private Vector3 rotation_right = new Vector3(0, 0, 0);
    private Vector3 rotation_left = new Vector3(0, 180, 0);

    // Use this for initialization
    void Start()
    {
        data_importer_script = GameObject.Find("DataImporter").GetComponent<DataImporter>();
    }

    // Update is called once per frame
    void Update()
    {
        if (data_importer_script.playing == true)
        {
            for (int j = 0; j < 3; j++)
            {
                // Position comes from slots 159 to 161, and the quaternion from slots 162 to 165.
                pos[j] = data_importer_script.values[159 + j];
            }

            for (int j = 0; j < 4; j++)
            {
                rot[j] = data_importer_script.values[162 + j];
            }
            this.transform.position = new Vector3(pos[0], pos[1], pos[2]);
            this.transform.rotation = new Quaternion(rot[0], rot[1], rot[2], rot[3]);
            // This runs before the hand override below, so it tests the recorded rotation rather
            // than the fixed one.
            if (this.transform.rotation.eulerAngles.z != 0)
            {
                content.GetComponent<ParticleSystem>().Play();

            }
            else
            {
                content.GetComponent<ParticleSystem>().Stop();
            }

            object_right = data_importer_script.object_right;
            object_left = data_importer_script.object_left;
            if (object_right == "WaterPot")
            {
                this.transform.localRotation = Quaternion.Euler(rotation_right) ;

            }
            // The left hand is checked last, so it wins when both hands name WaterPot.
            if (object_left == "WaterPot")
            {
                this.transform.localRotation = Quaternion.Euler(rotation_left) ;
            }
            
        }
    }
}
