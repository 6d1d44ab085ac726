// A plain stand-in for UnityScript's Array, not Unity's: a list with length.
namespace UnityScript.Lang;

public class Array : System.Collections.Generic.List<object>
{
	public int length => Count;
}
