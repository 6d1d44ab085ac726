/*
 * Hit-tests a button by its renderer's box. SwapTextures trades the shown texture with
 * secondTexture, so two calls restore the first.
 */
using System;
using UnityEngine;

[Serializable]
public class UI_Button : MonoBehaviour
{
	public Texture secondTexture;//the other icon, e.g. "off"

	public MeshRenderer GetMeshRenderer()
	{
		return (MeshRenderer)GetComponent(typeof(MeshRenderer));
	}

	public bool IsPressed(Vector3 worldPoint)
	{
		Bounds bounds = GetMeshRenderer().bounds;
		// A button under an inactive parent, such as the hidden pause menu, never counts as
		// pressed.
		return gameObject.activeInHierarchy && bounds.min.x <= worldPoint.x && worldPoint.x <= bounds.max.x && bounds.min.y <= worldPoint.y && worldPoint.y <= bounds.max.y;
	}

	public void SwapTextures()
	{
		Texture currentTexture = GetMeshRenderer().material.mainTexture;
		GetMeshRenderer().material.mainTexture = secondTexture;
		secondTexture = currentTexture;
	}
}
