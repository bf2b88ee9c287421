/*
 * On a Reset event from either the reaction controller or the training button, clears the per-task
 * records in Database from index 1 to MAXLINE-1. Each record's instruction time is restored from
 * the task configuration. The controller's _RESET is then raised so the per-part flags follow on
 * its next Update. Index 0 is left unchanged.
 */
using UnityEngine;

public class ReactionView : EventDispatcher
{
    // 外部Scriptを参照
    [HideInInspector]
    public TaskConfiguration _TaskConfig;
    [HideInInspector]
    public Database _Database;

    private int initializer;

    ///
    /// 初期化
    ///
    protected void Awake()
    {
		// 外部Scriptの参照
        _TaskConfig = TaskConfiguration._tConfigInstance;
        _Database = Database._DatabaseInstance;
    }

    void Start()
    {
        // Subscriptions happen in Start because the Database reference is only set in Awake.
        _Database._ReactionCtr.AddEventListener(CustomEvent.Reset, Reset);
        _Database._TrainingButton.AddEventListener(CustomEvent.Reset, Reset);
    }

    ///
    /// リセットイベント
    /// ボタンでも，トレーニングでもリセットできるようにする
    ///
    private void Reset(System.Object sender, System.EventArgs e)
    {
        // データリセット
        initializer = 1;
        while (initializer < _TaskConfig.MAXLINE)
        {
            _Database._tMana[initializer].Task = false;
            _Database._tMana[initializer].time = 0f;
            _Database._tMana[initializer].Comp = false;
            _Database._tMana[initializer].TransTime = 0f;
            _Database._tMana[initializer].InstTime = _TaskConfig._tConfig[initializer].InstructTime;
            initializer++;
        }

        _Database._ReactionCtr._RESET = true;
    }
}
