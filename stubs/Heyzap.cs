// Stand-in for the Heyzap ad SDK: Fetch readies a rewarded video or an interstitial, Show prints
// it and uses it up; a rewarded video watched to its end reports "incentivized_result_complete" to
// the display listener.
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static void Start(string publisherId, int options) => Engine.Print("ads: started");
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string state, string tag);
		public static bool ready;
		public static AdDisplayListener listener;

		public static void Fetch() => ready = true;
		public static bool IsAvailable() => ready;
		public static void SetDisplayListener(AdDisplayListener displayListener) => listener = displayListener;

		public static void Show()
		{
			if (!ready) return;
			ready = false;
			Engine.Print("ads: rewarded video shown");
			listener?.Invoke("incentivized_result_complete", "");
		}
	}

	public static class HZInterstitialAd
	{
		static bool ready;
		public static void Fetch() => ready = true;

		public static void Show()
		{
			if (!ready) return;
			ready = false;
			Engine.Print("ads: interstitial shown");
		}
	}
}
