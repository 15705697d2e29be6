// Stand-ins for the ad SDKs the game calls: AdMob's plug-in (admob), Heyzap, Audience Network's
// InterstitialAd and Unity Ads (UnityEngine.Advertisements). No ad is fetched or shown: each logs
// what it would show. Each has one static switch, fill, that says whether its network has ads.
// AdMob reports a failed load on the next frame, as its callbacks arrive after the request.
using System;
using UnityEngine;

namespace admob
{
	public delegate void AdmobEventHandler(string eventName, string msg);

	public static class AdmobEvent
	{
		public const string onAdFailedToLoad = "onAdFailedToLoad";
		public const string onAdClosed = "onAdClosed";
		public const string onRewarded = "onRewarded";
	}

	public enum AdSize { Banner, SmartBanner }
	public enum AdPosition { TOP_CENTER, BOTTOM_CENTER }

	public class Admob
	{
		public static bool fill = true;
		public event AdmobEventHandler bannerEventHandler, interstitialEventHandler, rewardedVideoEventHandler;
		bool interstitialReady, rewardedVideoReady;

		public static Admob Instance() => new Admob();
		public void initAdmob(string bannerId, string interstitialId) { }
		public void setTesting(bool testing) { }
		public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName) =>
			Debug.Log("AdMob banner " + instanceName + " " + size + " " + position);
		public void removeBanner(string instanceName) => Debug.Log("AdMob banner " + instanceName + " removed");
		public void loadInterstitial()
		{
			interstitialReady = fill;
			if (!fill)
				Engine.later.Add(() => interstitialEventHandler?.Invoke(AdmobEvent.onAdFailedToLoad, "No fill"));
		}
		public bool isInterstitialReady() => interstitialReady;
		public void showInterstitial()
		{
			interstitialReady = false;
			Debug.Log("AdMob interstitial shown");
			interstitialEventHandler?.Invoke(AdmobEvent.onAdClosed, string.Empty);
		}
		public void loadRewardedVideo(string id)
		{
			rewardedVideoReady = fill;
			if (!fill)
				Engine.later.Add(() => rewardedVideoEventHandler?.Invoke(AdmobEvent.onAdFailedToLoad, "No fill"));
		}
		public bool isRewardedVideoReady() => rewardedVideoReady;
		public void showRewardedVideo()
		{
			rewardedVideoReady = false;
			Debug.Log("AdMob rewarded video shown");
			rewardedVideoEventHandler?.Invoke(AdmobEvent.onRewarded, string.Empty);
			rewardedVideoEventHandler?.Invoke(AdmobEvent.onAdClosed, string.Empty);
		}
	}
}

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static void Start(string publisherId, int options) { }
	}

	public static class HZInterstitialAd
	{
		public static bool fill;
		public static bool IsAvailable() => fill;
		public static void Show() => Debug.Log("Heyzap interstitial shown");
	}
}

namespace AudienceNetwork
{
	public sealed class InterstitialAd : IDisposable
	{
		public static bool fill = true;
		public FBInterstitialAdBridgeCallback InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick;
		public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError;

		public InterstitialAd(string placementId) { }
		public void Register(GameObject gameObject) { }
		public void LoadAd()
		{
			if (fill)
				InterstitialAdDidLoad();
			else
				InterstitialAdDidFailWithError("No fill");
		}
		public void Show() => Debug.Log("Audience Network interstitial shown");
		public void Dispose() { }
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool fill;
		public static bool IsReady() => fill;
		public static void Show() => Debug.Log("Unity Ads shown");
	}
}
