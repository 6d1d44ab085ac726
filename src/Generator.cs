using System;
using UnityEngine;

[Serializable]
public class Generator : MonoBehaviour
{
	public Vector3 initialTorque = new Vector3(0.0f,0.0f,250.0f);//initial torque of objects
	public Vector3 initialForce = new Vector3(0.0f,100.0f,0.0f);//initial force of objects
	public Vector2 generationXRange = new Vector2(-2,2);//starting X coordinate spread
	public Vector2 generationTimeRange = new Vector2(0.0f,1.5f);//time between generation of two objects
	public Vector2 generationForceRange = new Vector2(0.85f,1.25f);//spread of applied force
	public Vector2 generationTorqueRange = new Vector2(1.0f,3.0f);//spread of applied torque

	private PoolManager poolManager;//PoolManager object
	private float generationTime = 0.0f;//current timer
	private String[] objectsTypes;//store keys with objects names
	private DateTime date;
	private int poolLength;

	public void Start()
	{
		if (!poolManager)
		{
			poolManager = (PoolManager)GetComponent(typeof(PoolManager));//get PoolManager if we didn't link it in inspector
		}
		if (!poolManager)
		{
			Debug.LogWarning("Please attach PoolManager component to " + gameObject.name);//warn that PoolManager should be attached
		}

		// The first spawn comes 0 to 2 seconds after Start.
		generationTime = Time.time + UnityEngine.Random.Range(0.0f,2.0f);

		objectsTypes = new String[poolManager.PreloadObjects.Length];//init array of objects objectsTypes
		for (int i = 0; i < objectsTypes.Length; i++)
		{
			objectsTypes[i] = poolManager.PreloadObjects[i].customName;//get object names from PoolManager
		}

		// A snapshot of the pool size. It shrinks by one per spawn attempt and bounds the random
		// index.
		poolLength = poolManager.Pool.length;//get pool length
	}

	public void Update()
	{
		if (generationTime < Time.time)//when generation time hapens spawn random object from entire pool
		{
			// Integer Range excludes the max, so a poolLength of 10 picks an index from 0 to 9.
			GameObject templateClone = poolManager.GetObjectByID(UnityEngine.Random.Range(0,poolLength));//get random object from pool
			
			poolLength--;//decrease pool every time based on previous pool length

			// On a null object generationTime is kept, so the next frame tries again with a
			// smaller range.
			if (templateClone)
			{
				templateClone.transform.position = transform.position;//set position

				// Spawns within generationXRange of the generator's x, e.g. -2 to 2.
				Vector3 templateClonePosition = templateClone.transform.position;
				templateClonePosition.x += UnityEngine.Random.Range(generationXRange.x,generationXRange.y);
				templateClone.transform.position = templateClonePosition;//new X position
				
				templateClone.rigidbody.AddTorque(initialTorque * UnityEngine.Random.Range(generationTorqueRange.x,generationTorqueRange.y));//apply torque

				// The random factor scales each spawn: force (0,100,0) times 1.1 gives (0,110,0).
				templateClone.rigidbody.AddForce(initialForce * UnityEngine.Random.Range(generationForceRange.x,generationForceRange.y));//and finally apply force

				// The next spawn comes 0 to 1.5 seconds later.
				generationTime = Time.time + UnityEngine.Random.Range(generationTimeRange.x,generationTimeRange.y);//add some delay
			}
		}
	}

	public int GetPoolLenght()
	{
		// Reads the live pool length, not the local poolLength counter.
		return poolManager.Pool.length;
	}
}
