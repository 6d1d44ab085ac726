/*
 * Empty MonoBehaviour whose Start and Update do nothing when attached.
 */
using UnityEngine;

[System.Serializable]
public class UI_Messages : MonoBehaviour
{
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
}
