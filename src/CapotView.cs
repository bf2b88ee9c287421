/*
 * Slides the object this script is on 2 units toward negative x while step Changer[5] is active,
 * and back otherwise, re-issuing the tween every frame.
 */
using UnityEngine;

public class CapotView : ReactionView
{
    Vector3 CapStartPosition = new Vector3(0f, 0f, 0f);
    Vector3 CapOpenedPosition = new Vector3(0f, 0f, 0f);

    // Use this for initialization
    private new void Awake()
    {
        base.Awake();
    }

    // Update is called once per frame
    void Update()
    {
        // A zero vector means the positions are not captured yet, so they are taken from the maker
        // cap on the first Update.
        if( CapStartPosition == new Vector3(0,0,0) )
        {
            CapStartPosition = _Database._MakerCap.position;
            CapOpenedPosition = new Vector3(CapStartPosition.x - 2f, CapStartPosition.y, CapStartPosition.z);
        }

        if (_Database._tMana[_TaskConfig.Changer[5]].Task == true)
        {
            iTween.MoveTo(this.gameObject, CapOpenedPosition, 1.0f);
        }
        else
        {
            iTween.MoveTo(this.gameObject, CapStartPosition, 1.0f);
        }
    }
}
