/*
 * Starts the coffee maker. MAKE_coffee, subscribed to the training button, the reaction controller
 * and the red button controller, marks step Changer[7] complete and plays the CoffeeMaker object's
 * sound unless it is already playing.
 */
using UnityEngine;

public class RedbuttonView : ReactionView
{

    // Use this for initialization
    private new void Awake()
    {
        base.Awake();
    }

    void Start()
    {
        _Database._TrainingButton.AddEventListener(CustomEvent.MAKE_coffee, MAKE_coffee);

        _Database._ReactionCtr.AddEventListener(CustomEvent.MAKE_coffee, MAKE_coffee);

        _Database._RedButtonCtr.AddEventListener(CustomEvent.MAKE_coffee, MAKE_coffee);
    }

    void MAKE_coffee(object sender, System.EventArgs e)
    {
        _Database._tMana[_TaskConfig.Changer[7]].Comp = true;
        AudioSource audiomaker = GameObject.Find("CoffeeMaker").GetComponent<AudioSource> ();
        if (audiomaker.isPlaying == false)
        {
            audiomaker.Play ();
        }
    }
}
