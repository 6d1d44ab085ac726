/*
 * Shows a text for stayOnScreenDelay seconds of game time, then hides it by disabling its
 * renderer. Because hideTime starts at 0, the text is hidden on the first Update until Show is
 * called.
 */
using System;
using UnityEngine;

[Serializable]
public class Simple3DTextAnimator : MonoBehaviour
{
	public float stayOnScreenDelay = 1;//seconds the text stays on screen
	private float hideTime = 0.0f;

	public void Show(string text)
	{
		((TextMesh)GetComponent(typeof(TextMesh))).text = text;
		((MeshRenderer)GetComponent(typeof(MeshRenderer))).enabled = true;
		hideTime = Time.time + stayOnScreenDelay;
	}

	public bool IsEnabled()
	{
		return ((MeshRenderer)GetComponent(typeof(MeshRenderer))).enabled;
	}

	public void Update()
	{
		if (hideTime < Time.time)//time is up - hide text
		{
			((MeshRenderer)GetComponent(typeof(MeshRenderer))).enabled = false;
		}
	}
}
