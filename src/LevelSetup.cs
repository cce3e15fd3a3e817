/*
 * Holds per-level tables indexed from 0: Deflevel rows hold time in seconds, target score and
 * basket speed, and Easylevel rows hold time and target score; an index outside 0..5 throws.
 */
using UnityEngine;

public class LevelSetup{

	float[,] Deflevel;
	float[,] Easylevel;

	public LevelSetup () {

		Deflevel = new float[,] {

			{40,6,0.0225f},
			{50,8,0.0225f},
			{50,12,0.0225f},
			{60,16,0.0225f},
			{70,20,0.0225f},
			{70,28,0.0225f}

		};

		Easylevel = new float[,] {

			{30,4},
			{30,8},
			{45,14},
			{40,18},
			{40,24},
			{60,36}

		};
	}

	public float Re_DTime (int no) {

		return Deflevel [no, 0];

	}
	public float Re_DTScore (int no) {

		return Deflevel [no, 1];

	}
	public float Re_DSpeed (int no) {

		return Deflevel [no, 2];

	}


	public float Re_ETime (int no) {

		return Easylevel [no, 0];

	}
	public float Re_ETScore (int no) {

		return Easylevel [no, 1];

	}






}
