/*
 * Plays whole battles by opening scenes, pressing buttons and stepping simulated time, then checks
 * UI labels, Global statics, PlayerPrefs and the server record. The helpers find components by
 * type, kill enemies by sending each a huge ApplyDamage, and step a fight one second at a time
 * until the wave ends. Each test seeds the server record or PlayerPrefs before Scenes.Open, so the
 * values are in place when the scene starts. Run, Find, server and log come from the base class
 * chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// A whole battle through the host: the wave cycle, the results and XP, the rewards, winning,
/// surrender, skirmish, and saving a run, with the player's record on the server stand-in.
/// </summary>
public class WaveTests : ServerTest
{
	static CManager Manager
	{
		// Looked up by name on every access, so it always reads the current scene's object.
		get { return Find<CManager>("LevelManager"); }
	}

	static string Message
	{
		get { return Find<UILabel>("ingamemessageLabel").text; }
	}

	static T[] All<T>() where T : Component
	{
		// Unity's FindObjectsOfType returns only active objects, so destroyed or disabled enemies
		// drop out of later calls.
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	// The enemies given, killed in one frame.
	static void Kill(IEnumerable<Component> enemies)
	{
		// ToArray evaluates deferred sequences such as Take(2) once, before any damage lands. The
		// two frames after it give the game time to react to the deaths.
		foreach(Component enemy in enemies.ToArray())
			enemy.SendMessage("ApplyDamage", 1e6f);
		Run("frames 2");
	}

	static Component[] Enemies()
	{
		// Any type whose name ends in DamageReceiver counts, so DamageReceiver,
		// OfficerDamageReceiver and CannonDamageReceiver are all enemies, while the player's
		// receiver is left out.
		return All<MonoBehaviour>().Where(m => m.GetType().Name.EndsWith("DamageReceiver") && !(m is PlayerDamageReceiver)).ToArray();
	}

	// Kills every enemy each second until the wave's end has opened the results or ended the level.
	static void Fight(SpawnPoint spawn)
	{
		// Capped at 60 simulated seconds. The loop stops early once gamePause is set or GetState
		// returns true. Each second passes before the kill so that new groups have time to spawn.
		for(int t = 0; t < 60 && !Global.gamePause && !spawn.GetState(); t++)
		{
			Run("seconds 1");
			Kill(Enemies());
		}
	}

	// The menu, the union side and the mine battle chosen, then Play.
	static SpawnPoint Play()
	{
		// 0contmine is the mine battle's thumb, the same one that shows a saved run's wave and
		// score.
		Run("press unionButton", "press 0contmine", "press PlayButton", "frames 3");
		return Find<SpawnPoint>("SpawnPoint");
	}

	[Fact]
	public void AWaveEndsWithTheAdAndTheResultsWithItsLevelUpDiamondAndNextWaveUsesGunpowder()
	{
		server.Record("")["currentXP"] = 45;
		server.Record("")["player_health_pack_amount"] = 2;
		server.Record("")["player_mortar_amount"] = 2;
		Scenes.Open("mine_1");
		SpawnPoint spawn = Find<SpawnPoint>("SpawnPoint");
		// Firing, healing and using the mortar each spend one, which leaves ammo at 4999 and
		// health packs and mortars at 1 in the saved record below.
		Run("seconds 4", "press UseFireButton", "press UseHealthButton", "press UseMortarButton");
		Assert.Equal("Wave 1 incoming! Defeat 3 groups", Message);
		Assert.Single(All<SeekerLoopingOfficer>());
		// Kept so the next wave's damage can be compared against it.
		float cannonDamage = Global.cannon_current_damage;

		Fight(spawn);

		Assert.Equal("WAVE 1\ncomplete", Message);
		Assert.Contains("Chartboost: interstitial shown", log.ToString());
		Assert.True(Manager.resultsPanelTween.isForward);
		Assert.Null(GameObject.Find("ContWaveButton"));
		Assert.Equal(Global.player_cannon_coins.ToString(), Manager.coinsEarnedLabel.text);
		Assert.Equal("20", Manager.xpEarnedLabel.text);
		// 45 + 20 XP passes level 1's 50: the level-up diamond shows on this wave's results.
		Assert.True(Manager.earnedDiamondObj.activeSelf);
		Assert.Equal("1", Manager.levelNumLabel.text);
		// 45 + 20 = 65 XP, and 65 - 50 leaves 15, which is shown against 80 and also saved below
		// as currentXP.
		Assert.Equal(15f / 80f, Manager.xpSlider.value, 4);
		// These frames let the wave-end save reach the server record before it is read.
		Run("frames 3");
		var record = server.Record("");
		Assert.Equal(new long[] { Global.player_cannon_coins, 15, 1, 1, 4999, 1, 1 },
			new[] { record["player_cannon_coins"], record["currentXP"], record["currentLevel"], record["player_diamonds"],
			record["player_ammo_amount"], record["player_health_pack_amount"], record["player_mortar_amount"] });

		Run("press NextWaveButton");

		// Starting the next wave spends gunpowder, and the test expects 3 left afterwards.
		Assert.Equal(3, PlayerPrefs.GetInt("lifeamount"));
		Assert.False(Global.gamePause);
		Assert.Equal("WAVE 2 incoming!\n Defeat 4 groups", Message);
		// The damage grows by a factor of 1 plus the level's increase; an increase of 0.1, for
		// example, makes it 1.1 times as large.
		Assert.Equal(cannonDamage * (1f + Global.mine_cannon_damage_increase), Global.cannon_current_damage, 3);
		Run("seconds 2");
		// The level's increase of 0 keeps a musket's 1 s between shots.
		Assert.Equal(1f, All<DamageReceiver>().First().GetComponent<MachineGun>().reloadTime);
	}

	[Theory]
	[InlineData(false, new[] { 1, 4, 2, 5, 10 })]
	[InlineData(true, new[] { 3, 12, 6, 15, 30 })]
	public void EveryComboPaysItsScoreAndCoinsTheThirdWaveADiamondAndOnlyRemoveadsSkipsTheAd(bool paid, int[] coins)
	{
		Scenes.Open("");
		Run("frames 3");
		if(paid)
		{
			// Triplegains triples every combo's coins, so the unpaid row 1, 4, 2, 5, 10 becomes 3,
			// 12, 6, 15, 30.
			GoogleIAB.RaisePurchaseSucceeded(Global.bundlePrefix + "triplegains");
			GoogleIAB.RaisePurchaseSucceeded(Global.bundlePrefix + "removeads");
		}
		// A run saved at the end of wave 2, as SaveCurrentWave writes it, with the level's starting stats.
		PlayerPrefs.SetInt("contmine", 2);
		// Each Global field named mine_X_starting_Y becomes the key X_current_Ymine. For example,
		// mine_officer_starting_health gives officer_current_healthmine; Substring(5) drops the
		// "mine_" prefix.
		foreach(FieldInfo f in typeof(Global).GetFields())
			if(f.Name.StartsWith("mine_") && f.Name.Contains("_starting_"))
				PlayerPrefs.SetFloat(f.Name.Substring(5).Replace("_starting_", "_current_") + "mine", (float)f.GetValue(null));
		SpawnPoint spawn = Play();
		var earned = new List<int>();
		int paidOut = 0;
		// Records how many coins each kill batch earned, as the difference from the total after
		// the previous batch.
		Action<IEnumerable<Component>> combo = enemies =>
		{
			Kill(enemies);
			earned.Add(Global.player_cannon_coins - paidOut);
			paidOut = Global.player_cannon_coins;
		};

		// A squad and a cannon come first, then a squad every 9 seconds, five in all.
		Run("seconds 1.5");
		combo(All<DamageReceiver>().Take(2));
		// Clearing the rest of the squad together with the officer and the cannon counts as the
		// second combo.
		combo(All<DamageReceiver>().Concat<Component>(All<OfficerDamageReceiver>()).Concat(All<CannonDamageReceiver>()));
		Run("seconds 9");
		combo(All<DamageReceiver>().Take(3));
		Run("seconds 9");
		combo(All<DamageReceiver>());
		Run("seconds 18");
		combo(Enemies());
		Assert.Equal(26, Global.currentXP);
		// The 26 XP plus the five combo scores give 2426, the figure the score label shows.
		Assert.Equal(26 + 200 + 400 + 300 + 500 + 1000, spawn.GetScore());
		Assert.Equal(coins, earned);
		Assert.Equal(1, Global.player_diamonds);
		Run("seconds 1");
		Assert.Equal("SCORE: 2426", Find<UILabel>("GameScoreLabel").text);
		Assert.Equal("1", Find<UILabel>("GameDiamondsLabel").text);

		Run("seconds 3");

		// Each of the three groups adds 25 on top of the combos. Unpaid, that is 22 + 75 = 97.
		Assert.Equal(coins.Sum() + 3 * 25, Global.player_cannon_coins);
		Assert.Equal((coins.Sum() + 3 * 25).ToString(), Manager.coinsEarnedLabel.text);
		Assert.False(Manager.earnedDiamondObj.activeSelf);
		Assert.Equal(1, server.Record("")["player_diamonds"]);
		// The interstitial shows only when removeads has not been bought.
		Assert.Equal(!paid, log.ToString().Contains("Chartboost: interstitial shown"));
	}

	[Fact]
	public void WinningTheLastWavePaysAThousandCoinsUnlocksTheNextBattleAndClearsTheRun()
	{
		Scenes.Open("mine_1");
		SpawnPoint spawn = Find<SpawnPoint>("SpawnPoint");
		Run("seconds 4");
		// One wave to win, set after the menu has applied the server's settings.
		Global.totalWaves = 1;

		Fight(spawn);

		Assert.Equal("victory!\nYou beat all waves", Message);
		Assert.True(spawn.cameraWin.enabled);
		Assert.False(spawn.mainCamera.enabled);
		// The wave's combos paid 20.
		Assert.Equal(1020, Global.player_cannon_coins);
		Assert.Equal(1020, PlayerPrefs.GetInt("cannonCoins"));
		// A default of -1 tells a stored 0 apart from a missing key.
		Assert.Equal(0, PlayerPrefs.GetInt("contmine", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("dipdone"));
		Assert.Equal(1, PlayerPrefs.GetInt("chinalock"));
		// CheckState is expected to report the finished level once it has been won.
		Assert.True(spawn.CheckState());

		Run("press UseMenuButton", "frames 3");

		// Going back to the menu pushes the winnings to the server record.
		Assert.Equal(1020, server.Record("")["player_cannon_coins"]);
	}

	[Fact]
	public void WinningChinaRecordsItsTwentyWaves()
	{
		Scenes.Open("china_4");
		Run("seconds 4");
		Global.totalWaves = 1;

		Fight(Find<SpawnPoint>("SpawnPoint"));

		Assert.Equal("victory!\nYou beat all waves", Message);
		Assert.Equal(1, PlayerPrefs.GetInt("20crosswavescomplete"));
	}

	[Fact]
	public void SurrenderingWithTheLastBallBlowsUpTheLiveCannon()
	{
		server.Record("")["player_ammo_amount"] = 1;
		Scenes.Open("mine_1");
		SpawnPoint spawn = Find<SpawnPoint>("SpawnPoint");
		Run("seconds 4");
		Vector3 at = GameObject.Find("mainPlayer").transform.position;

		// Firing the last ball uses up the ammo, and a single frame is enough for the defeat to
		// appear.
		Run("press UseFireButton", "frames 1");

		Assert.Equal("0 Ammo", Message);
		Assert.True(spawn.cameraLoose.enabled);
		Assert.Null(GameObject.Find("mainPlayer"));
		// The wreck takes the live cannon's exact position.
		Assert.Equal(at, GameObject.Find("new_dead_cannon(Clone)").transform.position);
		Assert.NotNull(GameObject.Find("cannonWheel(Clone)"));
		Assert.False(spawn.CheckPlayer());
	}

	[Theory]
	[InlineData(0, 3, 4998)]
	[InlineData(1, 10, 5000)]
	public void SkirmishHasEndlessBallsAndItsOwnGroupCountWhereStoryCountsBothFromTheLevel(int gamemode, int groups, int balls)
	{
		// As the mission select's skirmish toggle saves it.
		PlayerPrefs.SetInt("gamemode", gamemode);
		Scenes.Open("mine_1");

		// Two shots leave two balls in flight. Story mode takes 5000 down to 4998, while skirmish
		// keeps 5000, and the menu press saves that count.
		Run("seconds 4", "press UseFireButton", "seconds 2", "press UseFireButton", "press UseMenuButton", "frames 3");

		Assert.Equal("Wave 1 incoming! Defeat " + groups + " groups", Message);
		Assert.Equal(2, All<CannonBall>().Length);
		Assert.Equal(balls, Global.player_ammo_amount);
		Assert.Equal(balls, server.Record("")["player_ammo_amount"]);
	}

	[Fact]
	public void ARunLeftForLackOfGunpowderIsSavedAndContinuesAtItsNextWaveFromTheMenu()
	{
		Scenes.Open("");
		Run("frames 3");
		SpawnPoint spawn = Play();
		Fight(spawn);
		int score = spawn.GetScore();
		float health = Global.officer_current_health;
		// The last gunpowder is gone.
		PlayerPrefs.SetInt("lifeamount", 0);

		Run("press NextWaveButton", "seconds 1");

		// With no gunpowder left, the next wave returns to the menu instead.
		Assert.Equal("BlankScene", Application.loadedLevelName);
		Transform thumb = GameObject.Find("0contmine").transform;
		Assert.Equal("WAVE: 1", thumb.Find("WaveLabel").GetComponent<UILabel>().text);
		Assert.Equal("SCORE: " + score, thumb.Find("LeaderboardLabel").GetComponent<UILabel>().text);
		// The gunpowder's wait is over.
		PlayerPrefs.SetString("lifeRefillTime", DateTime.Now.Ticks.ToString());
		Run("frames 2");

		spawn = Play();

		Assert.Equal("WAVE 2 incoming!\n Defeat 4 groups", Message);
		Assert.Equal(score, spawn.GetScore());
		// The officer health captured after wave 1 must exceed the starting value and come back
		// unchanged, which shows the saved stats were reloaded rather than reset.
		Assert.True(health > Global.mine_officer_starting_health);
		Assert.Equal(health, Global.officer_current_health);
		// Continuing the run costs no gunpowder, so the count stays at 0.
		Assert.Equal(0, PlayerPrefs.GetInt("lifeamount"));
	}
}
