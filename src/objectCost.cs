using System;

[Serializable]
public class objectCost
{
	public string name;//name of pooled object
	public int cost;//score for slicing it, zero or less for bad objects
}
