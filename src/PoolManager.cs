using System;
using UnityEngine;

[Serializable]
public class PoolManager : MonoBehaviour
{
	public PoolingObjects[] PreloadObjects;//prefabs and quantities to pool
	public UnityScript.Lang.Array Pool = new UnityScript.Lang.Array();//inactive objects ready to use

	public void Awake()
	{
		// PreloadObjects must be set before Awake runs, or this throws.
		for (int i = 0; i < PreloadObjects.Length; i++)
		{
			for (int j = 0; j < PreloadObjects[i].quantity; j++)
			{
				GameObject clone = (GameObject)Instantiate(PreloadObjects[i].objectPrefab);
				clone.name = PreloadObjects[i].customName;//objects are matched by name
				clone.SetActive(false);

				if (PreloadObjects[i].addAutoPoolScript)
				{
					AutoPool autoPool = (AutoPool)clone.AddComponent(typeof(AutoPool));
					autoPool.poolManager = this;//to come back to
				}
				Pool.Add(clone);
			}
		}
	}

	public GameObject GetObjectByID(int id)
	{
		// Out-of-range IDs, including -1 from a failed search, give null.
		if (id < 0 || id >= Pool.length)//no such object
		{
			return null;
		}

		GameObject pooled = (GameObject)Pool[id];
		// Later IDs shift down by one after this.
		Pool.RemoveAt(id);//taken out until AutoPool returns it
		pooled.SetActive(true);
		return pooled;
	}
}
