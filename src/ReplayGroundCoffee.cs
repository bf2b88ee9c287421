/*
 * While the DataImporter reports playback, each frame copies a recorded position and quaternion
 * from fixed slots of its values array onto this object. It then starts or stops the particle
 * system on content based on the resulting tilt. If the importer names GroundCoffee as held in a
 * hand, the local rotation is then overwritten with a fixed orientation for that hand. Start must
 * find the importer before Update can run.
 */
using UnityEngine;

public class ReplayGroundCoffee : MonoBehaviour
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
                // Position comes from slots 145 to 147, and the quaternion from the next four, 148
                // to 151.
                pos[j] = data_importer_script.values[145 + j];
            }

            for (int j = 0; j < 4; j++)
            {
                rot[j] = data_importer_script.values[148 + j];
            }
            this.transform.position = new Vector3(pos[0], pos[1], pos[2]);
            this.transform.rotation = new Quaternion(rot[0], rot[1], rot[2], rot[3]);

            // This runs before the hand override below, so it sees the recorded rotation. Only a z
            // angle of exactly 0 stops the particles.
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
            if (object_right == "GroundCoffee")
            {
                this.transform.localRotation = Quaternion.Euler(rotation_right) ;

            }
            // This is checked after the right hand, so when both hands name GroundCoffee the left
            // rotation (0, 180, 0) wins.
            if (object_left == "GroundCoffee")
            {
                this.transform.localRotation = Quaternion.Euler(rotation_left) ;
            }
            
        }
    }
}
