/*
 * Chooses which prompt the avatar gives, once per frame. It gathers hand, avatar and target
 * distances, the task phase from Database task records, a grabbed check from the base class and
 * the prompt level stored in Database. It then writes the chosen state string to
 * Database._AvatarState and fires the matching event. A completed task takes precedence over the
 * prompt level.
 */
using UnityEngine;

public class AvatarDecisionMarking : AvatarMaster
{
    private float AvatarHandDis;    // アバターの位置とHandの位置の距離を格納する変数.
    private float AvatarTargetDis;  // アバターの位置とターゲットの位置の距離を格納する変数.
    private float TargetHandDis;    // ターゲットの位置とHandの位置の距離を格納する変数.

    private bool coroutineStarted = false;   // 現在までにアバターに追従するcoroutine関数を生成したかどうかのフラグ変数.
    private int DisFlag;    // AvatarHandDis,AvatarTargetDis, TargetHandDisの関係を格納するフラグ変数.
    private int TaskFlag;   // 引き運動作,押し運動作,感謝のプロンプトを与えるフラグ変数.
    private int ErrorLessState; // 0:言語のプロンプト1　1:言語のプロンプト2　2:誘導のプロンプト　3:協力のプロンプト　4:自動完了のプロンプト　のフラグ変数.
    private bool grabbedFlag;   // ターゲットの状態を格納するフラグ変数.

    void Awake()
    {
        base.Awake();
    }


    // 10 : Handが検出されていないとき.
    // 1 : アバターに近づく, または, ターゲットに近づくとき.
    // 0 : アバターから離れ, かつ, ターゲットと離れているとき.
    private int _CompareDistance()
    {
        // Distances use only x and z, ignoring height.
        AvatarTargetDis = Mathf.Sqrt(Mathf.Pow(transform.position.x - _Database._Target.position.x, 2) + Mathf.Pow(transform.position.z - _Database._Target.transform.position.z, 2));

        if (_Database.HandGet != "Null")
        {
            AvatarHandDis = Mathf.Sqrt(Mathf.Pow(_Database._RiggedHand.palm.position.x - transform.position.x, 2) + Mathf.Pow(_Database._RiggedHand.palm.position.z - transform.position.z, 2));
            TargetHandDis = Mathf.Sqrt(Mathf.Pow(_Database._RiggedHand.palm.position.x - _Database._Target.transform.position.x, 2) + Mathf.Pow(_Database._RiggedHand.palm.position.z - _Database._Target.transform.position.z, 2));
        }
        else
        {
            // 100 marks an undetected hand; a measured distance of exactly 100 would also return
            // 10.
            AvatarHandDis = 100;
            TargetHandDis = 100;
        }

        if (AvatarHandDis == 100)
        {
            return 10;
        }

        // Example: a hand 8 from the avatar and 3 from the target, with the avatar 5 from the
        // target, gives 1 because 3 < 5. A hand within 6 of the avatar gives 1 regardless.
        if (AvatarHandDis <= 6.0 || TargetHandDis < AvatarTargetDis)
        {
            // アバターに近づくもしくは, アバターに向かって来るもしくは, ターゲットに近づくとき.
            return 1;
        }
        else
        {
            // アバターから遠ざかるもしくは, アバターから離れるもしくは, ターゲットと離れるとき
            return 0;
        }
    }

    // タスクの判定を行う.
    // 0 : 感謝プロンプトを与える(成功時)
    // 1 : 引きタスクのケース4
    // 2 : 引きタスクのケース4(ただしアバターとターゲットとの距離が遠くプロンプトを与えずタスクが終了する場合)
    // 3 : 押しタスクのケース4
    private int _TaskCheck()
    {
        // 感謝のプロンプト時.
        if ((_Database.Now == 0 && _Database._tMana[_TaskConfig.Changer[10]].Comp) || (_Database._tMana[_Database.Now].Task && _Database._tMana[_Database.Now].Comp))
        {
            // Checks run in order, so a completed task gives 0 even if a Changer-indexed pull
            // record is also active. 3 is the fallback when no listed record is active.
            return 0;
        }

        // 引きタスクを行う際のケース4.
        if (_Database._tMana[_TaskConfig.Changer[1]].Task || _Database._tMana[_TaskConfig.Changer[4]].Task || _Database._tMana[_TaskConfig.Changer[7]].Task)
        {
            return 1;
        }

        // 引きタスクを行う際のケース4(ただしアバターとターゲットとの距離が遠くプロンプトを与えずタスクが終了する場合)
        if (_Database._tMana[_TaskConfig.Changer[8]].Task)
        {
            return 2;
        }

        // 押しタスクを行う際のケース4.
        return 3;
    }

    // 与えるべきプロンプトを求める.
    // 0 : 言語プロンプト1.
    // 1 : 言語プロンプト2.
    // 2 : 内容プロンプト1.
    // 3 : 内容プロンプト2.
    // 4 : 自動完了プロンプト.
    private int _ErrorLessCheck()
    {
        // Values outside 0 to 4 match no branch in _DecisionMarking and leave _AvatarState as it
        // was.
        return _Database.ErrorLessState;
    }

    // 複数の判定の結果からプロンプトの種類と与える向きを決定する.
    void _DecisionMarking()
    {
        DisFlag = _CompareDistance();
        TaskFlag = _TaskCheck();
        grabbedFlag = _grabbedCheck();
        ErrorLessState = _ErrorLessCheck();

        // 感謝のプロンプト時.
        if (TaskFlag == 0)
        {
            // TaskFlag 0 is tested first, so thanks overrides any ErrorLessState and dispatches no
            // event.
            _Database._AvatarState = "Thanks";
        }
        // 言語プロンプト1. カメラ方向.
        else if (ErrorLessState == 0)
        {
            _Database._AvatarState = "VerbalPrompt1";
            // Sent on every frame this state holds, not only when it is entered.
            DispatchEvent(CustomEvent.AvatarIdle);
        }
        // 言語プロンプト2. カメラ方向.
        else if (ErrorLessState == 1)
        {
            _Database._AvatarState = "VerbalPrompt2";
        }
        // 誘導プロンプト. 与えたいターゲット方向. 
        else if (ErrorLessState == 2)
        {
            _Database._AvatarState = "PhysicalPrompt1";
            DispatchEvent(CustomEvent.AvatarWalk);
        }
        // 協力プロンプト.
        // 与えたいターゲット方向.
        else if (ErrorLessState == 3)
        {
            _Database._AvatarState = "PhysicalPrompt2";
            // Case4-1. 引く（接近していく場合）.
            if (TaskFlag == 1 || TaskFlag == 2)
            {
                // The pulling handler acts only near the target, so a far avatar gives no prompt.
                DispatchEvent(CustomEvent.AvatarPulling);
            }
            // Case4-2. 押す.
            else if (TaskFlag == 3)
            {
                // TaskFlag 0 is excluded above, so here it is 1, 2 or 3 and exactly one of the two
                // events fires.
                DispatchEvent(CustomEvent.AvatarPushing);
            }
        }
        // 自動完了プロンプト. カメラ方向.
        else if (ErrorLessState == 4)
        {
            _Database._AvatarState = "AutoCompletion";
        }
    }


    void Update()
    {
        _DecisionMarking(); // プロンプトの種類と与える向きを決定する.
    }
}
