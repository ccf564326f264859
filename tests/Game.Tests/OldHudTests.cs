/*
 * Checks GuiScript, the IMGUI HUD, by reading the host's Engine.screen, where each drawn element
 * is a line such as "Label [x,y wxh] text", and by clicking at screen coordinates. Mission stores
 * the level key in PlayerPrefs and opens a scene by index. Fight kills every enemy once a second
 * until a condition holds, and Win makes one wave the whole battle so that Fight ends it.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>GuiScript, the older missions' IMGUI HUD, on the battle of the missions 7 to 11.</summary>
public class OldHudTests : HostTest
{
	static string Level
	{
		get { return Application.loadedLevelName; }
	}

	static bool Shown(string text)
	{
		// Matching on the closing bracket and the text finds a shown text whatever its position or
		// element kind.
		return Engine.screen.Any(l => l.EndsWith("] " + text));
	}

	static void Mission(string index, string level)
	{
		// The level key is set before the scene opens; the tests below show restart and continue
		// following it.
		PlayerPrefs.SetString("level", level);
		Scenes.Open(index);
		Run("frames 3");
	}

	// Every enemy on the field dies, once a second, until the battle comes to the point.
	static void Fight(Func<bool> until)
	{
		// Runs at most 90 rounds of one second. Each round sends 100000 damage to every Rigidbody
		// except mainPlayer, with DontRequireReceiver so bodies without an ApplyDamage handler
		// raise no error; the final frame lets the result draw.
		for(int i = 0; i < 90 && !until(); i++)
		{
			Run("seconds 1");
			foreach(Rigidbody body in UnityEngine.Object.FindObjectsOfType(typeof(Rigidbody)))
				if(body.name != "mainPlayer")
					body.gameObject.SendMessage("ApplyDamage", 100000f, SendMessageOptions.DontRequireReceiver);
		}
		Run("frames 1");
	}

	// The battle won: its one wave is over.
	static void Win()
	{
		// With a single wave, the battle is won once the first wave dies, which
		// SpawnPoint.GetState reports.
		Global.totalWaves = 1;
		Fight(() => Find<SpawnPoint>("SpawnPoint").GetState());
	}

	[Fact]
	public void AMissionPlayedFromItsPreviewShowsScoreHealthAndAmmoPausesUntilResumeThenGoesOnAndItsScoreShowsOnTheBoard()
	{
		Scenes.Open("2");
		Run("click 510 605", "frames 3");
		Assert.Equal("mission_mine", Level);
		// At the start the score reads 0, the health bar is 500 wide and the ammo label shows
		// Global.player_ammo_amount.
		Assert.Contains("Label [507,638 500x60] 0", Engine.screen);
		Assert.Contains("Texture [512,728 500x10] Line", Engine.screen);
		Assert.Contains("Label [631,682 500x60] " + Global.player_ammo_amount, Engine.screen);

		Run("seconds 6", "key Escape", "frames 3");
		Assert.True(Shown("Paused"));
		// Pausing sets timeScale to 0.00001 rather than 0, and the SpawnPoint reports the pause.
		Assert.Equal(0.00001f, Time.timeScale);
		Assert.True(Find<SpawnPoint>("SpawnPoint").GetPause());

		Run("click 407 458", "frames 1");
		Assert.False(Shown("Paused"));
		Assert.Equal(1f, Time.timeScale);
		Transform officer = UnityEngine.Object.FindObjectOfType<SeekerLoopingOfficer>().transform;
		Vector3 at = officer.position;
		Run("seconds 1");
		// The officer moving over one second shows that the battle runs again after the resume
		// click.
		Assert.NotEqual(at, officer.position);

		Fight(() => PlayerPrefs.HasKey("minecurrentscore"));
		int score = Find<SpawnPoint>("SpawnPoint").GetScore();
		Assert.NotEqual(0, score);
		// The mine score saved at the end of the battle must appear on the board scene.
		Scenes.Open("14");
		Assert.Contains("Label [432,234 460x60] " + score, Engine.screen);
	}

	[Fact]
	public void ThePauseMenuMutesInvertsRestartsTheMissionOfTheLevelKeyAndQuits()
	{
		Mission("10", "");
		Run("key Escape", "click 512 534", "frames 1");
		Assert.Equal("mission_harbour", Level);
		Assert.False(Shown("Paused"));
		Assert.Equal(1f, Time.timeScale);

		var orbit = Find<MouseOrbit>("Camera");
		FieldInfo invert = typeof(MouseOrbit).GetField("isInvert", BindingFlags.NonPublic | BindingFlags.Instance);
		// These two clicks toggle mute and camera inversion; isInvert is private and read through
		// reflection. Clicking both again restores volume 1 and no inversion.
		Run("key Escape", "click 512 269", "click 512 329");
		Assert.Equal(0f, AudioListener.volume);
		Assert.True((bool)invert.GetValue(orbit));
		Run("click 512 269", "click 512 329");
		Assert.Equal(1f, AudioListener.volume);
		Assert.False((bool)invert.GetValue(orbit));

		SpawnPoint before = Find<SpawnPoint>("SpawnPoint");
		PlayerPrefs.SetString("level", "harbour");
		// With the level key now harbour, restart loads a new mission_harbour, seen as a different
		// SpawnPoint, and unpauses.
		Run("click 512 534", "frames 1");
		Assert.Equal("mission_harbour", Level);
		Assert.NotSame(before, Find<SpawnPoint>("SpawnPoint"));
		Assert.Equal(1f, Time.timeScale);

		// A second Escape resumes, so gamePause is false. The quit click then goes to StartMenu,
		// also unpaused, and a later mission still draws its score.
		Run("key Escape", "frames 1", "key Escape", "seconds 1");
		Assert.False(Global.gamePause);
		Run("key Escape", "click 617 458");
		Assert.Equal("StartMenu", Level);
		Assert.False(Global.gamePause);
		Mission("7", "mine");
		Assert.True(Shown("Score"));
	}

	[Fact]
	public void AmmoIsInfiniteInSkirmishHealthScalesTheBarAndOnceTheCannonIsLostTheLoseScreenShowsAndEscapeNoLongerPauses()
	{
		PlayerPrefs.SetInt("gamemode", 1);
		Mission("7", "mine");
		Assert.Contains("Label [626,682 500x60] infinite", Engine.screen);

		float total = Global.player_total_health_current;
		// Dividing by player_defence_current makes the loss a quarter of the total, so the bar
		// shrinks from 500 to 375 wide.
		GameObject.Find("mainPlayer").SendMessage("ApplyDamage", total / 4f / Global.player_defence_current);
		Run("frames 1");
		Assert.Contains("Texture [512,728 375x10] Line", Engine.screen);

		GameObject.Find("mainPlayer").SendMessage("ApplyDamage", total);
		// Once the cannon is lost, Escape no longer pauses: timeScale stays 1 and the lose
		// screen's Replay shows instead.
		Run("frames 2", "key Escape", "frames 1");
		Assert.DoesNotContain("Label [52,638 460x60] Score", Engine.screen);
		Assert.False(Shown("Paused"));
		Assert.True(Shown("Replay"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void AWonMissionContinuesToTheNextPreviewByTheLevelKeyAndASurrenderReplays()
	{
		Mission("10", "harbour");
		Win();
		// The continue click follows the level key: harbour leads to PreviewChina and sets the key
		// to china, and shark leads to Credits and sets skirmunlock.
		Run("click 512 558");
		Assert.Equal("PreviewChina", Level);
		Assert.Equal("china", PlayerPrefs.GetString("level"));

		Mission("11", "shark");
		Win();
		Run("click 512 558");
		Assert.Equal("Credits", Level);
		Assert.Equal(1, PlayerPrefs.GetInt("skirmunlock"));

		Mission("9", "china");
		Global.player_ammo_amount = 1;
		// With one round of ammo, the fire button brings up the surrender screen, whose replay
		// click reloads mission_china with a new SpawnPoint.
		Run("seconds 2", "press UseFireButton", "frames 1");
		SpawnPoint before = Find<SpawnPoint>("SpawnPoint");
		Run("click 322 558", "frames 1");
		Assert.Equal("mission_china", Level);
		Assert.NotSame(before, Find<SpawnPoint>("SpawnPoint"));
	}
}
