using UnityEngine;

/// <summary>
/// Carries a controller index, flags, a distance and a target transform to pointer handlers.
/// </summary>
public struct PointerEventArgs
{
	public uint controllerIndex;
	public uint flags;
	public float distance;
	public Transform target;
}

public delegate void PointerEventHandler(object sender, PointerEventArgs e);
