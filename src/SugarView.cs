/*
 * Handles placing the sugar cube into the cup. Start derives a respawn point 1.3 above the sugar
 * pot and a target 0.5 below SugarTarget, then subscribes PUT_suger to three event sources.
 * PUT_suger places the cube and marks step Changer[9] complete, and Update then pins the cube at
 * the target.
 */
using UnityEngine;

public class SugarView : ReactionView
{

    Vector3 SStartPos;
    Vector3 _SSetPosition;

    private ObjectSettings _ObjectSettings;

    // Use this for initialization
    private new void Awake()
    {
        base.Awake();
    }

    void Start()
    {
        _ObjectSettings = GetComponent<ObjectSettings>();

        SStartPos = _Database._Sugarpot.position;
        SStartPos.y = SStartPos.y + 1.3f;
        _SSetPosition = GameObject.Find("SugarTarget").transform.position;
        _SSetPosition.y = _SSetPosition.y - 0.5f;

        _Database._TrainingButton.AddEventListener(CustomEvent.PUT_suger, PUT_suger);

        _Database._ReactionCtr.AddEventListener(CustomEvent.PUT_suger, PUT_suger);

        _Database._SugarCtr.AddEventListener(CustomEvent.PUT_suger, PUT_suger);
    }

    // Update is called once per frame
    void Update()
    {
        // Until the sugar is placed, a released object that drops below the target height is moved
        // back to the respawn point above the pot.
        if (_ObjectSettings.grasped == false && _Database._tMana[_TaskConfig.Changer[9]].Comp == false)
        {
            if (this.transform.position.y < _SSetPosition.y)
            {
                this.transform.position = SStartPos;
            }
        }

        // One-shot reset flag, consumed after moving the cube back.
        if (_Database._ReactionCtr._Sreset == true)
        {
            _Database._CubeSugar.position = SStartPos;
            _Database._ReactionCtr._Sreset = false;
        }

        if (_Database._tMana[_TaskConfig.Changer[9]].Comp == true)
        {
            _Database._CubeSugar.position = _SSetPosition;
            _ObjectSettings.movable = false;
        }
        else
        {
            _ObjectSettings.movable = true;
        }
    }

    void PUT_suger(object sender, System.EventArgs e)
    {
        // Acts only when the sugar is not being held; the cup sound is started only if it is idle.
        if (_ObjectSettings.grasped == false)
        {
            _Database._CubeSugar.position = _SSetPosition;
            _Database._tMana[_TaskConfig.Changer[9]].Comp = true;

            if (GameObject.Find("Cup").GetComponent<AudioSource>().isPlaying == false)
            {
                GameObject.Find("Cup").GetComponent<AudioSource>().Play();
            }
        }
    }
}
