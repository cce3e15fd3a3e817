// Stand-in of the ad services (Unity Ads and the AdsManager wrapper): no ads are shown, each call prints what was asked.
using System;

public static class AdsManager {
	public static void ShowBanner () { Console.WriteLine ("AdsManager: ShowBanner"); }
	public static void HideBanner () { Console.WriteLine ("AdsManager: HideBanner"); }
	public static void ShowAdmobInterstitial () { Console.WriteLine ("AdsManager: ShowAdmobInterstitial"); }
	public static void ShowLeadboltInterstial () { Console.WriteLine ("AdsManager: ShowLeadboltInterstial"); }
	public static void ShowHeyzapInterstitial () { Console.WriteLine ("AdsManager: ShowHeyzapInterstitial"); }
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		static bool initialized;

		public static void Initialize (string gameId, bool testMode) {
			initialized = true;
			Console.WriteLine ("Advertisement: Initialize " + gameId + (testMode ? " (test mode)" : ""));
		}

		public static bool IsReady (string placement) { return initialized; }

		public static void Show () { Console.WriteLine ("Advertisement: Show"); }
	}
}
