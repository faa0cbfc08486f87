// Stand-in for the MoPub ad plug-in: no ad is fetched or shown; it prints what the game asks of it.
// An interstitial shows only when it was loaded, once per load.
using System.Collections.Generic;
using UnityEngine;

public enum MoPubAdPosition { TopLeft, TopCenter, TopRight, Centered, BottomLeft, BottomCenter, BottomRight }

public static class MoPubAds
{
	public const string _bannerAdUnitId = "banner";
	public const string _interstitialOnGpEndId = "interstitial-gameplay-end";
	public const string _interstitialOnExit = "interstitial-exit";
	public const string _interstitialOnSelectionId = "interstitial-selection";
	static HashSet<string> loaded = new HashSet<string>();

	public static void initBanner (string adUnitId, MoPubAdPosition position) { Debug.Log("MoPub: banner " + adUnitId + " set up at " + position); }

	public static void showBanner () { Debug.Log("MoPub: banner shown"); }

	public static void loadAd (string adUnitId)
	{
		loaded.Add(adUnitId);
		Debug.Log("MoPub: " + adUnitId + " loaded");
	}

	public static void showAd (string adUnitId)
	{
		Debug.Log("MoPub: " + adUnitId + (loaded.Remove(adUnitId) ? " shown" : " not loaded, not shown"));
	}
}
