/*
 * Drives a semi-transparent rigged hand that acts out the current coffee-making task while the
 * shared Database is in the AutoCompletion state, then hands control back. Each frame, Update
 * reads Database. A one-time setup poses the fingers, copies the palm pose of a live hand model
 * and hides the hand generator. After that, the routine chosen by Database.Now moves the palm and
 * any carried object a fixed step per frame, through phases tracked by shared flags. Arrival in
 * each phase is found by comparing positions and rotations with targets that MoveTowards and
 * RotateTowards reach exactly. In the Thanks state the hand sets its object down or waits, and
 * finalTargetReached restores handedness, shows the generator and clears every flag.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Derives from EventDispatcher so the pouring tasks can fire a configured reaction event through
/// DispatchEvent. All motion is frame-based: each speed is applied once per Update call and is not
/// scaled by Time.deltaTime, so the ghost hand runs faster at higher frame rates.
/// </summary>
public class GhostHand : EventDispatcher {

    /// <summary>
    /// Holds the live hand models. It is hidden while the ghost acts and shown again in
    /// finalTargetReached. Awake picks it from the two configuration objects below according to
    /// Database.VREnabled.
    /// </summary>
    private GameObject HandGenerator;
    /// <summary>
    /// Awake overwrites both references with the singleton instances, so any values assigned in the
    /// Inspector are not used.
    /// </summary>
    public Database     _Database;
    public TaskConfiguration _TaskConfig;
    public GameObject desktopConfiguration;
    public GameObject vrConfiguration;
    /// <summary>
    /// Bone transforms of the rigged hand, read once in Start. Index 0 is posed separately from
    /// indices 1 onward, and bones 1 to 3 are rotated directly, so the rig must expose at least
    /// four bones per finger.
    /// </summary>
    private Leap.Unity.FingerModel[] fingers;
    /// <summary>
    /// Phase flag set when the palm reaches a task's first waypoint, or for the pouring tasks the
    /// spot above the destination. It is cleared only by finalTargetReached.
    /// </summary>
    private bool handInPosition;
    /// <summary>
    /// Set by task 2 when the hand reaches the lifted height, which switches that task to its carry
    /// phase.
    /// </summary>
    private bool handAtTop;
    /// <summary>
    /// Set when the hand has grasped the object; from then on the task moves hand and object
    /// together.
    /// </summary>
    private bool objectGrabbed;
    /// <summary>
    /// Timer flag driven by HandleIt. It is false while a wait is running and true once a wait has
    /// elapsed. Tasks use it to hold still for a few seconds between phases.
    /// </summary>
    private bool beingHandled;
    private bool actionFinished;
    /// <summary>
    /// Records that the setup in Update switched Database.handedness from 1 to 0, so
    /// finalTargetReached knows to switch it back.
    /// </summary>
    private bool leftHanded;
    /// <summary>
    /// Linear speed in scene units per frame, copied into step in Start. Tasks multiply step by
    /// 1.75 or 2 for faster segments; for example, step * 2 moves 0.03 units per frame.
    /// </summary>
    private float speed;
    /// <summary>
    /// Per-frame distance used by the tasks. A few rotation calls also pass it as their limit,
    /// where it means 0.015 degrees per frame.
    /// </summary>
    private float step;
    /// <summary>
    /// Maximum rotation per frame, in degrees, for the palm, the fingers and carried objects. At
    /// 0.5, a 90-degree turn takes 180 frames.
    /// </summary>
    private float speedRotation;
    private GameObject saveHand;

    /// <summary>
    /// Awake runs before Start and before any Update, so _Database is set when Update first reads
    /// it. The singletons must already exist, because _Database is dereferenced straight away.
    /// </summary>
    protected void Awake()
    {
        _Database = Database._DatabaseInstance;
        _TaskConfig = TaskConfiguration._tConfigInstance;

        if (_Database.VREnabled)
            this.HandGenerator = vrConfiguration;
        else
            this.HandGenerator = desktopConfiguration;
    }

    /// <summary>
    /// Sets the per-frame speeds, caches the finger array from the RiggedHand component, and makes
    /// the hand 70 percent opaque.
    /// </summary>
    private void Start()
    {
        speed = 0.015f;
        speedRotation = 0.5f;
        step = speed;
        fingers = this.gameObject.GetComponent<Leap.Unity.RiggedHand>().fingers;
        // Reading Renderer.material gives this renderer its own material instance. The alpha
        // change therefore affects only the first child renderer found, not other objects sharing
        // the material.
        Color newColor = this.gameObject.GetComponentInChildren<Renderer>().material.color;
        newColor.a = 0.7f;
        this.gameObject.GetComponentInChildren<Renderer>().material.color = newColor;
    }

    /// <summary>
    /// Runs the whole lifecycle from shared Database fields. The setup block and the dispatch chain
    /// are separate ifs, so the frame in which setup sets GhostPerformAction also runs the first
    /// step of the task. The single &amp; and | operators do not short-circuit, so every operand is
    /// evaluated, including each GameObject.Find.
    /// </summary>
    private void Update()
    {
        // ghostHandSecurity acts as a latch that this block clears at once. The block therefore
        // runs a single time, although AutoCompletion lasts over many frames. It can run again
        // only after other code sets the latch and GhostPerformAction is false.
        if (_Database._AvatarState == "AutoCompletion" & !_Database.GhostPerformAction & _Database.ghostHandSecurity)
        {
            _Database.ghostHandSecurity = false;
            // Sets the start pose directly rather than stepping toward it. Finger 0 gets its own
            // angle on bones 1 and 2, while fingers 1 onward share one angle on bones 1 to 3.
            fingers[0].bones[1].rotation = Quaternion.Euler(300f, 120f, 0f);
            fingers[0].bones[2].rotation = Quaternion.Euler(300f, 120f, 0f);
            for (int i = 1; i < fingers.Length; i++)
            {
                fingers[i].bones[1].rotation = Quaternion.Euler(0f, 90f, 0f);
                fingers[i].bones[2].rotation = Quaternion.Euler(0f, 90f, 0f);
                fingers[i].bones[3].rotation = Quaternion.Euler(0f, 90f, 0f);
            }
            // When handedness is 1, sets Database and the four object views to 0 and resets the
            // four objects' rotations to identity, noting this in leftHanded. finalTargetReached
            // reverses it, setting 1 again with a 180-degree yaw.
            if(_Database.handedness == 1)
            {
                leftHanded = true;
                _Database.handedness = 0;
                _Database._CoffeePotView.handedness = 0;
                _Database._GroundCoffeeView.handedness = 0;
                _Database._MilkView.handedness = 0;
                _Database._WaterPotView.handedness = 0;
                _Database._CoffeePot.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                _Database._GroundCoffee.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                _Database._Milk.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                _Database._WaterPot.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }
            // Copies the palm position and rotation of the first hand model whose controller
            // object and model object both exist. The VR branch checks one pair; the desktop
            // branch tries the right pair, then the left. With no pair found, the palm goes to a
            // fixed point and openfingers moves the fingers by one rotation step.
            if (_Database.VREnabled)
            {
                if (GameObject.Find("HandControllerVR") != null & GameObject.Find("PepperBaseFullRightHand") != null)
                {
                    this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = GameObject.Find("PepperBaseFullRightHand").GetComponent<Leap.Unity.RiggedHand>().palm.position;
                    this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation = GameObject.Find("PepperBaseFullRightHand").GetComponent<Leap.Unity.RiggedHand>().palm.rotation;
                }
                else
                {
                    this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = new Vector3(2.0f, 5.09f, -0.8f);
                    openfingers();
                }
            }
            else
            {
                if (GameObject.Find("RightHandController") != null & GameObject.Find("PepperBaseCutRightHand") != null)
                {
                    this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = GameObject.Find("PepperBaseCutRightHand").GetComponent<Leap.Unity.RiggedHand>().palm.position;
                    this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation = GameObject.Find("PepperBaseCutRightHand").GetComponent<Leap.Unity.RiggedHand>().palm.rotation;
                }
                else if (GameObject.Find("LeftHandController") != null & GameObject.Find("PepperBaseCutLeftHand") != null)
                {
                    this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = GameObject.Find("PepperBaseCutLeftHand").GetComponent<Leap.Unity.RiggedHand>().palm.position;
                    this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation = GameObject.Find("PepperBaseCutLeftHand").GetComponent<Leap.Unity.RiggedHand>().palm.rotation;
                }
                else
                {
                    this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = new Vector3(2.0f, 5.09f, -0.8f);
                    openfingers();
                }
            }
            // Hiding the generator takes the live hands out of view while the ghost acts. Setting
            // GhostPerformAction sends later frames to the task dispatch and keeps this setup
            // block from running again.
            HandGenerator.SetActive(false);
            _Database.GhostPerformAction = true;
        }

        // Handles the Thanks state while the ghost is still active. Tasks 3, 5 and 8, which carry
        // an object, first set it down; other tasks wait three seconds. Clearing
        // GhostPerformAction before finalTargetReached makes this branch reset only once.
        if (_Database._AvatarState == "Thanks" & _Database.GhostPerformAction)
        {
            if (_Database.Now == 3 | _Database.Now == 5 | _Database.Now == 8)
            {
                // openHandReplaceObject returns false while the palm is still turning, so the
                // reset waits until the object has been placed.
                if (openHandReplaceObject())
                {
                    _Database.GhostPerformAction = false;
                    finalTargetReached();
                }
            }
            else
            {
                // HandleIt(3) is started on each frame until a timer has elapsed, and then the
                // else branch resets once. Because finalTargetReached stops all coroutines, no
                // queued timer outlives the reset.
                if (!beingHandled)
                {
                    StartCoroutine(HandleIt(3));
                }
                else if (beingHandled)
                {
                    _Database.GhostPerformAction = false;
                    finalTargetReached();
                }
            }
        }
        else if (_Database.Now == 0 & _Database._AvatarState == "Thanks")
        {
            // In the Thanks state with Now 0, GhostPerformAction is already false. The milk, which
            // openHandReplaceObject maps to Now 0, is set down. GhostPerformAction is not touched,
            // so once the palm has reached its pose, finalTargetReached runs on every such frame.
            if (openHandReplaceObject())
            {
                finalTargetReached();
            }
        }
        else if (_Database._AvatarState == "AutoCompletion" & _Database.GhostPerformAction)
        {
            // the ghost hand will only react if it's his task
            // the right behaviour is performed by a giving number
            // which represents the task number
            if (_Database.Now == 1)
                autoCompleteTask1();
            else if (_Database.Now == 2)
                autoCompleteTask2();
            else if (_Database.Now == 3)
                autoCompleteTask3();
            else if (_Database.Now == 4)
                autoCompleteTask1(); // start perform (doing button) task again
            else if (_Database.Now == 5)
                autoCompleteTask5();
            else if (_Database.Now == 6)
                autoCompleteTask6();
            else if (_Database.Now == 7)
                autoCompleteTask7();
            else if (_Database.Now == 8)
                autoCompleteTask8();
            else if (_Database.Now == 9)
                autoCompleteTask9();
            else if (_Database.Now == 10)
                autoCompleteTask10();
        }
    }

    /// <summary>
    /// Sets down the object carried in the current task over several frames and reports when it is
    /// done. Each call picks the object by Now (3 GroundCoffee, 5 WaterPot, 8 CoffeePot, 10 or 0
    /// Milk) and clears its ghost completion flag. It then turns the palm toward the open pose and
    /// the object toward upright, returning false, until the palm pose matches. On that frame the
    /// object is snapped upright to a fixed drop point, gravity and collider are turned on, and
    /// true is returned. Callers must pass one of those Now values.
    /// </summary>
    private bool openHandReplaceObject()
    {
        GameObject carriedObject = null;

        if (_Database.Now == 3)
        {
            carriedObject = GameObject.Find("GroundCoffee");
            carriedObject.GetComponent<GroundCoffeeView>().setGhostCompletion(false);
        }
        else if (_Database.Now == 5)
        {
            carriedObject = GameObject.Find("WaterPot");
            carriedObject.GetComponent<WaterPotView>().setGhostCompletion(false);
        }
        else if (_Database.Now == 8)
        {
            carriedObject = GameObject.Find("CoffeePot");
            carriedObject.GetComponent<CoffeePotView>().setGhostCompletion(false);
        }
        else if (_Database.Now == 10 | _Database.Now == 0)
        {
            carriedObject = GameObject.Find("Milk");
            carriedObject.GetComponent<MilkView>().setGhostCompletion(false);
        }
        // Unity's Quaternion equality allows a tiny tolerance, and RotateTowards lands exactly on
        // the target once it is within speedRotation. This test therefore turns false on the frame
        // the turn finishes; for example, a pose 30 degrees away is reached after 60 frames.
        if (this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation != Quaternion.Euler(270f, 240f, 180f)) // object lose control to hand
        {
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation = Quaternion.RotateTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation, Quaternion.Euler(270, 240, 180), speedRotation);
            carriedObject.transform.rotation = Quaternion.RotateTowards(carriedObject.transform.rotation, Quaternion.Euler(0, 0, 0), speedRotation);
            return false;
        }
        else
        {
            // The drop points are fixed world coordinates, one per task, and are not derived from
            // other objects, so they do not follow changes to the scene layout.
            if (_Database.Now == 3)
            {
                carriedObject.transform.position = new Vector3(7.4f, 8.3f, -0.8f);
                carriedObject.transform.rotation = Quaternion.Euler(0, 0, 0);
                carriedObject.GetComponent<ObjectSettings>().gravity = true;
                carriedObject.GetComponent<BoxCollider>().enabled = true;
            }
            else if (_Database.Now == 5)
            {
                carriedObject.transform.position = new Vector3(4.6f, 8.7f, 1.3f);
                carriedObject.transform.rotation = Quaternion.Euler(0, 0, 0);
                carriedObject.GetComponent<ObjectSettings>().gravity = true;
                carriedObject.GetComponent<BoxCollider>().enabled = true;
            }
            else if (_Database.Now == 8)
            {
                carriedObject.transform.position = new Vector3(-5.4f, 7.4f, -1.9f);
                carriedObject.transform.rotation = Quaternion.Euler(0, 0, 0);
                carriedObject.GetComponent<ObjectSettings>().gravity = true;
                carriedObject.GetComponent<BoxCollider>().enabled = true;
            }
            else if(_Database.Now == 10 | _Database.Now == 0)
            {
                carriedObject.transform.position = new Vector3(0.4f, 7.4f, 1.3f);
                carriedObject.transform.rotation = Quaternion.Euler(0, 0, 0);
                carriedObject.GetComponent<ObjectSettings>().gravity = true;
                carriedObject.GetComponent<BoxCollider>().enabled = true;
            }
            return true;
        }
    }

    /// <summary>
    /// Pause timer: clears beingHandled at once, then sets it after time seconds of scaled game
    /// time. Callers start it on each frame while the flag is false, so several timers can be
    /// queued and the earliest to end sets the flag. Several callers then call StopAllCoroutines to
    /// drop the rest.
    /// </summary>
    private IEnumerator HandleIt(float time)
    {
        beingHandled = false;
        yield return new WaitForSeconds(time);
        beingHandled = true;
    }

    /// <summary>
    /// Parks the ghost hand by bending fingers 1 onward to a fixed angle and setting a fixed palm
    /// rotation and position. It writes the values directly, so it takes effect within a single
    /// frame.
    /// </summary>
    private void hideGhostHand()
    {
        for (int i = 1; i < fingers.Length; i++)
        {
            fingers[i].bones[1].rotation = Quaternion.Euler(180f, 90f, 0f);
            fingers[i].bones[2].rotation = Quaternion.Euler(180f, 90f, 0f);
        }
        this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation = new Quaternion(0, -0.7f, 0.1f, -0.7f);
        this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = new Vector3(-1.6f, 2.4f, 0f);
    }

    /// <summary>
    /// Moves the fingers one step toward a grip chosen by size: "filter", "groundCoffee",
    /// "waterPot", "coffeePot" or "sugar". Any other string changes nothing. It must be called
    /// every frame to finish a grip; at 0.5 degrees per frame, a bone 45 degrees away needs 90
    /// calls. Finger 0 has its own target in every grip.
    /// </summary>
    private void closeFingers(string size)
    {
        if (size == "filter")
        {
            fingers[0].bones[2].rotation = Quaternion.RotateTowards(fingers[0].bones[2].rotation, Quaternion.Euler(180f, 20f, 0f), speedRotation);
            for (int i = 1; i < fingers.Length; i++)
            {
                fingers[i].bones[2].rotation = Quaternion.RotateTowards(fingers[i].bones[2].rotation, Quaternion.Euler(180f, 45f, 0), speedRotation);
            }
        }
        else if (size == "groundCoffee")
        {
            // This grip bends bones 1 and 2 of fingers 1 onward and leaves their bone 3 as it was.
            // The pot grips below also bend bone 3.
            fingers[0].bones[2].rotation = Quaternion.RotateTowards(fingers[0].bones[2].rotation, Quaternion.Euler(180f, 20f, 0), speedRotation);
            for (int i = 1; i < fingers.Length; i++)
            {
                fingers[i].bones[1].rotation = Quaternion.RotateTowards(fingers[i].bones[1].rotation, Quaternion.Euler(180f, 70, 0), speedRotation);
                fingers[i].bones[2].rotation = Quaternion.RotateTowards(fingers[i].bones[2].rotation, Quaternion.Euler(180f, 30, 0), speedRotation);
            }
        }
        else if (size == "waterPot")
        {
            fingers[0].bones[2].rotation = Quaternion.RotateTowards(fingers[0].bones[2].rotation, Quaternion.Euler(180f, 20, 0), speedRotation);
            for (int i = 1; i < fingers.Length; i++)
            {
                fingers[i].bones[1].rotation = Quaternion.RotateTowards(fingers[i].bones[1].rotation, Quaternion.Euler(180f, 40, 0), speedRotation);
                fingers[i].bones[2].rotation = Quaternion.RotateTowards(fingers[i].bones[2].rotation, Quaternion.Euler(180f, 60, 0), speedRotation);
                fingers[i].bones[3].rotation = Quaternion.RotateTowards(fingers[i].bones[3].rotation, Quaternion.Euler(180f, 60, 0), speedRotation);
            }
        }
        else if (size == "coffeePot")
        {
            fingers[0].bones[1].rotation = Quaternion.RotateTowards(fingers[0].bones[1].rotation, Quaternion.Euler(180f, 20, 0), speedRotation);
            fingers[0].bones[2].rotation = Quaternion.RotateTowards(fingers[0].bones[2].rotation, Quaternion.Euler(180f, 20, 0), speedRotation);
            for (int i = 1; i < fingers.Length; i++)
            {
                fingers[i].bones[1].rotation = Quaternion.RotateTowards(fingers[i].bones[1].rotation, Quaternion.Euler(180f, 70, 0), speedRotation);
                fingers[i].bones[2].rotation = Quaternion.RotateTowards(fingers[i].bones[2].rotation, Quaternion.Euler(180f, 60, 0), speedRotation);
                fingers[i].bones[3].rotation = Quaternion.RotateTowards(fingers[i].bones[3].rotation, Quaternion.Euler(180f, 50, 0), speedRotation);
            }
        }
        else if (size == "sugar")
        {
            // In the sugar grip, finger 0 and finger 1 each get their own targets and fingers 2
            // onward share another. Its first Euler angles are 90 and 290 instead of the 180 used
            // by the other grips.
            fingers[0].bones[1].rotation = Quaternion.RotateTowards(fingers[0].bones[1].rotation, Quaternion.Euler(90f, 30, 0), speedRotation);
            fingers[0].bones[2].rotation = Quaternion.RotateTowards(fingers[0].bones[2].rotation, Quaternion.Euler(90f, 50, 0), speedRotation);
            fingers[1].bones[1].rotation = Quaternion.RotateTowards(fingers[1].bones[1].rotation, Quaternion.Euler(290f, 20, 0), speedRotation);
            fingers[1].bones[2].rotation = Quaternion.RotateTowards(fingers[1].bones[2].rotation, Quaternion.Euler(290f, 20, 0), speedRotation);
            fingers[1].bones[3].rotation = Quaternion.RotateTowards(fingers[1].bones[3].rotation, Quaternion.Euler(290f, 20, 0), speedRotation);
            for (int i = 2; i < fingers.Length; i++)
            {
                fingers[i].bones[1].rotation = Quaternion.RotateTowards(fingers[i].bones[1].rotation, Quaternion.Euler(290f, 90, 0), speedRotation);
                fingers[i].bones[2].rotation = Quaternion.RotateTowards(fingers[i].bones[2].rotation, Quaternion.Euler(290f, 80, 0), speedRotation);
                fingers[i].bones[3].rotation = Quaternion.RotateTowards(fingers[i].bones[3].rotation, Quaternion.Euler(290f, 70, 0), speedRotation);
            }
        }
    }

    /// <summary>
    /// Opens fingers 1 onward by one step toward a flat angle on bones 1 and 2; finger 0 and bone 3
    /// are not touched. A call moves each bone at most speedRotation degrees, so the hand opens
    /// fully only through repeated calls.
    /// </summary>
    private void openfingers()
    {
        for (int i = 1; i < fingers.Length; i++)
        {
            fingers[i].bones[1].rotation = Quaternion.RotateTowards(fingers[i].bones[1].rotation, Quaternion.Euler(180f, 90f, 0), speedRotation);
            fingers[i].bones[2].rotation = Quaternion.RotateTowards(fingers[i].bones[2].rotation, Quaternion.Euler(180f, 90f, 0), speedRotation);
        }
    }

    /// <summary>
    /// Ends a ghost action and returns control. It undoes the handedness switch made during setup,
    /// shows the live hands, parks the ghost, clears every phase flag and stops all timers. The
    /// flags must be cleared because each task picks its phase from them: a leftover objectGrabbed,
    /// for instance, would start the next task in its carry phase.
    /// </summary>
    private void finalTargetReached()
    {
        // Restores only when handedness is still 0 and setup recorded the switch. The objects get
        // a 180-degree yaw here, whereas setup reset them to identity.
        if(_Database.handedness == 0 & leftHanded)
        {
            leftHanded = false;
            _Database.handedness = 1;
            _Database._CoffeePotView.handedness = 1;
            _Database._GroundCoffeeView.handedness = 1;
            _Database._MilkView.handedness = 1;
            _Database._WaterPotView.handedness = 1;
            _Database._CoffeePot.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
            _Database._GroundCoffee.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
            _Database._Milk.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
            _Database._WaterPot.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        }
        HandGenerator.SetActive(true);
        hideGhostHand();
        handInPosition = false;
        handAtTop = false;
        objectGrabbed = false;
        beingHandled = false;
        // Stopping coroutines after clearing beingHandled keeps a pending HandleIt from setting
        // the flag during the next task.
        StopAllCoroutines();
    }

    /// <summary>
    /// Button press used for both Now 1 and Now 4. The palm first turns to the press pose while
    /// travelling at twice step to targetPosition. Once pose and position both match, it moves at
    /// step to closePosition, 2 units nearer the button; that approach takes 134 frames at 0.015
    /// per frame. After a one-second wait, the blue button controller is told to act.
    /// </summary>
    private void autoCompleteTask1()
    {
        // Both points lie 0.2 below the button's centre, at 2 and 4 units toward negative z. They
        // are recomputed every frame from the button's current transform.
        Vector3 closePosition = new Vector3(_Database._BlueButton.transform.position.x, _Database._BlueButton.transform.position.y - 0.2f, _Database._BlueButton.transform.position.z - 2);
        Vector3 targetPosition = new Vector3(_Database._BlueButton.transform.position.x, _Database._BlueButton.transform.position.y - 0.2f, _Database._BlueButton.transform.position.z - 4);

        // Equality works as an arrival test because MoveTowards and RotateTowards return the exact
        // target once it is within one step. If the position is reached first, the palm keeps
        // turning on the spot until the rotation matches as well.
        if (this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position == targetPosition & this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation == Quaternion.Euler(0, 270, 180))
        {
            handInPosition = true;
        }
        if (handInPosition)
        {
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = Vector3.MoveTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position, closePosition, step);
        }
        else
        {
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation = Quaternion.RotateTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation, Quaternion.Euler(0, 270, 180), speedRotation);
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = Vector3.MoveTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position, targetPosition, step * 2);
        }
        // The one-second timer starts while the hand is at targetPosition, so the wait can run
        // during the approach to closePosition.
        if (this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position == targetPosition & !beingHandled)
        {
            StartCoroutine(HandleIt(1));
        }
        else if (this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position == closePosition & beingHandled)
        {
            // Reached only at closePosition once a timer has set beingHandled; it passes 1 for Now
            // 1 and 2 for Now 4. StopAllCoroutines leaves the flag set, so this branch runs again
            // on each later frame spent there.
            if (_Database.Now == 1)
            {
                _Database._BlueButtonCtr.ghostHandAction(1);
            }
            else if (_Database.Now == 4)
            {
                _Database._BlueButtonCtr.ghostHandAction(2);
            }
            StopAllCoroutines();
        }
    }

    /// <summary>
    /// Lifts the filter into the filter door in three phases. The palm goes to objectTarget while
    /// turning to the grasp pose and closing the fingers. After the grasp and a one-second wait,
    /// hand and filter rise to one unit above the door's height. Both then travel to three units
    /// above the door, where the fingers open and gravity is restored for the filter.
    /// </summary>
    private void autoCompleteTask2()
    {
        // Each hand target sits (+1, 0, -1.2) from its matching filter target, the same offset as
        // the grasp, so the two stay aligned. newHandPosition and filterPosition change only the
        // height, to the door's y plus 1.
        Vector3 objectTarget = new Vector3(_Database._Filter.position.x + 1f, _Database._Filter.position.y, _Database._Filter.position.z - 1.2f);
        Vector3 target = new Vector3(_Database._FilterDoor.position.x + 1f, _Database._FilterDoor.position.y + 3f, _Database._FilterDoor.position.z - 1.2f);
        Vector3 filterTarget = new Vector3(_Database._FilterDoor.position.x, _Database._FilterDoor.position.y + 3f, _Database._FilterDoor.position.z);
        Vector3 newHandPosition = new Vector3(_Database._Filter.position.x + 1f, _Database._FilterDoor.position.y + 1f, _Database._Filter.position.z - 1.2f);
        Vector3 filterPosition = new Vector3(_Database._Filter.position.x, _Database._FilterDoor.position.y + 1f, _Database._Filter.position.z);

        // Gravity is switched off while the filter is carried, because its position is written
        // directly each frame.
        if (this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position == objectTarget & this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation == Quaternion.Euler(270, 240, 180))
        {
            objectGrabbed = true;
            GameObject.Find("Filter").GetComponent<ObjectSettings>().gravity = false;
        }
        if (this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position == newHandPosition)
        {
            handAtTop = true;
            GameObject.Find("Filter").GetComponent<ObjectSettings>().gravity = false;
        }
        // At the final point the fingers open by one step and gravity comes back on. This repeats
        // on every frame the hand stays there, which opens the fingers fully over time.
        if (this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position == target)
        {
            openfingers();
            GameObject.Find("Filter").GetComponent<ObjectSettings>().gravity = true;
        }

        // After the grasp, the one-second timer holds the hand still. Once it fires, the lift
        // begins and queued timers are stopped, while beingHandled stays true so the lift
        // continues on later frames.
        if (objectGrabbed & !handAtTop)
        {
            if (!beingHandled)
            {
                StartCoroutine(HandleIt(1));
            }
            else if (beingHandled)
            {
                // The filter moves at 1.75 times step and the hand at twice step, so the filter
                // trails. Over a 1-unit lift the hand needs 34 frames (0.03 per frame) and the
                // filter 39 (0.02625 per frame). handAtTop follows the hand's arrival, so the
                // filter turns toward filterTarget before finishing its climb.
                this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = Vector3.MoveTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position, newHandPosition, step * 2f);
                GameObject.Find("Filter").transform.position = Vector3.MoveTowards(GameObject.Find("Filter").transform.position, filterPosition, step * 1.75f);
                StopAllCoroutines();
            }
        }
        else if (objectGrabbed & handAtTop)
        {
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = Vector3.MoveTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position, target, step * 1.75f);
            GameObject.Find("Filter").transform.position = Vector3.MoveTowards(GameObject.Find("Filter").transform.position, filterTarget, step * 1.75f);
        }
        else
        {
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = Vector3.MoveTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position, objectTarget, step * 2f);
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation = Quaternion.RotateTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation, Quaternion.Euler(270, 240, 180), speedRotation);
            closeFingers("filter");
        }
    }

    /// <summary>
    /// Pours the GroundCoffee object into the filter. The palm reaches (+1.9, 0, -1) from the
    /// object in the grasp pose with the groundCoffee grip. On arrival the object loses gravity and
    /// collider, and both are carried: the hand to door + (4.5, 3.3, 0), the object to door + (2.5,
    /// 3, 0.5). Once both have arrived they tilt. Past 50 degrees the object's view is flagged, and
    /// after three seconds the task-manager entry that Changer gives for task 3 is marked complete.
    /// </summary>
    private void autoCompleteTask3()
    {
        GameObject target = GameObject.Find("GroundCoffee");
        Vector3 objectTarget = new Vector3(_Database._GroundCoffee.position.x + 1.9f, _Database._GroundCoffee.position.y, _Database._GroundCoffee.position.z - 1f);
        Vector3 target1 = new Vector3(_Database._FilterDoor.position.x + 4.5f, _Database._FilterDoor.position.y + 3.3f, _Database._FilterDoor.position.z);
        Vector3 groundCoffeeTarget = new Vector3(_Database._FilterDoor.position.x + 2.5f, _Database._FilterDoor.position.y + 3f, _Database._FilterDoor.position.z + 0.5f);

        if (this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position == objectTarget & this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation == Quaternion.Euler(270, 240, 180))
        {
            objectGrabbed = true;
            target.GetComponent<ObjectSettings>().gravity = false;
            target.GetComponent<BoxCollider>().enabled = false;
        }
        // Both must be at their targets, because they move at the same speed over different
        // distances and can arrive on different frames.
        if (this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position == target1 & GameObject.Find("GroundCoffee").transform.position == groundCoffeeTarget)
        {
            handInPosition = true;
        }
        if (objectGrabbed & handInPosition)
        {
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation = Quaternion.RotateTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation, Quaternion.Euler(340, 240, 180), speedRotation);
            target.transform.rotation = Quaternion.RotateTowards(target.transform.rotation, Quaternion.Euler(0, 0, 70), speedRotation);
            // From upright, the object turns 0.5 degrees per frame toward 70 degrees about z. Its
            // z angle first exceeds 50 after 101 frames and stops at 70.
            if (target.transform.rotation.eulerAngles.z > 50)
            {
                target.GetComponent<GroundCoffeeView>().setGhostCompletion(true);
                // This task uses no earlier timer, so beingHandled is still false from the last
                // finalTargetReached. The three-second wait therefore starts only after the tilt
                // passes 50 degrees.
                if (!beingHandled)
                {
                    StartCoroutine(HandleIt(3));
                }
                else if (beingHandled)
                {
                    StopAllCoroutines();
                    _Database._tMana[_TaskConfig.Changer[3]].Comp = true;
                }
            }
        }
        else if (objectGrabbed & !handInPosition)
        {
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = Vector3.MoveTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position, target1, step * 1.75f);
            target.transform.position = Vector3.MoveTowards(GameObject.Find("GroundCoffee").transform.position, groundCoffeeTarget, step * 1.75f);
        }
        else
        {
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = Vector3.MoveTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position, objectTarget, step * 2f);
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation = Quaternion.RotateTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation, Quaternion.Euler(270, 240, 180), speedRotation);
            closeFingers("groundCoffee");
        }
    }

    /// <summary>
    /// Pours from the WaterPot at the filter door. The palm reaches (+1, 0, 0) from the pot in the
    /// grasp pose with the waterPot grip. Hand and pot are then carried to door + (1.7, 4.4, 0.5)
    /// and door + (1, 4, 0.5). Once both arrive, the pot tilts toward 70 degrees about z. Past 50
    /// degrees its view is flagged; after three seconds the task is marked complete, task 5's
    /// reaction event is dispatched and the pot's collider is turned back on.
    /// </summary>
    private void autoCompleteTask5()
    {
        GameObject target = GameObject.Find("WaterPot");
        Vector3 objectTarget = new Vector3(_Database._WaterPot.position.x + 1f, _Database._WaterPot.position.y, _Database._WaterPot.position.z);
        Vector3 waterPotTarget = new Vector3(_Database._FilterDoor.position.x + 1.7f, _Database._FilterDoor.position.y + 4.4f, _Database._FilterDoor.position.z + 0.5f);
        Vector3 newWaterPotPosition = new Vector3(_Database._FilterDoor.position.x + 1f, _Database._FilterDoor.position.y + 4f, _Database._FilterDoor.position.z + 0.5f);

        if (this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position == objectTarget & this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation == Quaternion.Euler(270, 240, 180))
        {
            objectGrabbed = true;
            target.GetComponent<ObjectSettings>().gravity = false;
            target.GetComponent<BoxCollider>().enabled = false;
        }
        if (this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position == waterPotTarget & target.transform.position == newWaterPotPosition)
        {
            handInPosition = true;
        }
        if (objectGrabbed & handInPosition)
        {
            // The palm turns by step degrees per frame here, 0.015 against the pot's 0.5, so its
            // tilt is much slower than the pot's.
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation = Quaternion.RotateTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation, Quaternion.Euler(340, 240, 180), step);
            target.transform.rotation = Quaternion.RotateTowards(target.transform.rotation, Quaternion.Euler(0, 0, 70), speedRotation);
            if (target.transform.rotation.eulerAngles.z > 50)
            {
                target.GetComponent<WaterPotView>().setGhostCompletion(true);
                if (!beingHandled)
                {
                    StartCoroutine(HandleIt(3));
                }
                else if (beingHandled)
                {
                    // beingHandled is cleared after the timers are stopped. While the pot stays
                    // past 50 degrees, the next frame starts a new three-second timer, and this
                    // block runs again when that timer ends.
                    _Database._tMana[_TaskConfig.Changer[5]].Comp = true;
                    this.DispatchEvent(_TaskConfig._tConfig[5].Reaction);
                    StopAllCoroutines();
                    beingHandled = false;
                    target.GetComponent<BoxCollider>().enabled = true;
                }
            }
        }
        else if (objectGrabbed & !handInPosition)
        {
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = Vector3.MoveTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position, waterPotTarget, step * 1.75f);
            target.transform.position = Vector3.MoveTowards(target.transform.position, newWaterPotPosition, step * 1.75f);
        }
        else
        {
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = Vector3.MoveTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position, objectTarget, step * 2f);
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation = Quaternion.RotateTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation, Quaternion.Euler(270, 240, 180), speedRotation);
            closeFingers("waterPot");
        }
    }

    /// <summary>
    /// Moves the CoffeePot onto the spot marked by the CoffeePotTarget object. The palm reaches
    /// (+1.7, 0, -1) from the pot in a different grasp pose with the coffeePot grip. Once the pose
    /// matches, a one-second wait runs before the pot loses gravity and collider. Both then move at
    /// twice step: the pot to 1.2 above the target object, the hand to (+1.8, 1.2, -1.2) from it.
    /// This task sets no completion flag and dispatches no event.
    /// </summary>
    private void autoCompleteTask6()
    {
        GameObject target = GameObject.Find("CoffeePot");
        GameObject targetTarget = GameObject.Find("CoffeePotTarget");
        Vector3 objectTarget = new Vector3(target.transform.position.x + 1.7f, target.transform.position.y, target.transform.position.z - 1f);
        Vector3 coffeePotTarget = new Vector3(targetTarget.transform.position.x + 1.8f, targetTarget.transform.position.y + 1.2f, targetTarget.transform.position.z - 1.2f);
        Vector3 newCoffeePotPosition = new Vector3(targetTarget.transform.position.x, targetTarget.transform.position.y + 1.2f, targetTarget.transform.position.z);

        // objectTarget is recomputed from the pot's current position, so it moves with the pot.
        // The else branch turns the collider back on whenever the pot sits exactly at its
        // destination and the grasp test fails.
        if (this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position == objectTarget & this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation == Quaternion.Euler(270, 200, 250))
        {
            if (!beingHandled)
            {
                StartCoroutine(HandleIt(1));
            }
            else if (beingHandled)
            {
                objectGrabbed = true;
                target.GetComponent<ObjectSettings>().gravity = false;
                target.GetComponent<BoxCollider>().enabled = false;
            }
        }
        else if (target.transform.position == newCoffeePotPosition)
        {
            target.GetComponent<BoxCollider>().enabled = true;
        }
        if (objectGrabbed)
        {
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = Vector3.MoveTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position, coffeePotTarget, step * 2f);
            target.transform.position = Vector3.MoveTowards(target.transform.position, newCoffeePotPosition, step * 2f);
        }
        else if (!objectGrabbed)
        {
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = Vector3.MoveTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position, objectTarget, step * 2f);
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation = Quaternion.RotateTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation, Quaternion.Euler(270, 200, 250), speedRotation);
            closeFingers("coffeePot");
        }
    }

    /// <summary>
    /// Presses the red button like task 1, but at the button's own height, with the one-second
    /// timer started only once the hand is at closePosition. After that timer sets beingHandled,
    /// the red button controller's ghostHandAction is called on each frame the palm stays at
    /// closePosition.
    /// </summary>
    private void autoCompleteTask7()
    {
        Vector3 closePosition = new Vector3(_Database._RedButton.transform.position.x, _Database._RedButton.transform.position.y, _Database._RedButton.transform.position.z - 2);
        Vector3 targetPosition = new Vector3(_Database._RedButton.transform.position.x, _Database._RedButton.transform.position.y, _Database._RedButton.transform.position.z - 4);

        // be sure that you're close to the button
        if (this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position == targetPosition &
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation == Quaternion.Euler(0, 270, 180))
        {
            handInPosition = true;
        }
        if (handInPosition)
        {
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = Vector3.MoveTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position, closePosition, step);
        }
        else
        {
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation = Quaternion.RotateTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation, Quaternion.Euler(0, 270, 180), speedRotation);
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = Vector3.MoveTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position, targetPosition, step * 2);
        }
        if (this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position == closePosition & !beingHandled)
        {
            StartCoroutine(HandleIt(1));
        }
        else if (this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position == closePosition & beingHandled)
        {
            _Database._RedButtonCtr.ghostHandAction();
        }
    }

    /// <summary>
    /// Pours from the CoffeePot into the cup. After a three-second hold in the grasp pose at (+1.5,
    /// 0, -0.8) from the pot, the pot is taken. The hand heads for cup + (2.7, 5.7, -1) and the pot
    /// for cup + (2, 4.5, 0), both at twice step. When the hand arrives, palm and pot tilt. Past 50
    /// degrees the pot's view is flagged, and after a second three-second wait task 8's reaction is
    /// dispatched and its task entry is marked complete.
    /// </summary>
    private void autoCompleteTask8()
    {
        GameObject target = GameObject.Find("CoffeePot");
        Vector3 objectTarget = new Vector3(target.transform.position.x + 1.5f, target.transform.position.y, target.transform.position.z - 0.8f);
        Vector3 coffeePotTarget = new Vector3(_Database._Cup.transform.position.x + 2.7f, _Database._Cup.transform.position.y + 5.7f, _Database._Cup.transform.position.z - 1f);
        Vector3 newCoffeePotPosition = new Vector3(_Database._Cup.transform.position.x + 2f, _Database._Cup.transform.position.y + 4.5f, _Database._Cup.transform.position.z);

        if (this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position == objectTarget & this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation == Quaternion.Euler(270, 200, 250))
        {
            if (!beingHandled)
            {
                StartCoroutine(HandleIt(3));
            }
            else if (beingHandled)
            {
                // Clearing beingHandled and the queued timers here gives the pour its own
                // three-second wait. If the flag stayed true from the grasp wait, the pour would
                // complete as soon as the tilt passed 50 degrees.
                objectGrabbed = true;
                beingHandled = false;
                StopAllCoroutines();
                target.GetComponent<ObjectSettings>().gravity = false;
                target.GetComponent<BoxCollider>().enabled = false;
            }
        }
        // handInPosition depends only on the hand's arrival. The carry block below keeps running
        // afterwards, so the pot may still be moving to its spot when the tilt starts.
        if (this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position == coffeePotTarget)
        {
            handInPosition = true;
        }
        if (handInPosition)
        {
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation = Quaternion.RotateTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation, Quaternion.Euler(340, 240, 180), speedRotation);
            target.transform.rotation = Quaternion.RotateTowards(target.transform.rotation, Quaternion.Euler(0, 0, 70), speedRotation);
            if (target.transform.rotation.eulerAngles.z > 50)
            {
                target.GetComponent<CoffeePotView>().setGhostCompletion(true);
                if (!beingHandled)
                {
                    StartCoroutine(HandleIt(3));
                }
                else if (beingHandled)
                {
                    StopAllCoroutines();
                    this.DispatchEvent(_TaskConfig._tConfig[8].Reaction);
                    _Database._tMana[_TaskConfig.Changer[8]].Comp = true;
                }
            }
        }

        if (objectGrabbed)
        {
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = Vector3.MoveTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position, coffeePotTarget, step * 2f);
            target.transform.position = Vector3.MoveTowards(target.transform.position, newCoffeePotPosition, step * 2f);
        }
        else if (!objectGrabbed)
        {
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = Vector3.MoveTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position, objectTarget, step * 2f);
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation = Quaternion.RotateTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation, Quaternion.Euler(270, 200, 250), speedRotation);
            closeFingers("coffeePot");
        }
    }

    /// <summary>
    /// Drops the CubeSugar at the SugarTarget object. The palm reaches (+1.5, -0.4, -0.5) from the
    /// cube in its own pose with the sugar grip; handInPosition is then set and stays set. On
    /// frames where a two-second timer has set beingHandled, gravity and collider go off and hand
    /// and cube each take one step, toward SugarTarget + (1.5, 2.6, 0) and + (0, 3, 0). At the
    /// hand's target, finger 1 turns and gravity and collider come back on.
    /// </summary>
    private void autoCompleteTask9()
    {
        GameObject target = GameObject.Find("CubeSugar");
        Vector3 objectTarget = new Vector3(_Database._CubeSugar.transform.position.x + 1.5f, _Database._CubeSugar.transform.position.y - 0.4f, _Database._CubeSugar.transform.position.z - 0.5f);
        Vector3 sugarTarget = new Vector3(GameObject.Find("SugarTarget").transform.position.x + 1.5f, GameObject.Find("SugarTarget").transform.position.y + 2.6f, GameObject.Find("SugarTarget").transform.position.z);
        Vector3 cubeSugarTarget = new Vector3(GameObject.Find("SugarTarget").transform.position.x, GameObject.Find("SugarTarget").transform.position.y + 3f, GameObject.Find("SugarTarget").transform.position.z);

        if (this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position == objectTarget & this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation == Quaternion.Euler(320, 270, 180))
        {
            handInPosition = true;
        }
        // The release runs on every frame the palm sits at sugarTarget. Finger 1 turns by step
        // degrees, 0.015 per frame.
        if (this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position == sugarTarget)
        {
            fingers[1].bones[1].rotation = Quaternion.RotateTowards(fingers[1].bones[1].rotation, Quaternion.Euler(290, 60, 0), step);
            fingers[1].bones[2].rotation = Quaternion.RotateTowards(fingers[1].bones[2].rotation, Quaternion.Euler(290, 60, 0), step);
            fingers[1].bones[3].rotation = Quaternion.RotateTowards(fingers[1].bones[3].rotation, Quaternion.Euler(290, 60, 0), step);
            target.GetComponent<ObjectSettings>().gravity = true;
            target.GetComponent<BoxCollider>().enabled = true;
        }
        if (handInPosition)
        {
            if (!beingHandled)
            {
                StartCoroutine(HandleIt(2));
            }
            else if (beingHandled)
            {
                // Clearing beingHandled sends the next frame back to starting a timer. Hand and
                // cube therefore advance only on frames where a pending HandleIt has just set the
                // flag.
                objectGrabbed = true;
                beingHandled = false;
                target.GetComponent<ObjectSettings>().gravity = false;
                target.GetComponent<BoxCollider>().enabled = false;
                this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = Vector3.MoveTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position, sugarTarget, step * 2f);
                target.transform.position = Vector3.MoveTowards(target.transform.position, cubeSugarTarget, step * 2f);
            }
        }
        else
        {
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = Vector3.MoveTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position, objectTarget, step * 2f);
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation = Quaternion.RotateTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation, Quaternion.Euler(320, 270, 180), speedRotation);
            closeFingers("sugar");
        }
    }

    /// <summary>
    /// Pours from the Milk object at the spot marked by MilkTargetRight. After a two-second hold in
    /// the grasp pose at (+1.2, 0, -0.8) from the milk, both are carried at twice step: the hand
    /// toward MilkTargetRight + (0.5, 0, -1), the milk toward + (0.3, 0, -0.4). When the hand
    /// arrives, the milk tilts toward 70 degrees about z. Past 50 degrees its view is flagged;
    /// after three seconds task 10's reaction is dispatched and its task entry is marked complete.
    /// </summary>
    private void autoCompleteTask10()
    {
        GameObject target = GameObject.Find("Milk");
        Vector3 objectTarget = new Vector3(target.transform.position.x + 1.2f, target.transform.position.y, target.transform.position.z - 0.8f);
        Vector3 milkTarget = new Vector3(GameObject.Find("MilkTargetRight").transform.position.x + 0.5f, GameObject.Find("MilkTargetRight").transform.position.y, GameObject.Find("MilkTargetRight").transform.position.z - 1);
        Vector3 newMilkPosition = new Vector3(GameObject.Find("MilkTargetRight").transform.position.x + 0.3f, GameObject.Find("MilkTargetRight").transform.position.y, GameObject.Find("MilkTargetRight").transform.position.z - 0.4f);

        if (this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position == objectTarget & this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation == Quaternion.Euler(270, 200, 250))
        {
            if (!beingHandled)
            {
                StartCoroutine(HandleIt(2));
            }
            else if (beingHandled)
            {
                objectGrabbed = true;
                // As in task 8, clearing beingHandled and the timers at the grasp gives the pour
                // wait a full three seconds of its own.
                beingHandled = false;
                StopAllCoroutines();
                target.GetComponent<ObjectSettings>().gravity = false;
                target.GetComponent<BoxCollider>().enabled = false;
            }
        }
        if (this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position == milkTarget)
        {
            handInPosition = true;
        }
        if (handInPosition)
        {
            // The palm's tilt is limited by step, 0.015 degrees per frame, while the milk turns at
            // speedRotation.
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation = Quaternion.RotateTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation, Quaternion.Euler(340, 240, 180), step);
            target.transform.rotation = Quaternion.RotateTowards(target.transform.rotation, Quaternion.Euler(0, 0, 70), speedRotation);
            if (target.transform.rotation.eulerAngles.z > 50)
            {
                target.GetComponent<MilkView>().setGhostCompletion(true);
                if (!beingHandled)
                {
                    StartCoroutine(HandleIt(3));
                }
                else if (beingHandled)
                {
                    StopAllCoroutines();
                    this.DispatchEvent(_TaskConfig._tConfig[10].Reaction);
                    _Database._tMana[_TaskConfig.Changer[10]].Comp = true;
                }
            }
        }
        if (objectGrabbed)
        {
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = Vector3.MoveTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position, milkTarget, step * 2f);
            target.transform.position = Vector3.MoveTowards(target.transform.position, newMilkPosition, step * 2f);
        }
        else if (!objectGrabbed)
        {
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position = Vector3.MoveTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.position, objectTarget, step * 2f);
            this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation = Quaternion.RotateTowards(this.gameObject.GetComponent<Leap.Unity.RiggedHand>().palm.rotation, Quaternion.Euler(270, 200, 250), speedRotation);
            // The approach to the milk uses the groundCoffee grip shape.
            closeFingers("groundCoffee");
        }
    }
}
