/*
 * Drives the menu scene through typed commands and checks its labels, tweens, PlayerPrefs and
 * Global fields, with or without a local GameServer holding the player's record. A test may first
 * call Serve, which starts the server and publishes its Url in GAME_SERVER_URL, then Open, and
 * only after that presses buttons or keys. Tests that skip Serve check the defaults and the
 * server-error path instead. Console output goes into log from construction to Dispose, so tests
 * can search what the game wrote; Dispose then restores the console, clears the variable and stops
 * the server.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The menu jobs, through the host's menu scene and typed commands, with the server stand-in.</summary>
public class MenuTests : HostTest
{
	/// <summary>
	/// Receives everything written to Console during one test; tests search it for "Exception", a
	/// group's settings text and "Application.Quit".
	/// </summary>
	readonly StringWriter log = new StringWriter();
	/// <summary>
	/// The writer that was current before the test, put back in Dispose so later output reaches the
	/// real console again.
	/// </summary>
	readonly TextWriter console = Console.Out;
	/// <summary>
	/// Null unless the test called Serve; Dispose only stops it when set.
	/// </summary>
	GameServer server;

	public MenuTests()
	{
		// Redirected in the constructor, before any scene opens, so output from the menu's first
		// frame is captured too.
		Console.SetOut(log);
	}

	public override void Dispose()
	{
		// base.Dispose runs first, then the console, the environment variable and the server are
		// undone, so no test sees the previous test's server URL.
		base.Dispose();
		Console.SetOut(console);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
		if(server != null)
			server.Dispose();
	}

	GameServer Serve()
	{
		// Every test here calls this before Open, so the URL is already in place when the menu
		// loads the record; a second call would replace the field and leave the first server
		// undisposed.
		server = new GameServer(0);
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
		return server;
	}

	static void Open()
	{
		// Three frames let the menu's start-up fill its labels and thumbnails before any assertion
		// reads them.
		Scenes.Open("");
		Run("frames 3");
	}

	static string Text(string label)
	{
		return Find<UILabel>(label).text;
	}

	static string Thumb(string thumb, string label)
	{
		// GameObject.Find only sees active objects and returns null otherwise, so a thumbnail that
		// is not found or is inactive fails here with a NullReferenceException rather than an
		// assertion message.
		return GameObject.Find(thumb).transform.Find(label).GetComponent<UILabel>().text;
	}

	static CManager Manager
	{
		// Looked up afresh on every use, so after a scene reload it returns the new CManager
		// rather than one from the unloaded scene.
		get { return Find<CManager>("LevelManager"); }
	}

	[Fact]
	public void TheMenuOpensWithTheStringsTheBattleListAndThePlayersRecord()
	{
		// The record's 1234 coins must reach coinTextLabel. totalWaves is zeroed first so the 500
		// asserted later can only come from Open, which the no-server test below shows does not
		// happen without the server.
		Serve().Record("")["player_cannon_coins"] = 1234;
		Global.totalWaves = 0;
		Open();
		Assert.Equal("Play", Text("playButtonLabel"));
		// Seven thumbnails; the first-level ones show wave and score 0 and an empty lock label,
		// while the three bonus battles read LOCKED because extralevels is unset.
		Assert.Equal(7, GameObject.Find("Grid").transform.childCount);
		Assert.Equal("Cross Keys", Thumb("1contchina", "Label"));
		Assert.Equal("WAVE: 0", Thumb("1contchina", "WaveLabel"));
		Assert.Equal("SCORE: 0", Thumb("1contchina", "LeaderboardLabel"));
		Assert.Equal("", Thumb("1contchina", "LockedLabel"));
		foreach(string bonus in new[] { "4contshark", "5conthill", "6contcharge" })
			Assert.Equal("LOCKED", Thumb(bonus, "LockedLabel"));
		// On open the menu writes NewUserTest and UserGroup, the latter matching Global.userGroup;
		// the returning-player theory below presets these same keys.
		Assert.Equal(666, PlayerPrefs.GetInt("NewUserTest"));
		Assert.Equal(Global.userGroup, PlayerPrefs.GetInt("UserGroup"));
		Assert.Equal(500, Global.totalWaves);
		Assert.Equal(5, Global.defence_level_diamond_cost_one);
		Assert.Equal("1234", Text("coinTextLabel"));
		// At damage level 0 the label shows 100 and the next level 125; compare 125 and 150 at
		// level 1 in the purchase test.
		Assert.Equal("100", Text("damAmountLabel"));
		Assert.Equal("125", Text("damIncLabel"));
	}

	[Fact]
	public void WithoutTheServerTheMenuOpensWithTheDefaultsAndNothingThrows()
	{
		// Both values are preset, to 0 and -1, and must come out unchanged, showing nothing was
		// loaded from a server; defence_level_cost_one still has its default of 200.
		Global.totalWaves = 0;
		Global.defence_level_diamond_cost_one = -1;
		Open();
		Run("frames 3");
		// Failures are looked for as the word Exception in the captured console output over the
		// six frames run.
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.Equal(0, Global.totalWaves);
		Assert.Equal(-1, Global.defence_level_diamond_cost_one);
		Assert.Equal(200, Global.defence_level_cost_one);
		Assert.Equal("0", Text("coinTextLabel"));
		Assert.Equal(7, GameObject.Find("Grid").transform.childCount);
	}

	[Theory]
	[InlineData(1, "Group A")]
	[InlineData(2, "Group B")]
	public void AReturningPlayerKeepsTheGroupChosenBefore(int group, string settings)
	{
		Serve();
		// With NewUserTest already at 666 and a group stored, the menu keeps that group instead of
		// choosing one, and the group's settings text, "Group A" or "Group B", must appear in the
		// log.
		PlayerPrefs.SetInt("NewUserTest", 666);
		PlayerPrefs.SetInt("UserGroup", group);
		Open();
		Assert.Equal(group, Global.userGroup);
		Assert.Equal(group, PlayerPrefs.GetInt("UserGroup"));
		Assert.Contains(settings, log.ToString());
	}

	[Fact]
	public void ChoosingAnOpenBattleShowsItsInfoPanel()
	{
		Serve();
		Open();
		// The side button leads to the battle list, where pressing the mine thumbnail fills the
		// info panel from Language and swaps the two panels' tweens.
		Run("press unionButton", "press 0contmine");
		Assert.Equal("The Mine", Text("title"));
		Assert.Equal(Language.Get("MAP_MINE_DESC"), Text("description"));
		Assert.Equal("mine", Find<UITexture>("image").mainTexture.name);
		Assert.True(Find<TweenPosition>("LevelInfoPanel").isForward);
		Assert.False(Find<TweenPosition>("ChooseABattlePanel").isForward);
	}

	[Fact]
	public void ALockedBattleStartsThePurchaseWhichStaysUnpaidAndTheBattleLocked()
	{
		Serve();
		// requestedSkus is static and survives between tests, so it is cleared before the purchase
		// is expected to add exactly one entry.
		GoogleIAB.requestedSkus.Clear();
		Open();
		// No purchase success is raised here, so the extralevels flag stays 0 and the info panel
		// tween never plays.
		Run("press unionButton", "press 5conthill", "frames 2");
		Assert.Equal(new[] { Global.bundlePrefix + "extralevels" }, GoogleIAB.requestedSkus.ToArray());
		Assert.Equal(0, Find<TweenPosition>("LevelInfoPanel").playCount);
		Assert.Equal(0, PlayerPrefs.GetInt("extralevels"));
		Assert.Equal("LOCKED", Thumb("5conthill", "LockedLabel"));
	}

	[Theory]
	[InlineData("Picketts_Hill", "")]
	[InlineData("valley_2", "valley_2")]
	public void ABattleNamedAtTheStartIsEnteredThroughItsThumbnailItsLockIncluded(string battle, string loaded)
	{
		GoogleIAB.requestedSkus.Clear();
		// There is no Open here; the battle name goes straight to Scenes.Open. Picketts_Hill is
		// locked, so no level loads and the extralevels purchase is requested, while valley_2
		// loads and sets isInGame without any purchase.
		Scenes.Open(battle);
		Assert.Equal(loaded, Application.loadedLevelName);
		Assert.Equal(loaded == "", GoogleIAB.requestedSkus.Contains(Global.bundlePrefix + "extralevels"));
		Assert.Equal(loaded != "", Global.isInGame);
		Assert.Equal(0, PlayerPrefs.GetInt("extralevels"));
	}

	[Fact]
	public void ResettingABattleZeroesItsWaveAndScoreOnItsThumbnail()
	{
		Serve();
		// Wave 3 and score 120 for the valley and wave 2 for the mine, so the reset can be seen to
		// touch only the chosen battle.
		PlayerPrefs.SetInt("contvalley", 3);
		PlayerPrefs.SetInt("valleycurrentscore", 120);
		PlayerPrefs.SetInt("contmine", 2);
		Open();
		// Pressed before any battle is chosen, the reset changes nothing: the valley still shows
		// wave 3.
		Run("press ResetButton");
		Assert.Equal("WAVE: 3", Thumb("3contvalley", "WaveLabel"));
		// Choosing 3contvalley makes it the reset's target. Its contvalley and valleycurrentscore
		// keys go to 0 and its thumbnail redraws, while 0contmine keeps wave 2.
		Run("press unionButton", "press 3contvalley", "press ResetButton");
		Assert.Equal(0, PlayerPrefs.GetInt("contvalley"));
		Assert.Equal(0, PlayerPrefs.GetInt("valleycurrentscore"));
		Assert.Equal("WAVE: 0", Thumb("3contvalley", "WaveLabel"));
		Assert.Equal("SCORE: 0", Thumb("3contvalley", "LeaderboardLabel"));
		Assert.Equal("WAVE: 2", Thumb("0contmine", "WaveLabel"));
	}

	[Fact]
	public void SwitchingTheUpgradeTabShowsThatStatAndItsNextLevel()
	{
		Serve();
		Open();
		// Each press opens a deeper screen; the last one sets currentScreen to cannonscreen, swaps
		// the defence and damage slides and blanks the damage increment label.
		Run("press unionButton", "press UpgradesButton", "press cannonButton", "press cannondefense");
		Assert.Equal("cannonscreen", Global.currentScreen);
		Assert.True(Find<TweenPosition>("cannonDefenseSlide").isForward);
		Assert.False(Find<TweenPosition>("cannonDamageSlide").isForward);
		Assert.Equal("100%", Text("defAmountLabel"));
		Assert.Equal("95%", Text("defIncLabel"));
		Assert.Equal("", Text("damIncLabel"));
	}

	[Theory]
	[InlineData("cannondamage", "player_cannon_damage_level", "damAmountLabel", "200", "damIncLabel")]
	[InlineData("cannondefense", "player_defence_reduction_level", "defAmountLabel", "80%", "defIncLabel")]
	[InlineData("cannonradius", "player_explosion_radius_level", "radAmountLabel", "18", "radIncLabel")]
	[InlineData("cannonrof", "player_rof_level", "rofAmountLabel", "0.6s", "rofIncLabel")]
	public void AStatAtTheLastLevelShowsItsValueAndMax(string tab, string level, string amountLabel, string amount, string incLabel)
	{
		// Level 4 is treated as the last level, the same value that makes cannondambutton refuse
		// with MAX_LEVEL_REACHED below; a single tab press is enough before the labels are read.
		Serve().Record("")[level] = 4;
		Open();
		Run("press " + tab);
		Assert.Equal(amount, Text(amountLabel));
		Assert.Equal("MAX", Text(incLabel));
	}

	[Fact]
	public void BuyingAnUpgradeReadsTheRecordAgainAndRaisesTheStat()
	{
		// With 1000 coins and damage level 1, the labels show 125 and next 150 before anything is
		// bought.
		Serve().Record("")["player_cannon_coins"] = 1000;
		server.Record("")["player_cannon_damage_level"] = 1;
		Open();
		Assert.Equal("125", Text("damAmountLabel"));
		Assert.Equal("150", Text("damIncLabel"));
		// The defence upgrade costs 200, the default defence_level_cost_one: 1000 − 200 leaves
		// 800, defence goes from 100% to 95% at level 1, and no toast plays because the purchase
		// succeeds.
		Run("press UpgradesButton", "press cannonButton", "press cannondefbutton", "frames 3");
		Assert.Equal(1, Global.player_defence_reduction_level);
		Assert.Equal("800", Text("coinTextLabel"));
		Assert.Equal("95%", Text("defAmountLabel"));
		Assert.Equal(0, Find<TweenPosition>("shopToastTween").playCount);
	}

	[Theory]
	[InlineData("cannondambutton", 0, "NOT_ENOUGH_COINS")]
	[InlineData("cannondamdiamondbutton", 0, "NOT_ENOUGH_DIA")]
	[InlineData("cannonammobutton", 0, "NO_COINS_FOR_AMMO")]
	[InlineData("healthbutton", 0, "NO_COINS_FOR_HEALTH")]
	[InlineData("mortarbutton", 0, "NO_COINS_FOR_MORTARS")]
	[InlineData("scopebutton", 0, "NO_COINS_FOR_SCOPE")]
	[InlineData("gatlingdefbutton", 0, "NOT_SUPPORTED")]
	[InlineData("cannondambutton", 4, "MAX_LEVEL_REACHED")]
	public void ARefusedPurchaseShowsItsToastAndChangesNothing(string button, int level, string toast)
	{
		// Coins and diamonds stay 0 in every case, so each button is refused; at damage level 4
		// the damage button refuses for the level instead. Toasts are compared through
		// Language.Get, so the test does not depend on their wording.
		Serve().Record("")["player_cannon_damage_level"] = level;
		Open();
		Run("press " + button, "frames 3");
		Assert.Equal(Language.Get(toast), Text("shopToastLabel"));
		Assert.True(Find<TweenPosition>("shopToastTween").isForward);
		Assert.Equal(0, Global.player_cannon_coins);
		Assert.Equal(level, Global.player_cannon_damage_level);
	}

	[Fact]
	public void WithTheServerDownAPurchaseShowsTheServerErrorToast()
	{
		// Serve is not called and GAME_SERVER_URL is unset, so the purchase gets the server-error
		// toast and the defence level stays 0.
		Open();
		Run("press cannondefbutton", "frames 3");
		Assert.Equal(Language.Get("SERVER_ERROR"), Text("shopToastLabel"));
		Assert.Equal(0, Global.player_defence_reduction_level);
	}

	[Fact]
	public void ATimedUpgradeCountsDownThenChecksAndReadsTheRecord()
	{
		Serve().Record("")["player_cannon_coins"] = 1000;
		// The server holds the upgrade for one second. The first press starts the timed upgrade,
		// and the second, three frames on, shows the wait in the toast and in the countdown label.
		server.UpgradeWait = TimeSpan.FromSeconds(1);
		Open();
		Run("press cannondefbutton", "frames 3", "press cannondefbutton");
		Assert.Equal(Language.Get("UPGRADE_READY_IN") + " 1 " + Language.Get("MINUTES"), Text("shopToastLabel"));
		Assert.Equal("1 " + Language.Get("LEFT"), Text("canDefWaitLabel"));
		Run("frames 1");
		// One frame later the countdown reads 0:59, so the label counts down in minutes and
		// seconds from the minute shown.
		Assert.Equal("0:59 " + Language.Get("LEFT"), Text("canDefWaitLabel"));
		// Changing the record at this point proves that the 777 coins shown at the end were read
		// after the wait, not at the purchase.
		server.Record("")["player_cannon_coins"] = 777;
		// The sleep outlasts the server's one-second wait. The client countdown's private target
		// time is then set to now by reflection, so the next frame ends it without waiting the
		// full minute.
		System.Threading.Thread.Sleep(1100);
		//the server's minute has passed
		typeof(CManager).GetField("cannonDefWaitTargetTime", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Manager, DateTime.Now.Ticks);
		Run("frames 1");
		Assert.Equal("", Text("canDefWaitLabel"));
		Assert.Equal("0", PlayerPrefs.GetString("isWaitingForCanDef"));
		// Once the countdown ends, isWaitingForCanDef is "0", and within 2.5 seconds the ready
		// toast shows and the coins are read again as 777.
		Run("seconds 2.5");
		Assert.Equal(Language.Get("UPGRADE_READY"), Text("shopToastLabel"));
		Assert.Equal("777", Text("coinTextLabel"));
	}

	[Fact]
	public void EscapeGoesBackThroughTheMenuScreens()
	{
		Serve();
		Open();
		// Play refused for want of gunpowder leaves the info panel open, and Back closes it.
		PlayerPrefs.SetInt("lifeamount", 0);
		// lifeamount is zeroed after Open so the menu has already loaded. The refused Play keeps
		// the info panel as the screen that Escape closes.
		Run("press unionButton", "press 0contmine", "press PlayButton", "key Escape");
		Assert.Equal("choosebattle", Global.currentScreen);
		Assert.False(Find<TweenPosition>("LevelInfoPanel").isForward);
		Assert.True(Find<TweenPosition>("ChooseABattlePanel").isForward);
		// Each Escape closes one layer: the shop returns to the battle list and the battle list to
		// the main menu. Two more Escapes from the main menu end on donothing, with the exit
		// question played once.
		Run("frames 3", "press ShopButton", "key Escape");
		Assert.Equal("choosebattle", Global.currentScreen);
		Assert.False(Find<TweenPosition>("shopScreen").isForward);
		Run("frames 3", "key Escape");
		Assert.Equal("mainmenu", Global.currentScreen);
		Assert.True(Find<TweenPosition>("mainMenuScreen").isForward);
		Assert.False(Find<TweenPosition>("ChooseABattlePanel").isForward);
		Run("frames 3", "key Escape", "frames 3", "key Escape");
		Assert.Equal("donothing", Global.currentScreen);
		Assert.Equal(1, Find<TweenPosition>("sureExitScreen").playCount);
	}

	[Theory]
	[InlineData("gamemenu", "sureExitScreenTwo", true, "exitscreentwo")]
	[InlineData("exitscreentwo", "sureExitScreenTwo", false, "gamemenu")]
	[InlineData("levelselect", "chooseScreen", false, "choosebattle")]
	[InlineData("upgradescreen", "choosebattleScreen", true, "choosebattle")]
	[InlineData("cannonscreen", "upgradeScreen", true, "upgradescreen")]
	[InlineData("gatlingscreen", "upgradeScreen", true, "upgradescreen")]
	[InlineData("adsnagscreen", "removeAdNagTween", false, "levelselect")]
	[InlineData("triplenagscreen", "tripleNagTween", false, "levelselect")]
	[InlineData("extralevelsnagscreen", "levelsNagTween", false, "levelselect")]
	[InlineData("gunpowdernagscreen", "gunpowderScreen", false, "levelselect")]
	[InlineData("gunpowdertwonagscreen", "gunpNagScreen", false, "levelselect")]
	public void EscapeOnEachScreenGoesBackAsTheSwitchSays(string screen, string tween, bool forward, string back)
	{
		Open();
		// SetCurrentScreen puts the manager directly on the given screen without playing anything,
		// so the only tween checked is the one Escape plays: its direction and a play count of
		// exactly 1.
		Manager.SetCurrentScreen(screen);
		Run("key Escape");
		// GetField without binding flags finds only public fields, so every tween named in the
		// data must be a public CManager field.
		var played = (UITweener)typeof(CManager).GetField(tween).GetValue(Manager);
		Assert.Equal(back, Global.currentScreen);
		Assert.Equal(forward, played.isForward);
		Assert.Equal(1, played.playCount);
	}

	[Fact]
	public void ChoosingASideSavesTheTeam()
	{
		Serve();
		Open();
		// Either side button saves its team string and moves to the battle list; pressing the
		// other side later overwrites the saved team.
		Run("press confedButton");
		Assert.Equal("confederate", PlayerPrefs.GetString("team"));
		Assert.Equal("choosebattle", Global.currentScreen);
		Run("press unionButton");
		Assert.Equal("union", PlayerPrefs.GetString("team"));
	}

	[Fact]
	public void TheShopToastHidesAfterEightSecondsAndTheCountersFollow()
	{
		// Seven diamonds and no coins make the damage purchase refuse, which raises the toast
		// whose timing is checked.
		Serve().Record("")["player_diamonds"] = 7;
		Open();
		Run("press cannondambutton", "frames 1");
		Assert.True(Find<TweenPosition>("shopToastTween").isForward);
		// At 7.5 seconds the toast is still forward; after 0.6 more, 8.1 in all, it has gone back.
		Run("seconds 7.5");
		Assert.True(Find<TweenPosition>("shopToastTween").isForward);
		Run("seconds 0.6");
		Assert.False(Find<TweenPosition>("shopToastTween").isForward);
		Assert.Equal("7", Text("diamondsTextLabel"));
		Assert.Equal("GUNPOWDER: 5", Text("livesTextLabel"));
		// GameObject.Find sees only active objects, so null means the resupply button is hidden
		// while gunpowder is 5. Dropping lifeamount to 0 shows the button within a frame, and the
		// label follows.
		Assert.Null(GameObject.Find("resupplyButton"));
		PlayerPrefs.SetInt("lifeamount", 0);
		Run("frames 1");
		Assert.Equal("GUNPOWDER: 0", Text("livesTextLabel"));
		Assert.NotNull(GameObject.Find("resupplyButton"));
	}

	[Fact]
	public void QuitFromTheExitQuestionQuitsTheGame()
	{
		Serve();
		Open();
		// Escape on the main menu opens the exit question. QuitButton then calls Application.Quit,
		// which the host records both in the log and in Engine.quit.
		Run("key Escape");
		Assert.Equal(1, Manager.sureExitScreen.playCount);
		Run("press QuitButton");
		Assert.Contains("Application.Quit", log.ToString());
		Assert.True(Engine.quit);
	}
}
