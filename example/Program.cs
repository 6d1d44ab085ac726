// The host's part, in place of Unity's player and scene files: builds the three levels in code and plays the
// commands typed on standard input (click X Y, wait S, look).
using System;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Engine.buildLevel must be set before the first Load, because Load calls it to fill the
	/// emptied scene. The loop stops at the end of input or once Application.Quit sets Engine.quit.
	/// </summary>
	public static void Main()
	{
		Engine.buildLevel = Build;
		Engine.Load(0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			// RemoveEmptyEntries keeps runs of spaces from adding empty words. A click with an
			// unreadable number, or a line with extra words, falls through to the error line.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float x = 0, y = 0;
			// Screen points start at the bottom left of an 800 by 600 screen. With the camera at
			// (0, 0, -10), "click 400 400" lands on world point (0, 1), where the Play button
			// sits.
			if (words.Length == 3 && words[0] == "click" && float.TryParse(words[1], out x) && float.TryParse(words[2], out y))
				Engine.Click(x, y);
			else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out x))
				Engine.Wait(x);
			else if (line.Trim() == "look")
				Engine.Look();
			else
				Console.WriteLine("can't read: " + line);
		}
	}

	/// <summary>
	/// Every level gets its own camera, made first so that it heads the scene list, because
	/// Camera.main takes the first one found. Any level but 0 builds a round, and any level but 1
	/// builds a time attack round.
	/// </summary>
	public static void Build(int level)//build order: 0 main menu, 1 Classic, 2 Time attack
	{
		new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
		if (level == 0)
			MainMenu();
		else
			Round(level == 1 ? GameTypes.Classic : GameTypes.TimeAttack);
	}

	static void MainMenu()
	{
		UI_MainMenu menu = new GameObject("Main Menu").AddComponent<UI_MainMenu>();
		// Each level makes its own SoundManager. Its Awake reads the switches from PlayerPrefs, so
		// the settings carry over between levels.
		menu.soundManager = Sounds();
		menu.splash = Show(Make("Splash", 0, 0, 8, 6), "splash");
		menu.splashTime = 2;
		menu.loading = Text("Loading", 0, 2.5f);
		menu.loading.text = "LOADING...";
		menu.playButton = Button("Play", 0, 1);
		menu.classicModeButton = Button("Classic", -1.5f, 0);
		menu.timedModeButton = Button("Timed", 1.5f, 0);
		// The records are children of the mode buttons. They sit 0.6 below them, at (-1.5, -0.6)
		// and (1.5, -0.6), and hide whenever the buttons are inactive.
		menu.classicModeRecord = Text("Classic record", 0, -0.6f, menu.classicModeButton.transform);
		menu.timedModeRecord = Text("Timed record", 0, -0.6f, menu.timedModeButton.transform);
		menu.musicButton = Button("Music", -3, -2.5f);
		// UI_Button.SwapTextures trades this texture with the button's current "music" one.
		menu.musicButton.secondTexture = new Texture { name = "music off" };
		menu.soundButton = Button("Sound", -1.5f, -2.5f);
		menu.soundButton.secondTexture = new Texture { name = "sound off" };
		menu.exitButton = Button("Exit", 3, -2.5f);
		promo promoPanel = new GameObject("Promo").AddComponent<promo>();
		promoPanel.delayShowing = 1;
		promoPanel.promos = new Promo[] { new Promo { name = "Space Rocks", image = new Texture(), url = "https://example.com/space-rocks" }, new Promo { name = "Tiny Golf", image = new Texture(), url = "https://example.com/tiny-golf" } };
	}

	static void Round(GameTypes gameType)
	{
		GameLogic logic = new GameObject("Game Logic").AddComponent<GameLogic>();
		logic.gameType = gameType;
		logic.timer = gameType == GameTypes.TimeAttack ? 30 : 0;
		logic.frozenedTime = 3;
		logic.comboMinSlicesNum = 3;
		logic.knife = new GameObject("Knife").AddComponent<Knife>();
		// These names match the pooled clones, since Pooled takes each customName from its prefab
		// and PoolManager renames every clone to it.
		logic.objectsTypes = new objectCost[] { new objectCost { name = "Apple", cost = 10 }, new objectCost { name = "Orange", cost = 20 }, new objectCost { name = "Bomb", cost = -50 }, new objectCost { name = "Ice", cost = 0 } };
		logic.bombPrefab = Prefab("Bomb");
		logic.frozenPrefab = Prefab("Ice");
		GameObject generator = Make("Generator", 0, -4, 1, 1);
		// The pool holds 47 objects in this order: 20 apples, 20 oranges, 4 bombs and 3 ice.
		// PoolManager.Awake runs on the first frame, after this assignment.
		generator.AddComponent<PoolManager>().PreloadObjects = new PoolingObjects[] { Pooled(Prefab("Apple"), 20, false), Pooled(Prefab("Orange"), 20, false), Pooled(logic.bombPrefab, 4, false), Pooled(logic.frozenPrefab, 3, false) };
		logic.generator = generator.AddComponent<Generator>();
		// The splat template stays in the scene, inactive. Its 5 clones get AutoPool, so each goes
		// back to the pool about a second after it is taken.
		GameObject splat = Show(Make("Splat", 0, 0, 0.6f, 0.6f), "splat").gameObject;
		splat.SetActive(false);
		logic.splats = new GameObject("Splats").AddComponent<PoolManager>();
		logic.splats.PreloadObjects = new PoolingObjects[] { Pooled(splat, 5, true) };
		logic.comboText = Animated("Combo", 0, 1);
		logic.gameOverText = Animated("Message", 0, 0);
		logic.additionalText = Animated("Countdown", 0, 2);
		// A 20 by 1 box centred at y = -6 spans x -10 to 10 and y -6.5 to -5.5. Any object whose
		// collider box enters it is destroyed.
		GameObject bottom = Make("Destroying Trigger", 0, -6, 20, 1);
		// Only trigger colliders are checked for entries, so without isTrigger nothing falling
		// here would be removed.
		bottom.AddComponent<Collider>().isTrigger = true;
		logic.destroyingTrigger = bottom.AddComponent<DestroyingTrigger>();
		logic.frozenOverlay = Show(Make("Frozen Overlay", 0, 0, 8, 6), "frost").gameObject;
		logic.frozenOverlay.SetActive(false);
		logic.messageSound = new AudioClip { name = "message" };
		logic.swoshSound = new AudioClip { name = "swosh" };
		logic.crashSound = new AudioClip { name = "crash" };
		logic.bombSound = new AudioClip { name = "bomb" };
		logic.freezingSound = new AudioClip { name = "freezing" };
		logic.gameOverSound = new AudioClip { name = "melody" };

		UI_Ingame ui = new GameObject("Ingame UI").AddComponent<UI_Ingame>();
		logic.IngameUI = ui;
		ui.soundManager = Sounds();
		ui.scoreText = Text("Score", -3, 2.7f);
		ui.recordText = Text("Record", -3, 2.3f);
		if (gameType == GameTypes.Classic)
			ui.livesText = Text("Lives", 3, 2.7f);
		else
			ui.timerText = Text("Timer", 3, 2.7f);
		ui.pauseButton = Button("Pause", 3.2f, -2.7f);
		// The menu is hidden only after its buttons are parented to it. That way they are inactive
		// through the hierarchy, and IsPressed rejects them until the menu shows.
		ui.pauseMenu = Make("Pause Menu", 0, 0, 1, 1);
		ui.resumeButton = Button("Resume", 0, 0.7f, ui.pauseMenu.transform);
		ui.restartButton = Button("Restart", 0, 0, ui.pauseMenu.transform);
		ui.mainMenuButton = Button("Main menu", 0, -0.7f, ui.pauseMenu.transform);
		ui.pauseMenu.SetActive(false);
	}

	/// <summary>
	/// The parent is set first, so x and y are offsets from it. Width and height become the scale,
	/// which the engine uses directly as the object's box size.
	/// </summary>
	static GameObject Make(string name, float x, float y, float width, float height, Transform parent = null)
	{
		GameObject o = new GameObject(name);
		if (parent)
			o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, 0);
		o.transform.localScale = new Vector3(width, height, 1);
		return o;
	}

	static MeshRenderer Show(GameObject o, string texture)
	{
		MeshRenderer meshRenderer = o.AddComponent<MeshRenderer>();
		meshRenderer.material = new Material { mainTexture = new Texture { name = texture } };
		return meshRenderer;
	}

	static UI_Button Button(string name, float x, float y, Transform parent = null)
	{
		GameObject o = Make(name, x, y, 1.4f, 0.5f, parent);
		Show(o, name.ToLower());
		return o.AddComponent<UI_Button>();
	}

	static TextMesh Text(string name, float x, float y, Transform parent = null)
	{
		GameObject o = Make(name, x, y, 1, 0.4f, parent);
		o.AddComponent<MeshRenderer>();
		return o.AddComponent<TextMesh>();
	}

	static Simple3DTextAnimator Animated(string name, float x, float y)
	{
		return Text(name, x, y).gameObject.AddComponent<Simple3DTextAnimator>();
	}

	static SoundManager Sounds()
	{
		GameObject o = new GameObject("Sound Manager");
		SoundManager soundManager = o.AddComponent<SoundManager>();
		soundManager.music = o.AddComponent<AudioSource>();
		return soundManager;
	}

	static GameObject Prefab(string name)//a sliceable object with two hidden pieces; prefabs stay inactive
	{
		GameObject o = Make(name, 0, 0, 0.8f, 0.8f);
		Show(o, name.ToLower());
		o.AddComponent<Rigidbody>().mass = 0.2f;
		o.AddComponent<Collider>();
		o.AddComponent<SlicedObject>();
		for (int i = 0; i < 2; i++)
		{
			// Each piece is a child at zero offset, half the width of the whole, so both start at
			// its centre.
			GameObject piece = Make(name + " piece", 0, 0, 0.4f, 0.8f, o.transform);
			Show(piece, name.ToLower() + " half");
			piece.AddComponent<Rigidbody>().mass = 0.2f;
		}
		// While inactive, the template neither falls nor is found by the knife. Pool clones copy
		// that state until they are handed out.
		o.SetActive(false);
		return o;
	}

	static PoolingObjects Pooled(GameObject prefab, int quantity, bool autoPool)
	{
		return new PoolingObjects { customName = prefab.name, objectPrefab = prefab, quantity = quantity, addAutoPoolScript = autoPool };
	}
}
