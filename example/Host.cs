// The host's part, in place of the Unity player and its scene files: builds the game's four scenes in code
// with the objects and names that the scripts look up, starts at Starter, runs 30 frames a second of game
// time and takes typed lines: tap NAME, type NAME TEXT, key NAME, track found|lost, wait SECONDS. After
// each line it prints the scene and what the screen shows.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// Host keeps no state of its own: scenes live in Application.scenes, loaded objects in
/// Engine.roots, and each typed line acts on whatever scene Engine has loaded.
/// </summary>
public static class Host
{
	public static void Main ()
	{
		// The first screen is printed before any input is read, and the loop ends when ReadLine
		// returns null at the end of input.
		Console.WriteLine (Start ());
		for (string line; (line = Console.ReadLine ()) != null;)
			Console.WriteLine (Do (line));
	}

	/// <summary>Builds the scenes and loads Starter, as the player does at the game's start.</summary>
	public static string Start ()
	{
		// Each builder is stored under the scene name that Engine.Start and later loads are given,
		// so a name left out here cannot be loaded.
		Application.scenes["Starter"] = Starter;
		Application.scenes["LoadingScreen"] = LoadingScreen;
		Application.scenes["MainMenu"] = MainMenu;
		Application.scenes["Game"] = Game;
		Engine.Start ("Starter");
		// One frame runs Starter's first update, and "wait 0" gives zero frames, so this call only
		// prints the screen without advancing time again.
		Engine.Frame ();
		return Do ("wait 0");
	}

	public static string Do (string line)
	{
		// A limit of 3 keeps spaces in the last part: "type NamaField ann lee" gives ["type",
		// "NamaField", "ann lee"].
		var word = line.Split (' ', 3);
		// Every command except wait advances exactly one frame, so the scene's scripts react
		// before the screen is printed.
		int frames = 1;
		// A missing argument, an unknown name, a failed parse or a missing object all end here,
		// and then no frame runs for that line.
		try {
			switch (word[0]) {
			case "tap":
				Find<Button> (word[1]).Tap ();
				break;
			case "type":
				var field = Find<InputField> (word[1]);
				// "type NamaField" with no text clears the field, then onEndEdit fires as if
				// editing had ended.
				field.text = word.Length > 2 ? word[2] : "";
				field.onEndEdit.Invoke (field.text);
				break;
			case "key":
				Input.released = Enum.Parse<KeyCode> (word[1]);
				break;
			case "track":
				// Only "found" means tracked; "lost" or any other word reports NOT_FOUND to the
				// handlers.
				UnityEngine.Object.FindObjectOfType<ImageTargetBehaviour> ().SetStatus (word[1] == "found" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
				break;
			case "wait":
				// Seconds become frames at 30 a second: "wait 1.5" runs 45 frames, and "wait 0.01"
				// rounds to 0.
				frames = (int) Math.Round (float.Parse (word[1]) * 30);
				break;
			default:
				return "? tap NAME, type NAME TEXT, key NAME, track found|lost, wait SECONDS";
			}
		} catch (Exception) {
			return "? nothing to " + line + " here";
		}
		for (int i = 0; i < frames; i++)
			Engine.Frame ();
		// Debug.Log skips only a repeat of the line just printed, so clearing it lets the same
		// message print again after this screen.
		Debug.last = null;
		// The output is the scene name in brackets, followed by the visible lines of each root in
		// order.
		return "[" + Application.loadedLevelName + "]" + string.Concat (Engine.roots.ToList ().Select (Screen));
	}

	/// <summary>An object by name in the loaded scene, inactive ones too.</summary>
	public static T Find<T> (string name) =>
		Engine.roots.SelectMany (g => Engine.Tree (g, true)).Where (g => g.name == name).Select (g => g.GetComponent<T> ()).First (c => c != null);

	/// <summary>Each visible text and button: visible means active, every scale non-zero and every CanvasGroup alpha above 0.</summary>
	static string Screen (GameObject g)
	{
		// A hidden object returns before its children are visited, so nothing under it is shown
		// either.
		var group = g.GetComponent<CanvasGroup> ();
		if (!g.activeSelf || g.transform.localScale.x == 0 || g.transform.localScale.y == 0 || group && group.alpha <= 0)
			return "";
		var text = g.GetComponent<Text> ();
		var button = g.GetComponent<Button> ();
		// Multi-line text is trimmed and joined with " | " so each shown item stays on one output
		// line, as in "Title: Enter Your Name".
		var shown = (text && text.text != "" ? "\n  " + g.name + ": " + text.text.Trim ().Replace ("\n", " | ") : "")
			+ (button ? "\n  [" + g.name + "]" + (button.interactable ? "" : " (disabled)") : "");
		foreach (Transform child in g.transform)
			shown += Screen (child.gameObject);
		return shown;
	}

	static GameObject Ui (string name, GameObject parent)
	{
		// UI objects are parented under another object, so their visibility depends on the
		// parent's visibility in Screen.
		var g = new GameObject (name, true);
		g.transform.parent = parent.transform;
		return g;
	}

	static Text Label (string name, GameObject parent, string text = "")
	{
		var label = Ui (name, parent).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static Button Btn (string name, GameObject parent) => Ui (name, parent).AddComponent<Button> ();

	static AudioSource Sound (string name, GameObject parent, float length)
	{
		var sound = Ui (name, parent).AddComponent<AudioSource> ();
		sound.length = length;
		return sound;
	}

	/// <summary>
	/// Each clip's length and loop flag go straight into Animation.clips, which Animation reads to
	/// time Play and PlayQueued.
	/// </summary>
	static void Clips (GameObject g, params (string name, float length, bool loop)[] clips)
	{
		var animation = g.AddComponent<Animation> ();
		foreach (var clip in clips)
			animation.clips[clip.name] = (clip.length, clip.loop);
	}

	/// <summary>A serialized private field, set as Unity's scene loader does.</summary>
	static void Set (object component, string field, object value) =>
		component.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (component, value);

	static void Starter ()
	{
		// Private unit ids are set through Set because the fields are not public, as a saved scene
		// would supply them.
		var ads = new GameObject ("AdsManager").AddComponent<AdsManager> ();
		Set (ads, "bannerID", "banner-unit");
		Set (ads, "videoID", "interstitial-unit");
		var canvas = new GameObject ("Canvas", true);
		canvas.AddComponent<Starter> ();
		var register = Ui ("Register", canvas);
		register.AddComponent<BounceAnimation> ();
		register.AddComponent<Register> ();
		Label ("Title", register, "Enter Your Name");
		Ui ("NamaField", register).AddComponent<InputField> ();
		Btn ("OkBtn", register);
	}

	static void LoadingScreen ()
	{
		var canvas = new GameObject ("Canvas", true);
		canvas.AddComponent<LoadingScreen> ();
		Ui ("LoadingSlider", canvas).AddComponent<Slider> ();
		Label ("LoadingText", canvas, "0%");
	}

	static void MainMenu ()
	{
		var menu = new GameObject ("MainMenu", true);
		menu.AddComponent<MainMenu> ();
		menu.AddComponent<AdsCaller> ();
		Btn ("StartBtn", menu);
		Btn ("LeaderBoardBtn", menu);
		var popup = Ui ("LeaderBoardPopUp", menu);
		popup.AddComponent<BounceAnimation> ();
		var board = popup.AddComponent<LeaderBoard> ();
		Btn ("CloseBtn", popup);
		// LeaderBoard's private text fields point at labels under the popup, so its output appears
		// only while the popup is visible.
		Set (board, "nameText", Label ("NameText", popup));
		Set (board, "scoreText", Label ("ScoreText", popup));
		Set (board, "myScoreText", Label ("MyScoreText", popup));
	}

	static void Game ()
	{
		var camera = new GameObject ("ARCamera");
		camera.AddComponent<Camera> ();
		camera.AddComponent<ComponentFactoryStarterBehaviour> ();
		camera.AddComponent<BackgroundPlaneBehaviour> ();
		camera.AddComponent<HideExcessAreaBehaviour> ();
		camera.AddComponent<CloudRecoBehaviour> ();
		camera.AddComponent<CylinderTargetBehaviour> ();
		var sounds = new GameObject ("Sounds");
		Sound ("Spawn", sounds, 1);
		Sound ("Attack", sounds, 0.5f);
		Sound ("Die", sounds, 1);

		// The zombie prefab, outside the scene: two hits kill a new one.
		var prefab = new GameObject ("Zombie");
		// Taken out of the roots, the prefab is neither printed by Screen nor found by Find;
		// ZombieManager reaches it only through manager.zombie.
		Engine.roots.Remove (prefab);
		var zombie = prefab.AddComponent<Zombie> ();
		zombie.maxHealth = 10;
		zombie.speed = 5;
		var bodyPart = prefab.AddComponent<BodyPart> ();
		bodyPart.damageWhenHt = 10;
		bodyPart.stuntDuration = 0.5f;
		bodyPart.zombie = zombie;
		// A box 300 units across gives Physics.Raycast a large target around each zombie.
		prefab.AddComponent<Collider> ().size = 300;
		prefab.AddComponent<Renderer> ();
		Clips (prefab, ("jalan", 1, true), ("marah", 1, false), ("kenatembak", 0.5f, false), ("mati", 1, false));

		// The image target 400 units in front of the camera.
		var target = new GameObject ("ImageTarget");
		target.transform.position = new Vector3 (0, 0, 400);
		target.AddComponent<ImageTargetBehaviour> ().TrackableName = "ImageTarget";
		target.AddComponent<DefaultTrackableEventHandler> ();
		var manager = target.AddComponent<ZombieManager> ();
		manager.zombie = prefab.transform;
		// Two blank textures stand in for the skins; they only have to exist for ZombieManager to
		// pick from.
		manager.zombieSkins = new[] { new Texture2D (), new Texture2D () };

		var canvas = new GameObject ("Canvas", true);
		canvas.AddComponent<Gameplay> ();
		canvas.AddComponent<BackToMenu> ();
		var gameOver = Label ("GameOverText", canvas).gameObject;
		// The retry button also shows the video ad, as the scene wires it.
		Btn ("RetryBtn", gameOver).onClick.AddListener (() => AdsManager.instance.showVideoAd ());
		Btn ("NextBtn", gameOver);
		var updateScore = Label ("UpdateScore", gameOver);
		updateScore.gameObject.AddComponent<UpdateScore> ().noticeText = updateScore;
		// The game-over buttons and score notice start inactive, so they stay hidden until a
		// script activates them.
		foreach (Transform child in gameOver.transform)
			child.gameObject.SetActive (false);
		Label ("GameStartText", Ui ("GameStart", canvas), "Find The Image Target");
		Label ("KillCountText", canvas);
		// The shoot button carries a child Text named "Text", so its label, once set, shows under
		// it.
		Label ("Text", Btn ("ShootBtn", canvas).gameObject);

		var crosshair = Ui ("Crosshair", canvas);
		crosshair.AddComponent<CanvasGroup> ();
		var player = crosshair.AddComponent<Crosshair> ();
		player.senjata = Ui ("Weapon", crosshair);
		Clips (player.senjata, ("reload", 1, false), ("fire", 0.2f, false));
		Ui ("MuzzleFlash", player.senjata);
		player.fire = Sound ("Fire", crosshair, 0.2f);
		player.reload = Sound ("Reload", crosshair, 1);
		player.hitBody = Sound ("Hit", crosshair, 0.2f);
		player.noAmmo = Sound ("NoAmmo", crosshair, 0.2f);
		player.darah = Ui ("Blood", canvas).AddComponent<CanvasGroup> ();
		player.health = Ui ("Health", canvas);
		var bars = Ui ("HealthBar", player.health);
		// Ten bars, Bar1 to Bar10, are created under HealthBar.
		for (int i = 1; i <= 10; i++)
			Ui ("Bar" + i, bars);
		// The health label starts at "100%" before any hit changes it.
		Label ("HealthPersenText", player.health, "100%");
	}
}
