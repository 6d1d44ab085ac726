/*
 * Runs a main menu driven by mouse release: each click is projected to a world point on the UI
 * plane and tested against mesh buttons, which toggle a mode submenu, load a game scene, switch
 * music or sounds, or quit. Start applies the stored submenu state and matches the toggle textures
 * to the sound manager's settings, while Update also hides the splash once its delay has passed.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class UI_MainMenu : MonoBehaviour
{
	public float UI_LayerOffsetZ;
		public MeshRenderer splash;
	public float splashTime;
	public TextMesh loading;
	public TextMesh classicModeRecord;
	public TextMesh timedModeRecord;
    public UI_Button playButton;
    public UI_Button classicModeButton;
    public UI_Button timedModeButton;
    public UI_Button musicButton;
    public UI_Button soundButton;
    public UI_Button exitButton;
    public SoundManager soundManager;
	private bool modesMenuVisible;
	private float timeOfSplash;
	
	public virtual IEnumerator Start()
	{
		// Deadline after which Update hides the splash; for example, splashTime 2 set at time 0.5
		// hides it once Time.time passes 2.5.
		timeOfSplash = Time.time + splashTime;
		// The remaining setup runs only after the first frame has finished rendering.
		yield return new WaitForEndOfFrame();
		ShowModesMenu(modesMenuVisible);
		if ( loading.gameObject.activeSelf)
		{
			loading.gameObject.SetActive(false);
		}
		// Update pairs every music or sound toggle with one texture swap, so a single swap here
		// brings the button's look in line with a setting that is already off.
		if ( ! soundManager.GetMusicEnabled() )
		{
			musicButton.SwapTextures();
		}
		if ( ! soundManager.GetSoundsEnabled() )
		{
			soundButton.SwapTextures();
		}
	}
	
	public virtual void Update()
	{
		if ( timeOfSplash < Time.time && splash.gameObject.activeSelf )
		{
			splash.gameObject.SetActive(false);
		}
		if ( Input.GetMouseButtonUp(0) )
		{
			// The z value is the distance from the camera to the UI plane, so for a camera facing
			// +z the point lands at z = UI_LayerOffsetZ; for example, a camera at -10 with offset
			// 0 gives depth 10.
			Vector3 clickTarget = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, UI_LayerOffsetZ - Camera.main.gameObject.transform.position.z));
			if ( playButton.IsPressed(clickTarget) )
			{
				modesMenuVisible = ! modesMenuVisible;
				ShowModesMenu(modesMenuVisible);
			}
			// Mode buttons are tested only while the submenu is shown, using the state just
			// toggled by the play button.
			if ( modesMenuVisible )
			{
				if ( classicModeButton.IsPressed(clickTarget) )
				{
					loading.gameObject.SetActive(true);
					// Classic mode is the scene right after this one in build order, and timed
					// mode is the one two places after.
					Application.LoadLevel(Application.loadedLevel + 1);
				}
				if ( timedModeButton.IsPressed(clickTarget) )
				{
					loading.gameObject.SetActive(true);
					Application.LoadLevel(Application.loadedLevel + 2);
				}
			}
			if ( musicButton.IsPressed(clickTarget) )
			{
				soundManager.MusicSwitch();
				musicButton.SwapTextures();
			}
			if ( soundButton.IsPressed(clickTarget) )
			{
				soundManager.SoundsSwitch();
				soundButton.SwapTextures();
			}
			if ( exitButton.IsPressed(clickTarget) )
			{
				Application.Quit();
			}
		}
	}
	
	public virtual void ShowModesMenu( bool visible )
	{
		classicModeButton.GetMeshRenderer().gameObject.SetActive(visible);
		timedModeButton.GetMeshRenderer().gameObject.SetActive(visible);
		// GetInt returns 0 for a missing key, so a record that was never saved shows as RECORD: 0.
		classicModeRecord.text = "RECORD: " + PlayerPrefs.GetInt("Slicer_ClassicModeRecord").ToString();
		timedModeRecord.text = "RECORD: " + PlayerPrefs.GetInt("Slicer_TimeAttackModeRecord").ToString();
	}
}
