using UnityEngine;

[System.Serializable]
public class UI_Messages : MonoBehaviour
{
	/// <summary>
	/// Every handler is empty, so this component adds no behaviour.
	/// </summary>
	public UI_Messages()
	{
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
