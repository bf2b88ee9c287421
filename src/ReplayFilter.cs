using UnityEngine;

/// <summary>
/// Moves the filter to its logged position while a recording is playing.
/// </summary>
public class ReplayFilter : MonoBehaviour
{
    private int current_task;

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
                // Values 166 to 168 of the logged frame hold the filter's x, y and z position.
                pos[j] = data_importer_script.values[166 + j];
            }
            this.transform.position = new Vector3(pos[0], pos[1], pos[2]);
        }
    }
}
