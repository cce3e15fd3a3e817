/*
 * Shows the banner and starts Unity Ads in test mode; a coroutine then polls once per frame until
 * an ad is ready and shows it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class ManuAds : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AdsManager.ShowBanner ();

		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", true);

		StartCoroutine (UnityAdsShow ());
	}
	
	IEnumerator UnityAdsShow () {
		while (!Advertisement.IsReady ( null )) {
			yield return null;
		}
		Advertisement.Show ();
		
	}
}
