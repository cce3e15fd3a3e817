/*
 * In Pro mode, slides the basket back and forth along its local forward axis at the level's speed.
 * The start direction is chosen at random, and the direction flags are set at the EndRightPosX and
 * EndLeftposX limits. In other modes the basket stays still.
 */
using UnityEngine;
using System;

public class DeflevelScript : MonoBehaviour {

	private LevelSetup LevelData;
	private string levelMode;

	private float RadNo;
	private float Speed;
	private int levelNo;


	public GameObject basket;

	public float EndRightPosX;
	public float EndLeftposX;

	private bool IsMoveRight;
	private bool IsMoveLeft;


	void Awake () {
		levelMode=PlayerPrefs.GetString ("SelectedMode");
		if (levelMode == "Pro") {
			levelNo = PlayerPrefs.GetInt ("SelectedLevel");
			levelNo = levelNo - 1;
			LevelData = new LevelSetup ();
			Speed = LevelData.Re_DSpeed (levelNo);
		}
		print ("basket speed is " + Speed);
	}

	void Start () {
		RadNo = UnityEngine.Random.Range (0f, 1f);

		// Convert.ToInt32 rounds to nearest, so draws below 0.5 start left and draws above start
		// right; exactly 0.5 rounds to 0.
		if (System.Convert.ToInt32 (RadNo) == 0) {

			IsMoveRight = false;
			IsMoveLeft = true;


		} else if(System.Convert.ToInt32 (RadNo) == 1){

			IsMoveLeft = false;
			IsMoveRight = true;

		}
	}

	void FixedUpdate () {
		if (levelMode == "Pro") {
			changeDri ();

			if (IsMoveRight) {

				basket.transform.Translate (Vector3.forward * Speed);

			} else if (IsMoveLeft) {

				basket.transform.Translate (Vector3.back * Speed);

			}
		}

	}

	void changeDri () {

				// Between the two limits the flags keep their last value.
				if (basket.transform.position.x >= EndRightPosX) {

					IsMoveRight = true;
					IsMoveLeft = false;

				} else if (basket.transform.position.x <= EndLeftposX) {

					IsMoveRight = false;
					IsMoveLeft = true;

				}
	}

} // class
