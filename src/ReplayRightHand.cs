/*
 * Every frame, with no playback check, poses the right arm and its fifteen finger joints from the
 * DataImporter's values array. The arm takes a position from slots 4 to 6 and a quaternion from
 * slots 7 to 10. Each finger reads three joint quaternions from a 12-slot block and writes them
 * onto its GameObject array. The last right-hand slot, 77, sits directly before the left hand's
 * first finger slot, 78. Start must find the importer first, and each finger array needs three
 * assigned objects.
 */
using UnityEngine;

public class ReplayRightHand : MonoBehaviour
{
    public GameObject arm;

    private float posx, posy, posz;
    private float rotx, roty, rotz, rotw;

    public string grabbed_object_name;
    public GameObject grabbed_object;

    //Start variable
    private DataImporter data_importer_script;
    //End variable

    public GameObject[] thumb = new GameObject[3];
    public GameObject[] index = new GameObject[3];
    public GameObject[] middle = new GameObject[3];
    public GameObject[] ring = new GameObject[3];
    public GameObject[] pinky = new GameObject[3];


    /// <summary>
    /// Row j holds one joint's quaternion as x, y, z, w in columns 0 to 3.
    /// </summary>
    private float[,] thumb_rotation = new float[3, 4];
    private float[,] index_rotation = new float[3, 4];
    private float[,] middle_rotation = new float[3, 4];
    private float[,] ring_rotation = new float[3, 4];
    private float[,] pinky_rotation = new float[3, 4];

    // Use this for initialization
    void Start()
    {
        data_importer_script = GameObject.Find("DataImporter").GetComponent<DataImporter>();
    }

    // Update is called once per frame
    void Update()
    {
        posx = data_importer_script.values[4];
        posy = data_importer_script.values[5];
        posz = data_importer_script.values[6];

        rotx = data_importer_script.values[7];
        roty = data_importer_script.values[8];
        rotz = data_importer_script.values[9];
        rotw = data_importer_script.values[10];

        for (int j = 0; j < 3; j++) {
            for (int i = 0; i < 4; i++) {
                // 3 * j + i + j equals 4 * j + i, so each joint takes four consecutive slots. For
                // example, index joint 1, component 2 reads 30 + 4 + 2 = 36. The thumb, index,
                // middle, ring and pinky blocks start at 18, 30, 42, 54 and 66.
                thumb_rotation[j, i] = data_importer_script.values[18 + 3 * j + i + j];
                index_rotation[j, i] = data_importer_script.values[30 + 3 * j + i + j];
                middle_rotation[j, i] = data_importer_script.values[42 + 3 * j + i + j];
                ring_rotation[j, i] = data_importer_script.values[54 + 3 * j + i + j];
                pinky_rotation[j, i] = data_importer_script.values[66 + 3 * j + i + j];
            }
        }

        // The arm is placed before the finger joints are written.
        arm.transform.position = new Vector3(posx, posy, posz);
        arm.transform.rotation = new Quaternion(rotx, roty, rotz, rotw);

        for (int i = 0; i < 3; i++) {
            // Joint rotations are set in world space, so the recorded orientation is used as is
            // rather than relative to the arm.
            thumb[i].transform.rotation = new Quaternion(thumb_rotation[i, 0], thumb_rotation[i, 1], thumb_rotation[i, 2], thumb_rotation[i, 3]);
            index[i].transform.rotation = new Quaternion(index_rotation[i, 0], index_rotation[i, 1], index_rotation[i, 2], index_rotation[i, 3]);
            middle[i].transform.rotation = new Quaternion(middle_rotation[i, 0], middle_rotation[i, 1], middle_rotation[i, 2], middle_rotation[i, 3]);
            ring[i].transform.rotation = new Quaternion(ring_rotation[i, 0], ring_rotation[i, 1], ring_rotation[i, 2], ring_rotation[i, 3]);
            pinky[i].transform.rotation = new Quaternion(pinky_rotation[i, 0], pinky_rotation[i, 1], pinky_rotation[i, 2], pinky_rotation[i, 3]);
        }

    }
}
