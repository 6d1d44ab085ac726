using System;
using UnityEngine;

[Serializable]
public class AutoPool : MonoBehaviour
{
	public float returnDelay = 1.0f;//seconds before the object goes back to its pool
	public PoolManager poolManager;//pool the object came from
	private float returnTime = 0.0f;

	public void Update()
	{
		// Zero marks an object just taken out; the delay counts from its first active frame.
		if (returnTime == 0)//just taken from the pool
		{
			returnTime = Time.time + returnDelay;
		}
		else if (returnTime < Time.time)
		{
			returnTime = 0;
			gameObject.SetActive(false);
			poolManager.Pool.Add(gameObject);
		}
	}
}
