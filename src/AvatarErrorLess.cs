using UnityEngine;

/// <summary>
/// Counts down a per-step timer and raises ErrorLessState one level each time it runs out, up to 5.
/// </summary>
public class AvatarErrorLess : AvatarMaster {
  float timeLeft;
  int ActualTask;
  string ActualGrabbedName = "Null";
  bool newTask;

  //__________________________________________________________________________
  //メソッド
  void Start(){
    timeLeft = _Database.errorlessTime;
    ActualTask = _Database.Now;
  }

  void Update(){
    // Task 0 at state 4 moves on to task 1 and shortens the timer to 10 seconds.
    if(_Database.Now == 0 && _Database.ErrorLessState == 4)
    {
        _Database.Now = 1;//清掃終了後　実験モードに移行
        _Database.errorlessTime = 10;
        timeLeft = _Database.errorlessTime;
    }//for GG

    if (_Database._AvatarState == "Thanks")
    {
        // The avatar keeps walking until it is within 0.3 of the center point on the ground plane,
        // as AvatarMotionMarking counts a target as reached; its height is left to the floor.
        Vector3 pos = _Database._Alice.transform.position;
        if (new Vector3(pos.x, 0.0f, pos.z).magnitude >= 0.3f)//Centerposition
        {
            _Database._agent.Resume();
            _Database._agent.destination = _Database._Target.transform.position;
            _Database._animator.SetBool("walk", true);
        }
        else
        {
            _Database._agent.Stop();
            _Database._animator.SetBool("walk", false);
        }
    }

    // Verify if we changed of task in that case errortime is to its default value
    if (ActualTask != _Database.Now)
    {
      // A new task resets escalation, avatar state and the timer before misplaced objects are put
      // back.
      _Database.ErrorLessState = 0;
      _Database._AvatarState = "NULL";
      ActualTask = _Database.Now;
      timeLeft = _Database.errorlessTime;
      _Database.ghostHandSecurity = true;
      newTask = true;
      replaceObject();
    }
    else
    {
        // Verify if we changed of object, if it's good we reset the timer of a new object was grabbed
        if (ActualGrabbedName != _Database._grabbedName && checkGrabbedObject())
        {
            ActualGrabbedName = _Database._grabbedName;
            timeLeft = _Database.errorlessTime;
            replaceObject();
            newTask = false;
        }
            //Verify if no object was grabbed
        else if(_Database._grabbedName == "Null")
            ActualGrabbedName = "Null";

        // while the Menu is open or the end of the task were reached its impossible to go on the next step
        if (!_Database.menuViewable)
            timeLeft = timeLeft - Time.deltaTime;

        // Security for not count below 0 without this comparaison the time will
        // decrease continously while the Timer is != 0
        if (timeLeft < 0 && _Database.ErrorLessState < 5)
        {
            _Database.ErrorLessState++;
            timeLeft = _Database.errorlessTime;
        }
    }
  }

  //Function which verify if the Object grabbed is corresponding to the correct step
  bool checkGrabbedObject()
  {
        if (_Database.Now == 1) 
        {
            return true;
        } //no args

        else if (_Database.Now == 2)
        {
            // GameObject.Find throws a NullReferenceException here if the object is missing from
            // the scene.
            if (_Database._grabbedName == GameObject.Find("Filter").name)
            {
                return true;
            }
        } //filter

        else if (_Database.Now == 3)
        {
            if (_Database._grabbedName == GameObject.Find("GroundCoffee").name)
            {
                return true;
            }    
        } //coffee ground

        else if (_Database.Now == 4)
        {
            return true;
        }//no arg

        else if (_Database.Now == 5)
        {
            if (_Database._grabbedName == GameObject.Find("WaterPot").name)
            {
                return true;
            }
        }//waterpot

        else if (_Database.Now == 6 || _Database.Now == 8)
        {
            if (_Database._grabbedName == GameObject.Find("CoffeePot").name)
            {
                return true;
            }
        }//coffeepot

        else if (_Database.Now == 7)
        {
            return true; //end with no args
        }

        else if (_Database.Now == 9)
        {

            if (_Database._grabbedName == GameObject.Find("CubeSugar").name)
            {
                return true;
            }
        }//cubesugar

        else if (_Database.Now == 10)
        {
            if (_Database._grabbedName == GameObject.Find("Milk").name)
            {
                return true;
            }
        }//milk
        return false;
  }

  //Function which replace objetc when it gets out of the board in error less mode
  public void replaceObject()
    {
        if (_Database.Now == 4)
        {
            _Database._GroundCoffee.transform.position = new Vector3(7.4f, 7.3f, -0.8f);
        }
        else if (_Database.Now == 6)
        {
            _Database._WaterPot.transform.position = new Vector3(4.6f, 7.7f, 1.3f);
        }
        else if (_Database.Now == 9)
        {
            _Database._CoffeePot.transform.position = new Vector3(-5.4f, 6.4f, -1.9f);
        }
        else if (_Database.Now == 0)
        {
            _Database._Milk.transform.position = new Vector3(0.4f, 6.4f, 1.3f);
        }
  }
}
