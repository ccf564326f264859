using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The player's weapons in the host's battle scenes, each through its NGUI button and its touch
/// button, with the player's stock in the record on the server stand-in.
/// </summary>
public class WeaponTests : ServerTest
{
	// Taps on the touch buttons, which the scripts place round one point at (0.8, 0.15) of the
	// 1024 x 768 screen.
	const string Fire = "touch 819 105", Health = "touch 781 236", Mortar = "touch 895 208", Zoom = "touch 957 105";

	// Opens mine_1 from the command line as the host does, with the menu reading the player's record.
	SpawnPoint Battle(params object[] record)
	{
		for(int i = 0; i < record.Length; i += 2)
			server.Record("")[(string)record[i]] = (int)record[i + 1];
		Scenes.Open("mine_1");
		Run("seconds 4");
		return Find<SpawnPoint>("SpawnPoint");
	}

	static T[] All<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	// Runs the frames of the given seconds and gives where each explosion on the field before the
	// cannon was.
	static Vector3[] Blasts(float seconds)
	{
		var blasts = new HashSet<Explosion>();
		for(float t = 0f; t < seconds; t += Time.deltaTime)
		{
			Run("frames 1");
			blasts.UnionWith(All<Explosion>().Where(e => e.transform.position.z > 40f));
		}
		return blasts.Select(e => e.transform.position).ToArray();
	}

	static bool AtTheGun(CannonBall ball)
	{
		return Vector3.Distance(ball.transform.position, GameObject.Find("gun").transform.position) < 1.5f;
	}

	[Fact]
	public void FireSendsABallFromTheBarrelThatLandsAndExplodesAndDestroysTheEnemyThere()
	{
		SpawnPoint spawn = Battle();
		// The enemy's field cannon comes near the spot the cannon aims at.
		Run("seconds 33", "press UseFireButton");

		Assert.True(AtTheGun(All<CannonBall>().Single()));
		Assert.Equal(4999, Global.player_ammo_amount);
		Vector3[] blasts = Blasts(4f);

		// It strikes the cannon, then the ground.
		Assert.NotEmpty(blasts);
		Assert.All(blasts, b => Assert.InRange(b.z, 65f, 75f));
		Assert.Empty(All<CannonDamageReceiver>());
		Assert.NotNull(GameObject.Find("cannonWreck(Clone)"));
		Assert.True(spawn.GetScore() > 0);

		Run(Fire);

		Assert.Contains(All<CannonBall>(), AtTheGun);
		Assert.Equal(4998, Global.player_ammo_amount);
	}

	[Theory]
	[InlineData(0, true)]
	[InlineData(1, false)]
	public void TheLastBallMakesThePlayerSurrenderInStoryModeOnly(int gamemode, bool surrenders)
	{
		PlayerPrefs.SetInt("gamemode", gamemode);
		SpawnPoint spawn = Battle("player_ammo_amount", 1);

		Run(Fire);

		Assert.Equal(surrenders, spawn.GetState());
		Assert.Equal(surrenders, Find<UILabel>("ingamemessageLabel").text == "0 Ammo");
		Run("seconds 2", "press UseFireButton");
		Assert.Equal(surrenders ? 1 : 2, All<CannonBall>().Length);
	}

	[Fact]
	public void AHealthPackHealsThePlayerUpToFullHealth()
	{
		Battle("player_health_pack_amount", 2);
		GameObject.Find("mainPlayer").SendMessage("ApplyDamage", 400f);
		float full = Global.player_total_health_default;

		Run("press UseHealthButton");

		Assert.Equal(full - 400f * Global.player_defence_current + Global.player_health_pack_gain, Global.player_total_health_current);
		Assert.Equal("1", Find<UILabel>("healthamountLabel").text);

		Run(Health);

		Assert.Equal(full, Global.player_total_health_current);
		Assert.Equal(0, Global.player_health_pack_amount);
		Assert.Equal(0, PlayerPrefs.GetInt("healthpacks", -1));
	}

	[Fact]
	public void TheMortarFiresEveryLauncherAndEachShellExplodesBeforeTheCannon()
	{
		Battle("player_mortar_amount", 2);
		int launchers = GameObject.Find("artillery").GetComponentsInChildren<ArtilleryCannonLauncher>().Length;
		Assert.Equal(3, launchers);

		foreach(string tap in new[] { "press UseMortarButton", Mortar })
		{
			Run(tap);
			Assert.Equal(launchers, Blasts(7f).Select(p => p.x).Distinct().Count());
			Assert.Empty(All<ArtilleryCannonBall>());
		}
		Assert.Equal(0, Global.player_mortar_amount);
		Assert.Equal("1", Find<UILabel>("mortamountLabel").text);
		Assert.Equal(0, PlayerPrefs.GetInt("mortaramount", -1));
	}

	[Fact]
	public void TheScopeZoomsInAndOut()
	{
		Battle("player_zoom_unlock", 1);
		var camera = Find<Camera>("Camera");
		var orbit = Find<MouseOrbit>("Camera");

		Run("press UseScopeButton", "seconds 2");

		Assert.Equal(20f, camera.fieldOfView, 1);
		Assert.Equal(4f, orbit.distance, 1);
		Assert.Equal(20f, orbit.mobileXSpeed);

		Run(Zoom, "seconds 2");

		Assert.Equal(60f, camera.fieldOfView, 1);
		Assert.Equal(8f, orbit.distance, 1);
		Assert.Equal(40f, orbit.mobileXSpeed);
	}

	[Fact]
	public void WithNoPacksNoMortarsAndNoScopeTheItemButtonsDoNothingAndShowBlank()
	{
		Battle();
		GameObject.Find("mainPlayer").SendMessage("ApplyDamage", 400f);
		float health = Global.player_total_health_current;
		var camera = Find<Camera>("Camera");

		Run("press UseHealthButton", Health, "press UseMortarButton", Mortar, "press UseScopeButton", Zoom, "seconds 2");

		Assert.Equal(health, Global.player_total_health_current);
		Assert.Empty(All<ArtilleryCannonBall>());
		Assert.Equal(60f, camera.fieldOfView);
		Assert.Equal(8f, Find<MouseOrbit>("Camera").distance);
		Assert.Equal("healthblank", Find<GUITexture>("HealthButton").texture.name);
		Assert.Equal("mortarblank", Find<GUITexture>("MortarButton").texture.name);
		Assert.Equal("zoomblank", Find<GUITexture>("ZoomButton").texture.name);
		Assert.Equal("new-scope-icon-greyed", GameObject.Find("UseScopeButton").GetComponentInChildren<UISprite>().spriteName);
	}
}
