// The host's battle scenes: the base every battle shares (SpawnPoint, player cannon, camera, terrain,
// explosion, controls), the land units' templates and each land level's routes. The naval units are
// added by AddNavalUnits, in the naval part's own file. Helpers it may reuse:
//   internal static GameObject Template(string name, params Type[] components)  a prefab with components
//   internal static void Box(GameObject go, float x, float y, float z)  its box collider, standing on the ground
//   internal static GameObject Child(GameObject parent, string path, float x, float y, float z)  nested children by path
//   internal static GameObject Point(string name, float x, float z)  a waypoint on the ground
//   internal static void Route(string first, float x0, float z0, float x1, float z1)  first, first+"1".."4" on a line
//   internal static Rigidbody Debris(string name)  a dead body or wreck template
//   internal static AudioClip Clip(string name)  a blank sound
//   internal static GameObject points, explosion, fireEffect  the battle's shared templates
using System;
using UnityEngine;

public static partial class Scenes
{
	// Scene name and SpawnPoint level of each battle, the menu's and the older missions 7 to 11.
	static readonly string[] battles = { "mine_1", "mine", "china_4", "china", "harbour_3", "harbour", "valley_2", "valley",
		"shark_5", "shark", "Picketts_Hill", "hill", "Picketts_Charge", "charge", "mission_mine", "mine",
		"mission_valley", "valley", "mission_china", "china", "mission_harbour", "harbour", "mission_shark", "shark" };

	internal static GameObject points, explosion, fireEffect;

	static partial void AddBattleScenes()
	{
		for(int i = 0; i < battles.Length; i += 2)
		{
			string scene = battles[i], level = battles[i + 1];
			builders[scene] = () => Battle(scene, level);
		}
	}

	// Ships, boats and their men, with their routes, for "harbour" and "shark".
	static partial void AddNavalUnits(SpawnPoint spawn, string level);

	// The touch buttons for fire, health, mortar and scope, and the artillery's launchers.
	static partial void AddWeaponControls(SpawnPoint spawn);

	static void Battle(string scene, string level)
	{
		// A battle is entered from the menu, whose UI root carries the HUD: an older mission, entered
		// without it, opens the menu first and loads at the end of its first frame. A battle of the
		// menu named at the start comes through its thumbnail and Play (Open).
		GameObject manager = GameObject.Find("LevelManager");
		if(manager == null)
		{
			MenuScene();
			Application.LoadLevel(scene);
			return;
		}
		// An older mission, entered without the menu's Play button: press it, with no battle chosen to load.
		if(GameObject.Find("continueUpBack") == null)
			GameObject.Find("PlayButton").SendMessage("OnClick");
		// The battle has started: Back now opens the pause menu.
		manager.SendMessage("SetCurrentScreen", "ingame");
		Engine.layerNames[8] = "sharkBoatLayer";
		Engine.layerNames[9] = "sharkShipLayer";
		var ground = new GameObject("Terrain", typeof(Terrain), typeof(BoxCollider));
		ground.GetComponent<BoxCollider>().size = new Vector3(1000f, 1f, 1000f);
		ground.GetComponent<BoxCollider>().center = new Vector3(0f, -0.5f, 0f);
		points = Template("points");
		explosion = Template("explosion", typeof(Explosion));
		fireEffect = Template("fireEffect");

		var stick = new GameObject("JoystickCircle", typeof(GUITexture), typeof(JoystickCircle));
		stick.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
		Child(stick, "thumb", 0f, 0f, 0f).AddComponent<GUITexture>();
		// The d-pad: an arrow 64 pixels square on each side of a point at the lower left.
		var dpad = new GameObject("d-pad");
		dpad.transform.position = new Vector3(0.12f, 0.25f, 0f);
		string[] arrows = { "left", "right", "up", "down" };
		float[] dx = { -1f, 1f, 0f, 0f }, dy = { 0f, 0f, 1f, -1f };
		for(int i = 0; i < 4; i++)
		{
			GameObject arrow = Child(dpad, arrows[i], 0f, 0f, 0f);
			arrow.AddComponent<GUITexture>().pixelInset = new Rect(dx[i] * 64f - 32f, dy[i] * 64f - 32f, 64f, 64f);
			var pad = arrow.AddComponent<PadArrow>();
			pad.type = arrows[i];
			pad.guiTexNorm = new Texture2D(64, 64);
			pad.guiTexHighlight = new Texture2D(64, 64);
		}
		var thumb = new GameObject("LeftJoystick", typeof(Joystick));
		new GameObject("GameButtonControl", typeof(GameButtonControl));
		new GameObject("artillery");

		var cam = new GameObject("Camera", typeof(Camera), typeof(MouseOrbit), typeof(CannonPivot), typeof(ZoomScript), typeof(OnTouchDown));
		Child(cam, "PivotPoint", 0f, 0f, 0f);
		var orbit = cam.GetComponent<MouseOrbit>();
		orbit.distance = 8f;
		orbit.heightOffset = 3f;
		orbit.xMinLimit = -60;
		orbit.xMaxLimit = 60;
		orbit.yMinLimit = -10;
		orbit.yMaxLimit = 30;
		orbit.dynamicJoystick = stick.GetComponent<JoystickCircle>();
		orbit.rotateJoystick = thumb.GetComponent<Joystick>();
		var pivot = cam.GetComponent<CannonPivot>();
		pivot.maxXRotate = 30f;
		pivot.midXRotate = 180f;
		pivot.minXRotate = 330f;
		cam.GetComponent<ZoomScript>().zoomDist = 4f;

		var spawnObject = new GameObject("SpawnPoint");
		spawnObject.SetActive(false);
		spawnObject.AddComponent<AudioSource>();
		var spawn = spawnObject.AddComponent<SpawnPoint>();
		spawn.level = level;
		spawn.noInWaves = new[] { 3, 4, 5, 6, 7, 8 };
		spawn.waveTimes = new[] { 10, 10, 9, 9, 8, 8 };
		spawn.guiTimeOut = 3f;
		spawn.player = Player();
		spawn.playerPos = Point("playerPos", 0f, 0f).transform;
		spawn.playerRot = Quaternion.identity;
		spawn.mainCamera = cam.GetComponent<Camera>();
		spawn.cameraWin = new GameObject("CameraWin", typeof(Camera)).GetComponent<Camera>();
		spawn.cameraLoose = new GameObject("CameraLoose", typeof(Camera)).GetComponent<Camera>();
		spawn.playerMat = Material();
		spawn.officerMat = Material();
		spawn.flagMaterial = Material();
		spawn.squadMemberMat = Material();
		spawn.cavLeadMaterial = Material();
		spawn.cavMaterial = Material();
		spawn.hatStetson = Template("hatStetson", typeof(MeshRenderer));
		spawn.hatKepi = Template("hatKepi", typeof(MeshRenderer));
		foreach(string popup in new[] { "doubleKillCombo", "tripleKillCombo", "quadKillCombo", "epicKillCombo", "legKillCombo",
			"oneDollar", "twoDollar", "threeDollar", "fourDollar", "fiveDollar", "sixDollar", "tenDollar", "twelveDollar", "fifteenDollar", "thirtyDollar" })
			typeof(SpawnPoint).GetField(popup).SetValue(spawn, Template(popup));
		foreach(string tune in new[] { "nextWaveTune", "confederateWinTune", "unionWinTune", "confederateLooseTune", "unionLooseTune" })
			typeof(SpawnPoint).GetField(tune).SetValue(spawn, Clip(tune));
		if(level != "shark")
			Infantry(spawn);
		if(level != "harbour" && level != "shark")
			Artillery(spawn, level == "valley" ? 6 : 3);
		if(level != "harbour" && level != "shark" && level != "valley")
			Cavalry(spawn);
		AddNavalUnits(spawn, level);
		AddWeaponControls(spawn);
		spawnObject.SetActive(true);
		if(scene.StartsWith("mission_"))
			MissionHud();
	}

	static GameObject Player()
	{
		var ball = Template("CannonBall_standalone", typeof(SphereCollider), typeof(CannonBall));
		ball.GetComponent<CannonBall>().explosion = explosion;
		ball.GetComponent<CannonBall>().waterExplosion = explosion;
		var player = Template("player", typeof(BoxCollider), typeof(AudioSource), typeof(Animation), typeof(PlayerGun),
			typeof(PlayerDamageReceiver), typeof(PlayerAnim), typeof(Contact));
		player.GetComponent<Rigidbody>().isKinematic = true;
		Box(player, 2f, 2f, 2f);
		GameObject barrel = Child(player, "mobile_confed_barrel_pl", 0f, 1.2f, 0f);
		Child(barrel, "gun", 0f, 0f, 2f);
		var gun = player.GetComponent<PlayerGun>();
		gun.projectile = ball.GetComponent<Rigidbody>();
		gun.fireEffect = fireEffect;
		gun.audioSrc = player.GetComponent<AudioSource>();
		gun.cannonFire = Clip("cannonFire");
		var receiver = player.GetComponent<PlayerDamageReceiver>();
		receiver.cannonReplacement = Template("new_dead_cannon");
		receiver.deadReplacement = Debris("cannonWheel");
		receiver.deadReplacementTwo = Debris("cannonWheel2");
		player.GetComponent<PlayerAnim>().wheels = Clip("wheels");
		player.GetComponent<PlayerAnim>().audioSrc = gun.audioSrc;
		return player;
	}

	// The cannon's trigger for riders: DamagePlayer finds the cannon at its Start, so each new cannon makes a
	// new one in place of the last. It stands beside the cannon, not in it, so an explosion hurts the cannon once.
	class Contact : MonoBehaviour
	{
		void Start()
		{
			Destroy(GameObject.Find("DamagePlayer"));
			var contact = new GameObject("DamagePlayer", typeof(SphereCollider), typeof(DamagePlayer));
			contact.GetComponent<SphereCollider>().isTrigger = true;
			contact.GetComponent<SphereCollider>().radius = 7f;
		}
	}

	// Officers, flag officers and soldiers, and the four squad routes.
	static void Infantry(SpawnPoint spawn)
	{
		spawn.officer = Soldier("officer", typeof(SeekerLoopingOfficer), typeof(OfficerDamageReceiver), typeof(MachineGun));
		spawn.flagOfficer = Soldier("flagOfficer", typeof(SeekerLoopingOfficer), typeof(OfficerDamageReceiver));
		spawn.flagOfficer.GetComponent<SeekerLoopingOfficer>().isFlagMan = true;
		spawn.squadMember = Soldier("squadMember", typeof(SeekerLoopingClone), typeof(DamageReceiver), typeof(MachineGun));
		spawn.squadMember.GetComponent<DamageReceiver>().pointsCombo = points;
		spawn.squadMember.GetComponent<DamageReceiver>().deadReplacement = Debris("deadSoldier");
		spawn.squadMember.GetComponent<DamageReceiver>().musketReplace = Debris("musket").gameObject;
		foreach(GameObject leader in new[] { spawn.officer, spawn.flagOfficer })
		{
			var receiver = leader.GetComponent<OfficerDamageReceiver>();
			receiver.pointsCombo = points;
			receiver.deadReplacement = Debris("deadOfficer");
			receiver.weaponReplace = Debris("sword").gameObject;
			Child(leader, "cloneSpaceMid", 0f, 0f, -3f);
			Child(leader, "cloneSpaceLeft_01", -3f, 0f, -3f);
			Child(leader, "cloneSpaceLeft_02", -6f, 0f, -3f);
			Child(leader, "cloneSpaceRight_01", 3f, 0f, -3f);
		}
		Route("waypoint1", -50f, 85f, -8f, 18f);
		Route("waypoint2", -15f, 95f, -3f, 20f);
		Route("waypoint3", 15f, 95f, 3f, 20f);
		Route("waypoint4", 50f, 85f, 8f, 18f);
	}

	static GameObject Soldier(string name, params Type[] scripts)
	{
		GameObject unit = Template(name, typeof(CapsuleCollider), typeof(Animation), typeof(AudioSource));
		unit.GetComponent<CapsuleCollider>().center = new Vector3(0f, 1f, 0f);
		foreach(Type script in scripts)
			unit.AddComponent(script);
		Child(unit, "root/waist/chest/neck/head/hat", 0f, 1.8f, 0f);
		return unit;
	}

	// The field cannon, its shell and its routes (valley has six).
	static void Artillery(SpawnPoint spawn, int routes)
	{
		var shell = Template("enemyShell", typeof(SphereCollider), typeof(AudioSource), typeof(EnemyCannonBall));
		shell.GetComponent<EnemyCannonBall>().explosion = explosion;
		shell.GetComponent<EnemyCannonBall>().timeOut = 6f;
		GameObject cannon = Template("enemyCannon", typeof(BoxCollider), typeof(Animation), typeof(AudioSource),
			typeof(SeekerLoopingCannon), typeof(CannonDamageReceiver), typeof(EnemyCannonLauncher));
		cannon.GetComponent<SeekerLoopingCannon>().loop = false;
		Box(cannon, 2f, 1.5f, 3f);
		Child(cannon, "artillery_left_root/waist/chest/neck/head/hat", -1.5f, 1.7f, -1.5f);
		Child(cannon, "artillery_right__root/waist 1/chest 1/neck 1/head 1/hat 1", 1.5f, 1.7f, -1.5f);
		var launcher = cannon.GetComponent<EnemyCannonLauncher>();
		launcher.projectile = shell.GetComponent<Rigidbody>();
		launcher.fireEffect = fireEffect;
		launcher.fireSound = Clip("fieldCannonFire");
		launcher.gun = Child(cannon, "muzzle", 0f, 1f, 2f).transform;
		var receiver = cannon.GetComponent<CannonDamageReceiver>();
		receiver.pointsCombo = points;
		receiver.deadReplacement = Debris("cannonWreck");
		receiver.deadReplacement2 = Debris("cannonWreck2");
		receiver.deadCannon = Template("deadCannon");
		spawn.enemyCannon = cannon;
		for(int i = 0; i < routes; i++)
		{
			float x = (i - (routes - 1) / 2f) * 30f;
			Route("cannonWaypoint" + (i + 1), x * 1.5f, 130f, x * 0.6f, 55f);
		}
	}

	// A lead rider and his riders, named as DamagePlayer knows them, and their route past the cannon.
	static void Cavalry(SpawnPoint spawn)
	{
		GameObject lead = Template("union_cavalry_lead_mounted", typeof(BoxCollider), typeof(Animation), typeof(AudioSource),
			typeof(SeekerLoopingCavLead), typeof(CavDamageReceiver));
		lead.GetComponent<SeekerLoopingCavLead>().loop = false;
		lead.GetComponent<SeekerLoopingCavLead>().bugleAudio = Clip("bugle");
		lead.GetComponent<AudioSource>().clip = Clip("gallop");
		Child(lead, "cloneSpaceMid", 0f, 0f, -4f);
		Child(lead, "cloneSpaceLeft_03", -4f, 0f, -4f);
		Child(lead, "cloneSpaceRight_02", 4f, 0f, -4f);
		GameObject rider = Template("union_cavalry_mounted", typeof(BoxCollider), typeof(Animation), typeof(SeekerLoopingCav),
			typeof(CavDamageReceiver));
		foreach(GameObject horse in new[] { lead, rider })
		{
			var receiver = horse.GetComponent<CavDamageReceiver>();
			receiver.pointsCombo = points;
			receiver.deadReplacement = Debris("deadHorse");
			receiver.deadReplacement2 = Debris("deadRider");
			receiver.weaponReplace = Debris("sabre").gameObject;
		}
		spawn.cavalryLead = lead;
		spawn.cavalary = rider;
		Box(lead, 1f, 2.5f, 2f);
		Box(rider, 1f, 2.5f, 2f);
		// The charge passes 6 units to the cannon's side: the lead and the riders beside it reach the
		// DamagePlayer trigger.
		Route("horseWaypoint1", -44f, 101f, 37f, -60f);
	}

	internal static GameObject Template(string name, params Type[] components)
	{
		GameObject template = Engine.Prefab(name);
		foreach(Type component in components)
			template.AddComponent(component);
		return template;
	}

	/// <summary>Sizes the object's box collider, standing on the ground under the object.</summary>
	internal static void Box(GameObject go, float x, float y, float z)
	{
		go.GetComponent<BoxCollider>().size = new Vector3(x, y, z);
		go.GetComponent<BoxCollider>().center = new Vector3(0f, y / 2f, 0f);
	}

	internal static GameObject Child(GameObject parent, string path, float x, float y, float z)
	{
		Transform at = parent.transform;
		foreach(string name in path.Split('/'))
		{
			Transform next = at.Find(name);
			if(next == null)
			{
				next = new GameObject(name).transform;
				next.parent = at;
				next.localPosition = Vector3.zero;
			}
			at = next;
		}
		at.localPosition = new Vector3(x, y, z);
		return at.gameObject;
	}

	internal static GameObject Point(string name, float x, float z)
	{
		var point = new GameObject(name);
		point.transform.position = new Vector3(x, 0f, z);
		return point;
	}

	/// <summary>The start of a route and its four points after it, evenly on the line to the end.</summary>
	internal static void Route(string first, float x0, float z0, float x1, float z1)
	{
		Point(first, x0, z0);
		for(int i = 1; i <= 4; i++)
			Point(first + i, x0 + (x1 - x0) * i / 4f, z0 + (z1 - z0) * i / 4f);
	}

	internal static Rigidbody Debris(string name)
	{
		return Template(name, typeof(Rigidbody), typeof(DeadBody)).GetComponent<Rigidbody>();
	}

	internal static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	static Material Material()
	{
		return new Material(Shader.Find("Diffuse"));
	}
}
