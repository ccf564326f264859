/*
 * Opens the battle scenes through the host and checks setup, saved progress, blasts, debris, enemy
 * behaviour and defeat. It reads Global values and non-public fields of SpawnPoint and the units
 * through Private. Battle opens a scene, runs four seconds and returns the SpawnPoint that holds
 * gameState, currentWave, killAmount and the score. All gathers every live component of a type.
 * Blast clones the player's cannonball explosion at a target with the player's current explosion
 * damage. The tests rely on the scenes' timing to have given units on the field after a set number
 * of seconds.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>The battle scenes as the host opens them: set up, land units, explosions, the player hit.</summary>
public class BattleTests : HostTest
{
	static SpawnPoint Battle(string scene)
	{
		Scenes.Open(scene);
		Run("seconds 4");
		return Find<SpawnPoint>("SpawnPoint");
	}

	static T[] All<T>() where T : Component
	{
		// FindObjectsOfType returns plain Objects, and Cast converts each one to T.
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	// An explosion as the player's cannonball makes it where it lands.
	static Explosion Blast(Component at)
	{
		// The explosion prefab is taken from the player's projectile, so the blast matches a real
		// shot.
		GameObject explosion = Find<PlayerGun>("mainPlayer").projectile.GetComponent<CannonBall>().explosion;
		Explosion blast = ((GameObject)UnityEngine.Object.Instantiate(explosion, at.transform.position, Quaternion.identity)).GetComponent<Explosion>();
		blast.SetDamage(Global.player_explosion_damage_current);
		return blast;
	}

	[Fact]
	public void AFreshBattleUsesGunpowderAndPutsTheCannonBeforeTheLevelsFirstWave()
	{
		SpawnPoint spawn = Battle("mine_1");

		// The cannon starts at the origin, so later distances from the origin are distances from
		// the player.
		Assert.Equal(Vector3.zero, Find<PlayerGun>("mainPlayer").transform.position);
		Assert.Equal("union_infantry", spawn.playerMat.mainTexture.name);
		Assert.Equal("confederate_infantry_officer", spawn.officerMat.mainTexture.name);
		Assert.Equal(4, PlayerPrefs.GetInt("lifeamount"));
		Assert.Equal(Global.mine_officer_starting_health, Global.officer_current_health);
		Assert.Equal("WAVES", Private(spawn, "gameState"));
		Assert.StartsWith("Wave 1", Find<UILabel>("ingamemessageLabel").text);
	}

	[Fact]
	public void ASavedBattleContinuesAtItsWaveWithItsScoreAndStats()
	{
		// The saved slot is wave index 2 with a score of 700 and officer health 180. The label
		// shows one more than currentWave, "WAVE 3".
		PlayerPrefs.SetInt("contchina", 2);
		PlayerPrefs.SetInt("chinacurrentscore", 700);
		PlayerPrefs.SetFloat("officer_current_healthchina", 180f);
		SpawnPoint spawn = Battle("china_4");

		Assert.Equal(700, spawn.GetScore());
		Assert.Equal(180f, Global.officer_current_health);
		Assert.Equal(2, Private(spawn, "currentWave"));
		Assert.Equal(4, PlayerPrefs.GetInt("lifeamount"));
		Assert.StartsWith("WAVE 3", Find<UILabel>("ingamemessageLabel").text);
	}

	[Fact]
	public void AnExplosionHurtsEveryReceiverNearItAndEachDeathThrowsDebrisAndScores()
	{
		SpawnPoint spawn = Battle("mine_1");
		// After 21 seconds an officer, a field cannon and the cavalry lead are all on the field.
		Run("seconds 21");
		// Takes the officer nearest the origin.
		OfficerDamageReceiver officer = All<OfficerDamageReceiver>().OrderBy(o => o.transform.position.magnitude).First();
		CannonDamageReceiver cannon = All<CannonDamageReceiver>().Single();
		CavDamageReceiver lead = All<SeekerLoopingCavLead>().Single().GetComponent<CavDamageReceiver>();

		foreach(Component target in new Component[] { officer, cannon, lead })
			Blast(target);
		Run("frames 2");

		Assert.Equal(Global.officer_current_health - Global.player_explosion_damage_current, Private(officer, "hitPoints"));
		// A destroyed Unity object compares as false, so this asserts that both the cannon and the
		// lead are gone.
		Assert.True(!cannon && !lead);
		// At least one rider near the lead lost health without dying.
		Assert.Contains(All<CavDamageReceiver>(), c => (float)Private(c, "hitPoints") < Global.cavalry_current_health);
		Assert.Equal(2, Private(spawn, "killAmount"));
		Assert.Equal(2 + 200, spawn.GetScore());

		UnityEngine.Random.seed = 1; //a seed where the soldier the blast misses draws to flee
		Blast(officer);
		Run("frames 2");

		// The officer and the three soldiers beside him die together, a quad kill; the last one flees,
		// a kill with no score.
		Assert.False(officer);
		// The kill count goes from 2 to 7: the officer and three soldiers make 4, and the soldier
		// that flees makes 1 more.
		Assert.Equal(7, Private(spawn, "killAmount"));
		Assert.Equal(202 + 4 + 400, spawn.GetScore());
		// Each piece of debris is found under its clone name, "(Clone)" appended.
		foreach(string debris in new[] { "deadOfficer", "sword", "deadSoldier", "musket", "cannonWreck", "cannonWreck2", "deadCannon", "deadHorse", "deadRider", "sabre" })
			Assert.NotNull(GameObject.Find(debris + "(Clone)"));
	}

	[Fact]
	public void DebrisFliesToTheBlastsSideAndRisesByTheBlastsDistanceEachPieceFromTheBlast()
	{
		Battle("mine_1");
		Run("seconds 21");
		DamageReceiver soldier = All<DamageReceiver>().First();
		CavDamageReceiver lead = All<SeekerLoopingCavLead>().Single().GetComponent<CavDamageReceiver>();
		Vector3 blast = new Vector3(-4f, 0f, -0.5f), at = soldier.transform.position;
		foreach(Component target in new Component[] { soldier, lead })
		{
			// SetExplosionPos must come before Detonate, because the debris velocity is worked out
			// from the blast position.
			target.SendMessage("SetExplosionPos", blast);
			target.SendMessage("Detonate");
		}

		Vector3 thrown = GameObject.Find("deadSoldier(Clone)").GetComponent<Rigidbody>().velocity;
		// x and z are fixed, and y is 50 divided by (distance + 0.0001)/20. For example, a
		// distance of 10 gives y ≈ 100.
		Assert.Equal(new Vector3(-12.5f, 50f / ((Vector3.Distance(at, blast) + 0.0001f) / 20f), -50f), thrown);
		foreach(string half in new[] { "deadHorse(Clone)", "deadRider(Clone)" })
			Assert.True(GameObject.Find(half).GetComponent<Rigidbody>().velocity.x < 0f);

		// A prop's pieces each start from the blast.
		var prop = new GameObject("prop").AddComponent<StaticMeshDamageReceiver>();
		prop.sound = new GameObject("propSound");
		prop.replacement = new[] { new GameObject("piece").AddComponent<Rigidbody>(), new GameObject("piece").AddComponent<Rigidbody>() };
		prop.transform.position = new Vector3(0f, 0f, 30f);
		prop.SetExplosionPos(new Vector3(4f, 0f, 2f));
		prop.Detonate();
		Rigidbody[] pieces = All<Rigidbody>().Where(r => r.name == "piece(Clone)").ToArray();
		// The prop is √(16 + 784) ≈ 28.28 from the blast, so y ≈ 20/1.414 ≈ 14.14, while x 5 and z
		// 10 are fixed.
		Assert.Equal(new Vector3(5f, 20f / ((Vector3.Distance(prop.transform.position, new Vector3(4f, 0f, 2f)) + 0.0001f) / 20f), 10f), pieces[0].velocity);
		// Every piece gets the same velocity, since all start from the blast.
		Assert.Equal(pieces[0].velocity, pieces[1].velocity);
	}

	[Fact]
	public void InfantryMarchesAndShootsAndWithoutItsOfficerFleesOrCharges()
	{
		SpawnPoint spawn = Battle("mine_1");
		Run("seconds 46");

		float lost = Global.player_total_health_default - Global.player_total_health_current;
		// The health lost must be a whole multiple of one shot's damage times defence.
		Assert.True(lost > 0f && lost % (Global.soldier_current_damage * Global.player_defence_current) == 0f, "lost " + lost);
		SeekerLoopingOfficer[] officers = All<SeekerLoopingOfficer>().OrderBy(o => o.transform.position.magnitude).ToArray();
		Assert.True(officers[0].transform.position.magnitude < 25f && officers.Last().transform.position.magnitude < 80f);
		SeekerLoopingOfficer officer = officers.Last();
		// The squad is the soldiers whose private officer field is this officer's GameObject. The
		// cast to object makes this a reference comparison.
		SeekerLoopingClone[] squad = All<SeekerLoopingClone>().Where(s => Private(s, "officer") == (object)officer.gameObject).ToArray();
		int kills = (int)Private(spawn, "killAmount");

		Assert.Equal(4, squad.Count(s => s.GetState() == 0));
		// The 1000 damage is sent by message, and two frames let the death reach the squad.
		officer.SendMessage("ApplyDamage", 1000f);
		Run("frames 2");

		Assert.True(squad.All(s => s.GetState() == 5 || s.GetState() == 6));
		// The count rises by 1 for the officer plus one for each soldier in state 5. Soldiers in
		// state 6 add nothing.
		Assert.Equal(kills + 1 + squad.Count(s => s.GetState() == 5), Private(spawn, "killAmount"));
	}

	[Fact]
	public void SoldiersThatDoNotLoopStillFleeOrChargeWhenTheirOfficerDies()
	{
		Battle("mine_1");
		Run("seconds 4");
		SeekerLoopingOfficer officer = All<SeekerLoopingOfficer>().First();
		SeekerLoopingClone[] squad = All<SeekerLoopingClone>().Where(s => Private(s, "officer") == (object)officer.gameObject).ToArray();
		foreach(SeekerLoopingClone soldier in squad)
			soldier.loop = false;
		officer.SendMessage("ApplyDamage", 1000f);
		Run("frames 2");

		Assert.NotEmpty(squad);
		Assert.True(squad.All(s => s.GetState() == 5 || s.GetState() == 6));
	}

	[Fact]
	public void AFieldCannonIsPushedToItsRouteEndAndShellsThePlayerCorrectingItsAim()
	{
		Battle("mine_1");
		Run("seconds 47");
		SeekerLoopingCannon cannon = All<SeekerLoopingCannon>().Single();
		var launcher = cannon.GetComponent<EnemyCannonLauncher>();

		Assert.Equal(4, Private(cannon, "seekState"));
		// The cannon has to be within 4 units of waypoint index 5.
		Assert.True(Vector3.Distance(cannon.transform.position, ((Transform[])Private(cannon, "waypoint"))[5].position) < 4f);
		// How far from the player, at the origin, the first shell and the corrected second one land.
		Run("seconds 6");
		// The hit point's magnitude is its distance from the player, who stands at the origin.
		float first = ((ContactPoint)Private(launcher, "previousHitVector")).point.magnitude;
		Run("seconds 10");
		float second = ((ContactPoint)Private(launcher, "previousHitVector")).point.magnitude;

		Assert.Equal(18, cannon.ammoCount);
		Assert.True(second < first, first + " then " + second);
	}

	[Fact]
	public void CavalryChargesPastTheCannonAndEachRiderThatTouchesItHurtsIt()
	{
		SpawnPoint spawn = Battle("mine_1");
		// The player is killed and the level restarted, so the cavalry window below starts from a
		// restart.
		GameObject.Find("mainPlayer").SendMessage("ApplyDamage", 5000f);
		Run("seconds 1", "press RestartLevelButton");
		var log = new StringWriter();
		TextWriter console = Console.Out;
		// Console output is captured to count the "CavHit" lines. The finally block restores the
		// console even if an assertion fails.
		Console.SetOut(log);
		try
		{
			Run("seconds 36");
			// This is the health at 36 seconds. The damage over the next 8 seconds must cover
			// every counted hit.
			float health = Global.player_total_health_current;
			Run("seconds 8");
			int hits = log.ToString().Split('\n').Count(line => line.StartsWith("CavHit: union_cavalry"));
			Assert.True(hits >= 2, hits + " hits");
			Assert.True(health - Global.player_total_health_current >= hits * Global.cavalry_current_damage);
		}
		finally
		{
			Console.SetOut(console);
		}
		Run("seconds 8");

		Assert.Empty(All<CavDamageReceiver>());
		// All four cavalry units are dead after another 8 seconds.
		Assert.Equal(4, Private(spawn, "killAmount"));
	}

	[Fact]
	public void RidersWhoseLeadFallsScatterToDifferentPoints()
	{
		Battle("mine_1");
		Run("seconds 21");
		// The lead is destroyed directly, not through damage, to test only the riders' reaction.
		UnityEngine.Object.Destroy(All<SeekerLoopingCavLead>().Single().gameObject);
		Run("frames 2");

		SeekerLoopingCav[] riders = All<SeekerLoopingCav>();
		Assert.Equal(3, riders.Length);
		// Distinct over the three nextTarget vectors has to give three, so no two riders share a
		// point.
		Assert.Equal(3, riders.Select(r => (Vector3)Private(r, "nextTarget")).Distinct().Count());
	}

	[Fact]
	public void ThePlayersHitsFollowDefenceAndTheLastOneBreaksTheCannonAndLosesTheLevel()
	{
		SpawnPoint spawn = Battle("valley_2");
		// With defence at 0.8, the 1000 damage costs 800 health.
		Global.player_defence_current = 0.8f;

		Run("frames 1");
		GameObject.Find("mainPlayer").SendMessage("ApplyDamage", 1000f);
		Run("seconds 1");

		Assert.Equal(Global.player_total_health_default - 800f, Global.player_total_health_current);
		float bar = Find<UISlider>("HealthProgressBar").value;
		// The bar lags behind the health: it is below full but still above the true ratio.
		Assert.True(bar < 1f && bar > Global.player_total_health_current / Global.player_total_health_default);

		// An enemy shell's blast on the cannon deals the shell's damage.
		Blast(Find<Transform>("mainPlayer")).SetDamage(50f);
		Run("frames 1");
		Assert.Equal(Global.player_total_health_default - 840f, Global.player_total_health_current);

		GameObject.Find("mainPlayer").SendMessage("ApplyDamage", 5000f);
		Run("frames 2");

		Assert.Null(GameObject.Find("mainPlayer"));
		Assert.NotNull(GameObject.Find("new_dead_cannon(Clone)"));
		Assert.NotNull(GameObject.Find("cannonWheel2(Clone)"));
		Assert.False(spawn.CheckPlayer());
		Assert.Equal("END", Private(spawn, "gameState"));
		Assert.StartsWith("Defeat", Find<UILabel>("ingamemessageLabel").text);
		Assert.True(Find<TweenPosition>("RestartScreen").isForward);
		// A play count of 1 means the restart screen was played once, forward.
		Assert.Equal(1, Find<TweenPosition>("RestartScreen").playCount);
	}

	[Fact]
	public void ALostLevelWithNoGunpowderLeftGoesBackToTheMenuInsteadOfTheRestartScreen()
	{
		Battle("mine_1");
		// lifeamount is set to 0 after the battle has opened, so the loss goes to BlankScene
		// instead of the restart screen.
		PlayerPrefs.SetInt("lifeamount", 0);

		GameObject.Find("mainPlayer").SendMessage("ApplyDamage", 5000f);
		Run("seconds 1");

		Assert.Equal(0, Find<TweenPosition>("RestartScreen").playCount);
		Assert.Equal("BlankScene", Application.loadedLevelName);
		Assert.Null(GameObject.Find("SpawnPoint"));
		Assert.False(Global.isInGame);
	}
}
