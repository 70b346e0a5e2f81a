/*
 * Covers the splash, main menu, snake selection and level selection scenes. Each test loads a
 * scene with Host.Load and steps frames. It then reads back what the scripts wrote to PlayerPrefs,
 * StaticVariables, Application.loadedLevelName, Application.openedURL and the MelrovikAds call
 * log. SDK setup, purchase state and the visit counter carry over between loads within a test, and
 * the first-visit and every-third-visit checks rely on that.
 */
using System.Collections.Generic;
using System.Linq;
using GssAdSdk;
using GSSAndroidInApp;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SplashLoadsTheMenuAfterOneAndAHalfSeconds()
	{
		Host.Load("Loading");
		Host.Run(1.4f);
		// The splash switches between 1.4 and 1.6 seconds.
		Assert.Equal("Loading", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void MenuConfiguresTheAdSdkOnTheFirstVisitOnly()
	{
		Host.Load("MainMenuScene");
		Host.Frame();
		Assert.True(Playing("bgMusic"));
		Assert.True(MelrovikAds.melrovikAdsSdk_initialized);
		// On the first visit the SDK is configured with the package name and initialised before
		// any banner, log or interstitial request.
		Assert.Equal(new[] { "setConfig " + AdNetworkID_Android.PACKAGE_NAME, "init", "getBanner MainMenu", "logScreen MainMenu", "getInterestitial MainMenu" }, MelrovikAds.calls);
		MelrovikAds.calls.Clear();
		Host.Load("MainMenuScene");
		Host.Frame();
		// On a second load setConfig and init are skipped because the SDK is already initialised.
		Assert.Equal(new[] { "getBanner MainMenu", "logScreen MainMenu", "getInterestitial MainMenu" }, MelrovikAds.calls);
		Find("MainMenu").transform.SendMessage("OnApplicationPause", true);
		Find("MainMenu").transform.SendMessage("OnApplicationPause", false);
		// Pausing and resuming each pass one onApplicationPause call on to the SDK.
		Assert.Equal(2, MelrovikAds.calls.Count(c => c == "onApplicationPause"));
	}

	[Fact]
	public void MenuButtonsRateMoreAppsPlayAndTheAndroidBackKey()
	{
		Host.Load("MainMenuScene");
		Host.Frame();
		var menu = Find("MainMenu").GetComponent<MainMenuClickListener>();
		menu.rateusUpCLickEvent();
		Assert.True(Playing("buttonClick"));
		// The rate flag is stored before the store page for the package name opens.
		Assert.Equal(1, PlayerPrefs.GetInt("MyAlreadyRated"));
		Assert.Equal("https://play.google.com/store/apps/details?id=" + AdNetworkID_Android.PACKAGE_NAME, Application.openedURL);
		menu.moreappsUpCLickEvent();
		Assert.Equal(AdNetworkID_Android.MORE_APPS_URL, Application.openedURL);
		Input.keys.Add("escape");
		Host.Frame();
		// Escape asks for the exit ad only when the platform is Android.
		Assert.DoesNotContain("getExitAd MainMenu", MelrovikAds.calls);
		Application.platform = RuntimePlatform.Android;
		Input.keys.Add("escape");
		Host.Frame();
		Assert.Contains("getExitAd MainMenu", MelrovikAds.calls);
		menu.playUpCLickEvent();
		Host.Frame();
		Assert.Equal("SnakeSelection", Application.loadedLevelName);
	}

	[Fact]
	public void RemoveAdsStaysUnpaidUntilAPurchaseGoesThrough()
	{
		Host.Load("MainMenuScene");
		Host.Frame();
		var menu = Find("MainMenu").GetComponent<MainMenuClickListener>();
		menu.RemoveAdsButtonClicked();
		// A click alone does not remove ads; the purchase has to complete first.
		Host.Frame();
		Assert.False(MelrovikAds.areAllAdsRemoved());
		Assert.True(menu.Removeads.activeSelf);
		AndroidInAppPurchases.LetPurchaseThroughForTest();
		Assert.True(MelrovikAds.areAllAdsRemoved());
		// The button hides as soon as the purchase goes through; after reloading the menu it is
		// not there at all.
		Assert.False(menu.Removeads.activeSelf);
		Host.Load("MainMenuScene");
		Host.Frame();
		Assert.Null(Find("Removeads"));
	}

	[Fact]
	public void RateDialogShowsEveryThirdVisitUntilRated()
	{
		var shown = new List<int>();
		// Twelve visits: "not now" on visits 3 and 6, "rate" on visit 9, so nothing shows after
		// that.
		for (int visit = 1; visit <= 12; visit++)
		{
			Host.Load("MainMenuScene");
			Host.Frame();
			if (Find("RateDialog") == null) { Assert.NotNull(Find("Play")); continue; }
			shown.Add(visit);
			// While the rate dialog is open, the Play button is hidden.
			Assert.Null(Find("Play"));
			var rate = Find("MainMenu").GetComponent<RateDialogScript>();
			if (visit < 9) rate.NotNowButtonClicked(); else rate.RateButtonButtonClicked();
			Assert.NotNull(Find("Play"));
			Assert.Null(Find("RateDialog"));
		}
		Assert.Equal(new[] { 3, 6, 9 }, shown);
		Assert.EndsWith(AdNetworkID_Android.PACKAGE_NAME, Application.openedURL);
	}

	[Fact]
	public void ChoosingSnakeTwoStartsANewGameAtTheLevelList()
	{
		StaticVariables.mHealth = 0;
		StaticVariables.NoofAnimalsDied = 3;
		Host.Load("SnakeSelection");
		Scenes.Press(Find("Snake2"));
		// The click sound plays on press; the choice takes effect on release.
		Assert.True(Playing("buttonClick"));
		Scenes.Release();
		Assert.Equal(2, StaticVariables.SnakeID);
		Assert.Equal(5000, StaticVariables.mHealth);
		Assert.Equal(0, StaticVariables.NoofAnimalsDied);
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Level("Level1");
		// SnakeID 2 from the selection above picks this texture when the level starts.
		Assert.Equal("Cobra_01", Find("Player").transform.GetChild(0).renderer.material.mainTexture.name);
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(3, 3)]
	public void LevelListShowsTheUnlockedLevelsBright(int stored, int unlocked)
	{
		// Stored 0 leaves the key unset, and the scene writes back a default of 1.
		if (stored > 0) PlayerPrefs.SetInt("UnlockedLevels", stored);
		Host.Load("LevelSelection");
		Host.Frame();
		Assert.Equal(unlocked, PlayerPrefs.GetInt("UnlockedLevels"));
		for (int i = 1; i <= 7; i++)
		{
			// Levels 1 to unlocked are bright and the rest, up to seven, are dark.
			Assert.Equal(i > unlocked, Find("DarkButtons" + i) != null);
			Assert.Equal(i <= unlocked, Find("BrightButtons" + i) != null);
		}
	}

	[Fact]
	public void VideoButtonShowsWhileAVideoAdIsAvailable()
	{
		Host.Load("LevelSelection");
		Host.Frame();
		Assert.Null(Find("VideoButton"));
		MelrovikAds.videoAdAvailable = true;
		// The button appears one frame after the SDK reports a video ad.
		Host.Frame();
		Scenes.Click(Find("VideoButton"));
		Assert.Contains("showVideoAd", MelrovikAds.calls);
	}

	[Fact]
	public void LevelButtonsLoadOnlyUnlockedLevelsAndBackGoesToSnakes()
	{
		PlayerPrefs.SetInt("UnlockedLevels", 6);
		Host.Load("LevelSelection");
		Host.Frame();
		Scenes.Press(Find("Level7"));
		Assert.True(Find("loading").GetComponent<SpriteRenderer>().enabled);
		Assert.True(Playing("buttonClick"));
		Scenes.Release();
		Host.Frame();
		// With six unlocked, pressing Level7 still gives feedback, but releasing it loads nothing.
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Scenes.Click(Find("Level6"));
		Assert.Equal("Level6", Application.loadedLevelName);
		// Loading a level also stores its number for the win handling.
		Assert.Equal(6, PlayerPrefs.GetInt("SelectedLevel"));
		Host.Load("LevelSelection");
		Scenes.Click(Find("Back"));
		Assert.Equal("SnakeSelection", Application.loadedLevelName);
	}

	[Fact]
	public void LockedDialogClosesOnOkAndQuitAndPauseReachTheAdSdk()
	{
		Host.Load("LevelSelection");
		Host.Frame();
		var dialog = Find("LevelSelection").GetComponent<LevelSelctionClickListener>().lockeddialog;
		dialog.SetActive(true);
		Scenes.Click(Find("OK"));
		Assert.False(dialog.activeSelf);
		Find("LevelSelection").transform.SendMessage("OnApplicationPause", true);
		Find("LevelSelection").transform.SendMessage("OnApplicationPause", false);
		Assert.Equal(2, MelrovikAds.calls.Count(c => c == "onApplicationPause"));
		Host.Quit();
		// Host.Quit reaches the scene's quit handler, which tells the SDK.
		Assert.Contains("onApplicationQuit", MelrovikAds.calls);
	}
}
