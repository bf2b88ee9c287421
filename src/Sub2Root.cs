/*
 * Replays the current step (_Database.Now) on a copy of the hand. Act2 snaps the copy arm to the
 * real arm and, when the grabbed object is the step's target, poses its fingers through
 * FingerRotation. It then shows a copy of the step's object at the real object's position and
 * tweens the copy root for 3 s toward the filter door, coffee maker or cup. Steps whose tween ends
 * in rotation tilt the object copy to 60° on z first, and every chain ends in complete.
 * ResetSub2ObjectsPosition puts the root, the arm and the step's object copy back, reading Now
 * again when it runs.
 */
using UnityEngine;

public class Sub2Root : SubMaster
{
    /// <summary>
    /// Per-step offset added to the tween target in Act2. Each case assigns it just before building
    /// the MoveTo hash, so its value only matters within that call.
    /// </summary>
    private Vector3 Adjustment;
    /// <summary>
    /// Per-step offset written by FingerRotation together with the finger pose, for example (0.5,
    /// -0.4, -1.5) for steps 1, 4 and 7.
    /// </summary>
    public Vector3 Adjustment2;
    /// <summary>
    /// Duration in seconds passed to every RotateTo in FingerRotation. Act2 sets it to 0 so the
    /// pose is applied at once, and nothing in this class sets it back, so later FingerRotation
    /// calls through this component also snap.
    /// </summary>
    public float RotationTime;

    void Awake()
    {
        // Fills _TaskConfig, _Database and _AvatarConfig from their singletons. Every other method
        // dereferences _Database, so none of them work before this has run.
        base.Awake();
    }

    //移動させるオブジェクトの位置をブロック12-16の終点に移動させる
    void SetSub2ObjectsPosition()
    {
        //グー
        switch (_Database.Now)
        {
            //フィルター
            case 2:
                // Each case activates the copy of the step's object and places it on the real one.
                // Act2 reads this position right afterwards to compute the root's move, so the
                // placement must come first. Steps 1, 4 and 7 have no case, so nothing is shown
                // for them.
                _Database._Sub2Filter.SetActive(true);
                _Database._Sub2Filter.transform.position = _Database._Filter.position;
                break;
            //コーヒー粉
            case 3:
                _Database._Sub2GroundCoffee.SetActive(true);
                _Database._Sub2GroundCoffee.transform.position = _Database._GroundCoffee.position;
                break;
                //やかん
            case 5:
                _Database._Sub2WaterPot.SetActive(true);
                _Database._Sub2WaterPot.transform.position = _Database._WaterPot.position;
                break;
                //ポット
            case 6:
            // Steps 6 and 8 share the coffee pot copy; inside Act2 they differ only in destination
            // and tilt.
            case 8:
                _Database._Sub2CoffeePot.SetActive(true);
                _Database._Sub2CoffeePot.transform.position = _Database._CoffeePot.position;
                break;

            //パー
            //四角い砂糖
            case 9:
                _Database._Sub2CubeSugar.SetActive(true);
                _Database._Sub2CubeSugar.transform.position = _Database._CubeSugar.position;
                break;
                //牛乳
            case 10:
                _Database._Sub2Milk.SetActive(true);
                _Database._Sub2Milk.transform.position = _Database._Milk.position;
                break;
        }
    }

    //移動させたオブジェクトの位置を元に戻す
    protected void ResetSub2ObjectsPosition()
    {
        //ブロック15-19の先頭にワイヤー部の位置を変更
        _Database._Sub2Root.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
        // The arm copy takes the real arm's current world pose, so it starts from where the real
        // arm is.
        _Database._Sub2Arm.transform.position = _Database._Arm.transform.position;
        _Database._Sub2Arm.transform.rotation = _Database._Arm.transform.rotation;
        // Only the copy belonging to the current Now is moved back to the origin. A copy placed
        // for another step keeps its position and stays active, since nothing here calls
        // SetActive(false).
        switch (_Database.Now)
        {
            //フィルター
            case 2:
                _Database._Sub2Filter.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
                break;
            //コーヒー粉
            case 3:
                _Database._Sub2GroundCoffee.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
                // A zero-time RotateTo with only z sets the z angle to 0 at once, undoing the 60°
                // tilt from rotation. The filter and sugar cases skip this because rotation never
                // tilts them.
                iTween.RotateTo(_Database._Sub2GroundCoffee, iTween.Hash("z", 0f, "time", 0f));
                break;
                //やかん
            case 5:
                _Database._Sub2WaterPot.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
                iTween.RotateTo(_Database._Sub2WaterPot, iTween.Hash("z", 0f, "time", 0f));
                break;
                //ポット
            case 6:
            case 8:
                _Database._Sub2CoffeePot.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
                iTween.RotateTo(_Database._Sub2CoffeePot, iTween.Hash("z", 0f, "time", 0f));
                break;

            //パー
            //四角い砂糖
            case 9:
                _Database._Sub2CubeSugar.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
                break;
                //牛乳
            case 10:
                _Database._Sub2Milk.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
                iTween.RotateTo(_Database._Sub2Milk, iTween.Hash("z", 0f, "time", 0f));
                break;
        }
    }

    //ブロック12-16のオブジェクトを所定の位置に移動
    public void FingerRotation()
    {
        // Each case picks one pose set. For each of three joints (index 0 to 2) of the five
        // fingers it rotates the copy joint to the stored angle, so every finger array and pose
        // array needs at least three entries. The arm then turns to one of three arm poses: Push,
        // Parallel or Perpendic.
        switch (_Database.Now)
        {
            //グー
            case 1:
            // Steps 1, 4 and 7 share the push pose. They have no object copy, and Act2 finishes
            // them through its default branch without a tween.
            case 4:
            case 7:
                Adjustment2 = new Vector3(0.5f, -0.4f, -1.5f);
                for (int i = 0; i < 3; i++)
                {
                    iTween.RotateTo(_Database.Sub2_thumb[i], _Database.PushThumb[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_index[i], _Database.PushIndex[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_middle[i], _Database.PushMiddle[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_ring[i], _Database.PushRing[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_pinky[i], _Database.PushPinky[i], RotationTime);
                }
                iTween.RotateTo(_Database._Sub2Arm, _Database.PushArm, RotationTime);
                break;

            //フィルター
            case 2:
                Adjustment2 = new Vector3(0.2f, 1.0f, -0.4f);
                for (int i = 0; i < 3; i++)
                {
                    iTween.RotateTo(_Database.Sub2_thumb[i], _Database.FilterThumb[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_index[i], _Database.FilterIndex[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_middle[i], _Database.FilterMiddle[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_ring[i], _Database.FilterRing[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_pinky[i], _Database.FilterPinky[i], RotationTime);
                }
                iTween.RotateTo(_Database._Sub2Arm, _Database.ParallelArm, RotationTime);
                break;

            //コーヒー粉
            case 3:
                Adjustment2 = new Vector3(1.5f, 0.0f, -0.5f);
                for (int i = 0; i < 3; i++)
                {
                    iTween.RotateTo(_Database.Sub2_thumb[i], _Database.GroundCoffeeThumb[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_index[i], _Database.GroundCoffeeIndex[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_middle[i], _Database.GroundCoffeeMiddle[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_ring[i], _Database.GroundCoffeeRing[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_pinky[i], _Database.GroundCoffeePinky[i], RotationTime);
                }
                iTween.RotateTo(_Database._Sub2Arm, _Database.PerpendicArm, RotationTime);
                break;

            //やかん
            case 5:
                Adjustment2 = new Vector3(1.8f, -0.3f, 0.3f);
                for (int i = 0; i < 3; i++)
                {
                    iTween.RotateTo(_Database.Sub2_thumb[i], _Database.WaterPotThumb[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_index[i], _Database.WaterPotIndex[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_middle[i], _Database.WaterPotMiddle[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_ring[i], _Database.WaterPotRing[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_pinky[i], _Database.WaterPotPinky[i], RotationTime);
                }
                iTween.RotateTo(_Database._Sub2Arm, _Database.PerpendicArm, RotationTime);
                break;

            //コーヒーポット
            case 6:
            case 8:
                // Steps 6 and 8 use the same coffee pot grip and the parallel arm pose.
                Adjustment2 = new Vector3(0.4f, 2.2f, -0.4f);
                for (int i = 0; i < 3; i++)
                {
                    iTween.RotateTo(_Database.Sub2_thumb[i], _Database.CoffeePotThumb[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_index[i], _Database.CoffeePotIndex[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_middle[i], _Database.CoffeePotMiddle[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_ring[i], _Database.CoffeePotRing[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_pinky[i], _Database.CoffeePotPinky[i], RotationTime);
                }
                iTween.RotateTo(_Database._Sub2Arm, _Database.ParallelArm, RotationTime);
                break;

            //パー
            //四角い砂糖
            case 9:
                Adjustment2 = new Vector3(0.6f, 1.2f, -0.4f);
                for (int i = 0; i < 3; i++)
                {
                    iTween.RotateTo(_Database.Sub2_thumb[i], _Database.CubeSugarThumb[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_index[i], _Database.CubeSugarIndex[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_middle[i], _Database.CubeSugarMiddle[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_ring[i], _Database.CubeSugarRing[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_pinky[i], _Database.CubeSugarPinky[i], RotationTime);
                }
                iTween.RotateTo(_Database._Sub2Arm, _Database.ParallelArm, RotationTime);
                break;

            //ミルク
            case 10:
                Adjustment2 = new Vector3(1.3f, 0.2f, 0.4f);
                for (int i = 0; i < 3; i++)
                {
                    iTween.RotateTo(_Database.Sub2_thumb[i], _Database.MilkThumb[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_index[i], _Database.MilkIndex[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_middle[i], _Database.MilkMiddle[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_ring[i], _Database.MilkRing[i], RotationTime);
                    iTween.RotateTo(_Database.Sub2_pinky[i], _Database.MilkPinky[i], RotationTime);
                }
                iTween.RotateTo(_Database._Sub2Arm, _Database.PerpendicArm, RotationTime);
                break;
        }
    }

    //ブロック12-16の主処理
    protected void Act2()
    {
        //ブロック8-12に移れたら逆移動中のオブジェクトを所定の位置に移動
        if (_Database._grabbedName == _TaskConfig._tConfig[_Database.Now].TargetObj)
        {
            // This runs only when the grabbed object's name equals the TargetObj configured for
            // the current step. The copy arm jumps to the real arm, and RotationTime is zeroed so
            // FingerRotation sets the grip at once. Otherwise the fingers keep whatever pose they
            // last had.
            _Database._Sub2Arm.transform.position = _Database._Arm.transform.position;
            RotationTime = 0;
            FingerRotation();
        }

        //移動させるオブジェクトの位置をブロック12-16の終点に移動させる
        SetSub2ObjectsPosition();

        //オブジェクトをブロック12-16の逆方向に移動させる
        switch (_Database.Now)
        {
            //フィルター
            case 2:
                // The tween target is a displacement: destination minus the copy's current world
                // position plus Adjustment. For example, with the filter door at (1, 2, 0) and the
                // filter copy at (3, 0, 0), the root moves to (1-3-0.1, 2-0+0.8, 0-0+0.5) = (-2.1,
                // 2.8, 0.5). If the copy follows the root, this carries it to the door shifted by
                // Adjustment.
                Adjustment = new Vector3(-0.1f, 0.8f, 0.5f);
                // The tween lasts 3 s with easeOutSine, then iTween sends "complete" to _Sub2Root,
                // so that object must carry a component with a method of that name.
                iTween.MoveTo(_Database._Sub2Root, iTween.Hash("position",
                    _Database._FilterDoor.position - _Database._Sub2Filter.transform.position + Adjustment, "time", 3f,
                    "oncomplete", "complete", "oncompletetarget", _Database._Sub2Root, "easeType", "easeOutSine"));
                break;

            //コーヒー粉
            case 3:
                Adjustment = new Vector3(2.8f, 2.0f, 0.1f);
                // Ground coffee ends in "rotation", so the copy is tilted only after it has
                // arrived.
                iTween.MoveTo(_Database._Sub2Root, iTween.Hash("position",
                    _Database._FilterDoor.position - _Database._Sub2GroundCoffee.transform.position + Adjustment, "time", 3f,
                    "oncomplete", "rotation", "oncompletetarget", _Database._Sub2Root, "easeType", "easeOutSine"));
                break;

            //やかん
            case 5:
                Adjustment = new Vector3(2.8f, 2.0f, 0.1f);
                iTween.MoveTo(_Database._Sub2Root, iTween.Hash("position",
                    _Database._FilterDoor.position - _Database._Sub2WaterPot.transform.position + Adjustment, "time", 3f,
                    "oncomplete", "rotation", "oncompletetarget", _Database._Sub2Root, "easeType", "easeOutSine"));
                break;

            //コーヒーポット
            case 6:
                Adjustment = new Vector3(0.0f, 0.5f, 0.0f);
                // Step 6 heads for the coffee maker and ends without a tilt, because rotation has
                // no case for 6.
                iTween.MoveTo(_Database._Sub2Root, iTween.Hash("position",
                    _Database._CoffeeMaker.position - _Database._Sub2CoffeePot.transform.position + Adjustment, "time", 3f,
                    "oncomplete", "complete", "oncompletetarget", _Database._Sub2Root, "easeType", "easeOutSine"));
                break;
            //コーヒーポット
            case 8:
                Adjustment = new Vector3(2.0f, 3.0f, 0.1f);
                // Step 8 moves the same pot copy toward the cup instead and tilts it on arrival.
                iTween.MoveTo(_Database._Sub2Root, iTween.Hash("position",
                    _Database._Cup.position - _Database._Sub2CoffeePot.transform.position + Adjustment, "time", 3f,
                    "oncomplete", "rotation", "oncompletetarget", _Database._Sub2Root, "easeType", "easeOutSine"));
                break;

            //パー
            //四角い砂糖
            case 9:
                Adjustment = new Vector3(0.5f, 2.0f, 0.1f);
                // Sugar goes to the cup and finishes without a tilt, matching the reset, which
                // never rotates the sugar copy.
                iTween.MoveTo(_Database._Sub2Root, iTween.Hash("position", _Database._Cup.position - _Database._Sub2CubeSugar.transform.position + Adjustment, "time", 3f, "oncomplete", "complete", "oncompletetarget", _Database._Sub2Root, "easeType", "easeOutSine"));
                break;
            //ミルク
            case 10:
                Adjustment = new Vector3(1.8f, 3.0f, 0.1f);
                iTween.MoveTo(_Database._Sub2Root, iTween.Hash("position",
                    _Database._Cup.position - _Database._Sub2Milk.transform.position + Adjustment, "time", 3f,
                    "oncomplete", "rotation", "oncompletetarget", _Database._Sub2Root, "easeType", "easeOutSine"));
                break;

            default:
                // Steps with no tween finish immediately, including 0, 1, 4 and 7 and any other
                // unlisted Now.
                complete();
                break;
        }
    }

    //回転する
    void rotation()
    {
        // Reached only as the MoveTo callback for steps 3, 5, 8 and 10. Each case turns the copy
        // to a z angle of 60° over 3 s and then chains to complete. Any other Now does nothing
        // here, so complete is not called.
        switch (_Database.Now)
        {
            //コーヒー粉
            case 3:
                iTween.RotateTo(_Database._Sub2GroundCoffee, iTween.Hash("z", 60f, "time", 3f,
                    "oncomplete", "complete", "oncompletetarget", _Database._Sub2Root));
                break;
                //やかん
            case 5:
                iTween.RotateTo(_Database._Sub2WaterPot, iTween.Hash("z", 60f, "time", 3f,
                    "oncomplete", "complete", "oncompletetarget", _Database._Sub2Root));
                break;
                //コーヒーポット
            case 8:
                iTween.RotateTo(_Database._Sub2CoffeePot, iTween.Hash("z", 60f, "time", 3f,
                    "oncomplete", "complete", "oncompletetarget", _Database._Sub2Root));
                break;
                //ミルク
            case 10:
                iTween.RotateTo(_Database._Sub2Milk, iTween.Hash("z", 60f, "time", 3f,
                    "oncomplete", "complete", "oncompletetarget", _Database._Sub2Root));
                break;
        }
    }

    void complete()
    {
        // An ErrorFlag of 0 hides the whole copy hand. Any other value leaves it visible and
        // enables the script on it.
        if (_Database.ErrorFlag == 0)
        {
            _Database._Sub2Hand.SetActive(false);
        }
        else
        {
            _Database._Sub2HandScript.enabled = true;
        }
    }
}
