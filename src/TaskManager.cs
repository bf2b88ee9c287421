/*
 * Runs the task sequence kept in the Database singleton. Each GUI call maps the current task
 * number to a configuration row and shows that row's instruction or praise in a banner. On repaint
 * events it advances the per-task timers, plays the row's instruction sound, and, once a completed
 * task's transition time has run out, activates the next task, wrapping to task 0 after the last
 * row. Comp is only read here, as the signal that a task is done. Both singletons must be
 * registered before Awake, or the fields stay null.
 */
using UnityEngine;

public class TaskManager : MonoBehaviour
{
    public TaskConfiguration _TaskConfig;
    public Database _Database;

    public AudioSource source;

    public bool On_sound;
    public bool On_text;

    // 文字列のスタイルを定義する
    public GUIStyle style;

    protected void Awake()
    {
        _TaskConfig = TaskConfiguration._tConfigInstance;
        _Database = Database._DatabaseInstance;
    }

    private void GUImake(string title, string body)
    {
        // Three identical default-skin boxes are stacked under the titled box. At 1920×1080 the
        // banner sits at (19, 10), sized 1882 × about 249.
        GUI.Box(new Rect(Screen.width / 100, Screen.height / 100, Screen.width - (Screen.width / 100 * 2), Screen.height - (Screen.height / 1.3f)), " ", "box");
        GUI.Box(new Rect(Screen.width / 100, Screen.height / 100, Screen.width - (Screen.width / 100 * 2), Screen.height - (Screen.height / 1.3f)), " ", "box");
        GUI.Box(new Rect(Screen.width / 100, Screen.height / 100, Screen.width - (Screen.width / 100 * 2), Screen.height - (Screen.height / 1.3f)), " ", "box");
        // The title uses the custom style, set up in Start.
        GUI.Box(new Rect(Screen.width / 100, Screen.height / 100, Screen.width - (Screen.width / 100 * 2), Screen.height - (Screen.height / 1.3f)), title, style);
        GUI.Label(new Rect(Screen.width / 20, Screen.height / 20 * 3, Screen.width - (Screen.width / 20 * 2), Screen.height - (Screen.height / 20 * 2)), body, style);
    }

    private int TaskConfirm(int now)
    {
        // Starts at 0, so a task number with no matching row also resolves to row 0.
        int line = 0;

        for (int i = 0; i < _TaskConfig.MAXLINE; i++)
        {
            if (_TaskConfig._tConfig[i].TaskNum == now)
            {
                line = i;
                break;
            }
        }
        return line;
    }

    public void playSound(string clipName)
    {
        AudioClip clip = Resources.Load("VK_audio_clips/" + clipName) as AudioClip;
        if (clip != null)
        {
            // Comparing with the clip already assigned stops the per-frame calls from restarting a
            // playing clip. On_sound mutes new clips without stopping one that is already playing.
            if (!(clip == source.clip) && On_sound)
            {
                source.clip = clip;
                source.Play();
                Debug.Log("Task sound played : " + source.clip.name);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // Every scene start resets the task counter to task 0.
        _Database.Now = 0;
        _Database.errorlessTime = 3;

        style.fontSize = 40;
        style.normal.textColor = Color.white;
        Debug.Log("Scene : " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    void OnGUI()
    {
        // Recomputed on every call. _tMana is indexed by the task number Now, while _tConfig and
        // _tAudio use the row NowLine.
        _Database.NowLine = TaskConfirm(_Database.Now);
        if (On_text && _Database.on_inst)
        {
            TaskConfiguration.taskConfig row = _TaskConfig._tConfig[_Database.NowLine];
            // A completed task shows its praise text, and an active one shows its instruction.
            GUImake(row.TaskNum.ToString(), _Database._tMana[_Database.Now].Comp ? row.praise : row.Instruction);
        }
        //タスクが始まった
        // Unity calls OnGUI for several events a frame; the timers count once, on the repaint.
        if (StartMenu.SFLAG != 0 && Event.current.type == EventType.Repaint)
        {
            if (_Database._tMana[_Database.Now].Task == true && _Database._tMana[_Database.Now].Comp == false)
            {
                _Database._tMana[_Database.Now].time += Time.deltaTime;

                // _tMana[0].InstTime is the floor. The countdown and the sound run only while the
                // current task's InstTime is above it, and task 0 never plays a sound.
                if (_Database._tMana[_Database.Now].InstTime > _Database._tMana[0].InstTime)
                {
                    _Database._tMana[_Database.Now].InstTime -= Time.deltaTime;

                    if (_Database.Now != 0 && _Database.on_inst)
                    {
                        playSound(_TaskConfig._tAudio[_Database.NowLine].Sound);
                    }
                }
            }
        }

        if (_Database._tMana[_Database.Now].Comp == true && Event.current.type == EventType.Repaint)
        {
            _Database.ErrorFlag = 0;
            _Database._tMana[_Database.Now].TransTime += Time.deltaTime;

            // This means TransTime >= _tMana[0].TransTime, so row 0 sets the transition delay for
            // every task.
            if (!(_Database._tMana[_Database.Now].TransTime < _Database._tMana[0].TransTime))
            {
                _Database._tMana[_Database.Now].Task = false;

                //タスクの更新
                _Database.Now++;

                // Example: with MAXLINE 5 and Now 4, Now becomes 5, which exceeds 4, so the
                // sequence wraps back to task 0 and reactivates it.
                if (_Database.Now > _TaskConfig.MAXLINE - 1)
                {
                    _Database._tMana[0].Task = true;
                    _Database.Now = 0;
                }
                else
                {
                    _Database._tMana[_Database.Now].Task = true;
                }
            }
        }
    }
}
