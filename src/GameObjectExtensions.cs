/*
 * Sets a layer on a GameObject and, recursively, on every descendant.
 */
using UnityEngine;

public static class GameObjectExtensions {
	public static void SetLayerRecursively(this GameObject self, int layer) {
		self.layer = layer;
		foreach(Transform transform in self.transform) SetLayerRecursively(transform.gameObject, layer);
	}
}
