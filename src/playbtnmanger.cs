/*
 * Handles in-game buttons: pause and resume with banner and interstitial ads, restart, return to
 * menu, and move to the next level unless the mode's unlock value has reached 6.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class playbtnmanger : MonoBehaviour {

	ScoreAndSound SaS;

	public GameObject PausePanel;

	//Loading Screen
	public GameObject LoadingPanel;  
	public Image ProgressBarFg;
	bool Isloading;  

	AsyncOperation asyc;

	string levelMode;

	public Text Infotext;

	void Start () {
		// ScoreAndSound keeps its stop and pause flags in static fields, so this instance's IsOver
		// and GamePause read and change the same state as the level's own component.
		SaS = new ScoreAndSound ();
		levelMode = PlayerPrefs.GetString ("SelectedMode");
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)){

			Pause ();

		}

		if (Isloading == true) {
			print (asyc.progress);
			ProgressBarFg.fillAmount = asyc.progress;
		}

	}

	public void Restart () {
		AdsManager.HideBanner ();
		Application.LoadLevel (3);
	}

	public void Menu () {
		Application.LoadLevel (0);
	}

	/// <summary>
	/// Ignored once the game has ended; otherwise the pause state and the panel flip together.
	/// </summary>
	public void Pause () {

		if (SaS.IsOver ()) {

			print ("Game over panel is active");

		} else {
			if (PausePanel.activeSelf) {

				AdsManager.HideBanner ();
				SaS.GamePause ();
				PausePanel.SetActive (false);

			} else {

				SaS.GamePause ();
				PausePanel.SetActive (true);
				AdsManager.ShowBanner ();
				AdsManager.ShowHeyzapInterstitial ();
			}

		}	

	}

	public void Resume () {
		AdsManager.HideBanner ();
		// GamePause toggles, so this resumes only when the game is paused.
		SaS.GamePause ();
		PausePanel.SetActive (false);

	}

	public void LevelNext () {
		AdsManager.HideBanner ();
		print (PlayerPrefs.GetInt("AUnlockLevel"));
		if (levelMode == "Amature" && PlayerPrefs.GetInt ("AUnlockLevel") == 6) {
			Infotext.gameObject.SetActive (true);
		} else if (levelMode == "Pro" && PlayerPrefs.GetInt ("PUnlockLevel") == 6) {
			Infotext.gameObject.SetActive (true);
		}
		else{
			// SelectedLevel is 1-based; the reloaded scene reads the new value.
			int levelNo = PlayerPrefs.GetInt ("SelectedLevel")+1;
			PlayerPrefs.SetInt ("SelectedLevel",levelNo);
			Application.LoadLevel (3);  
		}


	}

	void Play () {

		LoadingPanel.SetActive (true);

		asyc = Application.LoadLevelAsync (3);
		Isloading = true;

	}


}
