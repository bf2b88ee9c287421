/*
 * Pressing R starts recording. It reads the current task index from Database.Now, dispatches task
 * 0's reaction event, and then marks every earlier task from 1 to taskNum-1 as complete. Each of
 * those gets task 0's transition time and dispatches its own reaction before the current task is
 * flagged. _RESET, raised by ReactionView, fans out into the per-part reset flags and then clears
 * itself, so each reset sets them once.
 */
using UnityEngine;

public class ReactionController : EventDispatcher
{
    // 外部のScriptを参照
    [HideInInspector]
    public TaskConfiguration _TaskConfig;
    [HideInInspector]
    public Database _Database;

    private int Checking;

    // リセット関連
    public bool _RESET = false;
    public bool _FDreset = false;
    public bool _Freset = false;
    public bool _GCreset = false;
    public bool _WPreset = false;
    public bool _CPreset = false;
    public bool _Sreset = false;
    public bool _Mreset = false;
    public bool _CCreset = false;

    //タスク数
    private int taskNum;

    ///
    /// Initialization
    /// 

    protected void Awake()
    {
        // 外部Scriptの参照
        _TaskConfig = TaskConfiguration._tConfigInstance;
        // Both singletons must already exist when Awake runs, since the instances are read here.
        _Database = Database._DatabaseInstance;
    }

    ///
    /// 変数初期化
    /// 
    void Start ()
    {
        taskNum = 0;
    }

    // Update is called once per frame

    protected void Update ()
    {
		if(_RESET)
        {
            _FDreset = true;
            _Freset = true;
            _GCreset = true;
            _WPreset = true;
            _CPreset = true;
            _Sreset = true;
            _Mreset = true;
            _CCreset = true;
            _RESET = false;
        }

        // 最初のタスクを記録しはじめる
        if (Input.GetKeyDown(KeyCode.R))
        {
            taskNum = _Database.Now;
            DispatchEvent(_TaskConfig._tConfig[0].Reaction);

            // 以前のタスクが未計算の場合，まとめて計算
            if(1 != taskNum)
            {
                for (int i = 1; i < taskNum; i++)
                {
                    _Database._tMana[i].TransTime = _Database._tMana[0].TransTime;
                    _Database._tMana[i].Comp = true;
                    DispatchEvent(_TaskConfig._tConfig[i].Reaction);
                }
            }
            _Database._tMana[taskNum].Task = true;
        }
    }
}
