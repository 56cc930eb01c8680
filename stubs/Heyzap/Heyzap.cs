// Stands in for the Heyzap ads SDK: calls succeed and log, no ad is ever available, no listener fires.
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;

		/// <summary>
		/// publisherId and options are ignored here; the real SDK starts its ad networks with them.
		/// </summary>
		public static void Start(string publisherId, int options)
		{
			Debug.Log("Heyzap: Start");
		}
	}

	public class HZBannerShowOptions
	{
		public const string POSITION_BOTTOM = "bottom";
		public enum AdMobSize { AdMob_Banner }
		public enum FacebookSize { Facebook_Banner }
		public string Position;
		public AdMobSize SelectedAdMobSize;
		public FacebookSize SelectedFacebookSize;
	}

	public static class HZBannerAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);
		public static void SetDisplayListener(AdDisplayListener listener) { }
		public static void ShowWithOptions(HZBannerShowOptions options) { Debug.Log("Heyzap: banner show"); }
		public static void Hide() { Debug.Log("Heyzap: banner hide"); }
		public static void Destroy() { Debug.Log("Heyzap: banner destroy"); }
	}

	public static class HZInterstitialAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);
		public static void SetDisplayListener(AdDisplayListener listener) { }
		public static void Fetch() { Debug.Log("Heyzap: interstitial fetch"); }
		public static bool IsAvailable() { return false; }
		public static void Show() { Debug.Log("Heyzap: interstitial show"); }
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string adState, string adTag);
		public static void SetDisplayListener(AdDisplayListener listener) { }
		public static void Fetch() { Debug.Log("Heyzap: incentivized fetch"); }
		public static bool IsAvailable() { return false; }
		public static void Show() { Debug.Log("Heyzap: incentivized show"); }
	}
}
