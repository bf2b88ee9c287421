/*
 * Moves the filter door between its start position and a point 2.4 units further along x. Start
 * subscribes the same open and close handlers to the training button, the reaction controller and
 * the blue button controller, then records both positions. Each handler marks step Changer[1] or
 * Changer[4] complete. Update reads those flags and re-issues the matching tween every frame.
 */
using UnityEngine;

public class BluebuttonView : ReactionView
{

    Vector3 FStartPosition;
    Vector3 FOpenedPosition;

    // Use this for initialization
    private new void Awake()
    {
        base.Awake();
    }

    void Start()
    {
        _Database._TrainingButton.AddEventListener(CustomEvent.OPEN_filterdoor, OPEN_filterdoor);
        _Database._TrainingButton.AddEventListener(CustomEvent.CLOSE_filterdoor, CLOSE_filterdoor);

        _Database._ReactionCtr.AddEventListener(CustomEvent.OPEN_filterdoor, OPEN_filterdoor);
        _Database._ReactionCtr.AddEventListener(CustomEvent.CLOSE_filterdoor, CLOSE_filterdoor);

        _Database._BlueButtonCtr.AddEventListener(CustomEvent.OPEN_filterdoor, OPEN_filterdoor);
        _Database._BlueButtonCtr.AddEventListener(CustomEvent.CLOSE_filterdoor, CLOSE_filterdoor);

        // Both positions come from where the door is at Start, so it must begin closed; e.g. a
        // door at x = 1.0 opens to x = 3.4.
        FStartPosition = _Database._FilterDoor.position;
        FOpenedPosition = new Vector3(FStartPosition.x+2.4f, FStartPosition.y, FStartPosition.z);
    }

    // Update is called once per frame
    void Update()
    {
        // _FDreset is a one-shot flag, cleared here after a single tween back to start.
        if(_Database._ReactionCtr._FDreset == true)
        {
            iTween.MoveTo(_Database._FilterDoor.gameObject, FStartPosition, 1.0f);
            _Database._ReactionCtr._FDreset = false;
        }


        // Changer[4] is tested first, so once both steps are complete the door stays closed.
        if (_Database._tMana[_TaskConfig.Changer[4]].Comp == true)  
        {
            iTween.MoveTo(_Database._FilterDoor.gameObject, FStartPosition, 1.0f);
        } else
        if (_Database._tMana[_TaskConfig.Changer[1]].Comp == true)
        {
            iTween.MoveTo(_Database._FilterDoor.gameObject, FOpenedPosition, 1.0f);
        }
    }

    void OPEN_filterdoor(object sender, System.EventArgs e)
    {
        _Database._tMana[_TaskConfig.Changer[1]].Comp = true;
        iTween.MoveTo(_Database._FilterDoor.gameObject, FOpenedPosition, 1.0f);
    }

    void CLOSE_filterdoor(object sender, System.EventArgs e)
    {
        _Database._tMana[_TaskConfig.Changer[4]].Comp = true;
        iTween.MoveTo(_Database._FilterDoor.gameObject, FStartPosition, 1.0f);
    }
}
