/*
 * Plays the assigned background music on start unless the saved Sound setting is Off, after
 * destroying any object named ContinueMusic.
 */
using UnityEngine;

public class BackGroundMusic : MonoBehaviour {
    public AudioSource BGSound;

	// Use this for initialization
	
	void Awake () {
        Destroy(GameObject.Find("ContinueMusic"));
  
         }
    void Start()
    {
        if (PlayerPrefs.GetString("Sound") == "On")
        {
            BGSound.Play();
        }
        else if(PlayerPrefs.GetString("Sound")=="Off")
        {
            BGSound.Stop();
        }
        else
        {
            BGSound.Play();
        }
    }
	// Update is called once per frame
	void Update () {
    
	}
}
