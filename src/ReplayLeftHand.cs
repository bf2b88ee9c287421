/*
 * Every frame, with no playback check, poses the left arm and its fifteen finger joints from the
 * DataImporter's values array. The arm takes a position from slots 11 to 13 and a quaternion from
 * slots 14 to 17. Each finger reads three joint quaternions from its own 12-slot block and writes
 * them onto the matching entries of its GameObject array. Start must find the importer first, and
 * each finger array needs three assigned objects, or the writes throw.
 */
using UnityEngine;

public class ReplayLeftHand : MonoBehaviour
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
       posx = data_importer_script.values[11];
        posy = data_importer_script.values[12];
        posz = data_importer_script.values[13];

       rotx = data_importer_script.values[14];
        roty = data_importer_script.values[15];
        rotz = data_importer_script.values[16];
        rotw = data_importer_script.values[17];

        for (int j = 0; j < 3; j++) {
            for (int i = 0; i < 4; i++) {
                // 3 * j + i + j equals 4 * j + i, so each joint takes four consecutive slots. For
                // example, thumb joint 2, component 3 reads 78 + 8 + 3 = 89. The index, middle,
                // ring and pinky blocks start 12 slots apart, at 90, 102, 114 and 126, and end at
                // 137.
                thumb_rotation[j, i] = data_importer_script.values[78 + 3 * j + i + j];
                index_rotation[j, i] = data_importer_script.values[90 + 3 * j + i + j];
                middle_rotation[j, i] = data_importer_script.values[102 + 3 * j + i + j];
                ring_rotation[j, i] = data_importer_script.values[114 + 3 * j + i + j];
                pinky_rotation[j, i] = data_importer_script.values[126 + 3 * j + i + j];
            }
        }

        // The arm is placed before the finger joints are written.
        arm.transform.position = new Vector3(posx, posy, posz);
        arm.transform.rotation = new Quaternion(rotx, roty, rotz, rotw);

        for (int i = 0; i < 3; i++) {
            // Joint rotations are set in world space, so the recorded orientation is applied as is
            // rather than relative to the arm's pose.
            thumb[i].transform.rotation = new Quaternion(thumb_rotation[i, 0], thumb_rotation[i, 1], thumb_rotation[i, 2], thumb_rotation[i, 3]);
            index[i].transform.rotation = new Quaternion(index_rotation[i, 0], index_rotation[i, 1], index_rotation[i, 2], index_rotation[i, 3]);
            middle[i].transform.rotation = new Quaternion(middle_rotation[i, 0], middle_rotation[i, 1], middle_rotation[i, 2], middle_rotation[i, 3]);
            ring[i].transform.rotation = new Quaternion(ring_rotation[i, 0], ring_rotation[i, 1], ring_rotation[i, 2], ring_rotation[i, 3]);
            pinky[i].transform.rotation = new Quaternion(pinky_rotation[i, 0], pinky_rotation[i, 1], pinky_rotation[i, 2], pinky_rotation[i, 3]);
        }

    }
}
