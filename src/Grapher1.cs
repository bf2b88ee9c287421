/*
 * Moves the plot object to follow DataImporter's replay. Its x advances with the record count and
 * its y follows the right-hand confidence field values[178].
 */
using UnityEngine;

public class Grapher1 : MonoBehaviour {

    private DataImporter _DataImporter;
    public GameObject plot;
    private float resolution = 100f;
    private float graphLength = 3f;
    public float x;
    public float y;

    public float count;
    public float data;

	// Use this for initialization
	void Start () {
        _DataImporter = GameObject.Find("DataImporter").GetComponent<DataImporter>();
    }
	
	// Update is called once per frame
	void Update () {
        

        count = _DataImporter.readCount;
        data = _DataImporter.values[178];
        // Each record adds 3 / 99 ≈ 0.0303 to x, so record 99 sits 3 units right of the -5 start.
        // y is the field value times 5.
        float distance = graphLength / (resolution - 1);

        x = count * distance;
        y = data * 5;

        plot.transform.localPosition = new Vector3(-5+x , y, 20f);
    }
}
