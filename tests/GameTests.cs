/*
 * xUnit checks of whole play sessions: each test feeds Program the text commands a player would
 * type, then looks at the printed output, the active objects, PlayerPrefs and the engine's
 * statics. Play starts a fresh run through Program.Run, which resets objects, coroutines, time and
 * PlayerPrefs, while Then sends more commands into the same static state, so it only makes sense
 * after a Play in the same test. Printed swaps Console.Out around either one to collect what
 * scripts and the engine write. Parallel runs are turned off because all of this state is static
 * and shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests {

	/// <summary>
	/// From build index 1: pick the mode, pick level 1, then five frames, which the tests that
	/// start from here rely on to be in the game scene.
	/// </summary>
	const string AmatureLevel1 = "click Amature; click Level1; wait 5";

	// Runs the start from a build index on commands split by "; " and gives what it printed.
	static string Play (int index, string commands) {
		// The commands become lines for Run, which stops reading after a quit.
		return Printed (() => Program.Run (index, new StringReader (commands.Replace ("; ", "\n"))));
	}

	// Goes on with the same run.
	static string Then (string commands) {
		// Calls Command directly, without Run's reset or its quit check, so every command runs
		// even after Application.Quit.
		return Printed (() => Array.ForEach (commands.Split ("; "), Program.Command));
	}

	/// <summary>
	/// Console.Out is put back in the finally, so a failing run does not leave later tests writing
	/// into this buffer.
	/// </summary>
	static string Printed (Action run) {
		var output = new StringWriter ();
		var console = Console.Out;
		Console.SetOut (output);
		try {
			run ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	/// <summary>
	/// One frame per trigger of basket by ball: Scores (2) is "trigger basket ball; trigger basket
	/// ball".
	/// </summary>
	static string Scores (int times) => string.Join ("; ", Enumerable.Repeat ("trigger basket ball", times));
	/// <summary>
	/// Find sees only active objects, so this is false for an inactive or destroyed object as well
	/// as for an unknown name.
	/// </summary>
	static bool Shown (string name) => GameObject.Find (name) != null;
	static string Text (string name) => GameObject.Find (name).GetComponent<Text> ().text;
	/// <summary>
	/// activeSelf reads the button's own flag, so a level counts as unlocked even while a parent is
	/// hidden.
	/// </summary>
	static bool Unlocked (int level) => GameObject.Find ("ActiveLevels").transform.GetChild (level - 1).gameObject.activeSelf;
	static Rigidbody Ball => GameObject.Find ("ball").GetComponent<Rigidbody> ();
	static float BasketX => GameObject.Find ("basket").transform.position.x;

	/// <summary>
	/// Each axis to two decimal places.
	/// </summary>
	static void Moving (float x, float y, float z) {
		Assert.Equal (x, Ball.velocity.x, 2);
		Assert.Equal (y, Ball.velocity.y, 2);
		Assert.Equal (z, Ball.velocity.z, 2);
	}

	[Fact]
	public void ModeButtonsPlayTheModesLevelFromLevelSetup () {
		Play (1, AmatureLevel1 + "; wait 20");
		Assert.Equal ("00:30", Text ("Time"));
		Assert.Equal ("4", Text ("Target"));
		Assert.Equal (0, BasketX);

		// A second Play resets PlayerPrefs and the scene, so Pro starts from a clean state.
		string printed = Play (1, "click Pro; click Level1; wait 5; wait 20");
		Assert.Equal ("Pro", PlayerPrefs.GetString ("SelectedMode"));
		Assert.Equal ("00:40", Text ("Time"));
		Assert.Equal ("6", Text ("Target"));
		Assert.Contains ("basket speed is 0.0225", printed);
		// 0.4725 equals 21 × 0.0225, the printed speed; Math.Abs leaves the direction unchecked.
		Assert.Equal (0.4725f, Math.Abs (BasketX), 2);
	}

	[Fact]
	public void ProBasketTurnsAtBothEnds () {
		Play (1, "click Pro; click Level1; wait 5");
		// Both ends reached in 800 frames, and never passed by more than a step: it turned at each.
		var xs = new List<float> ();
		// 800 frames are 16 s of game time; the 0.03 margin is wider than the printed Pro speed of
		// 0.0225.
		for (int i = 0; i < 800; i++) {
			Program.Command ("wait 1");
			xs.Add (BasketX);
		}
		Assert.InRange (xs.Max (), 2, 2.03f);
		Assert.InRange (xs.Min (), -2.03f, -2);
	}

	[Fact]
	public void SoundToggleIsSavedAndSwapsMusicAndIcons () {
		Assert.Contains ("ContinueMusic stops", Play (0, "click SoundOn"));
		Assert.Equal ("Off", PlayerPrefs.GetString ("Sound"));
		Assert.False (Shown ("SoundOn"));

		Then ("click Play; click Modeback");
		Assert.True (Shown ("SoundOff"));
		Assert.Contains ("ContinueMusic plays", Then ("click SoundOff"));
		Assert.Equal ("On", PlayerPrefs.GetString ("Sound"));
		Assert.True (Shown ("SoundOn"));
		Assert.False (Shown ("SoundOff"));
	}

	[Fact]
	public void MenuPanelsOpenAndClose () {
		Play (0, "key escape");
		Assert.True (Shown ("QuitPanel"));
		Assert.False (Shown ("ManuPanel"));
		Then ("click No; click Help");
		Assert.False (Shown ("QuitPanel"));
		Assert.True (Shown ("HelpPanel"));
		Then ("key escape");
		Assert.False (Shown ("HelpPanel"));
		Assert.True (Shown ("ManuPanel"));
		Then ("click Help; click Close");
		Assert.False (Shown ("HelpPanel"));

		string pages = Then ("click More; click Tryit");
		Assert.Contains ("open https://play.google.com/store/apps/developer?id=", pages);
		Assert.Contains ("open https://play.google.com/store/apps/details?id=", pages);

		// Run stops at the quit, so "click Play" is never read and the index stays 0.
		Assert.Contains ("quit", Play (0, "key escape; click Yes; click Play"));
		Assert.Equal (0, Engine.index);
	}

	[Fact]
	public void MenuMusicIsKeptUntilTheGameHasItsOwn () {
		Play (0, "click Play");
		Assert.True (Shown ("ContinueMusic"));
		Assert.Contains ("BackGroundMusic plays", Then ("click Pro; click Level1; wait 5"));
		Assert.False (Shown ("ContinueMusic"));
		Assert.Contains ("ContinueMusic plays", Then ("click Pause; click Menu"));
	}

	[Fact]
	public void MenuShowsItsAds () {
		// Empty input only builds the menu and runs its Awake and Start.
		string printed = Play (0, "");
		Assert.Contains ("AdsManager: ShowBanner", printed);
		Assert.Contains ("Advertisement: Initialize", printed);
		Assert.Contains ("Advertisement: Show", printed);
	}

	[Fact]
	public void LevelSelectUnlocksByModeLoadsAndGoesBack () {
		Play (1, "click Pro; click Level1; wait 5; " + Scores (6) + "; click Menu; click Play; click Pro");
		Assert.True (Unlocked (2));
		Assert.False (Unlocked (3));
		Then ("click Selectback; click Amature");
		Assert.True (Unlocked (1));
		Assert.False (Unlocked (2));

		// Replace drops "\r" so the expected line breaks match on Windows as well.
		Assert.Contains ("0\n0.25\n0.5\n", Then ("click Level1; wait 2").Replace ("\r", ""));
		Assert.True (Shown ("LoadingPanel"));
		Assert.Equal (0.5f, GameObject.Find ("ProgressBarFg").GetComponent<Image> ().fillAmount);
		Assert.Equal (1, PlayerPrefs.GetInt ("SelectedLevel"));
		Then ("wait 3");
		Assert.Equal (3, Engine.index);

		Play (1, "click Amature; key escape");
		Assert.Equal (1, Engine.index);
		Then ("click Modeback");
		Assert.Equal (0, Engine.index);
	}

	[Fact]
	public void LevelCountsDownScoresAndEndsOnTargetOrTimeUp () {
		Assert.Contains ("AdsManager: HideBanner", Play (3, ""));

		// 100 frames are 2 s of game time, taking the clock from 00:30 to 00:28.
		Play (1, AmatureLevel1 + "; wait 100; " + Scores (3));
		Assert.Equal ("00:28", Text ("Time"));
		Assert.Equal ("3", Text ("Score"));
		Assert.False (Shown ("TargetAchievedpanel"));
		Assert.Contains ("Applause plays", Then (Scores (1)));
		Assert.True (Shown ("TargetAchievedpanel"));
		Assert.False (Shown ("PanelBtn"));
		Assert.Equal ("4", Text ("FinalScore"));
		Assert.Equal (1, PlayerPrefs.GetInt ("AUnlockLevel"));

		// 1500 frames are 30 s, the whole Amature clock.
		Assert.Contains ("Booing_crowd plays", Then ("click Restart; wait 1500"));
		Assert.True (Shown ("GameOverPanel"));
		Assert.Equal ("0", Text ("FinalScore"));
		Assert.Contains ("Game over panel is active", Then ("key escape"));
		Assert.False (Shown ("PausePanel"));
	}

	[Fact]
	public void PauseResumeRestartMenuAndNextLevels () {
		Play (1, AmatureLevel1 + "; click Pause");
		Assert.True (Shown ("PausePanel"));
		Assert.Equal (0, Time.timeScale);
		Then ("click Resume");
		Assert.False (Shown ("PausePanel"));
		Assert.Equal (1, Time.timeScale);
		Then ("key escape");
		Assert.True (Shown ("PausePanel"));
		Then ("key escape; wait 100");
		Assert.False (Shown ("PausePanel"));
		Assert.Equal ("00:28", Text ("Time"));
		Then ("click Pause; click Restart; wait 1");
		Assert.Equal ("00:30", Text ("Time"));
		Then ("click Pause; click Menu");
		Assert.Equal (0, Engine.index);

		Play (1, AmatureLevel1);
		// The Amature targets of levels 1 to 6; after the sixth Next, Infotext appears and
		// SelectedLevel stays 6.
		foreach (int target in new [] { 4, 8, 14, 18, 24, 36 }) {
			Assert.Equal (target.ToString (), Text ("Target"));
			Then (Scores (target) + "; click Next");
		}
		Assert.True (Shown ("Infotext"));
		Assert.Equal (6, PlayerPrefs.GetInt ("SelectedLevel"));
	}

	[Fact]
	public void TouchGrabsDragsAndThrowsWithinTheSpeedClamps () {
		// Pixel (100, 100) misses the ball, so that touch leaves it still; (400, 188) points at
		// its centre.
		Play (1, AmatureLevel1 + "; touch began 100 100; touch ended 400 300");
		Moving (0, 0, 0);
		Then ("touch began 400 188; touch moved 400 300");
		Assert.Equal (1.58f, Ball.transform.position.y, 2);
		Assert.False (Ball.useGravity);
		Then ("touch ended 400 350");
		Moving (0, 6, 6);
		Assert.True (Ball.useGravity);

		Play (1, AmatureLevel1 + "; touch began 400 188; wait 50; touch ended 400 300");
		Moving (0, 2, 2);
	}

	[Fact]
	public void BallContactsSoundStopAndBounce () {
		Play (1, AmatureLevel1);
		// The collide command reaches both scripts on the ball.
		Assert.Contains ("GroundSound plays", Then ("collide ball Ground"));
		Assert.True (Ball.isKinematic);
		Ball.transform.position = new Vector3 (0, 0.5f, 0);
		Then ("collide ball Ground");
		Moving (0, 0, -5);

		Ball.isKinematic = false;
		Then ("collide ball StartPoint");
		Assert.True (Ball.isKinematic);
		Ball.transform.position = new Vector3 (0, 2, 0);
		Then ("collide ball StartPoint");
		Moving (0, 0, 0);

		Assert.Contains ("RimSound plays", Then ("collide ball Rim"));
		Assert.Contains ("GroundSound plays", Then ("collide ball BackWall"));
	}

	[Fact]
	public void MouseDragsTheBallAndThrowsFromThePressOrWhereItStopped () {
		// The press at (400, 188) picks the ball, and the 50 frames are a second of holding still
		// before the drag.
		Assert.Contains ("speed is", Play (1, AmatureLevel1 + "; mouse down 400 188; wait 50; mouse drag 400 300; mouse drag 400 300; mouse up 600 300"));
		Assert.Equal (2.44f, Ball.transform.position.y, 2);
		Assert.Equal (4, Ball.transform.position.z, 2);
		Assert.True (Ball.velocity.y > 40);
		Assert.Equal (Ball.velocity.y, Ball.velocity.z, 3);

		Then ("mouse down 400 300; mouse up 400 300");
		Moving (0, 0.5f, 0.5f);

		// Released where the drag left it, without a stop: the throw is measured from the press.
		Play (1, AmatureLevel1 + "; mouse down 400 188; mouse drag 400 300; mouse up 400 300");
		Assert.True (Ball.velocity.y > 20);
	}

	[Fact]
	public void TestScreenSwipesAndOpensAds () {
		// Three GUI buttons named by their texts, then a press and release 100 pixels apart in
		// both x and y, which the script reports as 45.
		string printed = Play (4, "gui Admob Interstial; gui leadbolt; gui hyzape; mouse down 100 100; mouse up 200 200");
		Assert.Contains ("AdsManager: ShowBanner", printed);
		Assert.Contains ("AdsManager: ShowAdmobInterstitial", printed);
		Assert.Contains ("AdsManager: ShowLeadboltInterstial", printed);
		Assert.Contains ("AdsManager: ShowHeyzapInterstitial", printed);
		Assert.Contains ("angle is 45", printed);
		// 7.07 is 10 × cos 45°, rounded.
		Assert.Equal (7.07f, GameObject.Find ("Ball").GetComponent<Rigidbody> ().velocity.x, 2);
		Assert.Equal (10, GameObject.Find ("Ball").GetComponent<Rigidbody> ().velocity.z, 2);
	}
}
