/*
 * Plays the voice clip matching the avatar's state. Every OnGUI call with On_sound set picks a
 * clip name from the error flag or _Database._AvatarState and loads it from Resources under the
 * folder of the current task.
 */
using UnityEngine;

public class AvatarSounds : AvatarMaster{

  AudioSource source;
  public bool On_sound;

  //---------------------------------------------------------------

  //メソッド
  new void Awake()
  {
    base.Awake();
  }

  //始まったときに1度だけよばれる？
  void Start()
  {
    source = gameObject.GetComponent<AudioSource>();
  }

  //---------------------------------------------------------------
  //状態(_Database._AvatarState)によってstringを変える
  string decideAvatarSound(){
    // Flags 1 and 3 override any state with a fixed demonstration clip; flag 2 falls through to
    // the state checks.
    if(_Database.ErrorFlag == 1 || _Database.ErrorFlag ==3){
      return "お手本を見せているよ";
    }

    if(_Database._AvatarState == "Thanks"){
      return _AvatarConfig._audioConfig[_Database.Line].Gratitude;
    }

    if(_Database._AvatarState == "VerbalPrompt1"){
      return _AvatarConfig._audioConfig[_Database.Line].VerbalPrompt1;
    }

    if(_Database._AvatarState == "VerbalPrompt2"){
      return _AvatarConfig._audioConfig[_Database.Line].VerbalPrompt2;
    }

    if(_Database._AvatarState == "PhysicalPrompt1"){
      return _AvatarConfig._audioConfig[_Database.Line].PhysicalPrompt1;
    }

    if(_Database._AvatarState == "PhysicalPrompt2" || _Database._AvatarState == "Pushing" || _Database._AvatarState == "Pulling" ){
      return _AvatarConfig._audioConfig[_Database.Line].PhysicalPrompt2;
    }

    if(_Database._AvatarState == "AutoCompletion"){
      return _AvatarConfig._audioConfig[_Database.Line].AutoCompletion;
    }

    if(_Database._AvatarState == "Walking" || _Database._AvatarState == "StopWalking"){
      return "Null";
    }

    return "Null";
  }

  // No change without this condition (playSound() is in OnGUI)
  public void playSound(){

    string SoundName = decideAvatarSound();
    // For task 3 the path ends in task 3/ followed by the chosen name. Resources.Load returns null
    // when nothing is found there, so nothing plays.
    AudioClip audioClip = Resources.Load ("VK_audio_clips/errorless/task " + _Database.Now.ToString() + "/" + SoundName) as AudioClip;
    if ((audioClip != null) && (audioClip != source.clip) ){

        source.clip = audioClip;
        source.Play();
    }
  }

  /// <summary>
  /// Read by AvatarWords to decide whether the VR speech panel stays shown.
  /// </summary>
  public bool playingSound(){
    return source.isPlaying;
  }

    void OnGUI(){
        if (On_sound) {

        playSound();
    }
  }
}
