/*
 * During playback, uses iTween to keep the object at its start for tasks 1 to 8 and raises it 0.8
 * units otherwise, including task 0 and tasks above 8.
 */
using UnityEngine;

public class ReplayCupContent : MonoBehaviour {

    private Vector3 start_position;
    private Vector3 move_position;
    private DataImporter data_importer_script;

    // Use this for initialization
    void Start () {
        data_importer_script = GameObject.Find("DataImporter").GetComponent<DataImporter>();
        start_position = transform.position;
        move_position = new Vector3(start_position.x, start_position.y + 0.8f, start_position.z);
    }
	
	// Update is called once per frame
	void Update () {

        if (data_importer_script.playing)
        {
            if (data_importer_script.taskNumber > 0 && data_importer_script.taskNumber <= 8)
            {
                iTween.MoveTo (gameObject, start_position, 1f);
            }
            else
            {
                iTween.MoveTo (gameObject, move_position, 1f);
            }
        }
    }
}
