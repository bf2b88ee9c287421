/*
 * Drives the coffee pot's pour effects, its placement on the coffee maker and the filling of the
 * cup. Start records the pot and cup-content positions and subscribes SET_pot and POUR_coffee to
 * three event sources. Those handlers mark steps Changer[6] and Changer[8] complete. Update reads
 * those flags, the reaction controller's reset flags and the current step in _Database.Now to pose
 * the pot and cup each frame. setGhostCompletion lets the pour play and advance without a hand on
 * the pot.
 */
using UnityEngine;

public class CoffeePotView : ReactionView
{

    Vector3 CPStartPos;
    Vector3 CCStartPos;

    public float time;
    public GameObject content;
    public int handedness;
    public GameObject steam;

    Vector3 CPStartRotation = Vector3.zero;

    private ObjectSettings _ObjectSettings;
    private bool ghostCompletion = false;

    // Use this for initialization
    private new void Awake()
    {
        base.Awake();
    }

    void Start()
    {
        _ObjectSettings = GetComponent<ObjectSettings>();

        CPStartPos = _Database._CoffeePot.position;
        CCStartPos = _Database._CupContent.position;

        _Database._TrainingButton.AddEventListener(CustomEvent.SET_pot, SET_pot);
        _Database._TrainingButton.AddEventListener(CustomEvent.POUR_coffee, POUR_coffee);

        _Database._ReactionCtr.AddEventListener(CustomEvent.SET_pot, SET_pot);
        _Database._ReactionCtr.AddEventListener(CustomEvent.POUR_coffee, POUR_coffee);

        _Database._CoffeePotCtr.AddEventListener(CustomEvent.SET_pot, SET_pot);
        _Database._CoffeePotCtr.AddEventListener(CustomEvent.POUR_coffee, POUR_coffee);
    }

    // Update is called once per frame
    void Update()
    {
        // The pot can only be tilted once _Database.Now reaches 8; before that, rotatable is
        // switched off every frame.
        if (_Database.Now >= 8)
        {
            _ObjectSettings.rotatable = true;

            // The right hand is tested first: pouring needs the pot held with its y angle above
            // 200, and r_rotate then switches particles and sound on or off. The left-hand branch
            // is reached only when the right-hand test fails.
            if ((_ObjectSettings.r_grasped == true && _ObjectSettings.r_eulerRot.y > 200f) || ghostCompletion == true )
            {
                if (_ObjectSettings.r_rotate == true || ghostCompletion == true )
                {
                    content.GetComponent<ParticleSystem>().Play();

                    // Play is started only when the source is idle, so the clip is not restarted
                    // every frame.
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
                if (_ObjectSettings.l_grasped == true && _ObjectSettings.l_eulerRot.y > 200f || ghostCompletion == true )
            {
                if (_ObjectSettings.l_rotate == true || ghostCompletion == true )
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
        } else
        {
            _ObjectSettings.rotatable = false;
        }

        // During step Changer[7] the pot cannot be grabbed. The last block of Update also pins it 0.5
        // above the maker every frame.
        if (_Database._tMana[_TaskConfig.Changer[7]].Task == true)
        {
            _ObjectSettings.movable = false;
        } else
        {
            _ObjectSettings.movable = true;
        }

        // One-shot reset: the pot jumps back to its start position, rotates back to zero over one
        // second, and then the flag is cleared.
        if (_Database._ReactionCtr._CPreset == true)
        {
            _Database._CoffeePot.position = CPStartPos;
            iTween.RotateTo(this.gameObject, CPStartRotation, 1.0f);
            _Database._ReactionCtr._CPreset = false;
        }

        
        // Once Changer[8] is complete, the cup content is held in its full pose every frame (y =
        // 5.8, scale 1.2 x 0.1 x 1.2). Before step Changer[8], or on reset, it is held empty at
        // its start position with scale 0.5.
        if ((_Database._tMana[_TaskConfig.Changer[8]].Comp == true) || (ghostCompletion == true ))
        {
            this._Database._CupContent.position = new Vector3(CCStartPos.x, 5.8f, CCStartPos.z);
            _Database._CupContent.localScale = new Vector3(1.2f,0.1f,1.2f);
        } else
        if ((_Database._ReactionCtr._CCreset == true) || (_Database.Now < _TaskConfig.Changer[8] || ghostCompletion == true ))
        {
            _Database._CupContent.position = CCStartPos;
            _Database._CupContent.localScale = new Vector3(0.5f, 0.1f, 0.5f);
            _Database._ReactionCtr._CCreset = false;
        }


        if (_Database._tMana[_TaskConfig.Changer[7]].Task == true)
        {
            _Database._CoffeePot.position = new Vector3(_Database._CoffeeMaker.position.x, _Database._CoffeeMaker.position.y + 0.5f, _Database._CoffeeMaker.position.z); ;
        }
    }

    /// <summary>
    /// Places the pot 0.5 above the coffee maker and marks Changer[6] complete, but only when the
    /// pot is not being held.
    /// </summary>
    void SET_pot(object sender, System.EventArgs e)
    {
        if (_ObjectSettings.grasped == false)
        {
            _Database._CoffeePot.position = new Vector3(_Database._CoffeeMaker.position.x, _Database._CoffeeMaker.position.y + 0.5f, _Database._CoffeeMaker.position.z); ;
            _Database._tMana[_TaskConfig.Changer[6]].Comp = true;
        }
    }

    /// <summary>
    /// Each call adds the frame time, so the cup fills only while this event keeps being raised and
    /// the pot is rotating. At time = 2 the content sits 0.3 above its start with x and z scale
    /// 0.76. At 5 seconds, time resets and Changer[8] is marked complete, after which Update
    /// applies the full pose.
    /// </summary>
    void POUR_coffee(object sender, System.EventArgs e)
    {
        if (_Database._tMana[_TaskConfig.Changer[8]].Comp == false)
        {
            if ( _ObjectSettings.r_rotate == true || _ObjectSettings.l_rotate == true || ghostCompletion == true )
            {
                time = time + Time.deltaTime;
                if (time < 5f)
                {
                    _Database._CupContent.position = new Vector3(CCStartPos.x, CCStartPos.y + time * 0.15f, CCStartPos.z);
                    _Database._CupContent.localScale = new Vector3(0.5f + (0.13f * time), 0.1f, 0.5f + (0.13f * time));
                }
                else
                {
                    time = 0f;
                    _Database._tMana[_TaskConfig.Changer[8]].Comp = true;
                }
            }
        }
    }

    /// <summary>
    /// When true, the pouring effects play and POUR_coffee advances without any hand rotation.
    /// </summary>
    public void setGhostCompletion(bool state){
        this.ghostCompletion = state;
    }
}
