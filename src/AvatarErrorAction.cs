/*
 * Shows a demonstration when an error flag is raised. Each frame Update turns the Q, W and E keys,
 * or the flag already stored in _Database, into a flag of 0 to 3. Flag 0 collapses the balloon and
 * hides the sub camera, flag 1 only shows the Sub2 hand, and flags 2 and 3 grow the balloon toward
 * a fixed point before showing the sub camera. Because ErrorFlag() rereads the stored flag, an
 * error stays set until R is pressed or the previous frame's task reports completion.
 */
using UnityEngine;

public class AvatarErrorAction : AvatarMaster {
  public GUISkin AvatarGUI;
  bool Expansion;
  Vector3 SetBalloonPos;
  int SetWeight;
  int Now;
  int counter;
  float MAXwidth = 2.1f;
  float MAXheight = 1.2f;

  //MAXwidth/100=0.021
  //MAXheight/100=0.012


  //__________________________________________________________________________
  //メソッド

  new void Awake(){
    base.Awake ();
  }

  int ErrorFlag(){

    // Keys are checked before the stored flag, and Q wins over W and E pressed in the same frame;
    // any stored value other than 1 to 3 yields 0.
    if(Input.GetKeyDown (KeyCode.Q) || _Database.ErrorFlag==1){
      return 1;
    }

    if(Input.GetKeyDown (KeyCode.W) || _Database.ErrorFlag==2){
      return 2;
    }

    if(Input.GetKeyDown (KeyCode.E) || _Database.ErrorFlag==3){
      return 3;
    }
    return 0;
  }

  void Default(){
    // Zero X and Z scale hides the balloon; resetting the offset and counter below lets the next
    // error rerun the expansion and show the sub camera once more.
    _Database._Balloon.localScale = new Vector3 (0f, 1f, 0f);
    _Database._SubCamera.GetComponent <Camera>().enabled = false;
    _Database._Sub2HandScript.enabled = false; //手のスクリプト解除
    if(_Database.HandGet != "Null"){
      _Database._SubCamera.transform.position = _Database._Arm.position;
    }

    SetBalloonPos = new Vector3(0f, 0f, 0f);
    _Database._Sub2Hand.SetLayerRecursively (0);

    counter = 0;
  }


  //wanderの時の関数
  void Wander(){

    if(_Database._Sub2Hand.activeInHierarchy == false){
      _Database._Sub2Hand.SetActive (true);

      if(_Database.ErrorFlag != 3){
        _Database._Sub2Hand.SetLayerRecursively (14);}

      _Database._SmoothFollow.target = _Database._Sub2Arm.transform;

      Sub2Objects (false);
    }


    // A zero offset marks a fresh error; the offset is measured once so each of the 50 expansion
    // steps moves the balloon by the same share of it, ending on the point.
    if(SetBalloonPos == new Vector3(0f,0f,0f)){
      SetBalloonPos = new Vector3 (4.2f, 14f, -1.4f) - _Database._Balloon.position; //8.41666 14.0833
      SetWeight = 50;
    }

    // This counts as fully expanded unless the check below still grows the balloon this frame.
    // Growth stops once X reaches 1.05 and Z reaches 0.6, which is about 50 steps from zero scale
    // (0.021 × 50 and 0.012 × 50), matching SetWeight so the shift ends on the point.
    Expansion = true;


    //SetWeight=60ならMAXの値
    if(_Database._Balloon.localScale.x < MAXwidth/2 || _Database._Balloon.localScale.z < MAXheight/2){
      //expand
      _Database._Balloon.localScale += new Vector3(MAXwidth, 0f, MAXheight) / 100; //+(0.02f,0.0001f,0.02f)拡大率
      //shift
      _Database._Balloon.position += SetBalloonPos / SetWeight;  //6.12166->0.008414         3.11833->0.02375/60=0.000396

      Expansion = false;
    }

    //expansion==trueで最大に膨らみ，表側(counter==0)を一回だけ見せる
    if(Expansion == true && counter == 0){
      _Database._SubCamera.GetComponent <Camera>().enabled = true;
      _Database._Sub2HandScript.enabled = true; //手のスクリプト有効

      // Viewport rect in normalized coordinates: a view 30% wide and 30% high placed toward the
      // upper right of the screen.
      _Database._SubCamera.GetComponent<Camera>().rect = new Rect (0.58f,0.57f,0.3f,0.3f);
      counter++;
    }

  }

  //Sub2のオブジェクトの有効,無効処理
  void Sub2Objects(bool active){
    _Database._Sub2CoffeePot.SetActive (active);
    _Database._Sub2Filter.SetActive (active);
    _Database._Sub2GroundCoffee.SetActive (active);
    _Database._Sub2Milk.SetActive (active);
    _Database._Sub2WaterPot.SetActive (active);
    _Database._Sub2CubeSugar.SetActive (active);
  }

  void Update(){

    _Database.ErrorFlag = ErrorFlag();

    switch(_Database.ErrorFlag){
      //エラーフラグ0のとき
      case 0:
        Default();
              break;

      //エラーフラグ1のとき
      case 1: //camera表示しない
              _Database.ErrorFlag = 1;
              if(_Database._Sub2Hand.activeInHierarchy == false){
                _Database._Sub2Hand.SetActive (true);

                Sub2Objects(false);
                _Database._Sub2HandScript.enabled = true;
              }
              break;

      case 2:
              Wander ();
              break;

      case 3:
              Wander ();
              break;

      default: Debug.Log ("AvatarErrorAction: Something is wrong");
              break;
    }
  //__________________________________________________________________________
  //retryのとき
  if(Input.GetKeyDown (KeyCode.R) || _Database._tMana[Now].Comp) { //0.Milk ~ 10.TakingEquip
    if (_Database._Sub2Hand.activeInHierarchy == true) {
      iTween.Stop(_Database._Sub2Root);
      iTween.Stop(_Database._Sub2Arm);
      for (int i = 0; i < 3; i++) {
        iTween.Stop(_Database.Sub2_thumb [i]);
        iTween.Stop(_Database.Sub2_index [i]);
        iTween.Stop(_Database.Sub2_middle [i]);
        iTween.Stop(_Database.Sub2_ring [i]);
        iTween.Stop(_Database.Sub2_pinky [i]);
      }
      iTween.Stop (_Database._Sub2GroundCoffee);
      iTween.Stop (_Database._Sub2WaterPot);
      iTween.Stop (_Database._Sub2CoffeePot);
      iTween.Stop (_Database._Sub2Milk);
      _Database._Sub2Hand.SetActive (false);
    }

    _Database.ErrorFlag = 0;
    _Database._wander = false;
  }else if(_Database.ErrorFlag == 0){
    _Database._Sub2Hand.SetLayerRecursively (0);
  }

    // Assigned last so the completion check above reads the entry of the task that was current on
    // the previous frame.
    Now = _Database.Now; //最後に
  }

//______________________________________________________________________________
  void OnGUI(){

    if (AvatarGUI) {
      GUI.skin = AvatarGUI;
    } 
    else {
      Debug.Log ("StartMenu: No GUI skin has been set!");
    }

    // The label is shown only while the sub camera is on, which happens after a flag 2 or 3
    // expansion finishes.
    if (_Database._SubCamera.GetComponent <Camera>().enabled == true) {
      GUI.Label (new Rect (3 * Screen.width/5, Screen.height/15, 25, 50),"こうして欲しいんだけどなぁ","Error");
    }

  }
}
