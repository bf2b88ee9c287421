// The Sandbox scene: what the scripts that no other scene holds need.
using UnityEngine;

public static partial class Scenes
{
    static void Sandbox()
    {
    }
}
