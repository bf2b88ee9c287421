/*
 * Watches the real arm during an active step and sets _Database._wander once the arm has stayed
 * almost still for more than 8 s. Update compares each frame's pose with the previous one, counts
 * still time, and resets the count on any larger move.
 */
using UnityEngine;

public class WanderCheck : SubMaster
{
    float WanderTime;
    /// <summary>
    /// A zero position together with the all-zero quaternion marks that no pose has been recorded
    /// yet.
    /// </summary>
    Vector3 HandP = new Vector3(0, 0, 0);
    Quaternion HandQ = new Quaternion(0, 0, 0, 0);
    /// <summary>
    /// A frame counts as still only if the arm moved at most 0.05 units and each quaternion
    /// component changed by at most 0.03 since the previous frame.
    /// </summary>
    float WanderLength = 0.05f;
    float WanderRotation = 0.03f;

    void Awake()
    {
        base.Awake();
    }

    bool InstructCheck()
    {
        //離席中は手のドリフト処理をしない
        if (_Database.Now == 0)
        {
            return false;
        }
        //ブロック(開始前)直後に離席したときは手のドリフト処理をしない
        if (_Database._tMana[_Database.Now].InstTime > _Database._tMana[0].InstTime)
        {
            return false;
        }
        // True only when Now is not 0 and the current step's InstTime does not exceed step 0's
        // InstTime.
        return true;
    }

    bool PositionCheck()
    {
        //位置情報が一定以上更新されているとき
        if ((HandP - _Database._Arm.transform.position).magnitude > this.WanderLength)
        {
            return false;
        }
        return true;
    }
    bool RotationCheck()
    {
        //回転が一定以上更新されているとき
        if ((Mathf.Abs(HandQ.w - _Database._Arm.rotation.w)) > this.WanderRotation)
        {
            return false;
        }
        if ((Mathf.Abs(HandQ.x - _Database._Arm.rotation.x)) > this.WanderRotation)
        {
            return false;
        }
        if ((Mathf.Abs(HandQ.y - _Database._Arm.rotation.y)) > this.WanderRotation)
        {
            return false;
        }
        if ((Mathf.Abs(HandQ.z - _Database._Arm.rotation.z)) > this.WanderRotation)
        {
            return false;
        }
        return true;
    }
    void Update()
    {
        //手がある && ドリフト処理中でない && 指示処理を実行してよい
        if (_Database._Hand && !_Database._wander && InstructCheck())
        {
            //一度も目標物に触れていないなら位置情報を記録
            //一度位置と回転を記録できたらもうそこしか参照しない
            if (HandP == new Vector3(0, 0, 0) && HandQ == new Quaternion(0, 0, 0, 0))
            {
                // The first qualifying frame only seeds the reference, so its checks compare the
                // pose with itself and count as still.
                HandP = _Database._Arm.position;
                HandQ = _Database._Arm.rotation;
            }
            //位置情報と回転が一定以上更新されているならドリフト処理をリセットする
            if (!(PositionCheck() && RotationCheck()))
            {
                WanderTime = 0;
            }
            else
            {
                WanderTime += Time.deltaTime;
            }
            //ドリフト処理を実行する
            if (WanderTime > 8)
            {
                // Still time is summed in seconds, so at 60 fps the flag is set after about 480
                // still frames. Once it is set, the guard above stops this Update until _wander is
                // cleared.
                _Database._wander = true;
                WanderTime = 0f;
            }
            //最新の位置情報を保持しておく
            HandP = _Database._Arm.transform.position;
            HandQ = _Database._Arm.transform.rotation;
        }
    }
}
