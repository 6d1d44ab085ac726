using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameLogic : MonoBehaviour
{
	public GameTypes gameType;//Defines game rules
	public UI_Ingame IngameUI;//Interface object
	public Knife knife;//Knife object
	public Generator generator;//Generator object
	public PoolManager splats;//Poolmanager for splat effect objects
	public Simple3DTextAnimator comboText;//3D text object for combo showing
	public Simple3DTextAnimator gameOverText;//3D text object for gameover showing
	public Simple3DTextAnimator additionalText;//3D text object for some warnings(starts with downcounter)
	public DestroyingTrigger destroyingTrigger;//Destroying trigger object
	public GameObject bombPrefab;//bomb prefab
	public GameObject frozenPrefab;//frozen object prefab
	public GameObject frozenOverlay;//overlay object which activates when "freeze effect" works
	public float frozenedTime = 0.0f;
	public objectCost[] objectsTypes;//array of prefabs and theirs cost
	public int life = 3;//allowed number of missed objects
	public float timer = 0.0f;//"time attack" timer
	public int countDownDelay = 3;//initial downcounter delay 
	public int comboMinSlicesNum = 1;//number of slices required to active combo sound
	public float comboTresholdTime = 0.5f;//time between two slices to break a combo
	public int comboCost = 100;//score for combo
	public AudioClip messageSound;
	public AudioClip swoshSound;
	public AudioClip crashSound;
	public AudioClip bombSound;
	public AudioClip freezingSound;
	public AudioClip gameOverSound;
	private GameObject oldSlicedObject;
	private int score = 0;//number of points player has
	private int currentLife;//number of lives left
	private float currentTimer;//"time attack" current timer value
	private bool gameOver = false;//temp value
	private int comboSlicesCounter = 0;
	private float comboTimer = 0.0f;
	private float countDownTime = 0.0f;
	private float oldCountDownTime = 0.0f;
	private float unfreezeTime = 0.0f;
	private int currentRecord = 0;
	private string recordKey;//player prefs key for certain mode
	private bool recordBeaten = false;
	private SoundManager soundManager;//SoundManager object

	public IEnumerator Start()
	{
		currentLife = life;
		currentTimer = timer;

		// One extra step for the "GO" tick: a delay of 3 becomes 4, showing 3, 2, 1, GO a second
		// apart before play starts.
		countDownDelay+= 1;
		countDownTime = Time.time + countDownDelay;
		oldCountDownTime = Time.time;

		// One record per mode, e.g. "Slicer_ClassicModeRecord".
		recordKey = "Slicer_" + gameType.ToString() + "ModeRecord";//creating key
		if (PlayerPrefs.HasKey(recordKey))
		{
			currentRecord = PlayerPrefs.GetInt(recordKey);
		}

		yield return new WaitForEndOfFrame();

		if (additionalText)
		{
			additionalText.Show((countDownDelay - 1).ToString());
		}
		generator.enabled = false; //shut off generator to countdown
		IngameUI.SetStats(score, currentRecord, (int)currentTimer, life - currentLife);//updating interface

		soundManager = IngameUI.soundManager;
	}

	public void Update()
	{
		if (countDownTime <= Time.time)//if countdown completed start the game
		{
			if (!gameOver)//if still in game mode
			{

				// A timeScale between 0 and 1 means freeze mode, and 0 is left alone. unfreezeTime
				// is in scaled time, so frozenedTime 5 at scale 0.5 lasts about 10 real seconds.
				if (Time.timeScale > 0 && Time.timeScale < 1 && unfreezeTime < Time.time)//disable freeze-mode overlay and restore normal timescale
				{
					frozenOverlay.SetActive(false);
					Time.timeScale = 1;
				}

				//checking sliced even objects
				if (knife.GetSlicedObject())
				{
					// Plays only on the frame the button is released.
					if (Input.GetMouseButtonUp(0) && swoshSound)//if client slices something play swosh
					{
						soundManager.PlaySound(swoshSound);
					}

					// Types are matched by exact object name, so pooled objects must keep the
					// names listed in objectsTypes.
					string knifeSlicedObjectName = knife.GetSlicedObject().name;//get name of sliced objecr

					for (int i = 0; i < objectsTypes.Length; i++)//for every named object in our array check what has been sliced
					{

						if (knifeSlicedObjectName == objectsTypes[i].name)
						{
							// A cost above zero marks a good item. Zero or negative marks a bad
							// one, the freeze item included.
							if (objectsTypes[i].cost > 0)//if slice value is more than zero..
							{
								score += objectsTypes[i].cost;

								// The window opens at the first slice and is not extended by later
								// ones. With threshold 0.5, slices at 0, 0.3 and 0.45 count 3.
								if (comboSlicesCounter == 0)
								{
									comboTimer = Time.time + comboTresholdTime;//count the time for combo slices
								}

								if (comboTimer > Time.time)//we still in the threshold - count combo slices
								{
									comboSlicesCounter++;
								}

								if (crashSound)
								{
									soundManager.PlaySound(crashSound);//play crash fx
								}
							}
							else
							{
								// A bad slice drops the pending combo without paying it.
								comboSlicesCounter = 0;//zero combo slices if player slices bomb object

								switch (gameType)
								{
									case GameTypes.Classic:
										// Takes effect only when frozenPrefab is assigned. Slicing
										// the freeze item never ends a classic round.
										if (frozenPrefab && knifeSlicedObjectName != frozenPrefab.name)
										{
											gameOver = true;//if in classic mode and client slice bad object activate gameover
										}
										break;

									case GameTypes.TimeAttack:
										// The cost is zero or negative here, so the score can go
										// below zero.
										score += objectsTypes[i].cost;//goes to minus if player slices bad object

										if ((!frozenPrefab || knifeSlicedObjectName != frozenPrefab.name) && gameOverText)//show +cost effect
										{
											gameOverText.Show(objectsTypes[i].cost.ToString());
										}
										break;
								}

								if (frozenPrefab && knifeSlicedObjectName == frozenPrefab.name)//activate freeze mode if player slices frozen clone
								{
									if (freezingSound)
									{
										soundManager.PlaySound(freezingSound);
									}

									frozenOverlay.SetActive(true);
									// Another freeze slice restarts the window from now.
									unfreezeTime = Time.time + frozenedTime;
									Time.timeScale = 0.5f;
								}
								else if (bombSound)//if it's bomb clone but not frozen -> play bomb effect
								{
									soundManager.PlaySound(bombSound);
								}
							}

							// After the first beat the record follows the score up, so the message
							// plays once per round.
							if (recordBeaten)//set new record while current game
							{
								currentRecord = Math.Max(currentRecord, score);
							}
							else if (score > currentRecord)
							{
								if (additionalText)
								{
									additionalText.Show("New record!");//on-screen message
								}

								if (messageSound)
								{
									soundManager.PlaySound(messageSound);
								}
								currentRecord = score;
								recordBeaten = true;
							}
							GameObject splatClone = splats.GetObjectByID(0);//get splat 
							splatClone.transform.position = knife.GetCurrentPosition();//display it at knife coordinates
							// Moves the splat one unit further along z than the knife point.
							Vector3 newSplatposition = splatClone.transform.position;
							newSplatposition.z += 1;
							splatClone.transform.position = newSplatposition;
							// Only the first matching type is scored.
							break;//getting out of cicle
						}
					}
				}

				//show combo-effect
				if (comboTimer < Time.time)
				{
					if (comboSlicesCounter >= comboMinSlicesNum)
					{
						if (comboText)//if combo activated
						{
							comboText.Show(comboSlicesCounter + "\n +" + (comboSlicesCounter * comboCost));//show 3D label
						}

						score += comboSlicesCounter * comboCost;//add points
						if (messageSound)
						{
							soundManager.PlaySound(messageSound);//and messsage
						}
					}
					comboSlicesCounter = 0;//null slices counter
				}

				//decrease lives number or timer depend of game mode
				switch (gameType)
				{
					case GameTypes.Classic:
						// A fallen object costs a life unless it is the bomb or freeze item, and
						// the bomb prefab must be assigned. Clearing the name counts each miss once.
						if (destroyingTrigger.LastDestroyedObjectName != string.Empty && destroyingTrigger.LastDestroyedObjectName != bombPrefab.name && (!frozenPrefab || destroyingTrigger.LastDestroyedObjectName != frozenPrefab.name))
						{
							currentLife -= 1;

							if (currentLife <= 0)
							{
								gameOver = true;
							}

							destroyingTrigger.LastDestroyedObjectName = string.Empty;
						}
						break;

					case GameTypes.TimeAttack:
						if (currentTimer > 0)
						{
							// deltaTime is scaled, so the clock runs at half speed while frozen.
							currentTimer -= Time.deltaTime;
						}
						else
						{
							gameOver = true;
						}
						break;
				}

				// The fourth value here is lives lost: life 3 and currentLife 1 give 2.
				IngameUI.SetStats(score, currentRecord, (int)currentTimer, life - currentLife);//updating interface

				// The round also ends when the generator's pool is empty.
				if (generator.GetPoolLenght() <= 0)
					gameOver = true;

			}
			else
			{
				// knife.enabled marks the first game-over frame. Disabling it below makes this
				// block run once.
				if (knife.enabled)//if game just over...
				{
					if (gameOverSound)
					{
						soundManager.PlaySound(gameOverSound);//play mournful melody
					}

					if (recordBeaten)//save new PlayerPrefs record
					{
						// Saved only when beaten, so a lower score never overwrites the stored
						// record.
						PlayerPrefs.SetInt(recordKey, Math.Max(currentRecord, score));
					}

					if (knife)//shutting off input script
						knife.enabled = false;
					if (gameOverText)//and show results
					{
						gameOverText.stayOnScreenDelay = 2;
						gameOverText.Show("GAME OVER");
					}
				}
				else if (Time.timeScale > 0)//show menu
				{
					if (!gameOverText.IsEnabled())
					{
						IngameUI.DisableResume(true);//disable "Resume" button
						IngameUI.ShowPauseMenu(true);
					}
				}
			}
		}
		else//delay before game start
		{
			// One tick per second. Both the ticks and the generator start depend on additionalText
			// being set.
			if (Time.time - oldCountDownTime >= 1)
			{
				if (additionalText)
				{
					oldCountDownTime = Time.time;
					countDownDelay--;

					if (countDownDelay > 1)
					{
						additionalText.Show((countDownDelay - 1).ToString());//showing countdown
					}
					else
					{
						if (gameOverSound)
						{
							soundManager.PlaySound(gameOverSound);//melody sound
						}

						additionalText.Show("GO");//giving visual message

						generator.enabled = true;//and run the game
					}
				}
			}
		}
	}
}
