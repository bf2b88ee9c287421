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

        // Runs every frame, so deactivating the right controller elsewhere lasts only until the
        // next Update.
        rightHandController.SetActive(true);

    }

}
