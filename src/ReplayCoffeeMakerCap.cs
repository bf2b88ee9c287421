/*
 * During playback, uses iTween to slide the object 2 units along -x over 1 second while the
 * replayed task is 5, and back to its start otherwise.
 */
using UnityEngine;

public class ReplayCoffeeMakerCap : MonoBehaviour
{

    private Vector3 start_position;
    private Vector3 move_position;
    private DataImporter data_importer_script;


    // Use this for initialization
    void Start()
    {
        data_importer_script = GameObject.Find("DataImporter").GetComponent<DataImporter>();
        start_position = transform.position;
        move_position = new Vector3(start_position.x - 2, start_position.y, start_position.z);
    }

    // Update is called once per frame
    void Update()
    {
        if (data_importer_script.playing)
        {
            if (data_importer_script.taskNumber == 5)
            {
                iTween.MoveTo (gameObject, move_position, 1f);
            }
            else {
                iTween.MoveTo(gameObject, start_position, 1f);
            }
        }

    }
}
