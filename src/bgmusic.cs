/*
 * Keeps one music object across scene loads: the first instance to wake becomes As, preserves
 * "ContinueMusic" and plays or stops by the sound preference; play and stop need As set.
 */
using UnityEngine;

public class bgmusic : MonoBehaviour {

	public static bgmusic As;   
	public static GameObject obj;

	public AudioSource audioS;
	// Use this for initialization
	void Awake () {

		if (As == null) {
			As = this;
			obj = GameObject.Find ("ContinueMusic");
			DontDestroyOnLoad (obj);

			if (GetPref() == "Off") {
				stop ();
			} else {
				play ();
			}
		}
	}
	
	public static void play () {
		
		As.audioS.Play ();
	}

	public static void stop () {

		As.audioS.Stop ();

	}

	string GetPref () {
		

		return PlayerPrefs.GetString ("Sound");
	}

}
