/*
 * Builds per-task settings from two Resources assets and exposes them through a static instance.
 * Awake registers the instance, keeps it across scene loads, loads both assets and takes the row
 * count from the input asset. Start copies rows into _tConfig and _tAudio, then assigns each row a
 * CustomEvent reaction and a radius from its action and object names. Update keeps filling in
 * missing target Transforms from the Database singleton. The order matters: reactions read the
 * copied rows, and lookups need the Database fetched in Start.
 */
using System;
using UnityEngine;

public class TaskConfiguration : MonoBehaviour
{
    public Database _Database;

    //InputData
    public static TaskConfiguration _tConfigInstance;
    /// <summary>
    /// Source rows for _tConfig. Its row count sets MAXLINE in Awake.
    /// </summary>
    private InputTaskConfig _input;
    public int MAXLINE;

    /// <summary>
    /// Structs, so fields of an element are assigned in place inside the array.
    /// </summary>
    public taskConfig[] _tConfig;

    //Decide the reaction method
    private AudioTaskConfig _audio;
    public aTaskConfig[] _tAudio;

    /// <summary>
    /// Indexed by a CustomEvent's integer value, not by row, and holds the TaskNum of the last row
    /// mapped to that event. Each such value must be below MAXLINE, or the write throws.
    /// </summary>
    public int[] Changer;
    /// <summary>
    /// Indexed by row, parallel to _tConfig.
    /// </summary>
    public float[] radius;

    /// <summary>
    /// A second instance only logs an error and is not registered. Its Awake still goes on to load
    /// the assets.
    /// </summary>
    private void _SetSingletonInstance()
    {
        if (_tConfigInstance != null)
        {
            Debug.LogError("Singleton Object" + this + "を多重生成しようとしています。");
        }
        else
        {
            _tConfigInstance = this;
        }
    }

    private void _RemoveSingletonInstance()
    {
        // A rejected second instance leaves the registered one in place.
        if (_tConfigInstance == this)
        {
            _tConfigInstance = null;
        }
    }

    private void _InputTaskConfig()
    {
        // One row per input row. Reaction and TargetObjPos stay at their defaults until set later.
        _tConfig = new taskConfig[MAXLINE];

        for (int i = 0; i < MAXLINE; i++)
        {
            _tConfig[i].TaskNum = _input.param[i].TaskNum;
            _tConfig[i].Instruction = _input.param[i].Instruction;
            _tConfig[i].InstructTime = _input.param[i].InstructTime;

            // The praise text comes from the praise_noAvatar column.
            _tConfig[i].praise = _input.param[i].praise_noAvatar;

            _tConfig[i].TargetObj = _input.param[i].TargetObj;
            _tConfig[i].TargetAct = _input.param[i].TargetAct;
        }
    }

    private void _AudioTaskConfig()
    {
        // Audio rows are matched to input rows by position. The audio asset needs at least MAXLINE
        // rows, or the indexing throws.
        _tAudio = new aTaskConfig[MAXLINE];

        for (int i = 0; i < MAXLINE; i++)
        {
            // Audio rows are matched to input rows by position, and praise again comes from
            // praise_noAvatar.
            _tAudio[i].TaskNum = _audio.param[i].TaskNum;
            _tAudio[i].Sound = _audio.param[i].Sound;
            _tAudio[i].praise = _audio.param[i].praise_noAvatar;
        }
    }

    private void _DecideReaction()
    {
        // Both arrays are rebuilt, so every event's Changer value starts at 0 and every radius at
        // 0f.
        Changer = new int[MAXLINE];
        radius = new float[MAXLINE];

        for (int i = 0; i < MAXLINE; i++)
        {
            // Name matches are exact and case-sensitive. Re-Push maps to CLOSE_filterdoor whatever
            // the object is, while CoffeePot gives SET_pot under Bring and POUR_coffee under Bring
            // and tip.
            if (_tConfig[i].TargetAct == "Re-Push")
            {
                _tConfig[i].Reaction = CustomEvent.CLOSE_filterdoor;
                // If two rows map to the same event, the later row's TaskNum overwrites the
                // earlier one.
                Changer[(int)CustomEvent.CLOSE_filterdoor] = _tConfig[i].TaskNum;
                radius[i] = 2f;
            }
            else if (_tConfig[i].TargetAct == "Push")
            {
                if (_tConfig[i].TargetObj == "BlueButton")
                {
                    _tConfig[i].Reaction = CustomEvent.OPEN_filterdoor;
                    Changer[(int)CustomEvent.OPEN_filterdoor] = _tConfig[i].TaskNum;
                    radius[i] = 2f;
                }
                else if (_tConfig[i].TargetObj == "RedButton")
                {
                    _tConfig[i].Reaction = CustomEvent.MAKE_coffee;
                    Changer[(int)CustomEvent.MAKE_coffee] = _tConfig[i].TaskNum;
                    radius[i] = 2f;
                }
                else
                {
                    // A known action with an unknown object only logs. Reaction stays at the
                    // enum's default value, radius stays 0f, and Changer is untouched.
                    Debug.Log("_DecideReaction:Something is wrong");
                }
            }
            else if (_tConfig[i].TargetAct == "Bring")
            {
                if (_tConfig[i].TargetObj == "Filter")
                {
                    _tConfig[i].Reaction = CustomEvent.SET_filter;
                    Changer[(int)CustomEvent.SET_filter] = _tConfig[i].TaskNum;
                    radius[i] = 1.5f;
                }
                else if (_tConfig[i].TargetObj == "CoffeePot")
                {
                    _tConfig[i].Reaction = CustomEvent.SET_pot;
                    Changer[(int)CustomEvent.SET_pot] = _tConfig[i].TaskNum;
                    radius[i] = 1.8f;
                }
                else if (_tConfig[i].TargetObj == "CubeSugar")
                {
                    _tConfig[i].Reaction = CustomEvent.PUT_suger;
                    Changer[(int)CustomEvent.PUT_suger] = _tConfig[i].TaskNum;
                    radius[i] = 1.5f;
                }
                else
                {
                    Debug.Log("_DecideReaction:Something is wrong");
                }
            }
            else if (_tConfig[i].TargetAct == "Bring and tip")
            {
                if (_tConfig[i].TargetObj == "GroundCoffee")
                {
                    _tConfig[i].Reaction = CustomEvent.POUR_powder;
                    Changer[(int)CustomEvent.POUR_powder] = _tConfig[i].TaskNum;
                    radius[i] = 2f;
                }
                else if (_tConfig[i].TargetObj == "WaterPot")
                {
                    _tConfig[i].Reaction = CustomEvent.POUR_water;
                    Changer[(int)CustomEvent.POUR_water] = _tConfig[i].TaskNum;
                    radius[i] = 2f;
                }
                else if (_tConfig[i].TargetObj == "CoffeePot")
                {
                    _tConfig[i].Reaction = CustomEvent.POUR_coffee;
                    Changer[(int)CustomEvent.POUR_coffee] = _tConfig[i].TaskNum;
                    // This radius is negative, unlike the other rows.
                    radius[i] = -3.3f;
                }
                else if (_tConfig[i].TargetObj == "Milk")
                {
                    _tConfig[i].Reaction = CustomEvent.POUR_milk;
                    Changer[(int)CustomEvent.POUR_milk] = _tConfig[i].TaskNum;
                    radius[i] = 1.5f;
                }
                else
                {
                    Debug.Log("_DecideReaction:Something is wrong");
                }
            }
            else
            {
                // Any action not matched above, including an empty one, becomes Reset with radius
                // 0f.
                _tConfig[i].Reaction = CustomEvent.Reset;
                Changer[(int)CustomEvent.Reset] = _tConfig[i].TaskNum;
                radius[i] = 0f;
            }
        }
    }

    private void _DecideObjPos()
    {
        // Starts at 1, so row 0 never gets a target Transform here.
        for (int i = 1; i < MAXLINE; i++)
        {
            // Unity's == also treats a destroyed Transform as null. Such rows are looked up again
            // from the Database on the next frame.
            if (_tConfig[i].TargetObjPos == null)
            {
                if (_tConfig[i].TargetObj == "BlueButton")
                {
                    _tConfig[i].TargetObjPos = _Database._BlueButton;
                }
                else if (_tConfig[i].TargetObj == "Filter")
                {
                    _tConfig[i].TargetObjPos = _Database._Filter;
                }
                else if (_tConfig[i].TargetObj == "GroundCoffee")
                {
                    _tConfig[i].TargetObjPos = _Database._GroundCoffee;
                }
                else if (_tConfig[i].TargetObj == "WaterPot")
                {
                    _tConfig[i].TargetObjPos = _Database._WaterPot;
                }
                else if (_tConfig[i].TargetObj == "CoffeePot")
                {
                    _tConfig[i].TargetObjPos = _Database._CoffeePot;
                }
                else if (_tConfig[i].TargetObj == "RedButton")
                {
                    _tConfig[i].TargetObjPos = _Database._RedButton;
                }
                else if (_tConfig[i].TargetObj == "CubeSugar")
                {
                    _tConfig[i].TargetObjPos = _Database._CubeSugar;
                }
                else if (_tConfig[i].TargetObj == "Milk")
                {
                    _tConfig[i].TargetObjPos = _Database._Milk;
                }
                else
                {
                    // Unknown names stay null and are logged again on every frame.
                    _tConfig[i].TargetObjPos = null;
                    Debug.Log("_DecideObjPos:Something is wrong");
                }
            }
        }
    }

    void Awake()
    {
        _SetSingletonInstance();
        // The object survives scene loads, and its static instance with it.
        DontDestroyOnLoad(this);

        _input = Resources.Load("Data/InputTaskConfig") as InputTaskConfig;
        _audio = Resources.Load("Data/AudioTaskConfig") as AudioTaskConfig;

        // All later loops run from 0 to MAXLINE - 1.
        MAXLINE = _input.param.Count;
    }

    void Start()
    {
        _Database = Database._DatabaseInstance;

        _InputTaskConfig();
        _AudioTaskConfig();

        // This must follow _InputTaskConfig, because it reads TargetAct and TargetObj from the
        // copied rows.
        _DecideReaction();
    }

    void Update()
    {
        // Runs every frame, so targets that the Database fills in late are still picked up.
        _DecideObjPos();
    }

    public void OnDestroy()
    {
        _RemoveSingletonInstance();
    }

    /// <summary>
    /// A value type, so reading a row, as TaskManager does, makes a copy, and changes to that copy
    /// do not reach _tConfig.
    /// </summary>
    public struct taskConfig
    {
        public int TaskNum;
        public string Instruction;
        public float InstructTime;
        public string praise;
        public string TargetObj;
        public Transform TargetObjPos;
        public string TargetAct;
        public CustomEvent Reaction;
    }

    public struct aTaskConfig
    {
        public int TaskNum;
        public string Sound;
        public string praise;
    }


}
