/*
 * Right-hand counterpart that only pulls in the shared singletons on Awake.
 */
using UnityEngine;

public class GrabCollisionRight : GrabMaster
{
    void Awake()
    {
        base.Awake();
    }
}
