/*
 * Replays a comma-separated recording one record at a time and publishes each record's fields for
 * other scene components to read every frame. Update reads the next line from readData while
 * playing and not paused, until readCount reaches endCount, which is either the whole file or a
 * loop range. It parses the time, task number, two grasped-object names and numeric fields 4 to
 * 183. OnGUI draws the task and hand panels, a byte-based seek slider, loop, pause and speed
 * buttons. Before playback, Browser calls Reset, then sets dataLength, loopOutCount, dataFile and
 * readData.
 */
using UnityEngine;
using System;
using System.IO;
using System.Globalization;
using UnityEngine.SceneManagement;

public class DataImporter : MonoBehaviour
{

    public string importFilename;
    /// <summary>
    /// The stream and its reader are replaced by Browser for each chosen file. Every seek moves
    /// dataFile directly and then discards readData's buffer, so the two stay in step.
    /// </summary>
    public FileStream dataFile;
    public StreamReader readData;

    /// <summary>
    /// While true, OnGUI hides the playback panels. ObjectSpawner also reads this flag to restore
    /// its props.
    /// </summary>
    [HideInInspector]
    public bool browsing;

    // Playing bool
    public bool playing;
    public bool pause;

    // Time display strings

    private string stringTime;
    private string stringTask;

    /// <summary>
    /// Record count of the current file, counted by Browser. It is the denominator of every
    /// position ratio below.
    /// </summary>
    public float dataLength;
    private string dataLine;
    /// <summary>
    /// Number of records consumed so far, used as the playback position in records. Grapher1 reads
    /// it to place its plot point.
    /// </summary>
    public float readCount;
    public float readRato;

    /// <summary>
    /// Pixel offset of the playhead marker, equal to seekbarSize times readCount / dataLength.
    /// </summary>
    public float seekbarPos;
    /// <summary>
    /// Slider value in bytes, ranging from 0 to dataFile.Length, not in records.
    /// </summary>
    public float seekPos;

    private float seekbarSize = 700;        // シークバーのサイズ
    public float seekbarRato;

    private string[] stringData;

    private GUIStyle style1;
    private GUIStyle style2;
    private GUIStyle style3;
    private GUIStyle style4;

    private GUIStyle style5;
    private GUIStyle style6;
    private GUIStyle style7;

    private GUIStyle style8;

    /// <summary>
    /// Only indices 4 to 183 are filled; fields 0 to 3 are parsed into time, taskNumber and the
    /// object names instead. Other scripts read 138–144, 169–171, 178 and 181.
    /// </summary>
    public float[] values = new float[184];

    public float time;
    public int taskNumber;
    public string object_right;
    public string object_left;
    public int confidenceRight;
    public int confidenceLeft;
    public string confLevelRight;
    public string confLevelLeft;

    string string1 = "Pause";

    /// <summary>
    /// Frame divisor. A record is read only on frames where frameCount is a multiple of it, so 3
    /// means one record every third frame, shown as "x 1 / 3". The buttons keep it between 1 and
    /// 10.
    /// </summary>
    private float replaySpeed = 1;

    public float startCount;
    public float endCount;
    public bool loopIn;
    public bool loopOut;

    /// <summary>
    /// Record counts at the loop marks, with loopInPos and loopOutPos as their pixel offsets on the
    /// seek bar.
    /// </summary>
    public float loopInCount;
    public float loopOutCount;
    public float loopInPos;
    public float loopOutPos;

    /// <summary>
    /// Counts every Update call, including paused or stopped frames, so the replaySpeed modulo is
    /// measured against real frames.
    /// </summary>
    float frameCount;

    void Start()
    {
        // Starts hidden until a file is chosen, because OnGUI's slider needs dataFile.
        browsing = true;

        // style6 and style7 start cyan, but each parsed record recolours them by confidence level.
        style1 = new GUIStyle();
        style1.normal.textColor = Color.cyan;
        style1.fontSize = 30;

        style2 = new GUIStyle();
        style2.normal.textColor = Color.cyan;
        style2.fontSize = 17;

        style3 = new GUIStyle();
        style3.normal.textColor = Color.cyan;
        style3.fontSize = 17;

        style4 = new GUIStyle();
        style4.normal.textColor = Color.green;
        style4.fontSize = 17;

        style5 = new GUIStyle();
        style5.normal.textColor = Color.green;
        style5.fontSize = 17;

        style6 = new GUIStyle();
        style6.normal.textColor = Color.cyan;
        style6.fontSize = 17;

        style7 = new GUIStyle();
        style7.normal.textColor = Color.cyan;
        style7.fontSize = 17;

        style8 = new GUIStyle();
        style8.normal.textColor = Color.green;
        style8.fontSize = 30;
    }

    // Update is called once per frame
    void Update()
    {
        frameCount++;
        if (playing == true)
            if (pause == false)
        {               

            // A loop range applies only when both marks are set; otherwise playback runs from
            // record 0 to dataLength.
            if (loopIn == true && loopOut == true)
            {
                startCount = loopInCount;
                endCount = loopOutCount;
            }
            else
            {
                startCount = 0;
                endCount = dataLength;
            }

            if (readCount < endCount)
            {
                // Example: with replaySpeed 2, frames 2, 4, 6 each read one record, halving
                // playback speed.
                if (frameCount % replaySpeed == 0)                    {

                    readCount++;
                    // Example: 250 of 1000 records gives 0.25, which puts the marker 175 px along
                    // the 700 px bar.
                    readRato = readCount / dataLength;
                    seekbarPos = seekbarSize * readRato;
                    dataLine = readData.ReadLine();
                    // Each line must hold at least 184 fields, since field 183 is parsed below.
                    stringData = dataLine.Split(char.Parse(","));
                    // Parsing with the invariant culture reads '.' as the decimal point whatever
                    // the machine's locale is.
                    time = float.Parse(stringData[0], CultureInfo.InvariantCulture);
                    // 125.6 s becomes minute 2 and second 6, shown as "02 : 06"; 59.7 s rounds to
                    // "01 : 00".
                    float minute = Mathf.RoundToInt(time) / 60;
                    float second = Mathf.RoundToInt(time) % 60;
                    string stringMinute = minute.ToString();
                    string stringSecond = second.ToString();
                    if (minute < 10)
                    {
                        stringMinute = "0" + minute.ToString();
                    }
                    if (second < 10)
                    {
                        stringSecond = "0" + second.ToString();
                    }

                    stringTime = stringMinute + " : " + stringSecond;

                    taskNumber = int.Parse(stringData[1]);

                    // Tasks 1 to 10 map to fixed labels. Any other number, including 0, gets the
                    // finishing label.
                    switch (taskNumber)
                    {
                        case 1:
                            stringTask = "青いボタンを押す";
                            break;
                        case 2:
                            stringTask = "フィルタをセットする";
                            break;
                        case 3:
                            stringTask = "コーヒーの粉を入れる";
                            break;
                        case 4:
                            stringTask = "もう一度青いボタンを押す";
                            break;
                        case 5:
                            stringTask = "水を入れる";
                            break;
                        case 6:
                            stringTask = "コーヒーポットをセットする";
                            break;
                        case 7:
                            stringTask = "赤いボタンを押す";
                            break;
                        case 8:
                            stringTask = "コーヒーをカップに注ぐ";
                            break;
                        case 9:
                            stringTask = "コーヒーに角砂糖を入れる";
                            break;
                        case 10:
                            stringTask = "コーヒーにミルクを入れる";
                            break;
                        default:
                            stringTask = "終了";
                            break;
                    }
                    // Object names are kept as raw strings. ReplayCoffeePot compares them with
                    // "CoffeePot".
                    object_right = stringData[2];
                    object_left = stringData[3];

                    for (int i = 4; i < 184; i++)
                    {
                        values[i] = float.Parse(stringData[i], CultureInfo.InvariantCulture);
                    }



                    // Example: 0.76 becomes 8, which is high and green. 0.52 becomes 5, which is
                    // medium and yellow. 0.32 becomes 3, which is low and red. A negative result
                    // matches no branch, so the previous label and colour stay.
                    confidenceRight = Mathf.RoundToInt(values[178]*10);

                    if (confidenceRight > 7)
                    {
                        confLevelRight = "高";
                        style6.normal.textColor = Color.green;
                    }
                    if (confidenceRight <= 7 && confidenceRight > 3)
                    {
                        confLevelRight = "中";
                        style6.normal.textColor = Color.yellow;
                    }
                    if (confidenceRight <= 3 && confidenceRight >= 0)
                    {
                        confLevelRight = "低";
                        style6.normal.textColor = Color.red;
                    }

                    // Same scale as the right hand, read from field 181 and applied to style7.
                    confidenceLeft = Mathf.RoundToInt(values[181]*10);

                    if (confidenceLeft > 7)
                    {
                        confLevelLeft = "高";
                        style7.normal.textColor = Color.green;
                    }
                    if (confidenceLeft <= 7 && confidenceLeft > 3)
                    {
                        confLevelLeft = "中";
                        style7.normal.textColor = Color.yellow;
                    }
                    if (confidenceLeft <= 3 && confidenceLeft >=0)
                    {
                        confLevelLeft = "低";
                        style7.normal.textColor = Color.red;
                    }
                }
            }
            else if (readCount >= endCount && loopIn && loopOut)
            {
                // Jumps back to the loop start by assuming records have equal byte length, so the
                // byte offset is file length times loopInCount / dataLength; the rest of the line
                // it lands in is skipped and counted, so the count stays on the record read next.
                readCount = startCount;
                // Example: a 100000-byte file with 1000 records and loopInCount 250 seeks to byte
                // 25000.
                long lenght = dataFile.Length;
                int seekPos = Mathf.RoundToInt(lenght * (loopInCount / dataLength));
                dataFile.Seek(seekPos, SeekOrigin.Begin);
                // StreamReader buffers ahead of the stream. Without discarding, the next ReadLine
                // would return text from the old position.
                readData.DiscardBufferedData();
                readData.ReadLine();
                readCount++;
            }
        }
    }

    /// <summary>
    /// Playback panels draw only after a file is chosen. The back button at the end draws in every
    /// state.
    /// </summary>
    void OnGUI()
    {
        if (!browsing)
        {
            GUI.Label(new Rect((Screen.width / 2) - 150, Screen.height - 120, 30, 30), "タスク" + taskNumber + " ： " + stringTask, style3);
            GUI.Label(new Rect((Screen.width / 2) + 200, Screen.height - 90, 30, 30), "- 右手 -", style3);
            GUI.Label(new Rect((Screen.width / 2) + 100, Screen.height - 70, 30, 30), "把持対象 ： ", style3);
            GUI.Label(new Rect((Screen.width / 2) + 200, Screen.height - 70, 30, 30), object_right, style4);
            GUI.Label(new Rect((Screen.width / 2) + 100, Screen.height - 40, 30, 30), "正確さ ： ", style3);
            GUI.Label(new Rect((Screen.width / 2) + 200, Screen.height - 40, 30, 30), confLevelRight + " （" + confidenceRight + "）", style6);

            GUI.Label(new Rect((Screen.width / 2) - 200, Screen.height - 90, 30, 30), "- 左手 -", style3);
            GUI.Label(new Rect((Screen.width / 2) - 300, Screen.height - 70, 30, 30), "把持対象 ： ", style3);
            GUI.Label(new Rect((Screen.width / 2) - 200, Screen.height - 70, 30, 30), object_left, style5);
            GUI.Label(new Rect((Screen.width / 2) - 300, Screen.height - 40, 30, 30), "正確さ ： ", style3);
            GUI.Label(new Rect((Screen.width / 2) - 200, Screen.height - 40, 30, 30), confLevelLeft + " （" + confidenceLeft + "）", style7);

            GUI.Label(new Rect(Screen.width - 260, Screen.height - 155, 30, 30), stringTime, style2);

            GUI.Label(new Rect((Screen.width / 2) - 360 + seekbarPos, Screen.height - 175, seekbarSize, 30), "▼", style1);

            // The old value lets a slider drag be told apart from an unchanged frame.
            float previousSeekPos = seekPos;
            Rect sliderPos = new Rect((Screen.width / 2) - 350, Screen.height - 150, seekbarSize, 30);
            seekPos = GUI.HorizontalSlider(sliderPos, seekPos, 0.0f, dataFile.Length);

            float seakbarMaxPos = dataFile.Length;

            // Example: slider at byte 50000 of 100000 with 1000 records gives readCount 500, then
            // 501 after the partial line is skipped. A click that also changes the value runs both
            // blocks below, with the same result.
            seekbarRato = seekPos / seakbarMaxPos;

            int seekbarPosInt = Mathf.RoundToInt(seekPos);

            Vector2 mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);

            // A click inside the slider, or a changed value, moves both the record count and the
            // file position; the rest of the line the seek lands in is skipped and counted.
            if (sliderPos.Contains(mousePosition) && Input.GetMouseButtonDown(0))
            {
                readCount = dataLength * seekbarRato;
                dataFile.Seek(seekbarPosInt, SeekOrigin.Begin);
                readData.DiscardBufferedData();
                readData.ReadLine();
                readCount++;
            }
            if (seekPos != previousSeekPos)
            {
                readCount = dataLength * seekbarRato;
                dataFile.Seek(seekbarPosInt, SeekOrigin.Begin);
                readData.DiscardBufferedData();
                readData.ReadLine();
                readCount++;
            }

            float replayPosY = 200;

            GUI.Label(new Rect((Screen.width - 135), (replayPosY), 60, 40), "ループ再生", style3);

            // The loop start is the current record count. Its marker offset is that count's share
            // of the 700 px bar.
            if (GUI.Button(new Rect((Screen.width - 150), (replayPosY) + 25, 60, 40), "開始"))
            {
                loopInCount = readCount;
                loopInPos = loopInCount / dataLength * seekbarSize;
                loopIn = true;
            }
            if (GUI.Button(new Rect((Screen.width - 85), (replayPosY) + 25, 60, 40), "終了"))
            {
                loopOutCount = readCount;
                // An end mark at or before the start is rejected. loopOutCount falls back to
                // dataLength and loopOut keeps its previous value.
                if (loopOutCount > loopInCount)
                {
                    loopOutPos = loopOutCount / dataLength * seekbarSize;
                    loopOut = true;
                }
                else loopOutCount = dataLength;
            }
            // Clearing both marks makes the next Update fall back to the whole file.
            if (GUI.Button(new Rect((Screen.width - 150), (replayPosY) + 70, 125, 40), "リセット"))
            {
                loopIn = false;
                loopInCount = 0;
                loopInPos = 0;
                loopOut = false;
                loopOutCount = 0;
                loopOutPos = 0;
            }

            if (loopIn)
            {
                GUI.Label(new Rect((Screen.width / 2) - 360 + loopInPos, Screen.height - 175, seekbarSize, 30), "▼", style8);
            }
            if (loopOut)
            {
                GUI.Label(new Rect((Screen.width / 2) - 360 + loopOutPos, Screen.height - 175, seekbarSize, 30), "▼", style8);
            }

            // Pausing only stops Update from reading records. The slider and loop buttons still
            // work while paused.
            if (pause == false)
            {
                string1 = "||";
                if (GUI.Button(new Rect(220, (Screen.height - 160), 30, 30), string1))
                {
                    pause = true;
                }
            }
            else
            {
                string1 = "▶";
                if (GUI.Button(new Rect(220, (Screen.height - 160), 30, 30), string1))
                {
                    pause = false;
                }
            }

            float replaySpeedPosY = 50;
            GUI.Label(new Rect((Screen.width - 130), (replaySpeedPosY) , 60, 40), "再生速度", style3);
            GUI.Label(new Rect((Screen.width - 130), (replaySpeedPosY) + 30, 60, 40), "x  1 / " + replaySpeed, style3);
            // Raising the speed lowers the frame divisor, down to 1. Lowering the speed raises it,
            // up to 10.
            if (GUI.Button(new Rect((Screen.width - 85), (replaySpeedPosY) + 60, 60, 40), "上げる"))
            {
                if (replaySpeed > 1)
                {
                    replaySpeed -= 1;
                }
            }
            if (GUI.Button(new Rect((Screen.width - 150), (replaySpeedPosY) + 60, 60, 40), "下げる"))
            {
                if (replaySpeed < 10)
                {
                    replaySpeed += 1;
                }
            }
        }

        if (GUI.Button(new Rect(0, 0, 100, 50), "戻る"))
        {
            SceneManager.LoadScene("Start");
        }

    }

    /// <summary>
    /// Clears position, loop marks and speed, but leaves pause, taskNumber, dataLength and the
    /// streams unchanged. Browser sets dataLength and loopOutCount after calling it, replacing the
    /// 0 written here.
    /// </summary>
    public void Reset ()
    {
        readCount = 0;
        seekPos = 0;
        loopIn = false; loopInCount = 0; loopInPos = 0; loopOut = false; loopOutCount = 0; loopOutPos = 0;
        replaySpeed = 1;
    }
}
