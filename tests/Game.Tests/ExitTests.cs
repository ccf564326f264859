/*
 * Plays whole runs from the menu scene: Play presses the union side, the mine slot and Play, and
 * Exit pauses, presses Escape and confirms. Fight kills every enemy once a second until
 * SpawnPoint's gameState reaches the wanted value, for at most 60 rounds. Tests check Global
 * flags, currentScreen, the direction and play count of the tweens, and what PlayerPrefs keep
 * after exit, restart or quit. Dispose clears the static audio pause that one test leaves on.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>A battle's flow from the menu and back: play, pause and its settings, Escape, exit, restart, the return's nags.</summary>
public class ExitTests : ServerTest
{
	public override void Dispose()
	{
		base.Dispose();
		// AudioListener.pause is static, so it would otherwise carry over into later tests.
		AudioListener.pause = false;
	}

	// The mine from the menu, as a player starts it, four seconds in.
	static SpawnPoint Play()
	{
		// An empty name opens the menu scene, which gets three frames before the first press.
		Scenes.Open("");
		Run("frames 3", "press unionButton", "press 0contmine", "press PlayButton", "seconds 4");
		return Find<SpawnPoint>("SpawnPoint");
	}

	// Pause, Escape to the exit question, and yes.
	static void Exit()
	{
		Run("press UseMenuButton", "key Escape", "press InGameYes", "seconds 1");
	}

	// Every enemy on the field dies, once a second, until the state is reached.
	static void Fight(SpawnPoint spawn, string until)
	{
		// The state is checked before each round, so a state already reached costs no time. The
		// cap is 60 rounds.
		for(int i = 0; i < 60 && State(spawn) != until; i++)
		{
			Run("seconds 1");
			foreach(Type t in new[] { typeof(OfficerDamageReceiver), typeof(DamageReceiver), typeof(CannonDamageReceiver), typeof(CavDamageReceiver) })
				foreach(UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(t))
					((Component)o).SendMessage("ApplyDamage", 100000f);
		}
		// If the state is not reached in 60 rounds, the test fails here.
		Assert.Equal(until, State(spawn));
	}

	static string State(SpawnPoint spawn)
	{
		return (string)Private(spawn, "gameState");
	}

	static string Thumb(string thumb, string label)
	{
		// Reads the text of a named label under a menu thumbnail.
		return GameObject.Find(thumb).transform.Find(label).GetComponent<UILabel>().text;
	}

	static CManager Manager
	{
		get { return Find<CManager>("LevelManager"); }
	}

	static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	[Fact]
	public void PrefsWrittenAtQuitAreReadAgainWithTheirTypes()
	{
		// A fresh temp file means no earlier prefs can be read back.
		string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".json");
		try
		{
			// Load points prefs at this file, and Quit writes them out to it.
			PlayerPrefs.Load(path);
			PlayerPrefs.SetInt("lifeamount", 3);
			PlayerPrefs.SetFloat("officer_current_ROFmine", 12.5f);
			PlayerPrefs.SetString("uniqueID", "player 1");
			Application.Quit();
			Assert.True(Engine.quit);
			// DeleteAll empties memory first, so the values below can only come from the file.
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Load(path);
			Assert.Equal(3, PlayerPrefs.GetInt("lifeamount"));
			Assert.Equal(12.5f, PlayerPrefs.GetFloat("officer_current_ROFmine"));
			Assert.Equal("player 1", PlayerPrefs.GetString("uniqueID"));
			// An int key read as a float gives 0, so each value keeps its saved type.
			Assert.Equal(0f, PlayerPrefs.GetFloat("lifeamount"));
		}
		finally
		{
			// Clearing the file stops later tests from writing to the deleted path.
			PlayerPrefs.file = null;
			System.IO.File.Delete(path);
		}
	}

	[Fact]
	public void PlayWithGunpowderLoadsTheChosenBattleUnderTheKeptMenuAndHud()
	{
		Scenes.Open("");
		Run("frames 3", "press unionButton", "press 3contvalley", "press PlayButton", "frames 2");

		Assert.Equal("valley_2", Application.loadedLevelName);
		Assert.Equal("valley", Find<SpawnPoint>("SpawnPoint").level);
		Assert.True(Global.isInGame);
		// The menu's LevelManager and HUD are kept through the scene load.
		Assert.True(Shown("LevelManager") && Shown("GameHUD") && Shown("continueUpBack") && !Shown("upBackButton"));
		Assert.True(Find<TweenPosition>("loadingPanelTween").isForward);
		Assert.Equal(4, PlayerPrefs.GetInt("lifeamount"));
	}

	[Fact]
	public void ThePauseMenuFreezesTheBattleItsSettingsApplyAndContinueResumes()
	{
		SpawnPoint spawn = Play();
		Run("seconds 2");
		Transform officer = UnityEngine.Object.FindObjectOfType<SeekerLoopingOfficer>().transform;

		Run("press UseMenuButton");
		// The officer's position and spawnTime are taken after pausing. Both must stay unchanged
		// over the next two seconds.
		Vector3 at = officer.position;
		float spawnTime = (float)Private(spawn, "spawnTime");
		Run("seconds 2");
		Assert.True(Global.gamePause && spawn.GetPause());
		Assert.Equal("gamemenu", Global.currentScreen);
		Assert.True(!Shown("GameHUD") && Shown("ContWaveButton") && !Shown("NextWaveButton"));
		Assert.Equal(at, officer.position);
		Assert.Equal(spawnTime, Private(spawn, "spawnTime"));

		Run("press SoundButton", "press InvertYButton");
		Assert.True(AudioListener.pause);
		Assert.Equal("Off", Find<UILabel>("SoundMuteLabel").text);
		Assert.Equal("On", Find<UILabel>("invertYLabel").text);
		Assert.True((bool)Private(Find<MouseOrbit>("Camera"), "isInvert"));
		// The three control types in turn, from the circle a new player has, and round again.
		foreach(string controls in new[] { "dpad d-pad D-Pad", "thumb LeftJoystick Joystick", "circle JoystickCircle Dynamic Stick" })
		{
			// Each entry holds the pref value, the stick's object name and the label text. For
			// "circle JoystickCircle Dynamic Stick" the label starts at index 6 + 14 + 2 = 22,
			// "Dynamic Stick".
			string[] words = controls.Split(' ');
			Run("press ControlsButton");
			Assert.Equal(words[0], PlayerPrefs.GetString("controltype"));
			Assert.Equal(controls.Substring(words[0].Length + words[1].Length + 2), Find<UILabel>("controlTypeLabel").text);
			foreach(string stick in new[] { "d-pad", "LeftJoystick", "JoystickCircle" })
				Assert.Equal(stick == words[1], Shown(stick));
		}

		Run("press ContWaveButton", "press SoundButton", "seconds 1");
		Assert.False(Global.gamePause || spawn.GetPause() || AudioListener.pause);
		Assert.Equal("ingame", Global.currentScreen);
		Assert.True(Shown("GameHUD"));
		// The officer moves again once the game resumes.
		Assert.NotEqual(at, officer.position);
	}

	[Fact]
	public void EscapeInPlayPausesThenAsksToExitAndAgainTakesTheQuestionBack()
	{
		SpawnPoint spawn = Play();
		Assert.Equal("ingame", Global.currentScreen);

		// The first Escape pauses without opening the exit question.
		Run("key Escape");
		Assert.True(spawn.GetPause());
		Assert.Equal("gamemenu", Global.currentScreen);
		Assert.True(Find<TweenPosition>("PersistanPanel").isForward && Find<TweenPosition>("NextWavePanel").isForward);
		Assert.Equal(0, Manager.sureExitScreenTwo.playCount);

		// The second Escape opens the exit question, and the third closes it while the game stays
		// paused.
		Run("frames 3", "key Escape");
		Assert.Equal("exitscreentwo", Global.currentScreen);
		Assert.True(Manager.sureExitScreenTwo.isForward);
		Run("frames 3", "key Escape");
		Assert.Equal("gamemenu", Global.currentScreen);
		Assert.False(Manager.sureExitScreenTwo.isForward);
		Assert.True(spawn.GetPause() && Shown("SpawnPoint"));
	}

	[Fact]
	public void AfterALossRestartRebuildsTheCannonAndResumesAtTheSavedWave()
	{
		// Saved at wave index 2 with a score of 700, so the restart resumes with "WAVE 3
		// incoming".
		PlayerPrefs.SetInt("contmine", 2);
		PlayerPrefs.SetInt("minecurrentscore", 700);
		SpawnPoint spawn = Play();
		GameObject.Find("mainPlayer").SendMessage("ApplyDamage", 5000f);
		Run("seconds 1");
		Assert.True(Find<TweenPosition>("RestartScreen").isForward);

		Run("press RestartLevelButton", "seconds 1");
		Assert.True(spawn.CheckPlayer());
		Assert.NotNull(GameObject.Find("mainPlayer"));
		Assert.Equal(Global.player_total_health_default, Global.player_total_health_current);
		Assert.Equal("WAVES", State(spawn));
		Assert.Equal(2, Private(spawn, "currentWave"));
		Assert.Equal(700, spawn.GetScore());
		Assert.StartsWith("WAVE 3 incoming", Find<UILabel>("ingamemessageLabel").text);
		Assert.False(Find<TweenPosition>("RestartScreen").isForward);
		Assert.True(Shown("GameHUD"));
		// The restart spends one of the 4, leaving 3.
		Assert.Equal(3, PlayerPrefs.GetInt("lifeamount"));
	}

	[Fact]
	public void ExitAfterALossSavesTheRunAndGoesBackToTheMenu()
	{
		PlayerPrefs.SetInt("contmine", 2);
		Play();
		// Ammo and coins are set directly, and the exit must save them to prefs.
		Global.player_ammo_amount = 37;
		Global.player_cannon_coins = 420;
		GameObject.Find("mainPlayer").SendMessage("ApplyDamage", 5000f);
		Run("seconds 1", "press ExitLevelButton", "seconds 1");

		Assert.Equal("BlankScene", Application.loadedLevelName);
		Assert.False(Shown("SpawnPoint"));
		Assert.False(Global.isInGame);
		Assert.Equal(2, PlayerPrefs.GetInt("contmine"));
		Assert.Equal(Global.officer_current_health, PlayerPrefs.GetFloat("officer_current_healthmine"));
		Assert.Equal(37, PlayerPrefs.GetInt("ammoamount"));
		Assert.Equal(420, PlayerPrefs.GetInt("cannonCoins"));
	}

	[Fact]
	public void BackFromResultsAndNextWaveThenInTheMenuTheThumbnailShowsTheNewWaveAndScoreAndBackClosesTheLoginNag()
	{
		SpawnPoint spawn = Play();
		Fight(spawn, "SHOWINGUPGRADESCREEN");
		int score = spawn.GetScore();
		Run("key Escape");
		Assert.Equal("gamemenu", Global.currentScreen);
		Run("press NextWaveButton", "seconds 1", "key Escape");
		// Escape right after NextWave does not open the exit question. The next Escape, three
		// frames later, does.
		Assert.Equal(0, Manager.sureExitScreenTwo.playCount);
		Run("frames 3", "key Escape", "press InGameYes", "seconds 1");

		Assert.Equal("BlankScene", Application.loadedLevelName);
		Assert.True(Shown("LevelManager") && Shown("MainGUI") && Shown("GameHUD") && Shown("upBackButton"));
		Assert.False(Find<TweenPosition>("GameHUD").isForward);
		Assert.False(Manager.sureExitScreenTwo.isForward);
		Assert.Equal("WAVE: 1", Thumb("0contmine", "WaveLabel"));
		Assert.Equal("SCORE: " + score, Thumb("0contmine", "LeaderboardLabel"));
		Assert.True(score > 0);
		// Returning to the menu shows the login nag once and counts it. Escape closes it.
		Assert.True(Manager.logScreen.isForward);
		Assert.Equal(1, PlayerPrefs.GetInt("loggedinnagcount"));
		Run("key Escape");
		Assert.False(Manager.logScreen.isForward);
	}

	// Logged in, or nagged to four times: after four minutes one nag for a purchase not owned.
	[Theory]
	[InlineData(5, "", false)]
	[InlineData(5, "removeads triplegains extralevels", true)]
	[InlineData(3, "", true)]
	public void AReturnAfterFourMinutesNagsForOneUnownedPurchaseOnlyOnce(int minutes, string owned, bool none)
	{
		PlayerPrefs.SetString("loggedin", "yes");
		foreach(string flag in owned.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			PlayerPrefs.SetInt(flag, 1);
		Play();
		// The private nagTime ticks are moved back by the given minutes: 5 is past the four-minute
		// mark and 3 is not.
		typeof(CManager).GetField("nagTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Manager, DateTime.Now.AddMinutes(-minutes).Ticks);
		Exit();

		TweenPosition[] nags = { Manager.removeAdNagTween, Manager.tripleNagTween, Manager.levelsNagTween };
		string[] screens = { "adsnagscreen", "triplenagscreen", "extralevelsnagscreen" };
		// The index of the first nag that played, or -1 if none did.
		int shown = Array.FindIndex(nags, n => n.playCount > 0);
		Assert.Equal("BlankScene", Application.loadedLevelName);
		Assert.Equal(none, shown < 0);
		// With no nag, the menu stays on levelselect.
		Assert.Equal(none ? "levelselect" : screens[shown], Global.currentScreen);
		Assert.Equal(0, Manager.logScreen.playCount);
		if(none)
			return;
		Assert.True(nags[shown].isForward);
		// A second play and exit must not show another nag, so only one plays over both returns.
		Run("key Escape", "frames 3", "press unionButton", "press 0contmine", "press PlayButton", "seconds 4");
		Exit();
		Assert.Single(Array.FindAll(nags, n => n.playCount > 0));
	}

	[Fact]
	public void ExitingAfterAWinLeavesTheContinueSlotAtZeroForAFreshRun()
	{
		Scenes.Open("");
		Run("frames 3", "press unionButton", "press 0contmine");
		// totalWaves is set before Play, so one wave wins the run and Fight can reach END.
		Global.totalWaves = 1;
		Run("press PlayButton", "seconds 4");
		SpawnPoint spawn = Find<SpawnPoint>("SpawnPoint");
		Fight(spawn, "END");
		// A win leaves the continue slot at 0, and exiting keeps it there, so the thumbnail shows
		// "WAVE: 0".
		Assert.Equal(0, PlayerPrefs.GetInt("contmine"));
		Exit();

		Assert.Equal("BlankScene", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("contmine"));
		Assert.Equal("WAVE: 0", Thumb("0contmine", "WaveLabel"));
	}
}
