using System;
using UnityEngine;

[Serializable]
public class SlicedObject : MonoBehaviour
{
	public Vector3 slicingTorque = new Vector3(0.0f,0.0f,250.0f);//torque applied to wreck pieces after slice
	public Vector3 slicingForce = new Vector3(0.0f,100.0f,0.0f);//and force
	public float delayBeforeDeath = 3;
	private Rigidbody[] wrecks;
	private MeshRenderer meshRenderer;

	public void Start()
	{
		// The result includes this object's own Rigidbody, which the array size of Length - 1
		// counts on, so the root must have one.
		Component[] components = GetComponentsInChildren(typeof(Rigidbody));//get all rigidbodies - first is a parent (pieces + whole base body)

		wrecks = new Rigidbody[components.Length - 1];//cut all that wreck pieces from base body and store them in array

		int i = 0;
		foreach (Rigidbody r in components)
		{
			if (r != rigidbody)
			{
				// Pieces stay hidden until Slice.
				r.gameObject.SetActive(false);//hide wreck piece
				wrecks[i] = r;//add wreck pieces to wreck array
				++i;
			}
		}

		if (!meshRenderer)//get mesh renderer
		{
			meshRenderer = (MeshRenderer)GetComponent(typeof(MeshRenderer));
		}
	}

	/// <summary>
	/// Needs Start to have run first.
	/// </summary>
	public void Slice()//apply forces, torques and destroy
	{
		meshRenderer.enabled = false;//hide object

		for (int i = 0; i < wrecks.Length; i++)
		{
			int torqueInvertor;

			// Even and odd pieces get opposite torque and force: piece 0 gets +torque and -force,
			// piece 1 the reverse.
			if (i % 2 == 0)//invert to divide by right and left pieces
			{
				torqueInvertor = 1;
			}
			else
			{
				torqueInvertor = -1;
			}

			wrecks[i].gameObject.SetActive(true);//activate wrecks

			wrecks[i].AddRelativeTorque(slicingTorque * torqueInvertor);//add forces and torques
			wrecks[i].AddRelativeForce(-slicingForce * torqueInvertor);
		}

		// Disabling the collider prevents a second slice.
		gameObject.collider.enabled = false;//can't sliced again
		Destroy(gameObject,delayBeforeDeath);
	}
}
