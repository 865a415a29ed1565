/*
 * Builds the scene the game's behaviours expect, wires their fields to one another, then drives
 * the frame loop one fixed step at a time. Construction must finish before the first Frame, since
 * that Tick runs Start on every behaviour and those read the fields set here. Input goes from
 * Command through Click, Touch, Back or Wait into Deliver, which fills the static Input for one
 * Frame, after which the engine clears it. OnScreen and PrintScreen read the scene back through
 * the camera's view box.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays the engine's part for the game's scripts: builds the scene they expect, runs its frames at
/// 60 a second of game time and delivers the input of the typed commands. Art and clips are blank
/// named placeholders.
/// </summary>
public class Game
{
	/// <summary>
	/// One frame is about 0.0167 s; Wait turns seconds into a count of these.
	/// </summary>
	public const float FrameTime = 1f / 60f;

	/// <summary>
	/// Fixed for the game's life; it decides whether Deliver writes touches or mouse state.
	/// </summary>
	public readonly bool touch;
	public readonly Camera camera;
	public readonly GUIManager gui;
	public readonly AudioManager audio;
	public readonly InputManager input;
	public readonly Gameplay gameplay;
	public readonly GameObject mainMenu;
	public readonly GameObject optionsMenu;
	public readonly GameObject promotion;
	public readonly GameObject tutorial;
	public readonly GameObject gameGUI;
	public readonly GameObject googlePlus;
	public readonly GameObject background;
	public readonly GameObject blackHole;

	public Game(bool touch = false, float aspect = 9f / 16f)
	{
		this.touch = touch;
		// Reset must come before any Make: it empties the scene, cached preferences, pending
		// destroys, input and the quit flag, so objects from an earlier Game can't be found first
		// by OnScreen.
		Engine.Reset();

		// With orthographic size 6 the view is 12 units high and 12 times aspect wide, so at 9:16
		// it spans ±3.375 by ±6 around the camera, the box InView tests.
		camera = Make("Main Camera", null, 0, 0).AddComponent<Camera>();
		camera.gameObject.tag = "MainCamera";
		camera.transform.localPosition = new Vector3(0, 0, -10);
		camera.orthographicSize = 6f;
		camera.aspect = aspect;

		gui = Make("GUIManager", null, 0, 0).AddComponent<GUIManager>();

		audio = Make("AudioManager", null, 0, 0).AddComponent<AudioManager>();
		// Each public AudioSource field gets its own child object named after the field, and each
		// AudioClip field gets a blank clip of that name, so a played sound prints the field's
		// name; fields of other types are set by hand below.
		foreach (FieldInfo field in typeof(AudioManager).GetFields())
		{
			if (field.FieldType == typeof(AudioSource))
			{
				field.SetValue(audio, Make(field.Name, audio.gameObject, 0, 0).AddComponent<AudioSource>());
			}
			else if (field.FieldType == typeof(AudioClip))
			{
				field.SetValue(audio, new AudioClip { name = field.Name });
			}
		}
		audio.enemyExplode = new AudioClip[] { new AudioClip { name = "enemyExplode1" }, new AudioClip { name = "enemyExplode2" }, new AudioClip { name = "enemyExplode3" } };
		audio.musicPlayer.clip = new AudioClip { name = "menuMusic" };
		// This relies on the loop above having already filled musicPlayer, GameMusicPlayer and
		// music1.
		audio.GameMusicPlayer.clip = audio.music1;

		input = Make("InputManager", null, 0, 0).AddComponent<InputManager>();
		input.guiManager = gui;
		input.useTouch = touch;

		gameplay = Make("Gameplay", null, 0, 0).AddComponent<Gameplay>();
		ResolutionManager resolution = Make("ResolutionManager", null, 0, 0).AddComponent<ResolutionManager>();

		background = Make("Background", null, 0, 0);
		Sprite(background, "background");
		blackHole = Make("BlackHole", null, 0, 0.8f);
		Sprite(blackHole, "blackHole");
		blackHole.transform.localScale = new Vector3(.045f, .045f, .045f);
		GameObject spawnLocation = Make("SpawnLocation", null, 0, 0);

		mainMenu = Make("MainMenu", null, 0, 0);
		Button("MainPlayButton", mainMenu, 0, -1.5f);
		GameObject options = Button("Options", mainMenu, -2, -3);
		Button("LeaderBoards", mainMenu, 0, -3);
		GameObject achievements = Button("Achievements", mainMenu, 2, -3);
		Button("RateThisApp", mainMenu, -2, -4.5f);
		Button("TweetScore", mainMenu, 0, -4.5f);

		// At y 10 the panel lies past the view's top edge of 6, and it also starts inactive, so
		// none of its buttons count as on screen.
		optionsMenu = Make("OptionsMenu", null, 0, 10);
		optionsMenu.SetActive(false);
		GameObject audioEnabler = Button("AudioEnabler", optionsMenu, -1.5f, 3);
		GameObject musicEnabler = Button("MusicEnabler", optionsMenu, 1.5f, 3);
		GameObject noAds = Button("NoAds", optionsMenu, -1.5f, 1.5f);
		// Made without Button, so it has no collider or Button tag and Click refuses it even
		// though it shares NoAds's spot.
		GameObject noAdsThanks = Make("NoAdsThanks", optionsMenu, -1.5f, 1.5f);
		Sprite(noAdsThanks, "noAdsThanks");
		Button("Restore", optionsMenu, 1.5f, 1.5f);
		Button("Twitter", optionsMenu, -2, -1.5f);
		Button("Website1", optionsMenu, 0, -1.5f);
		Button("MusicBy", optionsMenu, 2, -1.5f);
		Button("BackOptions", optionsMenu, 0, -4);

		promotion = Make("CrossPromotion", null, 0, 0);
		promotion.SetActive(false);
		GifSequence gif = promotion.AddComponent<GifSequence>();
		// The Website button's renderer is the banner that GifSequence swaps.
		gif.banner = Button("Website", promotion, 0, 1).GetComponent<SpriteRenderer>();
		gif.bannerTextures = new Sprite[] { new Sprite { name = "banner0" }, new Sprite { name = "banner1" }, new Sprite { name = "banner2" } };
		Button("closeOtherLORSADEX", promotion, 2.5f, 4.5f);

		tutorial = Make("Tutorial", null, 0, 0);
		tutorial.SetActive(false);
		Instruct instruct = tutorial.AddComponent<Instruct>();
		GameObject touchHint = Make("TouchHint", tutorial, 0, -2);
		instruct.touchInstructTextures = new Sprite[] { new Sprite { name = "touchHint0" }, new Sprite { name = "touchHint1" } };
		instruct.touchInstruct = touchHint.AddComponent<SpriteRenderer>();
		instruct.touchInstruct.sprite = instruct.touchInstructTextures[0];
		instruct.instructTouch = touchHint;
		instruct.instructText = Text("InstructText", tutorial, 0, 3);
		instruct.goButton = Button("GoButton", tutorial, 0, -4.5f);
		// Inactive until something enables it; until then OnScreen skips it.
		instruct.goButton.SetActive(false);

		gameGUI = Make("GameGUI", null, 0, 0);
		gameGUI.SetActive(false);
		TextMesh score = Text("Score", gameGUI, 0, 4.5f);
		TextMesh highScore = Text("HighScore", gameGUI, 0, 3.5f);
		GameObject scoreBall = Make("ScoreBall", gameGUI, 0, 5.3f);
		Sprite(scoreBall, "scoreBall");
		// An x scale of 0 gives the ball no width at first; PrintScreen reports the scale.
		scoreBall.transform.localScale = new Vector3(0, .2f, 1);
		// Shares the name GoButton with the tutorial's button; OnScreen returns the first active
		// one in scene order.
		GameObject replay = Button("GoButton", gameGUI, -1.5f, -4);
		GameObject back = Button("BackFromGame", gameGUI, 1.5f, -4);

		googlePlus = Make("GooglePlus", null, 0, 0);
		googlePlus.SetActive(false);
		Button("Back", googlePlus, 0, 1.5f);

		// Prefabs stay out of the scene, so they get no Start or Update and are not listed until
		// Instantiate copies them in.
		GameObject player = Prefab("Player", "PlayerMain");
		player.AddComponent<PlayerScript>();
		GameObject globe = Prefab("Globe", "Untagged");
		globe.AddComponent<MainToGameplaySpinScript>().player = player;
		globe.transform.localScale = new Vector3(.3f, .3f, .3f);
		GameObject[] enemies = new GameObject[7];
		for (int i = 0; i < enemies.Length; i++)
		{
			enemies[i] = Prefab("Enemy" + (i + 1), "Timer");
		}

		gui.mainMenu = mainMenu;
		gui.optionsMenu = optionsMenu;
		gui.gameGUI = gameGUI;
		gui.otherLORSADEX = promotion;
		gui.scoreVisible = score.gameObject;
		// With no sprite, text or collider, the splash never appears in PrintScreen.
		gui.splash = Make("Splash", null, 0, 0);
		gui.instruct = tutorial;
		gui.googlePlus = googlePlus;
		gui.audioButton = audioEnabler.GetComponent<SpriteRenderer>();
		// Index 0 is the button's own sprite, index 1 a second look named AudioDisabled.
		gui.audioButtonTextures = new Sprite[] { gui.audioButton.sprite, new Sprite { name = "AudioDisabled" } };
		gui.musicButton = musicEnabler.GetComponent<SpriteRenderer>();
		gui.musicButtonTextures = new Sprite[] { gui.musicButton.sprite, new Sprite { name = "MusicDisabled" } };
		gui.noAds = noAds.transform;
		gui.noAdsThanks = noAdsThanks.transform;
		gui.MainToGameplaySpinner = globe;

		gameplay.mainCamera = camera.gameObject;
		gameplay.replayButton = replay;
		gameplay.backButton = back;
		gameplay.GameMusicPlayer = audio.GameMusicPlayer.gameObject;
		gameplay.scoreVisible = score.gameObject;
		gameplay.highScoreVisible = highScore.gameObject;
		gameplay.playerScoreText = score;
		gameplay.playerHighScoreText = highScore;
		gameplay.player = player;
		gameplay.blackHole = blackHole;
		// Three particle systems share one object, so GetComponent<ParticleSystem> on it finds
		// only the first.
		gameplay.blackHoleInnerParticle = blackHole.AddComponent<ParticleSystem>();
		gameplay.deathParticle01 = blackHole.AddComponent<ParticleSystem>();
		gameplay.deathParticle02 = blackHole.AddComponent<ParticleSystem>();
		gameplay.blackholeExpand = Prefab("Ring", "Untagged");
		gameplay.enemiesToSpawn = enemies;
		gameplay.enemiesToSpawnSpecial = new GameObject[0];
		gameplay.spawnLocation = spawnLocation;
		gameplay.playerScoreBall = scoreBall;

		instruct.enemiesToSpawn = enemies;
		instruct.spawnLocation = spawnLocation;
		instruct.player = player;
		instruct.player2 = player;
		instruct.blackHole = blackHole;
		instruct.textParticle = Prefab("TextParticle", "Untagged");

		// Widths relative to the 9:16 layout; the background stretches and side buttons move out.
		resolution.toScale = new Transform[] { background.transform };
		resolution.toReposition = new Transform[] { options.transform, achievements.transform };
		resolution.toCenter = new Transform[0];
		// Each factor is a screen's width-to-height ratio over 9/16: 3:4 gives 0.75 / 0.5625 ≈
		// 1.333, 16:9 gives about 3.16.
		resolution.scale4x5 = 0.8f / (9f / 16f);
		resolution.scale3x4 = 0.75f / (9f / 16f);
		resolution.scale2x3 = (2f / 3f) / (9f / 16f);
		resolution.scale10x16 = 0.625f / (9f / 16f);
		resolution.scale9x16 = 1f;
		resolution.scale16x9 = (16f / 9f) / (9f / 16f);
		resolution.scale3x5 = 0.6f / (9f / 16f);
		resolution.scaleNOOKTablet = 0.5858f / (9f / 16f);
		resolution.scaleNOOKTablet2 = 0.5392f / (9f / 16f);
	}

	/// <summary>
	/// Positions are local to the parent; objects join the scene in creation order, the order
	/// OnScreen and ray casts search.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent == null ? null : parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static SpriteRenderer Sprite(GameObject go, string sprite)
	{
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
		renderer.sprite = new Sprite { name = sprite };
		return renderer;
	}

	static TextMesh Text(string name, GameObject parent, float x, float y)
	{
		return Make(name, parent, x, y).AddComponent<TextMesh>();
	}

	static GameObject Button(string name, GameObject parent, float x, float y)
	{
		GameObject button = Make(name, parent, x, y);
		button.tag = "Button";
		// A 1.5 by 1 unit box around the button, times its scale, is what a ray cast must land in.
		button.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1);
		Sprite(button, name);
		return button;
	}

	static GameObject Prefab(string name, string tag)
	{
		// Engine.Prefab takes the new object back out of the scene.
		GameObject prefab = Engine.Prefab(name);
		prefab.tag = tag;
		Sprite(prefab, name);
		prefab.AddComponent<BoxCollider2D>();
		return prefab;
	}

	public void Frame()
	{
		Engine.Tick(FrameTime);
	}

	public void Wait(float seconds)
	{
		// Rounded to whole frames: 1 s is 60 frames, 0.01 s rounds 0.6 up to 1, and zero or less
		// runs none.
		for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
		{
			Frame();
		}
	}

	/// <summary>
	/// One frame of a press, drag or release at a screen point: by touch when the game was started
	/// for touch, else by the mouse.
	/// </summary>
	public void Deliver(Vector3 at, TouchPhase phase)
	{
		if (touch)
		{
			Input.touches = new Touch[] { new Touch { position = at, phase = phase } };
		}
		else
		{
			Input.mousePosition = at;
			// Began sets down and held, Moved or Canceled only held, Ended only up.
			Input.mouseDown = phase == TouchPhase.Began;
			Input.mouseHeld = phase != TouchPhase.Ended;
			Input.mouseUp = phase == TouchPhase.Ended;
		}
		// The frame clears input at its end, so each Deliver is exactly one frame of input.
		Frame();
	}

	public Vector3 ScreenPoint(GameObject go)
	{
		// At 9:16 and 1920 pixels high, world (0, -1.5) maps to (540, 720); z is 10 from the
		// camera's -10.
		return camera.WorldToScreenPoint(go.transform.position);
	}

	bool InView(Vector3 p)
	{
		Vector3 c = camera.transform.position;
		return Mathf.Abs(p.x - c.x) <= camera.orthographicSize * camera.aspect && Mathf.Abs(p.y - c.y) <= camera.orthographicSize;
	}

	/// <summary>The first active object of that name in the camera's view, or null.</summary>
	public GameObject OnScreen(string name)
	{
		foreach (GameObject go in Engine.objects)
		{
			if (go.name == name && go.activeInHierarchy && InView(go.transform.position))
			{
				return go;
			}
		}
		return null;
	}

	/// <summary>Press and release on the button of that name; false when it is not on screen.</summary>
	public bool Click(string name)
	{
		GameObject button = OnScreen(name);
		// The tag check refuses plain sprites and text with a matching name.
		if (button == null || button.tag != "Button")
		{
			Console.WriteLine("no button " + name + " on screen");
			return false;
		}
		// Press and release fall in separate frames, so down and up are each seen once.
		Deliver(ScreenPoint(button), TouchPhase.Began);
		Deliver(ScreenPoint(button), TouchPhase.Ended);
		return true;
	}

	/// <summary>Press and release in the middle of the screen.</summary>
	public void Touch()
	{
		// At 9:16 and 1920 pixels high this is (540, 960).
		Vector3 middle = new Vector3(camera.pixelHeight * camera.aspect / 2, camera.pixelHeight / 2, 0);
		Deliver(middle, TouchPhase.Began);
		Deliver(middle, TouchPhase.Ended);
	}

	public void Back()
	{
		// Input.GetKeyUp(KeyCode.Escape) looks for exactly this string.
		Input.events.Add("KeyUp " + KeyCode.Escape);
		Frame();
	}

	/// <summary>Runs one typed line: click NAME, touch, back, hit or wait SECONDS.</summary>
	public void Command(string line)
	{
		// At most two parts: "click Main Play" gives "click" and "Main Play"; a blank line gives
		// no words, so the command is empty and help prints.
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words[0] : "";
		float seconds;
		if (command == "click" && words.Length == 2)
		{
			Click(words[1].Trim());
		}
		else if (command == "touch")
		{
			Touch();
		}
		else if (command == "back")
		{
			Back();
		}
		else if (command == "hit")
		{
			// What the player's collision script would flag when an enemy hits the planet.
			Gameplay.collided = true;
			// One frame lets Gameplay see the flag.
			Frame();
		}
		else if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
		{
			Wait(seconds);
		}
		else
		{
			Console.WriteLine("commands: click NAME, touch, back, hit, wait SECONDS");
		}
	}

	/// <summary>Each active object in view with a sprite, text or collider.</summary>
	public void PrintScreen(TextWriter output)
	{
		output.WriteLine("screen:");
		foreach (GameObject go in Engine.objects)
		{
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			TextMesh text = go.GetComponent<TextMesh>();
			// Objects with none of sprite, text or collider, such as the panels that only group
			// others, are skipped.
			if (!go.activeInHierarchy || !InView(go.transform.position) || (sprite == null && text == null && go.GetComponent<BoxCollider2D>() == null))
			{
				continue;
			}
			// Text is quoted; a sprite is shown only when its name differs from the object's, so
			// Background shows [background] while a button named after its sprite shows nothing.
			string shown = text != null ? " \"" + text.text + "\"" : sprite != null && sprite.sprite && sprite.sprite.name != go.name ? " [" + sprite.sprite.name + "]" : "";
			Vector3 scale = go.transform.localScale;
			// Scale is printed only when x or y differs from 1, and positions print x and y to
			// three decimals at most.
			output.WriteLine("  " + go.name + shown + " at " + go.transform.position + (scale.x == 1 && scale.y == 1 ? "" : " scale " + scale));
		}
	}
}
