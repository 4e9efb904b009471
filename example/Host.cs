// The start: does the engine's part that the editor and the player would. It builds the scenes, runs the
// frames, types the commands read from standard input and prints what a player would see and hear.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the game without a player: Start registers the scene list and opens Menu, then each input
/// line is a command that Run applies. Key commands change the held-key state, button commands fire
/// the click or the press and release actions of the named active button, and wait runs frames of
/// 0.02 s before printing a report of the scene, the volume and the visible objects. Menu and Level
/// build their scenes from small helpers that make objects, colliders, sounds and prefabs, wire the
/// game's scripts to them and record hidden objects in shown. The report prints an on line for each
/// of these that is active, so panels and lights appearing can be read from the output. Start must
/// run before Run, because the button lookup and the frames work on the opened scene.
/// </summary>
public static class Host
{
	/// <summary>
	/// Objects created hidden for the current level. Level clears it, and the report only walks
	/// Engine.objects, so entries left over from a closed scene print nothing.
	/// </summary>
	static List<GameObject> shown = new List<GameObject>();

	public static void Main()
	{
		Start();
		string line;
		// Stops at the end of input or once Application.Quit has set Engine.quit, which can happen
		// in the middle of a wait; quit is printed only in the second case.
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Run(line);
		if (Engine.quit)
			Console.WriteLine("quit");
	}

	public static void Start()
	{
		// Tuple order is the build index: Menu is 0 and opens first. Level1 passes unlock 2 and
		// next Level2, and Level2 passes unlock 3 and next Menu.
		Engine.Start(("Menu", Menu), ("Level1", () => Level(2, "Level2")), ("Level2", () => Level(3, "Menu")));
	}

	public static void Run(string line)
	{
		var word = line.Split(' ');
		// A command needs a word after the verb. Shorter lines, and verbs that match no branch
		// below, do nothing, and verbs are case-sensitive.
		if (word.Length < 2)
			return;
		// Only active buttons are searched, so a name used twice, such as Menu on both the
		// GameOverUI and CompleteUI panels, reaches the one that is showing; if both show, the one
		// created first wins. Fire also ignores buttons that are not interactable.
		var button = UnityEngine.Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == word[1]);
		if (word[0] == "press")
			Input.Press(word[1]);
		else if (word[0] == "release")
			Input.Release(word[1]);
		else if (word[0] == "click")
			button?.Fire(button.onClick);
		else if (word[0] == "touch")
			button?.Fire(button.onDown);
		else if (word[0] == "untouch")
			button?.Fire(button.onUp);
		else if (word[0] == "wait")
			Wait(float.Parse(word[1], CultureInfo.InvariantCulture));
	}

	static void Wait(float seconds)
	{
		// The seconds become a frame count: wait 0.1 runs Math.Round(0.1 / 0.02) = 5 frames, and
		// 0.01 or less runs none but still prints a report. A word that is not a number makes
		// float.Parse throw FormatException.
		for (int i = 0; i < Math.Round(seconds / 0.02f) && !Engine.quit; i++)
			Engine.Frame();
		// The report follows the frames: one line for the scene and volume, then indented lines
		// for each active object in creation order.
		Console.WriteLine("scene " + SceneManager.GetActiveScene().name + ", volume " + AudioListener.volume);
		foreach (var o in Engine.objects.Where(o => o.activeInHierarchy))
		{
			var sounds = o.components.OfType<AudioSource>().ToList();
			foreach (var s in sounds.Where(s => s.enabled))
				Console.WriteLine("  sound " + o.name + (sounds.Count > 1 ? " " + (sounds.IndexOf(s) + 1) : ""));
			if (o.GetComponent<Text>() != null)
				Console.WriteLine("  " + o.name + ": " + o.GetComponent<Text>().text);
			if (o.GetComponent<Image>() != null)
				Console.WriteLine("  " + o.name + " fill " + o.GetComponent<Image>().fillAmount.ToString("0.00"));
			if (o.GetComponent<Button>() != null)
				Console.WriteLine("  [" + o.name + (o.GetComponent<Button>().interactable ? "]" : "] locked"));
			if (o.name == "Player" || o.name == "Camera")
				Console.WriteLine("  " + o.name + " at " + o.transform.position);
			if (shown.Contains(o))
				Console.WriteLine("  " + o.name + " on");
		}
	}

	static GameObject Make(string name, GameObject parent = null)
	{
		var o = new GameObject(name);
		// A null parent leaves the object at the root; the GameObject constructor has already
		// added it to Engine.objects.
		o.transform.parent = parent?.transform;
		return o;
	}

	static GameObject Shown(string name, GameObject parent = null)
	{
		var o = Make(name, parent);
		// Deactivated before the scene's first wake, so Engine.Wake skips it and its Awake and
		// OnEnable run only when it is first shown.
		o.SetActive(false);
		shown.Add(o);
		return o;
	}

	static Button Control(string name, GameObject parent, Action click, Action up = null)
	{
		var b = Make(name, parent).AddComponent<Button>();
		// With one action the button fires on click. With two, the first runs on touch and the
		// second on untouch, for controls that act while held.
		if (up == null)
			b.onClick = click;
		else
		{
			b.onDown = click;
			b.onUp = up;
		}
		return b;
	}

	static Collider Box(string name, float x, float y, float z, Vector3 size)
	{
		// Size is the full extent on each axis; the engine's overlap test uses half of it.
		var box = Make(name).AddComponent<Collider>();
		box.transform.position = new Vector3(x, y, z);
		box.size = size;
		return box;
	}

	static AudioSource Sound(string name, GameObject parent, bool playing)
	{
		var s = Make(name, parent).AddComponent<AudioSource>();
		// The report lists enabled sources as sounds, so this flag decides whether the source is
		// listed from the start.
		s.enabled = playing;
		return s;
	}

	static GameObject Prefab(string name)
	{
		var o = Make(name);
		// Taken out of Engine.objects so that the template gets no messages, frames or collisions
		// and is never found; only copies made by Instantiate join the scene.
		Engine.objects.Remove(o);
		var w = o.AddComponent<waitAndDestroy>();
		w.aud1 = o.AddComponent<AudioSource>();
		w.aud2 = o.AddComponent<AudioSource>();
		w.aud3 = o.AddComponent<AudioSource>();
		return o;
	}

	static void Menu()
	{
		var menu = Make("Menu");
		Control("Play", menu, menu.AddComponent<MenuFastCar>().StartGame);
		var loader = menu.AddComponent<Loding_Script>();
		loader.bar = Make("Bar", menu).AddComponent<Image>();
		loader.txt = Make("Loading", menu).AddComponent<Text>();
		var selector = menu.AddComponent<LevelSelector>();
		selector.levelButtons = new[] { "Level1", "Level2" }
			.Select(n => Control(n, menu, () => { selector.Select(n); loader.PlayLevel(n); })).ToArray();
		Control("Reset", menu, menu.AddComponent<resetLevel>().Reset);
		Control("Quit", menu, menu.AddComponent<credit>().Quit);
	}

	static void Level(int unlock, string next)
	{
		shown.Clear();
		// A 1 by 1 by 2 box centred at y 0.5 rests exactly on the road, whose 1-high box centred
		// at y -0.5 has its top at y 0.
		var player = Box("Player", 0, 0.5f, 0, new Vector3(1, 1, 2)).gameObject;
		player.tag = "Player";
		var move = player.AddComponent<PlayerMovment>();
		move.rb = player.AddComponent<Rigidbody>();
		move.rb.mass = 5;
		move.forwardFoce = 5000;
		move.sidewaysForce = 5;
		move.distanceToWin = 120;
		move.far1 = Shown("BrakeLight1", player);
		move.far2 = Shown("BrakeLight2", player);
		move.aud1skide = Sound("Skid", player, false);
		move.aud2acce = Sound("Engine", player, true);
		move.audOver = Sound("Crash", player, false);
		var lights = player.AddComponent<lightCar>();
		lights.Lightcar1 = Shown("Headlight1", player);
		lights.Lightcar2 = Shown("Headlight2", player);
		// The road covers x from -10 to 10 and z from -5 to 145. The car stops touching it once
		// its centre is more than 10.5 units to either side, half of 1 plus 20.
		Box("Road", 0, -0.5f, 70, new Vector3(20, 1, 150)).gameObject.tag = "ground";
		var look = Make("Camera").AddComponent<lookat>();
		look.traget = player.transform;
		// The camera starts at its offset, 3 up and 8 back from the origin.
		look.offset = look.transform.position = new Vector3(0, 3, -8);

		var hud = Make("HUD");
		var controls = hud.AddComponent<ControllerMobile>();
		var score = Make("Score", hud).AddComponent<ScoreUI>();
		score.player = player.transform;
		score.scoreText = score.gameObject.AddComponent<Text>();
		var timer = Make("Timer", hud).AddComponent<Timer>();
		timer.gameObject.AddComponent<Image>();
		timer.timeText = timer.gameObject.AddComponent<Text>();
		timer.movement = move;
		timer.aud1skide = move.aud1skide;
		timer.aud2acce = move.aud2acce;
		timer.audOver = move.audOver;
		Control("Left", hud, controls.playerLeftUIPointerDown, controls.playerLeftUIPointerUp);
		Control("Right", hud, controls.playerRightUIPointerDown, controls.playerRightUIPointerUp);
		Control("Jump", hud, controls.playerJumpUIPointerDown, controls.playerJumpUIPointerUp);
		Control("Skid", hud, controls.playerSkidUIPointerDown, controls.playerSkidUIPointerUp);
		Control("Lamp", hud, lights.lamp);

		var pause = Make("PauseUI").AddComponent<PauseMenu>();
		// One Pause button serves both the pause menu and the player's audio, and its transform is
		// handed to both the movement and the timer as pauseUI.
		move.pauseUI = timer.pauseUI = Control("Pause", hud, () => { pause.ButtonPaused(); move.pauseAudio(); }).transform;
		pause.pausemenu = Shown("PausePanel", pause.gameObject);
		Control("Resume", pause.pausemenu, pause.Resume);
		Control("MainMenu", pause.pausemenu, pause.MainMenu);
		var mute = Control("Mute", pause.pausemenu, pause.Mute).gameObject.AddComponent<Text>();
		// muteText is non-public, so it is set by reflection. If the field is renamed, GetField
		// returns null and SetValue throws NullReferenceException.
		typeof(PauseMenu).GetField("muteText", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pause, mute);
		Control("Quit", pause.pausemenu, pause.Quit);

		var manager = Make("GameManager").AddComponent<GameManager>();
		manager.ads = manager.gameObject.AddComponent<Ads>();
		manager.gameOverUI = Shown("GameOverUI");
		var over = manager.gameOverUI.AddComponent<GameOver>();
		Control("Retry", manager.gameOverUI, over.Retry);
		Control("Menu", manager.gameOverUI, over.Menu);
		manager.compliteLevel = Shown("CompleteUI");
		var complite = manager.compliteLevel.AddComponent<CompliteLevel>();
		complite.RechedToUnlock = unlock;
		complite.nextLevel = next;
		var rounds = manager.compliteLevel.AddComponent<Rounds>();
		rounds.scoreUI = score;
		rounds.roundText = manager.compliteLevel.AddComponent<Text>();
		Control("Continue", manager.compliteLevel, complite.Continue);
		Control("Menu", manager.compliteLevel, complite.Menu);

		// The breakable box stands at z 20 and the barrel at z 40, both in the car's lane at x 0,
		// and each holds a prefab kept out of the scene.
		Box("Box", 0, 0.5f, 20, new Vector3(1, 1, 1)).gameObject.AddComponent<DestroyObject>().destroyObstacle = Prefab("BrokenBox");
		var barrel = Box("Barrel", 0, 0.5f, 40, new Vector3(1, 1, 1)).gameObject;
		var explo = barrel.AddComponent<explosive>();
		explo.explosion = Prefab("Explosion");
		barrel.AddComponent<Collisionbarell>().explo = explo;
		for (int i = 0; i < 3; i++)
		{
			var piece = Box("RoadPiece" + (i + 1), 0, 0.5f, 10 + 20 * i, new Vector3(20, 2, 10));
			// The road pieces at z 10, 30 and 50 are triggers 20 wide and 2 high, so the car
			// drives through them and they receive trigger messages instead of pushing it back.
			piece.isTrigger = true;
			piece.gameObject.AddComponent<OptimateScene>();
		}
	}
}
