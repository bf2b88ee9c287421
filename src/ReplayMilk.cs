/*
 * While the DataImporter reports playback, each frame copies a recorded position and quaternion
 * from the importer's values array onto this object. It then drives the particle system on content
 * from the z tilt. Starting the particles needs a tilt above 20 degrees, but stopping them needs z
 * of exactly 0. If the importer names Milk as held in a hand, the local rotation is then replaced
 * with that hand's fixed orientation.
 */
using UnityEngine;

public class ReplayMilk : MonoBehaviour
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
                // Position comes from slots 152 to 154, and the quaternion from slots 155 to 158.
                pos[j] = data_importer_script.values[152 + j];
            }

            for (int j = 0; j < 4; j++)
            {
                rot[j] = data_importer_script.values[155 + j];
            }
            this.transform.position = new Vector3(pos[0], pos[1], pos[2]);
            this.transform.rotation = new Quaternion(rot[0], rot[1], rot[2], rot[3]);
            if (this.transform.rotation.eulerAngles.z != 0)
            {
                // eulerAngles.z lies in [0, 360), so a small backward tilt reading 350 also
                // passes. Between 0 and 20 the particle state is left as it was, so particles
                // started earlier keep running until z reads exactly 0.
                if (this.transform.rotation.eulerAngles.z > 20)
                {
                    content.GetComponent<ParticleSystem>().Play();
                }
            }
            else
            {
                content.GetComponent<ParticleSystem>().Stop();
            }

            object_right = data_importer_script.object_right;
            object_left = data_importer_script.object_left;
            if (object_right == "Milk")
            {
                this.transform.localRotation = Quaternion.Euler(rotation_right) ;

            }
            // This is checked after the right hand, so if both hands name Milk, the left rotation
            // (0, 180, 0) is the one that stays.
            if (object_left == "Milk")
            {
                this.transform.localRotation = Quaternion.Euler(rotation_left) ;
            }
        }
    }
}
