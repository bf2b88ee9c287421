/*
 * During playback, copies values[169..171] into the object's world position. When playback stops,
 * it stays where it was.
 */
using UnityEngine;

public class ReplayCubeSugar : MonoBehaviour
{

    private DataImporter data_importer_script;
    float[] pos = new float[3];


    // Use this for initialization
    void Start()
    {
        data_importer_script = GameObject.Find("DataImporter").GetComponent<DataImporter>();
    }

    // Update is called once per frame
    void Update()
    {
        if (data_importer_script.playing)
        {

            for (int i = 0; i < 3; i++)
            {
                pos[i] = data_importer_script.values[169 + i];
            }

            transform.position = new Vector3(pos[0], pos[1], pos[2]);
        }

    }
}
