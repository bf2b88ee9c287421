using UnityEngine;

public class SteamView : ReactionView
{
    // Use this for initialization
    private new void Awake()
    {
        base.Awake();
    }

    // Update is called once per frame
    void Update()
    {
        // From step 8 onward, Play is requested every frame, and nothing here stops the steam.
        if (_Database.Now >= 8)
        {
            Debug.Log("steam");
            this.GetComponent<ParticleSystem>().Play();
        }
    }
}
