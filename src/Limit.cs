/*
 * Serializable pair of float bounds, holding a lower and an upper value.
 */
using System;
using UnityEngine;


[Serializable]
public class Limit
{
    public float lower;
    public float upper;
}
