/*
 * Shows the score, the record, and either the timer or the misses. On each mouse release it checks
 * the pause, resume, restart and main-menu buttons in that order and acts on the first hit.
 * Pausing sets timeScale to 0, which stops the knife and all movement. Restart and main menu set
 * it back to 1 before asking for a level, because timeScale outlasts the load.
 */
using System;
using UnityEngine;

[Serializable]
public class UI_Ingame : MonoBehaviour
{
	public float UI_LayerOffsetZ;
	public SoundManager soundManager;
	public TextMesh scoreText;
	public TextMesh recordText;
	public TextMesh timerText;//time attack only
	public TextMesh livesText;//classic only
	public GameObject pauseMenu;
	public UI_Button pauseButton;
	public UI_Button resumeButton;
	public UI_Button restartButton;
	public UI_Button mainMenuButton;

	public void SetStats(int score, int record, int timer, int lives)
	{
		if (scoreText)
			scoreText.text = "SCORE: " + score;
		if (recordText)
			recordText.text = "RECORD: " + record;
		if (timerText)
			timerText.text = "TIME: " + timer;
		if (livesText)
			livesText.text = "MISSED: " + lives;//lives lost
	}

	public void ShowPauseMenu(bool visible)
	{
		pauseMenu.SetActive(visible);
		Time.timeScale = visible ? 0 : 1;//stop or resume the game
	}

	public void DisableResume(bool disable)
	{
		resumeButton.gameObject.SetActive(!disable);
	}

	public void Update()
	{
		if (Input.GetMouseButtonUp(0))
		{
			Vector3 clickTarget = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, UI_LayerOffsetZ - Camera.main.gameObject.transform.position.z));
			if (pauseButton.IsPressed(clickTarget))
			{
				// DisableResume may have hidden Resume earlier, so pausing brings it back.
				DisableResume(false);
				ShowPauseMenu(true);
			}
			else if (resumeButton.IsPressed(clickTarget))
			{
				ShowPauseMenu(false);
			}
			else if (restartButton.IsPressed(clickTarget))
			{
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);//play the level again
			}
			else if (mainMenuButton.IsPressed(clickTarget))
			{
				Time.timeScale = 1;
				Application.LoadLevel(0);
			}
		}
	}
}
