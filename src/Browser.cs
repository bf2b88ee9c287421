using UnityEngine;
using System.IO;

/// <summary>
/// Toggles a file browser and, once a file is chosen, counts its lines and gives DataImporter a
/// fresh stream to replay.
/// </summary>
public class Browser : MonoBehaviour
{

    public GUISkin[] skins;
    public Texture2D file;
    public Texture2D folder;
    public Texture2D back;
    public Texture2D drive;

    private bool browsing = true;
    public float dataLength;

    private string dataLine;

    public string[] stringData = new string[184];
    public float[] values = new float[6];
    string string1 = "Open Browser";

    private DataImporter data_importer_script;

    private FileBrowser fb = new FileBrowser();

    void Start()
    {
        fb.guiSkin = skins[0]; // set the starting skin
        fb.fileTexture = file; // set the texture to be used for files (optional)
        fb.directoryTexture = folder; //       ''        ''    ''   for directories (optional)
        fb.backTexture = back;
        fb.driveTexture = drive;

        data_importer_script = GameObject.Find("DataImporter").GetComponent<DataImporter>();
    }

    void OnGUI()
    {

        if (GUI.Button(new Rect(0, Screen.height - 50, 180, 50), string1))     // Open File Browser
        {
            // Opening the browser stops playback and sets the task number to 0; closing it resumes
            // playback, once a file has been chosen.
            if (browsing == false)
            {
                browsing = true;
                data_importer_script.browsing = true;
                data_importer_script.playing = false;
                data_importer_script.taskNumber = 0;
            }
            else if (data_importer_script.dataFile != null)
            {
                browsing = false;
                data_importer_script.browsing = false;
                data_importer_script.playing = true;
            }
        }

        if (browsing)
        {
            string1 = "ブラウザを閉じる";
            // draw the file browser
            if (fb.draw() && fb.outputFile != null) // true is returned when a file has been selected or the escape key was pressed, which chooses none
            {
                // read loop streamreader, get its length
                StreamReader measureData = new StreamReader(fb.outputFile.OpenRead());
                // First pass only counts lines; dataLength becomes the number of records used for
                // seek and loop maths.
                while (measureData.Peek() >= 0)
                {
                    dataLine = measureData.ReadLine();
                    stringData = dataLine.Split(',');
                    dataLength++;
                }
                measureData.Close();

                // Reset runs before the new length is set, and loopOutCount is set to the full
                // length so the loop end covers the whole file.
                data_importer_script.Reset();           // データインポート側をリセット
                data_importer_script.dataLength = dataLength;
                data_importer_script.loopOutCount = dataLength;

                // separate Stream for Streamreader; the last file's is closed
                if (data_importer_script.readData != null) data_importer_script.readData.Close();
                data_importer_script.dataFile = fb.outputFile.OpenRead();
                data_importer_script.readData = new StreamReader(data_importer_script.dataFile);

                // Cleared so the next file counts from zero.
                dataLength = 0;
                data_importer_script.browsing = false;
                data_importer_script.playing = true;
                browsing = false;
            }
        }
        else
        {
            string1 = "ブラウザを開く";
        }
    }

}
