/*
 * Shows the avatar's speech text for its current state. OnGUI refreshes the avatar's screen
 * position and, when On_speech is set, picks a line from _AvatarConfig._aConfig by the error flag
 * and _Database._AvatarState. In VR the text goes on a world-space panel placed between avatar and
 * camera; it stays while AvatarSounds is playing and is otherwise shown for two seconds by a
 * coroutine. Outside VR the panel is hidden and the text is drawn with GUI.Label above the avatar.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class AvatarWords : AvatarMaster {

  public bool On_speech;

  public GameObject avatarSpeech;
  public GameObject alice;
  public GUISkin AvatarGUI;

  Vector3 AvatarScreenPos;

  //_____________________________________________________________________________________________________



  //メソッド
  //_____________________________________________________________________________________________________

  //Awake
  new void Awake()
  {
    base.Awake ();
    avatarSpeech = GameObject.Find("Image");
    // This name matches the clone that Instantiate creates from the ALICE prefab in CallAvatar.
    alice = GameObject.Find("ALICE(Clone)");
  }




  //アバターの動作をトリガーとして呼ばれる関数
  void _Utterance(string words){



        if(words!= "Null"){
      if(_Database.VREnabled)
      {
          if(_Database._AvatarSounds.playingSound())
          {
            avatarSpeech.GetComponent<Image>().enabled = true;
            GameObject.Find("Text").GetComponent<Text>().enabled = true;
            writeWords(words);
          }
          else
          {
            StartCoroutine(wait(2.0f));
          }
      }
      else
      {
            avatarSpeech.GetComponent<Image>().enabled = false;
            GameObject.Find("Text").GetComponent<Text>().enabled = false;
            // GUI Y runs down from the top, so screen Y is flipped. Offsets scale from a 1132 by
            // 600 layout; for example, on a 2264-wide screen the label starts 100 pixels left of
            // the avatar.
            GUI.Label(new Rect(AvatarScreenPos.x-50*Screen.width/1132,Screen.height - AvatarScreenPos.y-165 * Screen.height/600,260,100),"\n"+words,"Avatar");
          }
    }
  }

  //for VR environment

  void writeWords(string words){
        // Midpoint between the avatar and the current camera, raised 1.5 units.
        Vector3 pos = new Vector3((alice.transform.position.x + Camera.current.transform.position.x)/2.0f, (alice.transform.position.y + Camera.current.transform.position.y)/2.0f + 1.5f, (alice.transform.position.z + Camera.current.transform.position.z)/2.0f);

        avatarSpeech.transform.position = pos;
        // Looks at the point mirrored through the panel away from the camera, so the panel's
        // forward points away and its face is readable from the camera.
        avatarSpeech.transform.LookAt(2*avatarSpeech.transform.position - Camera.current.gameObject.transform.position);
        GameObject.Find("Text").transform.position = pos;
        GameObject.Find("Text").transform.LookAt(2 * avatarSpeech.transform.position - Camera.current.gameObject.transform.position);
        GameObject.Find("Text").GetComponent<Text>().text = words + "\n";
  }



  //状態(_Database._AvatarState)によってstringを変える
  string _DecideAvatarWords(){

    if(_Database.ErrorFlag == 1 || _Database.ErrorFlag ==3){
      return "お手本を見せているよ";
    }

    if(_Database._AvatarState == "Thanks"){
      return _AvatarConfig._aConfig[_Database.Line].Gratitude;
    }

    if(_Database._AvatarState == "VerbalPrompt1"){
      return _AvatarConfig._aConfig[_Database.Line].VerbalPrompt1;
    }

    if(_Database._AvatarState == "VerbalPrompt2"){
      return _AvatarConfig._aConfig[_Database.Line].VerbalPrompt2;
    }

    if(_Database._AvatarState == "PhysicalPrompt1"){
      return _AvatarConfig._aConfig[_Database.Line].PhysicalPrompt1;
    }

    // Deciding these states also dispatches AvatarAppeal, so every OnGUI pass and every wait call
    // fires it again.
    if(_Database._AvatarState == "PhysicalPrompt2" || _Database._AvatarState == "Pushing" || _Database._AvatarState == "Pulling" ){
        DispatchEvent(CustomEvent.AvatarAppeal);
      return _AvatarConfig._aConfig[_Database.Line].PhysicalPrompt2;
    }

    if(_Database._AvatarState == "AutoCompletion"){
      return _AvatarConfig._aConfig[_Database.Line].AutoCompletion;
    }

    if(_Database._AvatarState == "Walking" || _Database._AvatarState == "StopWalking"){
      return "Null";
    }

    // Unlike AvatarSounds, an unmatched state yields the PhysicalPrompt1 text rather than Null.
    return _AvatarConfig._aConfig[_Database.Line].PhysicalPrompt1;
  }

  //----------------------------------------------------------------------------------
  void OnGUI(){

     if (AvatarGUI) {
        GUI.skin = AvatarGUI;
      } 
      else {
         Debug.Log ("AvatarWords: No GUI skin has been set!");
         }
      AvatarScreenPos = _WorldToScreen_Avatar();

    if(On_speech){_Utterance(_DecideAvatarWords());}

  }

  public IEnumerator wait(float timeToWait){
    avatarSpeech.GetComponent<Image>().enabled = true;
    GameObject.Find("Text").GetComponent<Text>().enabled = true;
    writeWords(_DecideAvatarWords());
     yield return new WaitForSeconds (timeToWait);
    avatarSpeech.GetComponent<Image>().enabled = false;
    GameObject.Find("Text").GetComponent<Text>().enabled = false;

    StopAllCoroutines();
  }

}
