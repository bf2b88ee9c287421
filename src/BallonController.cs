/*
 * While no error is set, keeps the balloon on the line through camera and avatar, at the point 9.2
 * units further along Z than the camera.
 */
using UnityEngine;

public class BallonController : SubMaster {

  //class継承に関する処理
  new void Awake(){
    base.Awake(); //class継承に関する処理
  }

  void Update() {
    if(_Database.ErrorFlag == 0){
        var dirvector = new Vector3 (_Database._Camera.position.x - _Database._Avatar.position.x, _Database._Camera.position.y - _Database._Avatar.position.y, _Database._Camera.position.z - _Database._Avatar.position.z).normalized;
	     _Database._Balloon.position = _Database._Camera.position - dirvector*(-9.2f/dirvector.z);
    }
  }
}
