/*
 * Runs the Sub2 hand's demonstration once per enable. If the grabbed object already matches the
 * current task's target, it calls Act2 directly. Otherwise, once a hand is reported, it copies the
 * arm and finger pose into the Sub2 copies, resets the Sub2 objects, rotates the fingers over 3
 * seconds and tweens to the target position plus Adjustment2 over 4 seconds, calling Act2 on
 * Sub2Root at the end. In both cases it disables itself until re-enabled.
 */
using UnityEngine;

public class Sub2Hand : Sub2Root{

  void Awake(){
    base.Awake ();
  }

  //手を初期化する
  void HandReset(){
    _Database._Sub2Arm .transform.position = _Database._Arm.transform.position;
    _Database._Sub2Arm.transform.rotation = _Database._Arm.transform.rotation;

    for(int i=0;i<3;i++){
      _Database.Sub2_thumb [i].transform.rotation = _Database.thumb [i].transform.rotation;
      _Database.Sub2_index [i].transform.rotation = _Database.index [i].transform.rotation;
      _Database.Sub2_middle [i].transform.rotation = _Database.middle [i].transform.rotation;
      _Database.Sub2_ring [i].transform.rotation = _Database.ring [i].transform.rotation;
      _Database.Sub2_pinky [i].transform.rotation = _Database.pinky [i].transform.rotation;
    }
  }

  void Update () {
    if(_Database._grabbedName == _TaskConfig._tConfig[_Database.Now].TargetObj){
      Act2();

      //Update()不要の処理
      this.enabled = false;
    }else if(_Database.HandGet != "Null"){

        if(_Database.ErrorFlag == 2){
          _Database._Sub2Hand.SetLayerRecursively (14);
        }else{
          _Database._Sub2Hand.SetLayerRecursively (0);
        }

        HandReset();
        ResetSub2ObjectsPosition();
        RotationTime = 3.0f;
        FingerRotation();
        iTween.MoveTo(this.gameObject, iTween.Hash("position", (_TaskConfig._tConfig[_Database.Now].TargetObjPos.position + Adjustment2), 
                                                   "time", 4f, "oncomplete", "Act2", 
                                                   "oncompletetarget", _Database._Sub2Root, "easeType", "easeOutSine"));

        //Update()不要の処理
        this.enabled = false;
    }else{
      _Database._Sub2Hand.SetLayerRecursively (15);
    }

  }
}
