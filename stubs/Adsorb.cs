// Stand-in for the Adsorb ad mediation SDK. With ads available a rewarded video raises granted,
// then dismissed, and an interstitial raises dismissed; without, each raises its failed event.
// Availability and whether the ad network shows its own offer screen are settings.
using System;
using UnityEngine;

public static class AdsorbEvents
{
	public static event Action<string> adsorbOnSuccessRewardedAdDismissed, adsorbOnSuccessRewardGranted, adsorbOnSuccessRewardedAdFailed;
	public static event Action<string> adsorbOnHelperRewardedAdDismissed, adsorbOnHelperRewardGranted, adsorbOnHelperRewardedAdFailed;
	public static event Action<string> adsorbOnNeutralRewardedAdDismissed, adsorbOnNeutralRewardGranted, adsorbOnNeutralRewardedAdFailed;
	public static event Action adsorbOnInterstitialAdDismissed, adsorbOnInterstitialAdFailed;

	internal static void Rewarded(bool helper, bool available)
	{
		const string filter = "default";
		Action<string> granted = helper ? adsorbOnHelperRewardGranted : adsorbOnSuccessRewardGranted;
		Action<string> dismissed = helper ? adsorbOnHelperRewardedAdDismissed : adsorbOnSuccessRewardedAdDismissed;
		Action<string> failed = helper ? adsorbOnHelperRewardedAdFailed : adsorbOnSuccessRewardedAdFailed;
		if (!available) { if (failed != null) failed(filter); return; }
		if (granted != null) granted(filter);
		if (dismissed != null) dismissed(filter);
	}

	internal static void Interstitial(bool available)
	{
		Action handler = available ? adsorbOnInterstitialAdDismissed : adsorbOnInterstitialAdFailed;
		if (handler != null) handler();
	}
}

public class AdsorbAdsManager
{
	static AdsorbAdsManager instance;
	public static bool adsAvailable = true, hasOwnGUI;
	public static AdsorbAdsManager Instance { get { return instance ?? (instance = new AdsorbAdsManager()); } }

	public bool isAdsAvailable() { return adsAvailable; }
	public bool IsAdHasGUI() { return hasOwnGUI; }

	/// <summary>The ad network's own offer screen, accepted: a rewarded video.</summary>
	public void ShowPriorityGUIAds() { Show("offer screen video", () => AdsorbEvents.Rewarded(true, adsAvailable)); }
	public void ShowVideoAds() { Show("rewarded video", () => AdsorbEvents.Rewarded(false, adsAvailable)); }
	public void ShowInterstitialAd() { Show("interstitial", () => AdsorbEvents.Interstitial(adsAvailable)); }

	static void Show(string kind, Action done)
	{
		Engine.Out.WriteLine("adsorb: " + kind + (adsAvailable ? " shown" : " failed"));
		Engine.After(0.5f, done);
	}
}
