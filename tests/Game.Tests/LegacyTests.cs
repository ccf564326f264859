/*
 * Tests the older IMGUI screens opened by numeric scene index. It clicks screen coordinates and
 * reads Engine.screen, the drawn lines in the form "Label [x,y wxh] text". The helper components
 * that stand alone are built with Engine.Build and run for set frames or seconds. The grayscale
 * and color-correction effects are checked through the last blit material, and a fast cannon ball
 * is fired at a thin wall. Level gives the loaded scene name, the place each click led to.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The older IMGUI screens by legacy index, the helpers that stand on their own, the camera effects and a
/// cannon ball under the engine's physics.
/// </summary>
public class LegacyTests : HostTest
{
	static string Level
	{
		get { return Application.loadedLevelName; }
	}

	[Fact]
	public void TheStartMenuMakesItsMusicOnceAndItsButtonsChooseASideOrOpenTheStoresControlsAndExit()
	{
		TextWriter console = Console.Out;
		var log = new StringWriter();
		// The console is captured to see the logged URL and quit calls. The finally block restores
		// it.
		Console.SetOut(log);
		try
		{
			Scenes.Open("0");
			Run("click 240 50", "click 510 700", "click 510 640");
			Assert.Equal("Controls", Level);
			Run("click 390 700", "frames 1");
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("Application.OpenURL https://play.google.com", log.ToString());
		Assert.Contains("Application.Quit", log.ToString());
		Assert.Equal("StartMenu", Level);
		// Only one AudioSource exists after returning to StartMenu, so the music was made once.
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)));

		Run("click 700 500");
		Assert.Equal("union", PlayerPrefs.GetString("team"));
		Assert.Equal("LevelMenu", Level);
	}

	[Fact]
	public void MissionSelectOpensALockedMissionOnlyByItsFlagAndTogglesSkirmishOnlyWhenUnlocked()
	{
		Scenes.Open("1");
		// Without its lock flag the mission click stays on LevelMenu, and the skirmish click
		// leaves gamemode at 0.
		Run("click 510 260", "click 510 615");
		Assert.Equal("LevelMenu", Level);
		Assert.Equal(0, PlayerPrefs.GetInt("gamemode"));

		PlayerPrefs.SetInt("skirmunlock", 1);
		// Once unlocked, each click flips gamemode: 1, then back to 0.
		Run("click 510 615");
		Assert.Equal(1, PlayerPrefs.GetInt("gamemode"));
		Run("click 510 615");
		Assert.Equal(0, PlayerPrefs.GetInt("gamemode"));

		PlayerPrefs.SetInt("chinalock", 1);
		Run("click 510 260");
		Assert.Equal("PreviewChina", Level);
	}

	[Fact]
	public void APreviewGoesBackOrPlaysItsMissionUnderItsLevelKey()
	{
		// The missions are the battle part's scenes; here only their loading is seen.
		Action<string> build = Engine.sceneLoader;
		// The loader is wrapped so that "mission_" scenes are not built, though their name still
		// becomes the loaded level.
		Engine.sceneLoader = name => { if(!name.StartsWith("mission_")) build(name); };
		Scenes.Open("3");
		Run("click 510 740");
		Assert.Equal("LevelMenu", Level);

		Run("click 370 370", "click 510 605");
		Assert.Equal("mission_valley", Level);
		Assert.Equal("valley", PlayerPrefs.GetString("level"));
	}

	[Fact]
	public void TheControlsHelpTurnsItsFourPagesAndExitsToTheStartMenu()
	{
		Scenes.Open("13");
		// Four Next clicks reach the last page, which has no Next.
		Run("click 630 700", "click 630 700", "click 630 700", "click 630 700");
		Assert.Contains("Texture [0,0 1024x768] gameControllScreen", Engine.screen);
		Assert.DoesNotContain(Engine.screen, l => l.EndsWith(" Next"));

		Run("click 390 700");
		Assert.Equal("StartMenu", Level);
	}

	[Fact]
	public void TheScoreBoardsShowTheSavedScoresAndGoBackToMissionSelect()
	{
		PlayerPrefs.SetInt("sharkskirmhighscore", 700);
		PlayerPrefs.SetInt("minecurrentscore", 320);
		Scenes.Open("14");

		string[] shown = Commands.Show();
		Assert.Contains("Label [732,404 460x60] 700", shown);
		Assert.Contains("mineScore: 320", shown);
		// A score never saved shows as 0.
		Assert.Contains("chargeScore: 0", shown);
		Run("click 510 740");
		Assert.Equal("LevelMenu", Level);
	}

	[Fact]
	public void TheCreditsNameTheTeamAndReturnToTheStartMenu()
	{
		Scenes.Open("12");
		Assert.Contains(Engine.screen, l => l.EndsWith("] Gus Tenby"));
		Run("click 510 720");
		Assert.Equal("StartMenu", Level);
	}

	[Fact]
	public void TheOverlaysWriteTheSlidersToGlobalCountFramesShowAToastAndPlayTheRowAnimation()
	{
		ToastGUI toast = null;
		Engine.Build(() =>
		{
			new GameObject("debug", typeof(DebugGui), typeof(PhoneFPS));
			toast = new GameObject("toast").AddComponent<ToastGUI>();
			new GameObject("boat", typeof(Animation), typeof(testoaranim));
		});
		int ammo = Global.player_ammo_amount;
		// One click sets officer health to 500 and another adds 100 ammo. After two seconds the
		// counter shows 30.
		Run("seconds 2", "click 105 115", "click 875 185", "click 60 60");
		Assert.Equal(500f, Global.officer_current_health);
		Assert.Equal(ammo + 100, Global.player_ammo_amount);
		Assert.Contains("Label [924,668 100x100] fps: 30", Engine.screen);
		Assert.Equal("row", Find<Animation>("boat").playing);

		// After this click the sliders no longer overwrite Global, so the 5000 set below stays.
		Run("click 720 20");
		Global.officer_current_health = 5000f;
		toast.ShowToast("Saved");
		Run("frames 1");
		Assert.Equal(5000f, Global.officer_current_health);
		Assert.Contains("Label [0,20 1024x80] Saved", Engine.screen);
		// The toast is gone after 160 frames.
		Run("frames 160");
		Assert.DoesNotContain("Label [0,20 1024x80] Saved", Engine.screen);
	}

	[Fact]
	public void AnIPhoneLayoutIsFittedToTheIPadScreenAndAnUnsetOneIsLeft()
	{
		Engine.Build(() =>
		{
			new GameObject("button").AddComponent<SetupScale>().aspectRatioTypeInEditorMode = AspectRatioExtended.iPhone;
			new GameObject("plain").AddComponent<SetupScale>();
		});
		// The iPhone layout changes the y scale, compared to three decimals, while the one left
		// unset keeps 1.
		Assert.Equal(0.8889f, Find<Transform>("button").localScale.y, 3);
		Assert.Equal(1f, Find<Transform>("plain").localScale.y);
	}

	[Fact]
	public void TheMotionHelpersTurnFollowFlashAndBurst()
	{
		GameObject ship = null;
		Engine.Build(() =>
		{
			var flag = new GameObject("flag").AddComponent<rotater>();
			flag.manual = true;
			// With the Horizontal axis at 1, thirty frames turn the flag to a yaw of 90.
			flag.xSpeed = 90f;
			ship = new GameObject("ship");
			var follow = new GameObject("follower").AddComponent<FollowTransform>();
			follow.targetTransform = ship.transform;
			follow.faceForward = true;
			new GameObject("flash", typeof(Light), typeof(quickLightFlash));
			var sparks = new GameObject("sparks", typeof(ParticleEmitter), typeof(findcollideparticles));
			sparks.GetComponent<findcollideparticles>().explosionObject = Engine.Prefab("burst").transform;
			// After 30 frames one of the two particles is left, and a burst clone stands at the
			// first particle's position.
			sparks.GetComponent<ParticleEmitter>().particles = new[] { new Particle { energy = 20f, position = new Vector3(1f, 2f, 3f) }, new Particle { energy = 5f } };
		});
		Engine.axes["Horizontal"] = 1f;
		ship.transform.position = new Vector3(5f, 0f, 5f);
		ship.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		Run("frames 30");

		Assert.Equal(90f, Find<Transform>("flag").eulerAngles.y, 1);
		Assert.Equal(new Vector3(5f, 0f, 5f), Find<Transform>("follower").position);
		// The follower copies the ship's rotation, so a yaw of 90 gives forward x 1.
		Assert.Equal(1f, Find<Transform>("follower").forward.x, 3);
		Assert.False(Find<Light>("flash").enabled);
		Assert.Single(Find<ParticleEmitter>("sparks").particles);
		Assert.Equal(new Vector3(1f, 2f, 3f), GameObject.Find("burst(Clone)").transform.position);
	}

	[Fact]
	public void TheTimedHelpersRemoveTheirObjectsOnTimeAndLeaveWhatTheyShould()
	{
		GameObject wreck = Engine.Prefab("wreck");
		Engine.Build(() =>
		{
			var smoke = new GameObject("smoke").AddComponent<TimedObjectDestructor>();
			smoke.detachChildren = true;
			new GameObject("spark").transform.parent = smoke.transform;
			new GameObject("flare").AddComponent<KillObjectAfterTime>().timeOut = 2;
			new GameObject("hulk").AddComponent<DeadShip>().destroyTime = 3;
			new GameObject("body").AddComponent<DeadBody>();
			new GameObject("house").AddComponent<DamagedReplace>().deadReplacement = wreck;
		});
		Func<string, bool> there = name => GameObject.Find(name) != null;

		// Timeline: the smoke is gone by 1.5 s but keeps its detached child. The flare (2) is gone
		// by 2.5 s and the hulk (3) by 3.5 s. The house turns into the wreck before 5.5 s, and the
		// body goes before 14.5 s.
		Run("seconds 1.5");
		Assert.False(there("smoke"));
		Assert.True(there("spark") && there("flare"));
		Run("seconds 1");
		Assert.False(there("flare"));
		Assert.True(there("hulk"));
		Run("seconds 1");
		Assert.False(there("hulk"));
		Assert.True(there("house") && !there("wreck(Clone)"));
		Run("seconds 2");
		Assert.False(there("house"));
		Assert.True(there("wreck(Clone)") && there("body"));
		Run("seconds 9");
		Assert.False(there("body"));
	}

	[Fact]
	public void TheMenuStoreKeepsItsScreenThroughASceneLoad()
	{
		Scenes.Open("0");
		// The MenuStore is built after scene 0 opens, and screen 3 must survive the load of
		// Controls.
		Engine.Build(() => new GameObject("MenuStore").AddComponent<MenuStore>());
		Run("frames 1");
		Find<MenuStore>("MenuStore").SetScreen(3);
		Run("click 510 640");
		Assert.Equal("Controls", Level);
		Assert.Equal(3, Find<MenuStore>("MenuStore").GetScreen());
	}

	[Fact]
	public void AnArrayListBecomesATypedListAndAMismatchThrows()
	{
		Assert.Equal(new[] { "a", "b" }, new ArrayList { "a", "b" }.ToList<string>());
		// An int element among strings makes the conversion throw InvalidCastException.
		Assert.Throws<InvalidCastException>(() => new ArrayList { "a", 1 }.ToList<string>());
	}

	[Fact]
	public void TheGrayscaleEffectBlitsThroughItsRampAndAnUnsupportedShaderTurnsTheCorrectionOff()
	{
		var ramp = new Texture2D { name = "ramp" };
		// Clearing the material first means the check reads this frame's blit.
		Graphics.lastBlitMaterial = null;
		Engine.Build(() =>
		{
			var gray = new GameObject("Main Camera").AddComponent<GrayscaleEffect>();
			gray.shader = Shader.Find("Hidden/Grayscale Effect");
			gray.textureRamp = ramp;
			gray.rampOffset = 0.2f;
			var correction = new GameObject("Second Camera").AddComponent<ColorCorrectionEffect>();
			// A shader marked unsupported makes the correction effect disable itself.
			correction.shader = new Shader { name = "Hidden/Color Correction Effect", isSupported = false };
			correction.textureRamp = ramp;
		});
		Run("frames 1");

		Material m = Graphics.lastBlitMaterial;
		Assert.Equal("Hidden/Grayscale Effect", m.shader.name);
		Assert.Same(ramp, m.GetTexture("_RampTex"));
		Assert.Equal(0.2f, m.GetFloat("_RampOffset"));
		Assert.False(Find<ColorCorrectionEffect>("Second Camera").enabled);
	}

	[Fact]
	public void AFastCannonBallExplodesAtAThinWallInsteadOfPassingThrough()
	{
		Scenes.Open("mine_1");
		Run("frames 1");
		Rigidbody ball = Find<PlayerGun>("mainPlayer").projectile;
		var wall = new GameObject("wall", typeof(BoxCollider));
		wall.GetComponent<BoxCollider>().size = new Vector3(20f, 20f, 0.1f);
		wall.transform.position = new Vector3(300f, 10f, 40f);
		// The ball starts at z 21 moving 200 along z toward the wall. The wall's box is centred at
		// 40 and 0.1 thick, so its faces are at 39.95 and 40.05.
		ball = (Rigidbody)UnityEngine.Object.Instantiate(ball, new Vector3(300f, 10f, 21f), Quaternion.identity);
		ball.velocity = new Vector3(0f, 0f, 200f);
		Run("frames 4");

		Assert.InRange(ball.position.z, 39f, 40f);
		// Picking the single explosion at x 300 finds this ball's blast among any others in the
		// scene.
		Vector3 blast = UnityEngine.Object.FindObjectsOfType(typeof(Explosion)).Select(e => ((Explosion)e).transform.position).Single(p => p.x == 300f);
		// The blast is on the near face, 40 - 0.05 = 39.95.
		Assert.Equal(39.95f, blast.z, 2);
	}
}
