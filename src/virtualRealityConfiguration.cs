/*
 * Chooses between the desktop and VR rigs at start from the Database's VREnabled flag. It then
 * sets VR rendering, the Main Camera and the two configuration objects to match.
 */
using UnityEngine;
using UnityEngine.VR;

public class virtualRealityConfiguration : MonoBehaviour {
    public Database _Database;

    public GameObject desktopConfiguration;
    public GameObject vrConfiguration;

    protected void Awake()
    {
        // Fetched in Awake so that Start can rely on it.
        _Database = Database._DatabaseInstance;
    }
    // Use this for initialization
    void Start()
    {
        if (_Database.VREnabled)
        {
            Debug.Log("VR configuration");
            VRSettings.enabled = true;
            GameObject.Find("Main Camera").SetActive(false);
            desktopConfiguration.SetActive(false);
            vrConfiguration.SetActive(true);
            
        }
        else
        {
            Debug.Log("Desktop configuration");
            VRSettings.enabled = false;
            vrConfiguration.SetActive(false);
            GameObject.Find("Main Camera").SetActive(true);
            desktopConfiguration.SetActive(true);
            
        }
    }   
}
