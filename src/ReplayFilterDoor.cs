using UnityEngine;

public class ReplayFilterDoor : MonoBehaviour
{

    //Start variable
    private DataImporter data_importer_script;
    //End variable

    private float[] pos = new float[3];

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
                // Values 175 to 177 hold the filter door's x, y and z. Only position is replayed
                // here, not rotation.
                pos[j] = data_importer_script.values[175 + j];
            }
            this.transform.position = new Vector3(pos[0], pos[1], pos[2]);
        }
    }
}
