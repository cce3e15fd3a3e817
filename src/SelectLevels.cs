/*
 * Shows the level buttons unlocked for the chosen mode and stores the picked mode or level in
 * preferences. It then loads scenes, filling a progress bar while the level scene loads
 * asynchronously.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectLevels : MonoBehaviour {

	private string GameMode;

	int Strlen;
	int ChrLen;

	int levelNo;

	//Canvas Using
	public GameObject LoadingPanel;  
	public Image ProgressBarFg;
	bool Isloading;
	public GameObject ActiveLevels;
	public GameObject Deactivelevels;

	AsyncOperation asyc;

	 void Awake () {

		GameMode = PlayerPrefs.GetString ("SelectedMode");

		if (GameMode == "Amature") {
			int levelno = PlayerPrefs.GetInt ("AUnlockLevel");

			// Children 0 through the unlock value inclusive are swapped to active, so an unset
			// value of 0 still opens the first button; both parents need matching child order and
			// enough children.
			for (int i = 0; i <= levelno; i++) {
				Deactivelevels.transform.GetChild (i).gameObject.SetActive (false);
				ActiveLevels.transform.GetChild (i).gameObject.SetActive (true); 
			}

		} else if (GameMode == "Pro") {

			int levelno = PlayerPrefs.GetInt ("PUnlockLevel");

			for (int i = 0; i <= levelno; i++) {
				Deactivelevels.transform.GetChild (i).gameObject.SetActive (false);
				ActiveLevels.transform.GetChild (i).gameObject.SetActive (true); 
			}
		}



	}

	void Start () {
		asyc = null;
		Isloading = false;
	}

	// Update is called once per frame
	void Update () {
		if (Isloading == true) {
			print (asyc.progress);
			ProgressBarFg.fillAmount = asyc.progress;
		}

		if(Input.GetKeyDown(KeyCode.Escape)){

			Application.LoadLevel (1);

		}
	}

	public void SelectedLevel (Button btn) {
		
		Strlen = btn.name.Length;
		ChrLen = Strlen - 5;

		// The level number is the button name after its first five characters; for example,
		// "Level3" gives 3.
		levelNo = System.Convert.ToInt32 (btn.name.Substring (5, ChrLen));

		PlayerPrefs.SetInt ("SelectedLevel", levelNo);

		Play ();

	}

	public void SelectedMode (Button btn) {

		// The button name itself becomes the mode, so it must read "Amature" or "Pro" for the game
		// scripts to act on it.
		PlayerPrefs.SetString ("SelectedMode", btn.name);

		Application.LoadLevel (2);

	}



	void Play () {

		AdsManager.HideBanner();
		
		LoadingPanel.SetActive (true);

      	asyc = Application.LoadLevelAsync (3);
		Isloading = true;
	}

	public void BackScene (Button btn) {
		

		if (btn.name == "Modeback") {
			
			Application.LoadLevel (0);  

		} else if (btn.name == "Selectback") {

			Application.LoadLevel (1);  

		}

	}



}
