using UnityEngine;

public class HideBanner : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AdsManager.HideBanner();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
