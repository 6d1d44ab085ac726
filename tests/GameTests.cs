/*
 * Plays the game through the Engine class. Each test loads a level, advances it with Wait or
 * Frame, and clicks screen points read from the Look listing or computed from an object's
 * position. It then checks text meshes, PlayerPrefs and printed output. Round and Throw stop the
 * generator and take objects straight from its pool, so a test decides what is sliced and when.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]//the stand-in's state is static

public class GameTests
{
	GameLogic logic;

	/// <summary>
	/// xUnit makes a new instance per test, but static state lingers. A paused or frozen test
	/// leaves timeScale at 0 or 0.5, and ExitQuits leaves quit set.
	/// </summary>
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		Engine.quit = false;
		Engine.buildLevel = Program.Build;
	}

	static string Run(Action action)//what the game printed meanwhile
	{
		TextWriter console = Console.Out;
		StringWriter said = new StringWriter();
		Console.SetOut(said);
		action();
		Console.SetOut(console);
		return said.ToString();
	}

	/// <summary>
	/// Gives the first active object of that name in scene order, or null when none is active.
	/// </summary>
	static GameObject Find(string name) => Engine.scene.Find(o => o.name == name && o.activeInHierarchy);

	static string Text(string name) => ((TextMesh)Find(name).GetComponent(typeof(TextMesh))).text;

	/// <summary>
	/// The listing line ends with a screen point: "Play \"play\" at 400 400" gives a click at (400,
	/// 400). Mesh objects match by name and GUI buttons by label.
	/// </summary>
	static void Click(string name)//clicks what the screen listing shows under that name
	{
		string line = Array.Find(Run(Engine.Look).Split('\n'), l => l.StartsWith(name + " \"") || l.StartsWith("button \"" + name + "\""));
		string[] words = line.Trim().Split(' ');
		Engine.Click(float.Parse(words[^2]), float.Parse(words[^1]));
	}

	/// <summary>
	/// Knife.Update runs before movement within a frame, so the knife checks the object where this
	/// point was read.
	/// </summary>
	static void Slice(GameObject target)
	{
		Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
		Engine.Click(point.x, point.y);
	}

	/// <summary>
	/// Searches for up to 1000 frames, 20 seconds at full speed. A y above -2.5 means the object
	/// has risen into view, and an enabled collider means the knife can still slice it.
	/// </summary>
	static GameObject Await(string names)//the next one of these that the generator throws into view
	{
		GameObject found = null;
		for (int i = 0; i < 1000 && !found; i++, Engine.Frame())
			found = Engine.scene.Find(o => Array.IndexOf(names.Split(' '), o.name) >= 0 && o.activeInHierarchy && o.collider.enabled && o.transform.position.y > -2.5f);
		return found;
	}

	/// <summary>
	/// The generator is moved to y = -100, below the destroying trigger at -6, for the 4.1 seconds
	/// covering the countdown, and is then disabled.
	/// </summary>
	void Round(int level)//past the countdown, with the generator stopped so that the test throws
	{
		Time.timeScale = 1;
		Engine.Load(level);
		logic = (GameLogic)UnityEngine.Object.FindObjectsOfType(typeof(GameLogic))[0];
		logic.generator.transform.position = new Vector3(0, -100, 0);
		Engine.Wait(4.1f);
		logic.generator.enabled = false;
	}

	/// <summary>
	/// A name not in the pool gives index -1, so GetObjectByID returns null and the next line
	/// throws.
	/// </summary>
	GameObject Throw(string name, float x)
	{
		PoolManager pool = (PoolManager)logic.generator.GetComponent(typeof(PoolManager));
		GameObject thrown = pool.GetObjectByID(pool.Pool.FindIndex(o => ((GameObject)o).name == name));
		thrown.transform.position = new Vector3(x, 0, 0);
		return thrown;
	}

	[Fact]
	public void MainMenuShowsModesWithRecordsAndLoadsThem()
	{
		PlayerPrefs.SetInt("Slicer_TimeAttackModeRecord", 7);
		Engine.Load(0);
		Engine.Wait(3);
		Assert.Null(Find("Splash"));
		Click("Play");
		Assert.Equal("RECORD: 0", Text("Classic record"));
		Assert.Equal("RECORD: 7", Text("Timed record"));
		// A second Play hides the mode buttons and a third shows them again.
		Click("Play");
		Assert.Null(Find("Timed"));
		Click("Play");
		Click("Timed");
		Assert.Equal(2, Application.loadedLevel);
		Engine.Load(0);
		Click("Play");
		Click("Classic");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void SoundSettingsSwitchIconsAndLastAcrossLevels()
	{
		Engine.Load(0);
		Assert.Contains("music off", Run(() => Click("Music")));
		Click("Sound");
		Assert.Contains("Music \"music off\"", Run(Engine.Look));
		Assert.Contains("Sound \"sound off\"", Run(Engine.Look));
		// Level 1 builds a new SoundManager that reads the saved switches, so music starts muted
		// and no sound lines print.
		string said = Run(() => { Engine.Load(1); Engine.Wait(4); });
		Assert.Contains("music off", said);
		Assert.DoesNotContain("sound:", said);
		Engine.Load(0);
		Assert.Contains("Sound \"sound off\"", Run(Engine.Look));
		Click("Sound");
		Assert.Contains("sound: melody", Run(() => { Engine.Load(1); Engine.Wait(4); }));
	}

	[Fact]
	public void ExitQuits()
	{
		Engine.Load(0);
		Assert.Contains("quit", Run(() => Click("Exit")));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void PromoShowsAfterItsDelayAndOpensItsUrl()
	{
		Engine.Load(0);
		Assert.DoesNotContain("TRY OTHER GAMES:", Run(Engine.Look));
		Engine.Wait(1.1f);
		Assert.Contains("label \"TRY OTHER GAMES:\"", Run(Engine.Look));
		Assert.Contains("open URL https://example.com/tiny-golf", Run(() => Click("Tiny Golf")));
	}

	[Fact]
	public void ClassicRoundCountsDownScoresSlicesAndEndsOnTheThirdMiss()
	{
		Engine.Load(1);
		Assert.Equal("3", Text("Countdown"));
		Engine.Wait(1.1f);
		Assert.Equal("2", Text("Countdown"));
		Engine.Wait(1.1f);
		Assert.Equal("1", Text("Countdown"));
		Engine.Wait(1.1f);
		Assert.Equal("GO", Text("Countdown"));
		Engine.Wait(1);
		GameObject fruit = Await("Apple Orange");
		Slice(fruit);
		// The score is the cost of whichever fruit came first: 10 for an apple, 20 for an orange.
		Assert.Equal(fruit.name == "Apple" ? "SCORE: 10" : "SCORE: 20", Text("Score"));
		Assert.NotNull(Find("Splat"));
		Assert.NotNull(Find(fruit.name + " piece"));
		Engine.Wait(10);
		Assert.Equal("MISSED: 3", Text("Lives"));
		Assert.NotNull(Find("Restart"));
	}

	[Fact]
	public void TimeAttackRoundEndsWhenTheTimerRunsOut()
	{
		Engine.Load(2);
		Engine.Wait(4.1f);
		Slice(Await("Apple"));
		// After 24.1 seconds the 30-second timer has not run out; after 37.1 it has.
		Engine.Wait(20);
		Assert.Null(Find("Restart"));
		Engine.Wait(13);
		Assert.Equal("TIME: 0", Text("Timer"));
		Assert.NotNull(Find("Restart"));
		Assert.True(PlayerPrefs.GetInt("Slicer_TimeAttackModeRecord") >= 10);
		Assert.False(PlayerPrefs.HasKey("Slicer_ClassicModeRecord"));
	}

	[Fact]
	public void PauseStopsPlayAndTheResultsMenuRestartsOrGoesBackToTheMenu()
	{
		Engine.Load(1);
		GameObject apple = Await("Apple");
		Click("Pause");
		Vector3 before = apple.transform.position;
		// At timeScale 0 every frame's deltaTime is 0, so 50 frames move nothing.
		Engine.Wait(1);
		Assert.Equal(before, apple.transform.position);
		Click("Resume");
		Assert.Null(Find("Pause Menu"));
		Engine.Wait(0.1f);
		Assert.NotEqual(before, apple.transform.position);
		Click("Pause");
		// Restart only asks for the level, and the Engine loads it at the end of that frame.
		Assert.Contains("level 1 loaded", Run(() => Click("Restart")));
		Engine.Wait(4.1f);
		Slice(Await("Apple Orange"));
		Engine.Wait(12);
		Assert.Null(Find("Resume"));
		Click("Main menu");
		Assert.Equal(0, Application.loadedLevel);
		Click("Play");
		Assert.NotEqual("RECORD: 0", Text("Classic record"));
		Assert.Equal("RECORD: " + PlayerPrefs.GetInt("Slicer_ClassicModeRecord"), Text("Classic record"));
	}

	[Fact]
	public void ComboPaysOnlyForEnoughQuickSlices()
	{
		Round(1);
		Slice(Throw("Apple", -2));
		Slice(Throw("Apple", 0));
		// Two slices fall short of comboMinSlicesNum 3, so they earn only their 20.
		Engine.Wait(1);
		Assert.Equal("SCORE: 20", Text("Score"));
		Slice(Throw("Apple", -2));
		Slice(Throw("Apple", 0));
		// Each Slice takes two frames. The 0.6-second wait splits the third slice off, so these
		// three earn only their 30.
		Engine.Wait(0.6f);
		Slice(Throw("Apple", 2));
		Engine.Wait(1);
		Assert.Equal("SCORE: 50", Text("Score"));
		Slice(Throw("Apple", -2));
		Slice(Throw("Apple", 0));
		Slice(Throw("Apple", 2));
		Engine.Wait(1);
		// Three back-to-back slices make a combo: the apples give 30, and the score rises from 50
		// to 380, so the combo adds 300.
		Assert.Equal("SCORE: 380", Text("Score"));
	}

	[Fact]
	public void FreezeHalvesTimeForItsDurationWithoutEndingTheRound()
	{
		Round(1);
		Slice(Throw("Ice", 0));
		Assert.Equal(0.5f, Time.timeScale);
		Assert.NotNull(Find("Frozen Overlay"));
		// At timeScale 0.5 each frame adds 0.01 s to Time.time. So 5.5 seconds of Wait is 275
		// frames, or 2.75 s, still under frozenedTime 3; one more second brings it to 3.25.
		Engine.Wait(5.5f);
		Assert.Equal(0.5f, Time.timeScale);
		Engine.Wait(1);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("Frozen Overlay"));
		Assert.Null(Find("Restart"));
	}

	[Fact]
	public void RecordIsAnnouncedOnceAndSavedOnlyWhenBeaten()
	{
		PlayerPrefs.SetInt("Slicer_ClassicModeRecord", 15);
		Round(1);
		// The 10 and the 20 beat the record of 15, and the next 10 raises the score to 40. The
		// message sound prints once, so splitting on it gives two parts.
		string said = Run(() => { Slice(Throw("Apple", -1)); Slice(Throw("Orange", 1)); Engine.Wait(1); Slice(Throw("Apple", 0)); });
		Assert.Equal(2, said.Split("sound: message").Length);//announced once
		Assert.Equal("RECORD: 40", Text("Record"));
		((PoolManager)logic.generator.GetComponent(typeof(PoolManager))).Pool.Clear();//the round ends with the pool
		Engine.Wait(2.5f);
		Assert.NotNull(Find("Restart"));
		Assert.Equal(40, PlayerPrefs.GetInt("Slicer_ClassicModeRecord"));
		Round(1);
		Slice(Throw("Apple", 0));
		// The bomb ends this classic round at 10, below 40, so the record stays.
		Slice(Throw("Bomb", 1));
		Engine.Wait(2.5f);
		Assert.NotNull(Find("Restart"));
		Assert.Equal(40, PlayerPrefs.GetInt("Slicer_ClassicModeRecord"));
		Round(2);//a bomb after the beat leaves the best score
		Slice(Throw("Apple", -1));
		Slice(Throw("Bomb", 1));
		((PoolManager)logic.generator.GetComponent(typeof(PoolManager))).Pool.Clear();
		Engine.Wait(2.5f);
		// Time attack keeps 10 as its record, though the bomb then takes the score to -40.
		Assert.Equal(10, PlayerPrefs.GetInt("Slicer_TimeAttackModeRecord"));
	}

	[Fact]
	public void BombEndsClassicButTakesItsCostInTimeAttack()
	{
		Round(1);
		Slice(Throw("Bomb", 0));
		Engine.Frame();
		Assert.Equal("GAME OVER", Text("Message"));
		Round(2);
		Slice(Throw("Bomb", 0));
		// In time attack the bomb only subtracts its cost and shows it.
		Assert.Equal("SCORE: -50", Text("Score"));
		Assert.Equal("-50", Text("Message"));
		Engine.Wait(2.5f);
		Assert.Null(Find("Restart"));
		logic.frozenPrefab = null;//a round with no freeze item
		Slice(Throw("Bomb", 0));
		Assert.Equal("-50", Text("Message"));
	}

	[Fact]
	public void OnlyAFallenFruitCostsALife()
	{
		Round(1);
		Throw("Bomb", -1);
		Throw("Ice", 1);
		Engine.Wait(2);
		// A fallen bomb or ice costs no life; a fallen apple costs one.
		Assert.Equal("MISSED: 0", Text("Lives"));
		Throw("Apple", 0);
		Engine.Wait(2);
		Assert.Equal("MISSED: 1", Text("Lives"));
		logic.frozenPrefab = null;//a round with no freeze item
		Throw("Apple", 0);
		Engine.Wait(2);
		Assert.Equal("MISSED: 2", Text("Lives"));
	}

	[Fact]
	public void SlicedObjectFallsApartOnceAndTheSplatReturnsToItsPool()
	{
		Round(1);
		GameObject apple = Throw("Apple", 0);
		Slice(apple);
		Assert.Equal(2, Engine.scene.FindAll(o => o.name == "Apple piece" && o.activeInHierarchy).Count);
		Assert.Equal(4, logic.splats.Pool.length);
		Slice(apple);
		Assert.Equal("SCORE: 10", Text("Score"));
		Engine.Wait(1.5f);
		// After 1.5 seconds the splat is back, past AutoPool's 1-second delay.
		Assert.Equal(5, logic.splats.Pool.length);
		Engine.Wait(1.5f);
		// The apple has fallen into the destroying trigger by now, so it converts to false.
		Assert.False(apple);
	}
}
