// The start: does the engine's part for the scripts in src/. It builds each scene's objects in code, as the scene
// files would hold them, reads the player's commands from standard input, one a line, and runs the frames.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// The position in this array is the build index: Engine.Start and Application.LoadLevel run
	/// Scenes[i], so moving an entry changes which scene every load by number opens.
	/// </summary>
	static readonly Action[] Scenes = { Menu, ModeSelect, LevelSelect, Game, TestScreen };

	/// <summary>
	/// Set by every "mouse down", to null when the ray meets nothing, and not cleared on "up", so
	/// later drag and up commands go to the same object until the next down.
	/// </summary>
	static GameObject pressed;

	public static void Main (string[] args) {
		Run (args.Length > 0 ? int.Parse (args [0]) : 0, Console.In);
	}

	public static void Run (int index, TextReader input) {
		// Makes float.Parse read "1.5" with a dot, and makes printed numbers such as Vector3's
		// two-decimal text in Show use a dot on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Start (Scenes, index);
		// Reading stops at the end of input or once a script has called Application.Quit, so lines
		// after a quit are never run.
		for (string line; !Engine.quit && (line = input.ReadLine ()) != null;) Command (line);
	}

	public static void Command (string line) {
		// Runs of spaces count as one, and the words after the first are joined again with single
		// spaces, so "gui  Admob   Interstial" gives rest "Admob Interstial".
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string rest = string.Join (" ", words.Skip (1));
		try {
			switch (words [0]) {
			case "click":
				// Only active objects count, and the first with a Button wins: the level select
				// has two objects named Level1 but only the one under ActiveLevels has a Button,
				// and the three Restart buttons are told apart by which panel is active.
				var button = Engine.objects.Where (o => o.activeInHierarchy && o.name == rest).Select (o => o.GetComponent<Button> ()).FirstOrDefault (b => b != null);
				// The handler runs as the frame's input, after Awake and Start and before
				// FixedUpdate and Update; a name with no active button prints "cannot read" and
				// runs no frame.
				Engine.Frame ((button ?? throw new ArgumentException ()).onClick);
				break;
			case "key" when rest == "escape":
				Input.keyDown = KeyCode.Escape;
				Engine.Frame ();
				break;
			case "touch":
				// Expects "touch <phase> <x> <y>" in screen pixels, the phase name in any case;
				// the touch lasts this one frame, as Input.Clear empties it at the frame's end.
				Input.touches = new [] { new Touch { phase = Enum.Parse<TouchPhase> (words [1], true), position = new Vector2 (float.Parse (words [2]), float.Parse (words [3])) } };
				Engine.Frame ();
				break;
			case "mouse":
				Mouse (words [1], new Vector3 (float.Parse (words [2]), float.Parse (words [3]), 0));
				break;
			case "gui":
				GUI.clicked = rest;
				Engine.Frame ();
				break;
			case "collide":
				// "collide A B" sends A an OnCollisionEnter whose Collision names B; B is looked
				// up before the frame, so an unknown B prints "cannot read", while A is looked up
				// inside the frame's input.
				var collision = new Collision { gameObject = Find (words [2]) };
				Engine.Frame (() => Find (words [1]).SendMessage ("OnCollisionEnter", collision));
				break;
			case "trigger":
				// "trigger A B" hands A the Collider of B, so B must carry one; "trigger basket
				// ball" gives the basket the ball's Collider.
				var collider = Find (words [2]).GetComponent<Collider> () ?? throw new ArgumentException ();
				Engine.Frame (() => Find (words [1]).SendMessage ("OnTriggerEnter", collider));
				break;
			case "wait":
				// Each frame is 0.02 s of game time at a time scale of 1, so "wait 50" is one
				// second; a count of zero or less runs nothing.
				for (int i = int.Parse (words [1]); i > 0; i--) Engine.Frame ();
				break;
			case "show":
				Show ();
				break;
			default:
				throw new FormatException ();
			}
		} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
			Console.WriteLine ("cannot read: " + line);
		}
	}

	static GameObject Find (string name) {
		return GameObject.Find (name) ?? throw new ArgumentException ();
	}

	// The mouse messages go to the object pressed, found under the pointer.
	static void Mouse (string action, Vector3 position) {
		if (action == "down") {
			Input.mouseButtonDown = 0;
			// The ray runs from the main camera through the pixel with a mask of all layers; in
			// the game scene pixel (400, 188) points at the ball's centre.
			pressed = Physics.Pick (Camera.main.ScreenPointToRay (position), Mathf.Infinity, ~0);
		} else if (action == "up") {
			Input.mouseButtonUp = 0;
		} else if (action != "drag") {
			throw new FormatException ();
		}
		Input.mousePosition = position;
		var target = pressed;
		// The action with its first letter raised names the message: "down" gives OnMouseDown,
		// "drag" OnMouseDrag, "up" OnMouseUp; with nothing pressed none is sent.
		Engine.Frame (() => target?.SendMessage ("OnMouse" + char.ToUpper (action [0]) + action.Substring (1)));
	}

	static void Show () {
		Console.WriteLine ("scene " + Engine.index);
		foreach (var o in Engine.objects.Where (o => o.activeInHierarchy)) {
			string line = o.name;
			// Two spaces per parent, so ProgressBarFg under LoadingPanel prints as "
			// ProgressBarFg"; objects come in creation order.
			for (var p = o.transform.parent; p != null; p = p.parent) line = "  " + line;
			var text = o.GetComponent<Text> ();
			var image = o.GetComponent<Image> ();
			var body = o.GetComponent<Rigidbody> ();
			if (text != null) line += " \"" + text.text + "\"";
			if (image != null) line += " fill " + image.fillAmount;
			if (body != null) line += " at " + o.transform.position + " velocity " + body.velocity;
			Console.WriteLine (line);
		}
	}

	static GameObject Node (string name, GameObject parent = null, bool active = true) {
		// The GameObject constructor adds the object to Engine.objects; one built inactive is
		// hidden from Find, click and the frame's messages until a script activates it.
		return new GameObject (name, parent, active);
	}

	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component, new () {
		return Node (name, parent, active).AddComponent<T> ();
	}

	/// <summary>
	/// The handler gets the Button itself, so methods such as SelectLevels.SelectedMode receive the
	/// pressed button; the lambdas for other scripts ignore it.
	/// </summary>
	static GameObject ButtonNode (string name, GameObject parent, Action<Button> click, bool active = true) {
		var button = Add<Button> (name, parent, active);
		button.onClick = () => click (button);
		return button.gameObject;
	}

	// Build index 0.
	static void Menu () {
		var music = Add<bgmusic> ("ContinueMusic");
		// Fields set here by hand are in place before Awake and Start, which run only when Load
		// calls Begin after this builder returns.
		music.audioS = music.gameObject.AddComponent<AudioSource> ();
		var menu = Add<MenuBtn> ("MenuBtn");
		menu.ManuPanel = Node ("ManuPanel");
		ButtonNode ("Play", menu.ManuPanel, b => menu.Play ());
		ButtonNode ("Help", menu.ManuPanel, b => menu.help ());
		ButtonNode ("More", menu.ManuPanel, b => menu.More ());
		ButtonNode ("Tryit", menu.ManuPanel, b => menu.tryit ());
		menu.SoundOn = ButtonNode ("SoundOn", menu.ManuPanel, b => menu.Sound (), false);
		menu.SoundOff = ButtonNode ("SoundOff", menu.ManuPanel, b => menu.Sound (), false);
		menu.QuitPanel = Node ("QuitPanel", null, false);
		ButtonNode ("No", menu.QuitPanel, b => menu.No ());
		ButtonNode ("Yes", menu.QuitPanel, b => menu.yes ());
		menu.HelpPanel = Node ("HelpPanel", null, false);
		ButtonNode ("Close", menu.HelpPanel, b => menu.Closed ());
		Add<ManuAds> ("ManuAds");
	}

	// Build index 1.
	static void ModeSelect () {
		var select = Add<SelectLevels> ("SelectLevels");
		ButtonNode ("Amature", null, select.SelectedMode);
		ButtonNode ("Pro", null, select.SelectedMode);
		ButtonNode ("Modeback", null, select.BackScene);
	}

	// Build index 2.
	static void LevelSelect () {
		var select = Add<SelectLevels> ("SelectLevels");
		select.ActiveLevels = Node ("ActiveLevels");
		select.Deactivelevels = Node ("Deactivelevels");
		// Each level exists twice, an inactive button under ActiveLevels and a plain node under
		// Deactivelevels; the tests read child level − 1 of ActiveLevels, so child order must
		// follow level number.
		for (int i = 1; i <= 6; i++) {
			ButtonNode ("Level" + i, select.ActiveLevels, select.SelectedLevel, false);
			Node ("Level" + i, select.Deactivelevels);
		}
		select.LoadingPanel = Node ("LoadingPanel", null, false);
		select.ProgressBarFg = Add<Image> ("ProgressBarFg", select.LoadingPanel);
		ButtonNode ("Selectback", null, select.BackScene);
	}

	// Build index 3: the camera looks along +z at the ball; the basket's forward faces -x.
	static void Game () {
		// The camera sits 4 units behind the ball and 0.5 above it; pixel (400, 188) is 52 rows
		// below the centre, so its ray drops 52 × tan 30° / 240 ≈ 0.125 per unit of z, about 0.5
		// over 4, and meets the ball's centre.
		Add<Camera> ("Main Camera").transform.position = new Vector3 (0, 1, -6);
		var ball = Node ("ball");
		ball.layer = 8;
		ball.transform.position = new Vector3 (0, 0.5f, -2);
		ball.AddComponent<Rigidbody> ();
		ball.AddComponent<Collider> ();
		var touch = ball.AddComponent<BallMovementTouch> ();
		touch.GroundSound = Add<AudioSource> ("GroundSound", ball);
		touch.RimSound = Add<AudioSource> ("RimSound", ball);
		touch.power = 2;
		touch.MinSpeed = touch.NewMinSpeed = 1;
		touch.MaxSpeed = touch.NewMaxSpeed = 3;
		touch.MinX = -3;
		touch.MaxX = 3;
		touch.MinY = 0;
		touch.MaxY = 2;
		// A second script on the ball: every message sent to the ball, such as from the collide
		// commands, reaches both BallMovementTouch and BallMovement.
		ball.AddComponent<BallMovement> ().power = 5;

		var basket = Node ("basket");
		basket.transform.position = new Vector3 (0, 3, 5);
		// A turn of −90 about y gives forward (−1, 0, 0), so Translate (0, 0, 1) moves the basket
		// by −1 in x.
		basket.transform.eulerAngles = new Vector3 (0, -90, 0);
		var score = basket.AddComponent<ScoreAndSound> ();
		score.AddScore = 1;
		score.texts = new [] { "Time", "Score", "FinalScore", "Target" }.Select (name => Add<Text> (name)).ToArray ();
		score.Applause = Add<AudioSource> ("Applause");
		score.Booing_crowd = Add<AudioSource> ("Booing_crowd");
		var level = Add<DeflevelScript> ("DeflevelScript");
		level.basket = basket;
		level.EndLeftposX = -2;
		level.EndRightPosX = 2;
		foreach (var name in new [] { "Ground", "StartPoint", "Rim", "BackWall" }) Node (name);

		var play = Add<playbtnmanger> ("playbtnmanger");
		score.PanelBtn = Node ("PanelBtn");
		ButtonNode ("Pause", score.PanelBtn, b => play.Pause ());
		score.GameOverPanel = Node ("GameOverPanel", null, false);
		score.TargetAchievedpanel = Node ("TargetAchievedpanel", null, false);
		play.PausePanel = Node ("PausePanel", null, false);
		ButtonNode ("Resume", play.PausePanel, b => play.Resume ());
		// Restart and Menu are built once per panel under the same names; click finds the copy in
		// whichever panel is active.
		foreach (var panel in new [] { play.PausePanel, score.GameOverPanel, score.TargetAchievedpanel }) {
			ButtonNode ("Restart", panel, b => play.Restart ());
			ButtonNode ("Menu", panel, b => play.Menu ());
		}
		ButtonNode ("Next", score.TargetAchievedpanel, b => play.LevelNext ());
		play.LoadingPanel = Node ("LoadingPanel", null, false);
		play.ProgressBarFg = Add<Image> ("ProgressBarFg", play.LoadingPanel);
		play.Infotext = Add<Text> ("Infotext", null, false);
		play.Infotext.text = "No more levels";

		var music = Add<BackGroundMusic> ("BackGroundMusic");
		music.BGSound = music.gameObject.AddComponent<AudioSource> ();
		Add<HideBanner> ("HideBanner");
	}

	// Build index 4, which no script loads.
	static void TestScreen () {
		Add<Camera> ("Main Camera");
		Add<NewBehaviourScript> ("NewBehaviourScript");
		var swipe = Add<test> ("test");
		swipe.Ball = Node ("Ball");
		// The camera stays at the origin and Ball has no Collider, so a mouse down in this scene
		// picks nothing.
		swipe.Ball.AddComponent<Rigidbody> ();
	}
}
