/*
 * Sets the static StartMenu.SFLAG to 2 as soon as this component awakes.
 */
using UnityEngine;

public class Demo1 : MonoBehaviour {

    void Awake() {

        StartMenu.SFLAG = 2;

    }
}
