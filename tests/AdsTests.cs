/*
 * Runs scripted sessions through the Play helpers and checks pausing, how often and through which
 * network the ads manager shows an ad, and sound rules on the same paths. Each test starts from
 * Play.Mission or Game.Start and feeds key, press, send and wait steps to Play.Do. It then counts
 * logged lines, reads PlayerPrefs and checks which objects are shown.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AdsTests
{
	[Fact]
	public void EscapeOrPausePausesAndResumeRestartAndMenuLeaveThePause()
	{
		Play.Mission(0);
		Play.Do("key escape");
		Assert.False(Play.Shown("Panel_P"));
		// After the start, two escape presses still leave the game paused with one Pause event
		// logged, so a repeated escape neither resumes nor pauses twice.
		Play.Do("press Start_Target", "key escape", "key escape");
		Assert.True(Play.Shown("Panel_P") && Play.Shown("nativeAd"));
		Assert.False(Play.Shown("MoveControle") || Play.Shown("Hit1"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Play.Logged("Pause,,  "));
		Play.Do("press resume");
		Assert.False(Play.Shown("Panel_P") || Play.Shown("nativeAd"));
		Assert.True(Play.Shown("Hit1"));
		Assert.Equal(1, Time.timeScale);

		// The old controller is kept to prove that the restart destroys it, since a destroyed
		// Unity object converts to false.
		var controller = Play.Controller;
		Play.Do("key escape", "press Restart_p", "wait 0.02");
		Assert.False(controller);
		Assert.True(Play.Shown("Mission0") && Play.Shown("Panel_T") && Play.Shown("Pause"));
		controller = Play.Controller;
		Play.Do("send Controller Restart_GO", "wait 0.02");
		Assert.False(controller);
		Assert.True(Play.Shown("Mission0"));
		Play.Do("press Start_Target", "press Pause");
		Assert.True(Play.Shown("Panel_P"));
		Play.Do("press Menu_");
		Assert.Equal("MainScene", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EveryThirdResultAsksForAVideoAd()
	{
		// With count preset to 1, the completed mission raises it to 2 without a video ad, and the
		// game over that follows raises it to 3 and shows one.
		Play.Mission(0, count: 1);
		Play.Do("press Start_Target");
		for (int i = 0; i < 5; i++)
			Play.Do("send Controller countEnemeyDie");
		Play.Do("wait 1");
		Assert.Equal(2, PlayerPrefs.GetInt("count"));
		Assert.Equal(0, Play.Logged("Audience Network interstitial shown"));
		Play.Do("send Controller Restart_p", "wait 0.02", "press Start_Target", "send Controller ragdoll", "wait 1.3");
		Assert.True(Play.Shown("Panel_GO"));
		Assert.Equal(3, PlayerPrefs.GetInt("count"));
		Assert.Equal(1, Play.Logged("Audience Network interstitial shown"));
	}

	[Fact]
	public void SoundsPlayOnlyWhenOnAndIdleAndTheHitSoundWaitsHalfASecond()
	{
		Game.Start();
		// Pressing Sound_B_On turns sound off, so the arrow fired in this menu-started game logs
		// no ArrowSound.
		Play.Do("press Sound_B_On", "send Menu OnBtnClick 0", "wait 2.1", "press Start_Target", "wait 0.1", "press Hit1", "wait 0.1");
		Assert.Single(Engine.objects, g => g.name == "Arrow(Clone)");
		Assert.Equal(0, Play.Logged("play ArrowSound"));

		// In a fresh mission the shot logs its sound, but an enemy death straight after it logs no
		// zombie hit sound.
		Play.Mission(0);
		Play.Do("press Start_Target", "wait 0.1", "press Hit1", "send Controller countEnemeyDie");
		Assert.Equal(1, Play.Logged("play ArrowSound"));
		Assert.Equal(0, Play.Logged("play ZombiehitSound"));
		// Of the three PowerLimit calls here, spaced 0 and 0.35 seconds apart, only one archer hit
		// sound is logged, and a fourth call 0.2 seconds later logs a second.
		Play.Do("wait 0.5", "send Controller PowerLimit", "send Controller PowerLimit", "wait 0.35", "send Controller PowerLimit");
		Assert.Equal(1, Play.Logged("play ArcherHitsound"));
		Play.Do("wait 0.2", "send Controller PowerLimit");
		Assert.Equal(2, Play.Logged("play ArcherHitsound"));
		Assert.False(Play.Shown("PowerImg9") || Play.Shown("PowerImg10"));
	}

	[Fact]
	public void AdsManagerStaysOneAcrossScenesAndShowsBannersNativeAndRewardedAds()
	{
		Play.Mission(0);
		var ads = ishtehaar.instanceRef;
		// After going to the menu, one ads object remains and instanceRef still points to the same
		// manager, while one interstitial object logs its destruction.
		Play.Do("send Controller Menu_", "wait 0.02");
		Assert.Single(Engine.objects, g => g.name == "ads");
		Assert.Same(ads, ishtehaar.instanceRef);
		Assert.Equal(1, Play.Logged("InterstitialAdTest was destroyed!"));

		ads.isSmartBanner = ads.bannerOnTop = true;
		Play.Do("send ads ShowBanner");
		Assert.Equal(1, Play.Logged("AdMob banner defaultBanner SmartBanner TOP_CENTER"));
		ads.isSmartBanner = false;
		Play.Do("send ads ShowBanner", "send ads HideBanner");
		Assert.Equal(1, Play.Logged("AdMob banner defaultBanner Banner TOP_CENTER"));
		Assert.Equal(2, Play.Logged("AdMob banner defaultBanner removed"));

		Play.Do("send ads showNativeAd");
		Assert.True(Play.Shown("nativeAd"));
		Play.Do("send ads hideNativeAd");
		Assert.False(Play.Shown("nativeAd"));

		Play.Do("send ads showAdmobRewardVideo");
		Assert.Equal(1, Play.Logged("AdMob rewarded video shown"));
		Assert.True(ads.ad.isRewardedVideoReady());
		// Three shown lines are expected from three calls, although the middle call is made while
		// AdMob has no fill.
		admob.Admob.fill = false;
		Play.Do("send ads showAdmobRewardVideo", "wait 0.1");
		admob.Admob.fill = true;
		Play.Do("wait 0.1", "send ads showAdmobRewardVideo");
		Assert.Equal(3, Play.Logged("AdMob rewarded video shown"));
	}

	[Fact]
	public void InterstitialOverlayRunsInUnscaledTimeOnceAndPauseAdsShowEveryThird()
	{
		Game.Start();
		// With timeScale 0 the overlay must run on unscaled time: popUp_ is up at 1.45 s with no
		// ad yet, the interstitial shows by 1.55 s, and the overlay is gone by 2.05 s.
		Time.timeScale = 0;
		Play.Do("send ads ShowInterstitial", "wait 1.45");
		Assert.True(Play.Shown("popUp_"));
		Assert.Equal(0, Play.Logged("AdMob interstitial shown"));
		Play.Do("wait 0.1");
		Assert.Equal(1, Play.Logged("AdMob interstitial shown"));
		Assert.True(Play.Shown("popUp_"));
		Play.Do("wait 0.5");
		Assert.False(Play.Shown("popUp_"));
		Play.Do("send ads ShowInterstitial", "wait 2.1");
		Assert.Equal(1, Play.Logged("AdMob interstitial shown"));

		// Pause calls 1 and 4 show an ad and calls 2 and 3 do not, which is one in three counting
		// from the first.
		Play.Do("send ads ShowInterstitialPause", "wait 2.1");
		Assert.Equal(2, Play.Logged("AdMob interstitial shown"));
		Play.Do("send ads ShowInterstitialPause", "send ads ShowInterstitialPause", "wait 2.1");
		Assert.Equal(2, Play.Logged("AdMob interstitial shown"));
		Play.Do("send ads ShowInterstitialPause", "wait 2.1");
		Assert.Equal(3, Play.Logged("AdMob interstitial shown"));
		// Even with AdMob fill off, call 7 is expected to count as a shown ad, and calls 8 to 10,
		// with fill restored, add one more.
		admob.Admob.fill = false;
		Play.Do("send ads ShowInterstitialPause", "send ads ShowInterstitialPause", "send ads ShowInterstitialPause", "wait 2.1");
		Assert.Equal(4, Play.Logged("AdMob interstitial shown"));
		admob.Admob.fill = true;
		Play.Do("wait 0.1", "send ads ShowInterstitialPause", "send ads ShowInterstitialPause", "send ads ShowInterstitialPause", "wait 2.1");
		Assert.Equal(5, Play.Logged("AdMob interstitial shown"));
	}

	[Fact]
	public void VideoAdTakesTheFirstNetworkWithAnAdAndAdMobEverySecondCall()
	{
		Game.Start();
		Play.Do("send ads showVideoAd");
		Assert.Equal(1, Play.Logged("Audience Network interstitial shown"));
		// Calls 2 and 3 are expected to add one Audience Network show and one Heyzap show, though
		// Audience Network fill is now off.
		AudienceNetwork.InterstitialAd.fill = false;
		Heyzap.HZInterstitialAd.fill = true;
		Play.Do("send ads showVideoAd", "send ads showVideoAd");
		Assert.Equal(2, Play.Logged("Audience Network interstitial shown"));
		Assert.Equal(1, Play.Logged("Heyzap interstitial shown"));
		Heyzap.HZInterstitialAd.fill = false;
		UnityEngine.Advertisements.Advertisement.fill = true;
		Play.Do("send ads showVideoAd");
		Assert.Equal(1, Play.Logged("Unity Ads shown"));
		UnityEngine.Advertisements.Advertisement.fill = false;
		Play.Do("send ads showVideoAd");
		Assert.False(Play.Shown("popUp_"));
		AudienceNetwork.InterstitialAd.fill = true;
		// Call 5 got no network and no overlay; call 6 goes to AdMob through the overlay after 1.6
		// s, and call 7 goes back to Audience Network.
		Play.Do("send ads showVideoAd", "wait 1.6");
		Assert.Equal(1, Play.Logged("AdMob interstitial shown"));
		Play.Do("send ads showVideoAd");
		Assert.Equal(3, Play.Logged("Audience Network interstitial shown"));
	}
}
