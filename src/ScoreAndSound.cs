/*
 * Runs a level: reads mode and level from preferences to get the time limit and target score, and
 * counts the clock down in minutes and seconds. Each time the ball enters the trigger it adds
 * AddScore, and the level ends on reaching the target or when time runs out. Stop, pause and clock
 * values are static, so every instance shares them, and Start resets them on each load. Ending
 * freezes time and shows the result panel and ads; a win also raises the stored unlock level.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ScoreAndSound : MonoBehaviour {

	private LevelSetup LevelData;

	public int AddScore;

	public Text[] texts;

	static bool timerflag;
	static bool IsGameStop;
	static bool IsGamePause;

	public GameObject GameOverPanel;
	public GameObject PanelBtn;
	public GameObject TargetAchievedpanel;

	int TotalScore;
	int TargetScore;
	int levelNo;
	int timelimit;
	int time;

	string levelMode;

	static float Startsec;
	static float NewSec;

	public AudioSource Applause;                   
	public AudioSource Booing_crowd;  



	void Awake () {
		levelMode=PlayerPrefs.GetString ("SelectedMode");
		// Levels are stored 1-based, so 1 is subtracted before indexing the tables; a mode other
		// than these two leaves time and target at 0.
		if (levelMode == "Amature") {
			
			levelNo = PlayerPrefs.GetInt ("SelectedLevel");
			int  levelN = levelNo-1;
			LevelData = new LevelSetup ();
			time = System.Convert.ToInt32 (LevelData.Re_ETime (levelN));
			TargetScore = System.Convert.ToInt32 (LevelData.Re_ETScore (levelN));

		} else if (levelMode == "Pro") {

			levelNo = PlayerPrefs.GetInt ("SelectedLevel");
			int  levelN = levelNo-1;
			LevelData = new LevelSetup ();
			time = System.Convert.ToInt32 (LevelData.Re_DTime (levelN));
			TargetScore = System.Convert.ToInt32 (LevelData.Re_DTScore (levelN));
		}

		SetSecAndMint ();

	}

	void Start () {
		Time.timeScale = 1f;

		timerflag = true;
		IsGameStop = false;
		IsGamePause = false;
		TotalScore = 0;

		texts [3].text = TargetScore.ToString ();
	}
	
	
	void FixedUpdate () {
		Timer ();
	}
	void Timer () {

		if (!IsGameStop && !IsGamePause) {
			
			NewSec = Startsec - Time.timeSinceLevelLoad;


			// Convert.ToInt32 rounds, so this holds for about a second around each whole-minute
			// mark. timerflag lets only the first frame of that window act, and it resets once the
			// rounded remainder is no longer 0.
			if (System.Convert.ToInt32 (NewSec % 60) == 0) {

				if (timerflag) {

					if (timelimit == 0) {

						GameOver ();

					} else {

						timelimit = timelimit - 1;
						timerflag = false;

						texts [0].text = "0" + timelimit+":"+ System.Convert.ToInt32 (NewSec % 60).ToString();
						// Example: 70 s gives 1 minute and Startsec 10. Near 10 s in, the minute
						// drops to 0 and Startsec becomes 69, so the seconds read 59 down to 0,
						// and the next mark ends the game.
						Startsec += 59;
					}

				} 


			} else {

				timerflag = true;

			}

			if (System.Convert.ToInt32 (NewSec % 60) < 10) {

				texts [0].text = "0" + timelimit+":0"+ System.Convert.ToInt32 (NewSec % 60).ToString();
				

			} else {

				texts [0].text = "0" + timelimit+":"+ System.Convert.ToInt32 (NewSec % 60).ToString();

			}



		} // (!IsGameStop)
	} // Timer

	void GameOver () {
		Booing_crowd.Play ();

		Time.timeScale = 0;
		IsGameStop = true;

		texts [2].text = TotalScore.ToString ();

		PanelBtn.SetActive (false);
		GameOverPanel.SetActive (true);
		AdsManager.ShowAdmobInterstitial(); 
		AdsManager.ShowBanner();
	}

	public bool IsOver () {

		return IsGameStop;

	}
		
	void targetachieved () {

		if (!IsGameStop) {
			
		    Applause.Play ();

			Time.timeScale = 0;
			IsGameStop = true;

			texts [2].text = TotalScore.ToString ();

			PanelBtn.SetActive (false);
			TargetAchievedpanel.SetActive (true);

			// Only levels up to 6 raise the mode's unlock value, and never lower it; higher levels
			// set both unlock values to 5.
			if (levelNo <= 6) {
				if (levelMode == "Amature") {
					if (levelNo > PlayerPrefs.GetInt ("AUnlockLevel")) {
						PlayerPrefs.SetInt ("AUnlockLevel", levelNo);
					}
				} else if (levelMode == "Pro") {
					if (levelNo > PlayerPrefs.GetInt ("PUnlockLevel")) {
						PlayerPrefs.SetInt ("PUnlockLevel", levelNo);
					}
				}

			} else {
				
				PlayerPrefs.SetInt ("AUnlockLevel", 5);
				PlayerPrefs.SetInt ("PUnlockLevel", 5);

			}
		}
		AdsManager.ShowAdmobInterstitial(); 
		AdsManager.ShowBanner();

	}

	public void GamePause () {

		if (!IsGamePause) {

			StopGame ();

		} else {

			ResumeGame ();

		}

	}

	void StopGame () {

		Time.timeScale = 0;
		IsGamePause = true;

	}

	void ResumeGame () {

		Time.timeScale = 1f;
		IsGamePause = false;
	}

	void OnTriggerEnter (Collider col) {

		if (col.gameObject.name == "ball") {

			TotalScore = Addition (TotalScore, AddScore);

			texts [1].text = TotalScore.ToString ();

			if (TotalScore >= TargetScore) {

				targetachieved ();

			}

		}

	}

	int Addition (int totalScore, int addScore) {
 
		return totalScore + addScore;

	} // Addition

	void SetSecAndMint () {

		if (time >= 60) {
			timelimit = time / 60;
			Startsec=time%60;
		} else {
			timelimit = 0;
			Startsec = time;
		}

	}



} // class ScoreAndSound
