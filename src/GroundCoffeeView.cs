/*
 * Plays the ground-coffee pour effect and grows the coffee bean pile as powder is poured. Update
 * toggles particles and audio from the hand's grip, tilt and rotation state, and handles the
 * reaction controller's reset flag. POUR_powder, subscribed to three event sources, accumulates
 * pouring time and marks step Changer[3] complete after 3 seconds. setGhostCompletion lets the
 * right-hand effects and the pour run without a hand.
 */
using UnityEngine;

public class GroundCoffeeView : ReactionView
{
    Vector3 GCStartPos;
    float time;
    public GameObject content;
    public int handedness;
    private bool GhostCompletion = false;

    Vector3 GCStartRotation = Vector3.zero;

    private ObjectSettings _ObjectSettings;

    // Use this for initialization
    private new void Awake()
    {
        base.Awake();
    }

    void Start()
    {
        _ObjectSettings = GetComponent<ObjectSettings>();

        GCStartPos = _Database._GroundCoffee.position;

        _Database._GroundCoffeeCtr.AddEventListener(CustomEvent.POUR_powder, POUR_powder);

        _Database._ReactionCtr.AddEventListener(CustomEvent.POUR_powder, POUR_powder);

        _Database._TrainingButton.AddEventListener(CustomEvent.POUR_powder, POUR_powder);
    }

    // Update is called once per frame
    void Update()
    {

        // Right hand first: the container must be held with its y angle above 200 and r_rotate
        // true for particles and sound to play; otherwise both stop.
        if ((_ObjectSettings.r_grasped == true && _ObjectSettings.r_eulerRot.y > 200f) || GhostCompletion == true )
        {
            if (_ObjectSettings.r_rotate == true || GhostCompletion == true )
            {
                content.GetComponent<ParticleSystem>().Play();

                if(GetComponent<AudioSource>().isPlaying == false)
                {
                    GetComponent<AudioSource>().Play();
                }
            }
            else
            {
                content.GetComponent<ParticleSystem>().Stop();
                GetComponent<AudioSource>().Stop();
            }
        }
        else
            if (_ObjectSettings.l_grasped == true && _ObjectSettings.l_eulerRot.y > 200f)
        {
            if (_ObjectSettings.l_rotate == true)
            {
                content.GetComponent<ParticleSystem>().Play();

                if (GetComponent<AudioSource>().isPlaying == false)
                {
                    GetComponent<AudioSource>().Play();
                }
            }
            else
            {
                content.GetComponent<ParticleSystem>().Stop();
                GetComponent<AudioSource>().Stop();
            }
        }
        else
        {
            content.GetComponent<ParticleSystem>().Stop();
            GetComponent<AudioSource>().Stop();
        }

        // One-shot reset that restores the position, tweens the rotation back to zero and clears
        // the flag.
        if (_Database._ReactionCtr._GCreset == true)
        {
            _Database._GroundCoffee.position = GCStartPos;
            iTween.RotateTo(this.gameObject, GCStartRotation, 1.0f);
            _Database._ReactionCtr._GCreset = false;
        }
    }

    /// <summary>
    /// Time advances only on calls made while a hand is rotating or ghost completion is on. The
    /// pile scales linearly with time: at time = 2 it is 0.8 x 0.3 x 0.8. It is left at its last
    /// size when time passes 3 and the step completes.
    /// </summary>
    void POUR_powder(object sender, System.EventArgs e)
    {
        if (_Database._tMana[_TaskConfig.Changer[3]].Comp == false)
        {
            if (_ObjectSettings.r_rotate == true || _ObjectSettings.l_rotate == true || GhostCompletion == true)
            {
                time = time + Time.deltaTime;
                if (time < 3f)
                {
                    _Database._CoffeeBean.localScale = new Vector3(0.4f * time, 0.15f * time, 0.4f * time);
                }
                else
                {
                    time = 0f;
                    _Database._tMana[_TaskConfig.Changer[3]].Comp = true;
                }
            }
        }
    }

    public void setGhostCompletion(bool state){
        this.GhostCompletion = state;
    }
}
