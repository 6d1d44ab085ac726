/*
 * Each frame that the button is held and time runs, moves the knife to the pointer and slices the
 * first active SlicedObject whose collider box contains it in x and y. The result is cleared at
 * the start of every Update, so it only names an object sliced this frame.
 */
using System;
using UnityEngine;

[Serializable]
public class Knife : MonoBehaviour
{
	private GameObject slicedObject;//object sliced in this frame
	private Vector3 currentPosition;//knife point in world

	public void Update()
	{
		slicedObject = null;

		if (Input.GetMouseButton(0) && Time.timeScale > 0)//cutting while button held and not paused
		{
			// The depth is the camera's distance to the z = 0 plane: a camera at z = -10 plus 10
			// gives 0.
			currentPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, -Camera.main.transform.position.z));//onto z = 0 plane
			transform.position = currentPosition;

			foreach (SlicedObject target in FindObjectsOfType(typeof(SlicedObject)))
			{
				Collider targetCollider = target.collider;
				if (targetCollider && targetCollider.enabled)
				{
					Bounds bounds = targetCollider.bounds;
					if (bounds.min.x <= currentPosition.x && currentPosition.x <= bounds.max.x && bounds.min.y <= currentPosition.y && currentPosition.y <= bounds.max.y)
					{
						target.Slice();
						slicedObject = target.gameObject;
						break;
					}
				}
			}
		}
	}

	public GameObject GetSlicedObject()
	{
		return slicedObject;
	}

	public Vector3 GetCurrentPosition()
	{
		return currentPosition;
	}
}
