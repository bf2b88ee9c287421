using UnityEngine;
using UnityEngine.UI;
using Leap;

public class HandGenerator : MonoBehaviour {

    public GameObject rightHandController;
    public GameObject leftHandController;

    public int handedness;

    public Database _Database;

    protected void Awake()
    {
        _Database = Database._DatabaseInstance;
    }

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {

        // Runs every frame, so deactivating the controller of the user's handedness (1, here or
        // in the Database, is left) elsewhere lasts only until the next Update.
        (handedness == 1 || _Database.handedness == 1 ? leftHandController : rightHandController).SetActive(true);

    }

}
