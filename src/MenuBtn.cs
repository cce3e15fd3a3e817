/*
 * Drives the main menu: Escape closes help or toggles the quit dialog, and buttons load the level
 * scene, open store pages, show help or quit. The sound toggle starts or stops the shared
 * background music and stores "On" or "Off".
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuBtn : MonoBehaviour {

	public GameObject SoundOn;
	public GameObject SoundOff;

	public GameObject QuitPanel;
	public GameObject ManuPanel;
	public GameObject HelpPanel;

	//Loading Screen
	public GameObject LoadingPanel;  


	//Loading 
	public Image ProgressBarFg;
	bool Isloading;  

	//BG Sound
	public AudioSource BGSound;

	bool IsSound;

	// Use this for initialization
	void Start () {
		
		// Restores normal time, since the game scene sets timeScale to 0 on pause or at the end of
		// a game.
		Time.timeScale = 1f;
		// Any stored value other than "Off", including an unset one, counts as sound on.
		if (GetPref () == "Off") {
			SoundOff.SetActive (true);
			IsSound = false;
		} else {
			SoundOn.SetActive (true);
			IsSound = true;
		}
	}

	// Update is called once per frame
	void Update () {
		
		if(Input.GetKeyDown(KeyCode.Escape)){

			if(HelpPanel.activeSelf){
				Closed();
			}else{
			  QuitBox ();
			}
			

		}
	}
	void QuitBox () {

		// Each call shows one of the quit and menu panels and hides the other; Escape and the No
		// button share it.
		if (QuitPanel.activeSelf) {
			QuitPanel.SetActive (false);
			ManuPanel.SetActive (true);
		} else {
			QuitPanel.SetActive (true);
			ManuPanel.SetActive (false);
		}

	}

	public void Play () {
		Application.LoadLevel (1);


	}

	public void Sound () {

		if (IsSound) {

			bgmusic.stop ();
			SoundOff.SetActive (true);
			SoundOn.SetActive (false);
			IsSound = false;
			SetPref ("Off");

		} else {

			bgmusic.play ();
			SoundOff.SetActive (false);
			SoundOn.SetActive (true);
			IsSound = true;

			SetPref ("On");
		}

	}

	public void More () {

		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");

	}

	public void help () {

		ManuPanel.SetActive (false);
		HelpPanel.SetActive (true);
	}

	public void Closed () {

		HelpPanel.SetActive (false);
		ManuPanel.SetActive (true);
	}

	public void No () {


		QuitBox ();

	}
	public void yes () {

		Application.Quit ();
	}

	void SetPref (string val) {

		PlayerPrefs.SetString ("Sound", val);
	}

	string GetPref () {


		return PlayerPrefs.GetString ("Sound");
	}

	public void tryit () {

		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.townsurfer3d");

	}
		
}
