using System;
using UnityEngine;

[Serializable]
public class DestroyingTrigger : MonoBehaviour
{
	public string LastDestroyedObjectName = string.Empty;//name of the last object fallen out

	public void OnTriggerEnter(Collider other)
	{
		// The name is kept before Destroy so it can still be read afterwards.
		LastDestroyedObjectName = other.gameObject.name;
		Destroy(other.gameObject);
	}
}
