/*
 * Drives gunpowder, store purchases and rewarded ads on the menu scene, with ServerTest supplying
 * the server record and the captured log. Pressing a button starts a purchase, which adds its SKU
 * to the static request lists of GoogleIAB and AmazonIAP. Pay then raises the success event for a
 * SKU, after which coins, diamonds or flags are granted and consumables consumed. The constructor
 * empties those lists and Dispose resets the next ad result, because both are static and would
 * otherwise carry over between tests.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>Gunpowder, the store and the ads, through the host's menu scene and typed commands.</summary>
public class ShopTests : ServerTest
{
	public ShopTests()
	{
		GoogleIAB.requestedSkus.Clear();
		GoogleIAB.consumedSkus.Clear();
		AmazonIAP.requestedSkus.Clear();
	}

	public override void Dispose()
	{
		base.Dispose();
		// A test may leave Skipped or Failed as the next result; Finished is put back for the
		// following test.
		Advertisement.nextResult = ShowResult.Finished;
	}

	static void Open()
	{
		Scenes.Open("");
		Run("frames 3");
	}

	static string Text(string label)
	{
		return Find<UILabel>(label).text;
	}

	static void Pay(string sku)
	{
		// Nothing is granted unless a test calls this, which is how the unpaid cases are tested.
		GoogleIAB.RaisePurchaseSucceeded(sku);
	}

	[Fact]
	public void GunpowderStartsFullCountsDownAndRefillsAfterTheWait()
	{
		Open();
		Assert.Equal("GUNPOWDER: 5", Text("livesTextLabel"));
		Assert.Equal("", Text("lifeTimerLabel"));
		// Using a life drops gunpowder to 4 and starts a 20-minute wait, shown as 19:59 after a
		// frame.
		Find<LifeTimerNew>("LifeTimer").UseLife();
		Run("frames 1");
		Assert.Equal("GUNPOWDER: 4", Text("livesTextLabel"));
		Assert.Equal("19:59", Text("lifeTimerLabel"));
		// lifeRefillTime holds the ticks at which the next charge is due. Setting it to now
		// refills to 5, clears the timer and writes "0" back.
		PlayerPrefs.SetString("lifeRefillTime", DateTime.Now.Ticks.ToString());
		Run("frames 2");
		Assert.Equal("GUNPOWDER: 5", Text("livesTextLabel"));
		Assert.Equal("", Text("lifeTimerLabel"));
		Assert.Equal("0", PlayerPrefs.GetString("lifeRefillTime"));

		//three waits passed while the game was closed: three come back and the fourth runs on
		PlayerPrefs.SetInt("lifeamount", 1);
		// With a charge due 45 minutes ago, charges arrive at −45, −25 and −5 minutes, taking 1 to
		// 4, and the next is due in 15 minutes, shown as 14:59.
		PlayerPrefs.SetString("lifeRefillTime", DateTime.Now.AddMinutes(-45).Ticks.ToString());
		Run("frames 2");
		Assert.Equal("GUNPOWDER: 4", Text("livesTextLabel"));
		Assert.Equal("14:59", Text("lifeTimerLabel"));
	}

	[Fact]
	public void WithNoGunpowderTheBattleWaitsAndOnlyAPaidResupplyFillsIt()
	{
		Open();
		PlayerPrefs.SetInt("lifeamount", 0);
		// With no gunpowder, resupply requests fillup, and Play neither loads a scene nor starts
		// the loading tween.
		Run("press unionButton", "press 0contmine", "press resupplyButton", "press PlayButton", "frames 2");
		Assert.Equal(new[] { Global.bundlePrefix + "fillup" }, GoogleIAB.requestedSkus.ToArray());
		Assert.Equal("GUNPOWDER: 0", Text("livesTextLabel"));
		Assert.False(Global.isInGame);
		Assert.Equal("", Application.loadedLevelName);
		Assert.Equal(0, Find<TweenPosition>("loadingPanelTween").playCount);

		// Once fillup is paid, gunpowder is 5, the resupply button hides, and fillup is recorded
		// as consumed.
		Pay(Global.bundlePrefix + "fillup");
		Run("frames 1");
		Assert.Equal("GUNPOWDER: 5", Text("livesTextLabel"));
		Assert.Null(GameObject.Find("resupplyButton"));
		Assert.Equal(new[] { Global.bundlePrefix + "fillup" }, GoogleIAB.consumedSkus.ToArray());
	}

	[Fact]
	public void OutOfGunpowderTheReturnToTheMenuShowsItsScreenAndBackClosesIt()
	{
		Open();
		PlayerPrefs.SetInt("lifeamount", 0);
		// With lifeamount at 0, unhidebackbutton passes through BlankScene to the gunpowder
		// screen; Escape then closes it and returns to levelselect.
		Find<CManager>("LevelManager").ButtonPressed("unhidebackbutton"); //as a battle's exit sends it
		Run("seconds 1");
		Assert.Equal("BlankScene", Application.loadedLevelName);
		Assert.True(Find<TweenPosition>("gunpowderScreen").isForward);
		Assert.Equal("gunpowdernagscreen", Global.currentScreen);
		Run("key Escape");
		Assert.False(Find<TweenPosition>("gunpowderScreen").isForward);
		Assert.Equal("levelselect", Global.currentScreen);
	}

	[Fact]
	public void ALockedBattlePaidForUnlocksAndOpensItsInfoPanel()
	{
		Open();
		Run("press unionButton", "press 5conthill");
		// The SKU requested by the locked thumbnail is paid, which sets extralevels and asks the
		// grid to reposition. Pressing the thumbnail again opens its info panel without a second
		// request.
		Pay(GoogleIAB.requestedSkus[0]);
		Assert.Equal(1, PlayerPrefs.GetInt("extralevels"));
		Assert.True(Find<UIGrid>("Grid").repositionNow);
		Run("frames 1", "press 5conthill");
		Assert.Single(GoogleIAB.requestedSkus);
		Assert.Equal(Language.Get("MAP_PICKETTSHILL_NAME"), Text("title"));
		Assert.True(Find<TweenPosition>("LevelInfoPanel").isForward);
	}

	[Fact]
	public void EveryStoreButtonStartsItsPurchaseUnpaidGrantsNothingAndOwnedIsNotBoughtAgain()
	{
		server.Record("")["player_cannon_coins"] = 50;
		Open();
		// The item data request made on open is not a purchase, so AmazonIAP.requestedSkus is
		// still empty after the Google buttons.
		Assert.Contains("AmazonIAP: item data requested for am_adremove", log.ToString());
		// Twelve buttons give eleven requests, since restorepurchbutton adds no SKU. None of the
		// purchases is paid, so coins, diamonds, flags and the record are unchanged.
		foreach(string id in new[] { "removeads", "triple", "levels", "mega", "sack", "saddle", "chest", "wagon", "stage", "train", "sackdia", "restorepurch" })
			Run("press " + id + "button");
		Run("frames 3");
		string p = Global.bundlePrefix;
		Assert.Equal(new[] { p + "removeads", p + "triplegains", p + "extralevels", p + "megapack", "cd_coins_400m", "cd_coins_1000m",
			"cd_coins_3000m", "cd_coins_10000m", "cd_coins_30000m", "cd_coins_100000m", "sackdia" }, GoogleIAB.requestedSkus.ToArray());
		Assert.Equal("50", Text("coinTextLabel"));
		Assert.Equal("0", Text("diamondsTextLabel"));
		Assert.Equal(50, server.Record("")["player_cannon_coins"]);
		foreach(string flag in new[] { "removeads", "triplegains", "extralevels", "megapack" })
			Assert.Equal(0, PlayerPrefs.GetInt(flag));
		Assert.False(Global.triplegains);
		Assert.Empty(AmazonIAP.requestedSkus);

		//the Amazon build's buttons, and the nag screens' buttons
		foreach(string item in new[] { "removeads", "triplegains", "extralevels", "megapack", "100", "300", "800", "2000" })
			Run("press amazon" + item);
		Assert.Equal(new[] { "am_adremove", "am_triplegains", "am_extralevels", "am_megapack", "am_coins_100", "am_coins_300",
			"am_coins_800", "am_coins_2000" }, AmazonIAP.requestedSkus.ToArray());
		GoogleIAB.requestedSkus.Clear();
		Run("press removeNowButton", "press tripleRewardsNowButton", "press extraLevelsNowButton", "press getsomenowButton");
		// The nag screens' buttons request the same SKUs as the store, with getsomenowButton
		// asking for fillup.
		Assert.Equal(new[] { p + "removeads", p + "triplegains", p + "extralevels", p + "fillup" }, GoogleIAB.requestedSkus.ToArray());
		Find<CManager>("LevelManager").SetCurrentScreen("triplenagscreen");
		Run("press tripleRewardsCloseButton");
		Assert.False(Find<TweenPosition>("tripleNagTween").isForward);
		Assert.Equal("levelselect", Global.currentScreen);

		GoogleIAB.requestedSkus.Clear();
		// Once triplegains is paid and the other three flags are set, the four owned-item buttons
		// request nothing.
		Pay(p + "triplegains");
		foreach(string flag in new[] { "removeads", "extralevels", "megapack" })
			PlayerPrefs.SetInt(flag, 1);
		Run("press removeadsbutton", "press triplebutton", "press levelsbutton", "press megabutton");
		Assert.Empty(GoogleIAB.requestedSkus);
		Assert.True(Global.triplegains);
	}

	[Fact]
	public void APaidCoinPackOrDiamondSackAddsItsAmountAndSendsIt()
	{
		server.Record("")["player_cannon_coins"] = 50;
		server.Record("")["player_diamonds"] = 2;
		Open();
		Run("press chestbutton", "press sackdiabutton");
		// The chest pack adds 3000 to 50 and the diamond sack adds 300 to 2, giving 3050 and 302
		// on the labels and in the server record; both SKUs are consumed in order.
		Pay("cd_coins_3000m");
		Pay("sackdia");
		Run("frames 3");
		Assert.Equal("3050", Text("coinTextLabel"));
		Assert.Equal("302", Text("diamondsTextLabel"));
		Assert.Equal(3050, server.Record("")["player_cannon_coins"]);
		Assert.Equal(302, server.Record("")["player_diamonds"]);
		Assert.Equal(new[] { "cd_coins_3000m", "sackdia" }, GoogleIAB.consumedSkus.ToArray());
	}

	[Fact]
	public void AFinishedAdGivesTheCoinsAndSendsThemAndClosingBringsTheFlagsBack()
	{
		server.Record("")["player_cannon_coins"] = 250;
		Open();
		// A finished ad adds 1000 to 250, giving 1250, and hides the flags and the persistent
		// panel while the results panel is out; closing it brings them back.
		Run("press earnCoinsButton", "frames 3");
		Assert.Equal("1000 coins earned.", Text("earnedResultsLabel"));
		Assert.True(Find<TweenPosition>("earnedResultsPanel").isForward);
		Assert.Null(GameObject.Find("leftFlag"));
		Assert.False(Find<TweenPosition>("PersistanPanel").isForward);
		Assert.Equal("1250", Text("coinTextLabel"));
		Assert.Equal(1250, server.Record("")["player_cannon_coins"]);

		Run("press earnedCloseButton");
		Assert.False(Find<TweenPosition>("earnedResultsPanel").isForward);
		Assert.NotNull(GameObject.Find("leftFlag"));
		Assert.NotNull(GameObject.Find("rightFlag"));
		Assert.True(Find<TweenPosition>("PersistanPanel").isForward);
	}

	[Fact]
	public void ASkippedOrFailedAdShowsItsMessageAndGivesNothing()
	{
		Open();
		// Each result sets its own message; neither grants coins, so the label and the record stay
		// 0.
		Advertisement.nextResult = ShowResult.Skipped;
		Run("press earnCoinsButton");
		Assert.Equal("Video was skipped.", Text("earnedResultsLabel"));
		Advertisement.nextResult = ShowResult.Failed;
		Run("press earnCoinsButton", "frames 3");
		Assert.Equal("Video failed to load, please try later.", Text("earnedResultsLabel"));
		Assert.Equal("0", Text("coinTextLabel"));
		Assert.Equal(0, server.Record("")["player_cannon_coins"]);
	}

	[Fact]
	public void TheEarnButtonFollowsReadinessAndAPlainAdOnlyLogs()
	{
		Open();
		Assert.NotNull(GameObject.Find("earnCoinsButton"));
		Run("press unityAdButton");
		// The plain ad only writes its result, Finished, on a line of its own; the results panel
		// never plays and no coins are given.
		Assert.Contains(Environment.NewLine + "Finished" + Environment.NewLine, log.ToString());
		Assert.Equal(0, Find<TweenPosition>("earnedResultsPanel").playCount);
		Assert.Equal(0, Global.player_cannon_coins);

		//no ad ready (the stand-in has no call for it)
		typeof(Advertisement).GetProperty("isInitialized").SetValue(null, false);
		Run("frames 1");
		Assert.Null(GameObject.Find("earnCoinsButton"));
	}
}
