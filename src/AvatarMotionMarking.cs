/*
 * Moves and animates the avatar in response to events from _Database._AvatarDecisionMarking.
 * Update mirrors this object's position into _Database._Alice and, once the dispatcher exists,
 * subscribes the six handlers a single time. The walk handler steers the NavMesh agent toward
 * _Database._Target and stops it within 0.3 units on the ground plane. The gesture handlers act
 * only once that distance is reached, setting Animator bools and writing _Database._AvatarState,
 * which the sound and speech components turn into prompts.
 */
using UnityEngine;

public class AvatarMotionMarking : AvatarMaster {
  //____________________________________________________________________________
  //変数
  float dis;
  /// <summary>
  /// Set after the first subscription so the handlers are not added again on every frame.
  /// </summary>
  bool Get;
  /// <summary>
  /// Last destination given to the agent; a new path is requested only when the target differs from
  /// it.
  /// </summary>
  Vector3 OldDestination;

  //----------------------------------------------------------------------------
  //メソッド

  //Awake
  new void Awake()
  {
    base.Awake ();
  }

  //距離計測メソッド
  bool _CalculateDistance(){
    // Height is ignored and the distance is measured in the XZ plane. It returns true while still
    // at least 0.3 away; for example, dx 0.2 and dz 0.2 give 0.283, so false means arrived.
    float dx = _Database._Target.position.x - transform.position.x;
    float dz = _Database._Target.position.z - transform.position.z;

    dis = Mathf.Sqrt(dx*dx + dz*dz);
    if(dis >= 0.3f){ //0.2620487 <- for initial pos
      return true;        
    }

    return false;
  }

  // Update is called once per frame
  void Update ()
  {
    _Database._Alice.position = this.transform.position;
      // event addlistner for GUI

      if (_Database._AvatarDecisionMarking != null && Get == false) {
          Get = true;
          _Database._AvatarDecisionMarking.AddEventListener(CustomEvent.AvatarIdle, AvatarIdle);
          _Database._AvatarDecisionMarking.AddEventListener(CustomEvent.AvatarWalk, AvatarWalk);
          _Database._AvatarDecisionMarking.AddEventListener(CustomEvent.AvatarAppeal, AvatarAppeal);
          _Database._AvatarDecisionMarking.AddEventListener(CustomEvent.AvatarPulling, AvatarPulling);
          _Database._AvatarDecisionMarking.AddEventListener(CustomEvent.AvatarNotReach, AvatarNotReach);
          _Database._AvatarDecisionMarking.AddEventListener(CustomEvent.AvatarPushing, AvatarPushing);
      }

  }


    // call when dispatch event AvatarIdle
    void AvatarIdle (System.Object sender, System.EventArgs e) {
        // Clears every gesture flag, leaving only Idle set.
        _Database._animator.SetBool ("walk", false);
        _Database._animator.SetBool("Appeal", false);
        _Database._animator.SetBool("NotReach",false);
        _Database._animator.SetBool("Pushing", false);
        _Database._animator.SetBool("Pulling", false);
        _Database._animator.SetBool("Idle", true);
    }

    // call when dispatch event AvatarWalk
    void AvatarWalk (System.Object sender, System.EventArgs e) {
        _Database._animator.SetBool("Appeal", false);
        _Database._animator.SetBool("NotReach",false);
        _Database._animator.SetBool("Pushing", false);
        _Database._animator.SetBool("Pulling", false);
            // avatar move to target
        if (transform.position != _Database._Target.position) {
            _Database._animator.SetBool ("Idle", true);
            // If the avatar is far, the target has moved and the menu is closed, it re-paths and
            // walks. If it is far but the target is the same, or the menu is open, nothing changes
            // and the agent keeps its course. Within 0.3 it stops.
            if (_CalculateDistance () && (_Database._Target.position != OldDestination) && !_Database.menuViewable) {
                _Database._agent.SetDestination (_Database._Target.position);
                OldDestination = _Database._agent.destination;
                _Database._agent.Resume ();
                _Database._AvatarState = "Walking";
                _Database._animator.SetBool ("walk", true); 
            } else if (!_CalculateDistance ()) {
                _Database._agent.Stop ();
                _Database._AvatarState = "StopWalking";
                _Database._animator.SetBool ("walk", false); 
            }
        }
        
    }

    // call when dispatch event AvatarAppeal
    void AvatarAppeal (System.Object sender, System.EventArgs e) {
        // In the Inducement state the appeal plays wherever the avatar stands; otherwise it plays
        // only after arriving within 0.3 of the target.
        if (_Database._AvatarState == "Inducement") {
            _Database._AvatarState = "Inducement";
            _Database._agent.Stop ();
            _Database._animator.SetBool ("walk", false);
            _Database._animator.SetBool("NotReach",false);
            _Database._animator.SetBool("Pushing", false);
            _Database._animator.SetBool("Pulling", false);
            _Database._animator.SetBool("Idle", true);
            _Database._animator.SetBool("Appeal", true);

        } else if (!_CalculateDistance ()) {
            _Database._agent.Stop ();
            _Database._animator.SetBool ("walk", false);
            _Database._animator.SetBool("NotReach",false);
            _Database._animator.SetBool("Pushing", false);
            _Database._animator.SetBool("Pulling", false);
            _Database._animator.SetBool("Idle", true);
            _Database._animator.SetBool("Appeal", true);
        }
    }

    // call when dispatch event AvatarNotReach
    void AvatarNotReach (System.Object sender, System.EventArgs e) {
        // This handler and the Pushing and Pulling handlers run only after arrival and do not
        // clear the other gesture bools; the Idle, Walk and Appeal handlers do that.
        if (!_CalculateDistance ()) {
            _Database._animator.SetBool ("Idle", false);
            _Database._animator.SetBool ("NotReach", true);
            _Database._AvatarState = "NotReach";
        }
    }

    // call when dispatch event AvatarPushing
    void AvatarPushing (System.Object sender, System.EventArgs e) {
            if (!_CalculateDistance ()) {
                _Database._animator.SetBool ("Idle", false);
                _Database._animator.SetBool ("Pushing", true);
                // This state string maps to the PhysicalPrompt2 line in AvatarSounds and
                // AvatarWords.
                _Database._AvatarState = "Pushing";
            }
    }

    // call when dispatch event AvatarPulling
    void AvatarPulling (System.Object sender, System.EventArgs e) {
            if (!_CalculateDistance ()) {
                _Database._animator.SetBool ("Idle", false);
                _Database._animator.SetBool ("Pulling", true);
                _Database._AvatarState = "Pulling";
            }
    }

}
