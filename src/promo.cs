/*
 * After a delay counted from Start, draws a heading and a column of image buttons in the top-right
 * corner each GUI pass, and each button opens its entry's URL when clicked.
 */
using UnityEngine;

[System.Serializable]
public class promo : MonoBehaviour
{
    public Promo[] promos;
    public float delayShowing;
    public GUISkin guiSkin;
	private float showingTime;
	
	public virtual void Start()
	{
		showingTime = Time.time + delayShowing;
	}
	
	public virtual void OnGUI()
	{
		if ( showingTime < Time.time )
		{
			if ( guiSkin )
			{
				GUI.skin = guiSkin;
			}
			if ( promos.Length > 0 )
			{
				GUI.Label(new Rect(Screen.width - 180, 2, 170, 24), "TRY OTHER GAMES:");
			}
			for ( var i = 0; i < promos.Length; i++ )
			{
				// Buttons are 100 pixels tall at a 105-pixel pitch below the heading, so entry 2
				// starts at y 30 + 2 × 105 = 240.
				if ( GUI.Button(new Rect(Screen.width - 175, 30 + i * 105, 165, 100), new GUIContent(promos[i].name, promos[i].image)) )
				{
					Application.OpenURL(promos[i].url);
				}
			}
		}
	}
}

[System.Serializable]
public class Promo
{
	public string name;
	public Texture image;
	public string url;
}
