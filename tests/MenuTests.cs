/*
 * Starts from the main menu with Game.Start and walks its panels: sound and music toggles saved to
 * PlayerPrefs, archer selection, sensitivity, mission unlocks, the loading screen, escape
 * navigation and the store buttons. The assertions read shown objects, saved prefs, log counts and
 * transform angles.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MenuStartPlaysMusicShowsTheOnButtonsAndAsksForTheBanner()
	{
		Game.Start();
		Assert.True(Play.Get<AudioSource>("Menu").isPlaying);
		Assert.True(Play.Shown("Music_B_On") && Play.Shown("Sound_B_On"));
		Assert.False(Play.Shown("Music_B_Off") || Play.Shown("Sound_B_Off"));
		// One banner from the ads manager's own start, one asked for by the menu.
		Assert.Equal(2, Play.Logged("AdMob banner defaultBanner Banner BOTTOM_CENTER"));
	}

	[Fact]
	public void SoundAndMusicTogglesSaveAndSwapTheirButtons()
	{
		Game.Start();
		Play.Do("press Sound_B_On");
		Assert.Equal(1, PlayerPrefs.GetInt("Soundoff"));
		Assert.True(Play.Shown("Sound_B_Off") && !Play.Shown("Sound_B_On"));
		Play.Do("press Sound_B_Off");
		Assert.Equal(0, PlayerPrefs.GetInt("Soundoff"));
		Assert.True(Play.Shown("Sound_B_On") && !Play.Shown("Sound_B_Off"));
		Play.Do("press Music_B_On");
		Assert.False(Play.Get<AudioSource>("Menu").isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.True(Play.Shown("Music_B_Off") && !Play.Shown("Music_B_On"));
		Play.Do("press Music_B_Off");
		Assert.True(Play.Get<AudioSource>("Menu").isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
	}

	[Fact]
	public void ArcherChoiceWrapsTheIdTurnsTheCarouselAndShowsTheChosenArcher()
	{
		Game.Start();
		Play.Do("press Play");
		Assert.True(Play.Shown("Panel_Selection") && Play.Shown("Character_Container"));
		Play.Do("press Rotate_Right");
		Assert.Equal(1, Play.Logged("player_id7"));
		Play.Do("press Rotate_Left", "press Rotate_Left", "press Rotate_Left", "press Rotate_Left", "wait 2");
		Assert.Equal(1, Play.Logged("player_id3"));
		// One right press and four left presses leave the carousel at 225 degrees, and one more
		// right press gives 270, so each press turns it 45 degrees, right adding and left
		// subtracting: 45 − 180 = −135, read as 225.
		Assert.Equal(225, Play.Obj("Character_Container").transform.localEulerAngles.y, 0);
		Play.Do("press S_Next");
		// S_Next saves the id reached, 3, and shows that archer, kachujin, together with the
		// sensitivity panel.
		Assert.Equal(3, PlayerPrefs.GetInt("ArcherVal"));
		Assert.True(Play.Shown("kachujin") && Play.Shown("Panel_Sensitivity"));
		Assert.False(Play.Shown("Panel_Selection"));
		Play.Do("press Back_btn");
		Assert.True(Play.Shown("Panel_Selection") && !Play.Shown("kachujin"));
		// The carousel must still turn after the ads object is destroyed.
		Object.Destroy(Play.Obj("ads"));
		Play.Do("press Rotate_Right", "wait 2");
		Assert.Equal(270, Play.Obj("Character_Container").transform.localEulerAngles.y, 0);
	}

	[Fact]
	public void SensitivitySliderSetsTheShownArcherAndOkSavesIt()
	{
		Game.Start();
		// GetSliderValue copies the slider's 7 to both axes of the shown archer's MouseLook, and
		// Ok_btn then saves it and moves on to the missions.
		Play.Do("press Play", "press S_Next", "slider Slider 7", "send Menu GetSliderValue");
		var look = Play.Get<MouseLook>("arissa");
		Assert.Equal(7, look.sensitivityX);
		Assert.Equal(7, look.sensitivityY);
		Play.Do("press Ok_btn");
		Assert.Equal(7, PlayerPrefs.GetFloat("senstivityValue"));
		Assert.True(Play.Shown("Panel_Mission") && !Play.Shown("arissa"));
	}

	[Fact]
	public void MissionSelectUnlocksUpToMisscompleteAndLoadsTheGame()
	{
		// Misscomplete 2 unlocks and numbers missions 0 to 2, while the other 22 stay locked and
		// pressing Mission3 does nothing.
		Game.Start(() => PlayerPrefs.SetInt("Misscomplete", 2));
		Play.Do("press Play", "press S_Next", "press Ok_btn");
		for (int i = 0; i < 25; i++)
		{
			Assert.Equal(i <= 2, Play.Get<Button>("Mission" + i).interactable);
			Assert.Equal(i <= 2, Play.Shown("Number" + i));
		}
		Play.Do("press Mission3");
		Assert.False(Play.Shown("Panel_Loading"));
		// Picking an unlocked mission saves its index as Value and removes the banner, with no
		// overlay on this first pick.
		Play.Do("press Mission1");
		Assert.Equal(1, PlayerPrefs.GetInt("Value"));
		Assert.Equal(1, Play.Logged("AdMob banner defaultBanner removed"));
		Assert.False(Play.Shown("popUp_"));
		// About 100 frames of 1/60 s, some 1.67 s in all, cycle the text through five dot counts,
		// and 0.35 s more is enough for the game scene to load.
		var texts = new HashSet<string>();
		for (int i = 0; i < 100; i++)
		{
			texts.Add(Play.Get<Text>("Loading").text);
			Play.Do("wait 0.0167");
		}
		Assert.Equal(new HashSet<string> { "Loading", "Loading.", "Loading..", "Loading...", "Loading...." }, texts);
		Play.Do("wait 0.35");
		Assert.Equal("GameScene", Application.loadedLevelName);

		// Back from a mission, Omni.isFirstTime is set and the interstitial overlay shows too.
		Play.Do("send Controller Menu_", "press Play", "press S_Next", "press Ok_btn", "press Mission0");
		Assert.True(Play.Shown("popUp_"));
		Play.Do("wait 1.6");
		Assert.Equal(1, Play.Logged("AdMob interstitial shown"));
	}

	[Fact]
	public void EscapeStepsBackAPanelAtATimeToTheExitPanel()
	{
		Game.Start();
		// Escape goes back one panel per press: from missions to sensitivity, selection, the menu,
		// and then the exit panel with the native ad, where No returns and Yes quits.
		Play.Do("press Play", "press S_Next", "press Ok_btn", "key escape");
		Assert.True(Play.Shown("Panel_Sensitivity") && Play.Shown("arissa") && !Play.Shown("Panel_Mission"));
		Play.Do("key escape");
		Assert.True(Play.Shown("Panel_Selection") && !Play.Shown("arissa"));
		Play.Do("key escape");
		Assert.True(Play.Shown("Panel_Menu") && !Play.Shown("Panel_Selection"));
		Play.Do("key escape");
		Assert.True(Play.Shown("Panel_Exit") && Play.Shown("nativeAd"));
		Play.Do("press No");
		Assert.True(Play.Shown("Panel_Menu") && !Play.Shown("nativeAd"));
		Play.Do("key escape", "press Yes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void RateAndMoreOpenTheStoreAddresses()
	{
		Game.Start();
		// Each button is expected to open its store address exactly once.
		Play.Do("press Rate", "press More");
		Assert.Equal(1, Play.Logged("OpenURL market://details?id=com.example.archerygame"));
		Assert.Equal(1, Play.Logged("OpenURL https://play.google.com/store/apps/dev?id=0000000000000000000"));
	}
}
