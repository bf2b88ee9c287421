/*
 * Handles left-hand trigger contacts, checking only for objects tagged KitchenStuff.
 */
using UnityEngine;

public class GrabCollisionLeft : GrabMaster
{
    void Awake()
    {
        base.Awake();
    }

    void OnTriggerEnter(Collider colliderInfo)
    {
        if (colliderInfo.gameObject.tag == "KitchenStuff")
        {
        }
    }
}
