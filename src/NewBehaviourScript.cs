/*
 * Ad test screen: a banner is requested once at start, and three GUI buttons down the left edge
 * each open an interstitial through AdsManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewBehaviourScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        AdsManager.ShowBanner();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        // GUI.Button returns true only for the click, so each press opens one ad.
        if (GUI.Button(new Rect(0,0,100,100), "Admob Interstial"))
        {
            AdsManager.ShowAdmobInterstitial();
        }
        if (GUI.Button(new Rect(0, 120, 100, 100), "leadbolt"))
        {
            AdsManager.ShowLeadboltInterstial();
        }
        if (GUI.Button(new Rect(0, 240, 100, 100), "hyzape"))
        {
            AdsManager.ShowHeyzapInterstitial();
        }
        
    }
}
