/*
 * Plays the water pour effect and tracks how long water has been poured. Update toggles particles
 * and audio from grip, tilt and rotation state, and restores position and rotation on the reaction
 * controller's reset flag. POUR_water, subscribed to three event sources, marks step Changer[5]
 * complete after 3 seconds of pouring. While that step is active, CapotView holds the maker cap
 * open.
 */
using UnityEngine;

public class WaterPotView : ReactionView
{
    Vector3 WPStartPos;
    float time;
    public GameObject content;
    public int handedness;
    Vector3 WPStartRotation = Vector3.zero;
    private bool GhostCompletion = false;
    private ObjectSettings _ObjectSettings;

    // Use this for initialization
    private new void Awake()
    {
        base.Awake();
    }

    void Start()
    {
        _ObjectSettings = GetComponent<ObjectSettings>();
        WPStartPos = _Database._WaterPot.position;

        _Database._WaterPotCtr.AddEventListener(CustomEvent.POUR_water, POUR_water);

        _Database._ReactionCtr.AddEventListener(CustomEvent.POUR_water, POUR_water);

        _Database._TrainingButton.AddEventListener(CustomEvent.POUR_water, POUR_water);
    }

    // Update is called once per frame
    void Update()
    {
        // Right hand first. Either hand needs the pot held with its y angle above 200 and
        // rotating, or ghost completion on, for particles and sound to run.
        if ((_ObjectSettings.r_grasped == true && _ObjectSettings.r_eulerRot.y > 200f) || GhostCompletion == true)
        {
            if (_ObjectSettings.r_rotate == true || GhostCompletion == true)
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
            if (_ObjectSettings.l_grasped == true && _ObjectSettings.l_eulerRot.y > 200f || GhostCompletion == true) 
        {
            if (_ObjectSettings.l_rotate == true || GhostCompletion == true)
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

        if (_Database._ReactionCtr._WPreset == true)
        {
            _Database._WaterPot.position = WPStartPos;
            iTween.RotateTo(this.gameObject, WPStartRotation, 1.0f);
            _Database._ReactionCtr._WPreset = false;
        }
    }

    /// <summary>
    /// Time accumulates only on calls made during rotation or ghost completion. Below 3 seconds a
    /// call only adds time. The call that reaches 3 resets time and completes the step; at 60 calls
    /// per second that is about 180 calls.
    /// </summary>
    void POUR_water(object sender, System.EventArgs e)
    {
        if(_Database._tMana[_TaskConfig.Changer[5]].Comp == false)
        {
            if (_ObjectSettings.r_rotate == true || _ObjectSettings.l_rotate == true || GhostCompletion == true)
            {
                time = time + Time.deltaTime;
                if (time < 3f)
                {

                }
                else
                {
                    time = 0f;
                    _Database._tMana[_TaskConfig.Changer[5]].Comp = true;
                }
            }
        }
    }

    /// <summary>
    /// When true, the effects play and POUR_water advances without a hand.
    /// </summary>
    public void setGhostCompletion(bool state){
        this.GhostCompletion = state;
    }
}
