/*
 * Draws field 178 of the first dataLength records from readData as a LineRenderer line, spaced
 * evenly over 2 units of x. Update rebuilds the points whenever the record count changes, and the
 * Graph button rebuilds them on demand. Each rebuild reads further lines from the shared reader,
 * so a second build plots the records after the first batch. CreatePoints reads the same field
 * into particles, with x shifted by -1, y halved and colour taken from the value.
 */
using UnityEngine;
using System.IO;
using System.Globalization;

public class Grapher_old : MonoBehaviour
{
    public FileStream dataFile;
    public StreamReader readData;

    string dataLine;
    private string[] stringData;

    public float[] data1;
    public float dataLength;
    private int resolution;
    private int currentResolution;
    private ParticleSystem.Particle[] points;

    private LineRenderer lineRenderer;

    public float[] values = new float[184];

    private float plotSize = 0.02f;

    float graphLength = 2;
    /// <summary>
    /// Holds at most 1000 points, so dataLength must not exceed 1000.
    /// </summary>
    public Vector3[] plotPos = new Vector3[1000];

    private void Awake()
    {
        lineRenderer = GetComponent<LineRenderer>();
    }

    // Use this for initialization
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        // The cast truncates the float count, so 12.0 records give 12 vertices.
        resolution = (int)dataLength;
        lineRenderer.SetVertexCount(resolution);
        // The end points below need two records; with fewer there is no line to draw.
        if (resolution < 2) return;

        if (currentResolution != resolution)
        {
            SetPlotPos();
        }


        lineRenderer.SetPosition(0, plotPos[2]);
        for (int i = 1; i < resolution; i++)
        {
            lineRenderer.SetPosition(i, plotPos[i]);
        }
        lineRenderer.SetPosition(resolution - 1, plotPos[resolution-2]);
    }

    void OnGUI()
    {

        if (GUI.Button(new Rect(220, (Screen.height - 300), 30, 30), "Graph"))
        {
            SetPlotPos();
        }
    }

    void SetPlotPos()
    {
        currentResolution = resolution;
        // Example: 5 records give a spacing of 0.5, placing x at 0, 0.5, 1, 1.5 and 2.
        float distance = graphLength / (resolution - 1);
        for (int i = 0; i < resolution; i++)
        {
            dataLine = readData.ReadLine();
            stringData = dataLine.Split(char.Parse(","));

            float x = i * distance;
            float y = float.Parse(stringData[178], CultureInfo.InvariantCulture);

            plotPos[i] = new Vector3(x, y, 1);

        }
    }


    public void CreatePoints()
    {

        currentResolution = resolution;

        points = new ParticleSystem.Particle[resolution];



        float distance = graphLength / (resolution - 1);
        for (int i = 0; i < resolution; i++)
        {

            dataLine = readData.ReadLine();
            stringData = dataLine.Split(char.Parse(","));

            float x = i * distance;
            float y = float.Parse(stringData[178], CultureInfo.InvariantCulture);

            points[i].position = new Vector3(-1 + x, (y * 0.5f), 0.1f);
            points[i].startColor = new Color(y, 0f, (1/y));
            points[i].startSize = plotSize;

            Debug.Log(i);
        }
    }

}
