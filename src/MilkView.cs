/*
 * Plays the milk pour effect and tints the cup content toward brown while milk is poured. Start
 * subscribes POUR_milk to three event sources and reads the cup content's starting colour into
 * red, green and blue. Update toggles particles and audio from grip, tilt and rotation, and
 * handles the milk reset flag. After 3 seconds of pouring, POUR_milk swaps in a loaded material
 * and marks step Changer[10] complete.
 */
using UnityEngine;

public class MilkView : ReactionView
{
    Vector3 MStartPos;
    float time;
    public GameObject content;
    public int handedness;

    float red;
    float green;
    float blue;

    Vector3 MStartRotation = Vector3.zero;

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

        MStartPos = _Database._Milk.position;

        _Database._MilkCtr.AddEventListener(CustomEvent.POUR_milk, POUR_milk);

        _Database._ReactionCtr.AddEventListener(CustomEvent.POUR_milk, POUR_milk);

        _Database._TrainingButton.AddEventListener(CustomEvent.POUR_milk, POUR_milk);

        // These channels carry the colour between calls and are not reset, so a repeated pour
        // continues from the last tint.
        red = _Database._CupContent.GetComponent<Renderer>().material.color.r;
        green = _Database._CupContent.GetComponent<Renderer>().material.color.g;
        blue = _Database._CupContent.GetComponent<Renderer>().material.color.b;
    }

    // Update is called once per frame
    void Update()
    {
        if ((_ObjectSettings.r_grasped == true && _ObjectSettings.r_eulerRot.y > 200f) || ghostCompletion == true )
        {
            if (_ObjectSettings.r_rotate == true || ghostCompletion == true )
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

        if (_Database._ReactionCtr._Mreset == true)
        {
            _Database._Milk.position = MStartPos;
            iTween.RotateTo(this.gameObject, MStartRotation, 1.0f);
            _Database._ReactionCtr._Mreset = false;
        }
    }

    void POUR_milk(object sender, System.EventArgs e)
    {
        // With ghost completion on, the handler keeps running even after the step is complete.
        if(_Database._tMana[_TaskConfig.Changer[10]].Comp == false || ghostCompletion == true )
        {
            if (_ObjectSettings.r_rotate == true || _ObjectSettings.l_rotate == true || ghostCompletion == true )
            {
                time = time + Time.deltaTime;
                if (time < 3f)
                {
                    // Each channel rises by a fixed amount per call, not per second, and stops
                    // once it passes its target; e.g. red starting at 0.3 needs 89 calls to pass
                    // 0.529.
                    if (red < 0.529f) red = red + 0.0026f;
                    if (green < 0.345f) green = green + 0.0016f;
                    if (blue < 0.2f) blue = blue + 0.0012f;

                    _Database._CupContent.GetComponent<Renderer>().material.color = new Color(red, green, blue);
                }
                else
                {
                    time = 0f;
                    // At completion the material is replaced from Resources, so the tint set above
                    // is discarded.
                    _Database._CupContent.GetComponent<Renderer>().material = Resources.Load("Materials/blackMilkMatte", typeof(Material)) as Material;
                    _Database._tMana[_TaskConfig.Changer[10]].Comp = true;
                }
            }
        }
    }

    /// <summary>
    /// When true, the pouring effects play and POUR_milk proceeds without any hand rotation.
    /// </summary>
    public void setGhostCompletion(bool state){
        this.ghostCompletion = state;
    }
}
