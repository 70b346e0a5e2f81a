/*
 * Drives whole level scenes: Level loads a scene and returns its level manager, Host.Frame and
 * Host.Run advance frames and seconds, and Scenes.Click presses HUD buttons. Each test writes
 * shared state (StaticVariables, PlayerPrefs, Input.keys), advances at least one frame so the
 * scene scripts react, then checks UI objects, Time.timeScale, audio and the MelrovikAds call log.
 */
using GssAdSdk;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void LevelStartSkinsTheSnakeAndItsPartnerByTheChosenSnake()
	{
		// Set before loading, so level start sees it; both Player and Player2 must get the same
		// texture.
		StaticVariables.SnakeID = 3;
		Level("Level4");
		Assert.Equal("snake_texture_01", Find("Player").transform.GetChild(0).renderer.material.mainTexture.name);
		Assert.Equal("snake_texture_01", Find("Player2").transform.GetChild(0).renderer.material.mainTexture.name);
		// The whole call sequence on level start: banners destroyed, then the screen logged under
		// the level name.
		Assert.Equal(new[] { "destroyBanners", "logScreen Level4" }, MelrovikAds.calls);
		Assert.True(Playing("bgMusic"));
	}

	[Fact]
	public void TimerCountsDownWhileNoDialogIsOpenAndTheCounterFollowsKills()
	{
		var m = Level("Level1");
		m.DeerDied = 5;
		m.TargetTime = 61;
		Host.Run(1.5f);
		// 61 - 1.5 = 59.5 seconds left shows as 00:59, so the display drops the fraction.
		Assert.Equal("00:59", m.TimeText.text);
		StaticVariables.NoofAnimalsDied = 2;
		Host.Frame();
		// The counter follows StaticVariables.NoofAnimalsDied, not m.DeerDied: 5 was set there,
		// yet the text reads 2.
		Assert.Equal("2", m.NoDeerDied.text);
		Assert.True(m.Controls.activeSelf);
		m.Objective.SetActive(true);
		Host.Run(2);
		Assert.False(m.Controls.activeSelf);
		Assert.False(m.PauseButton.activeSelf);
		// Two seconds with the objective dialog open left the timer at 00:59, so it is frozen
		// while the dialog shows.
		Assert.Equal("00:59", m.TimeText.text);
		m.Objective.SetActive(false);
		Host.Run(60);
		// 59.5 seconds less 60 would be negative; the display stops at 00:00.
		Assert.Equal("00:00", m.TimeText.text);
	}

	[Fact]
	public void KillingTheDeerWinsOnceAndShowsSuccessAfterTheAttackClip()
	{
		PlayerPrefs.SetInt("SelectedLevel", 1);
		var m = Level("Level1");
		Input.keys.Add("space");
		// Space attacks, and two frames are enough to kill the deer.
		Host.Frame();
		Host.Frame();
		Assert.Equal(1, StaticVariables.NoofAnimalsDied);
		// SelectedLevel 1 plus one.
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels"));
		float left = m.TargetTime;
		Host.Run(1.9f);
		// The success panel waits about two seconds after the kill: hidden at 1.9, shown by 2.1.
		Assert.False(m.ObjSuccess.activeSelf);
		Host.Run(0.2f);
		Assert.True(m.ObjSuccess.activeSelf);
		Assert.True(Find("LevelSuccess").audio.isPlaying);
		Assert.False(Playing("bgMusic"));
		Host.Run(2);
		Assert.False(Find("LevelSuccess").audio.isPlaying);
		// The timer no longer counts after the win.
		Assert.Equal(left, m.TargetTime);
		// Exactly one completion log, although many frames ran after the win.
		Assert.Single(MelrovikAds.calls, "logScreen Level1 Completed");
	}

	/// <summary>
	/// (7,7) keeps 7, so the count never passes seven; (2,5) keeps 5 instead of dropping to 3.
	/// </summary>
	[Theory]
	[InlineData(7, 7, 7)]
	[InlineData(2, 5, 5)]
	public void AWinNeverUnlocksPastSevenNorLowersTheCount(int selected, int unlocked, int after)
	{
		PlayerPrefs.SetInt("SelectedLevel", selected);
		PlayerPrefs.SetInt("UnlockedLevels", unlocked);
		Level("Level1");
		// Setting the flag directly skips the kill and tests only the win handling.
		StaticVariables.isObjectiveSuccess = true;
		Host.Frame();
		Assert.Equal(after, PlayerPrefs.GetInt("UnlockedLevels"));
	}

	[Fact]
	public void RunningOutOfTimeFailsThreeSecondsLaterAndStopsTime()
	{
		StaticVariables.soundsEnabled = false;
		var m = Level("Level1");
		m.TargetTime = 1;
		Host.Run(3.9f);
		Assert.False(m.ObjFail.activeSelf);
		// With one second left, failure shows between 3.9 and 4.2 seconds: about three seconds
		// after the timer runs out.
		Host.Run(0.3f);
		Assert.True(m.ObjFail.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// soundsEnabled is off, so the fail clip stays silent.
		Assert.False(Find("LevelFail").audio.isPlaying);
	}

	[Fact]
	public void HealthAtZeroPlaysTheDeathThenTheFailScreen()
	{
		var m = Level("Level1");
		StaticVariables.mHealth = 0;
		Host.Frame();
		Assert.True(m.Player.animation.IsPlaying("death"));
		Assert.True(Playing("SnakeDeathClip"));
		// The death clip is over within 1.5 seconds; the fail screen follows by 3.1 seconds.
		Host.Run(1.5f);
		Assert.False(Playing("SnakeDeathClip"));
		Host.Run(1.6f);
		Assert.True(m.ObjFail.activeSelf);
		Assert.True(Find("LevelFail").audio.isPlaying);
	}

	[Fact]
	public void PauseStopsTimeAndItsMenuResumesRestartsOrLeaves()
	{
		var m = Level("Level1");
		Scenes.Click(m.PauseButton);
		Assert.Equal(0, Time.timeScale);
		Assert.True(m.PauseObject.activeSelf);
		Assert.Contains("logScreen Game Paused", MelrovikAds.calls);
		Scenes.Click(Find("Resume"));
		// timeScale is checked only after a frame has run.
		Host.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.False(m.PauseObject.activeSelf);
		Assert.True(m.Controls.activeSelf);
		StaticVariables.NoofAnimalsDied = 1;
		StaticVariables.mHealth = 0;
		Scenes.Click(m.PauseButton);
		Scenes.Click(Find("PauseRestart"));
		Assert.Equal(0, StaticVariables.NoofAnimalsDied);
		Assert.Equal(5000, StaticVariables.mHealth);
		// Restart reloads the scene, and Unity's bool conversion reports the old manager as
		// destroyed.
		Assert.False(m);
		Assert.Equal("Level1", Application.loadedLevelName);
		Host.Frame();
		// m belongs to the destroyed scene, so buttons are found by name in the reloaded one.
		Scenes.Click(Find("PauseButton"));
		Scenes.Click(Find("PauseMainMenu"));
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void GameOverRestartResetsTheLevelAndMainMenuLeaves()
	{
		var m = Level("Level2");
		StaticVariables.mHealth = 0;
		StaticVariables.NoofAnimalsDied = 1;
		Host.Run(3.1f);
		Scenes.Click(Find("FailRestart"));
		// Failing set timeScale to 0; restart must put it back to 1.
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(5000, StaticVariables.mHealth);
		Assert.Equal(0, StaticVariables.NoofAnimalsDied);
		Assert.False(m);
		Assert.Equal("Level2", Application.loadedLevelName);
		Host.Frame();
		// A second death in the reloaded scene reaches the fail screen again.
		StaticVariables.mHealth = 0;
		Host.Run(3.1f);
		Scenes.Click(Find("FailMainMenu"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("Level2", "LevelSelection")]
	[InlineData("Level7", "MainMenuScene")]
	public void NextResetsTheLevelStateAndLeaves(string level, string next)
	{
		var m = Level(level);
		StaticVariables.mHealth = 4000;
		StaticVariables.isheartmove = true;
		m.ObjSuccess.SetActive(true);
		Scenes.Click(Find("Next"));
		Assert.Equal(5000, StaticVariables.mHealth);
		Assert.False(StaticVariables.isheartmove);
		Assert.Equal(next, Application.loadedLevelName);
	}

	[Fact]
	public void ObjectiveOkClosesTheDialogAndShowsTheControls()
	{
		var m = Level("Level1");
		m.Objective.SetActive(true);
		Host.Frame();
		Scenes.Click(Find("ObjectiveOK"));
		Assert.False(m.Objective.activeSelf);
		Assert.True(m.Controls.activeSelf);
		Assert.True(m.PauseButton.activeSelf);
	}

	[Fact]
	public void AttackInLaterLevelsSmokesAtHuntPosAndWaitsHalfASecond()
	{
		Level("Level3");
		Scenes.Click(Find("AttackButton"));
		var first = Find("WhiteSmoke(Clone)");
		Assert.Equal(Find("HuntPos").transform.position, first.transform.position);
		// Renamed so that later Find calls only see new clones.
		first.name = "first";
		Assert.True(Playing("SnakeAttackClip"));
		Assert.True(Find("Player").animation.IsPlaying("attack"));
		Input.keys.Add("space");
		Host.Frame();
		// A second attack right away is ignored: no new smoke.
		Assert.Null(Find("WhiteSmoke(Clone)"));
		Host.Run(0.5f);
		Input.keys.Add("space");
		Host.Frame();
		var second = Find("WhiteSmoke(Clone)");
		Assert.NotNull(second);
		Host.Run(1.6f);
		Assert.False(first);
		Assert.True(second);
		Host.Run(1.5f);
		// The first smoke is gone about 2.1 seconds after it spawned, and the second is still
		// there at 1.6 seconds, so smoke lasts between those two times.
		Assert.False(second);
	}

	[Fact]
	public void AttackInLevelOneIsSlowMotionUntilTheClipEndsOrSkip()
	{
		var m = Level("Level1");
		m.DeerDied = 9;
		Scenes.Click(m.AttackButton);
		Host.Frame();
		// Only Level1 plays the attack as a cutscene at half speed.
		Assert.Equal(0.5f, Time.timeScale);
		Assert.True(StaticVariables.TigerAttack);
		Assert.False(m.Controls.activeSelf);
		Assert.False(m.Bars.activeSelf);
		Assert.True(m.Skip.activeSelf);
		Host.Run(2.1f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(m.Skip.activeSelf);
		Assert.True(m.Controls.activeSelf);
		Assert.True(m.Bars.activeSelf);
		Scenes.Click(m.AttackButton);
		Scenes.Click(m.Skip);
		// Skip ends it at once: full speed, and the player back to idle.
		Assert.Equal(1, Time.timeScale);
		Assert.False(m.Skip.activeSelf);
		Assert.True(m.Player.animation.IsPlaying("idle"));
	}
}
