/*
 * Keeps the filter either at its start position or seated 0.8 above the filter door. SET_filter,
 * subscribed to three event sources, seats the filter and marks step Changer[2] complete. Update
 * then re-seats it every frame, so it follows the door as the door tweens, and locks it against
 * grabbing.
 */
using UnityEngine;

public class FilterView : ReactionView
{
    Vector3 FStartPos;

    private ObjectSettings _ObjectSettings;

    // Use this for initialization
    private new void Awake()
    {
        base.Awake();
    }

    void Start()
    {
        _ObjectSettings = GetComponent<ObjectSettings>();

        FStartPos = _Database._Filter.position;


        _Database._TrainingButton.AddEventListener(CustomEvent.SET_filter, SET_filter); 

        _Database._ReactionCtr.AddEventListener(CustomEvent.SET_filter, SET_filter);

        _Database._FilterCtr.AddEventListener(CustomEvent.SET_filter, SET_filter);
    }

    // Update is called once per frame
    void Update()
    {
        // Consumes the reaction controller's one-shot filter reset flag.
        if(_Database._ReactionCtr._Freset)
        {
            _Database._Filter.position = FStartPos;
            _Database._ReactionCtr._Freset = false;
            Debug.Log("Reset Filter position");

        }

        if (_Database._tMana[_TaskConfig.Changer[2]].Comp == true)
        {
            _Database._Filter.position = new Vector3(_Database._FilterDoor.position.x, _Database._FilterDoor.position.y + 0.8f, _Database._FilterDoor.position.z);
            _ObjectSettings.movable = false;
            
        }
        else
        {
            _ObjectSettings.movable = true;
        
            // Before the filter is seated, it is held at its start position each frame while step
            // Changer[1] is active.
            if (_Database._tMana[_TaskConfig.Changer[1]].Task == true)
            {
                _Database._Filter.position = FStartPos;
            }
        }
    }

    void SET_filter(object sender, System.EventArgs e)
    {
        // Ignored while the filter is being held.
        if (_ObjectSettings.grasped == false)
        {
            _Database._Filter.position = new Vector3(_Database._FilterDoor.position.x, _Database._FilterDoor.position.y + 0.8f, _Database._FilterDoor.position.z);
            _Database._tMana[_TaskConfig.Changer[2]].Comp = true;
        } 
    }
}
