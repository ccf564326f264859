// The naval units of the harbour and shark battles: ships, boats and the men they land, as templates
// with the fields the inspector would set, their routes and landing points, and the SpawnPoint fields
// that name them. The cannon stands at the origin; the sea lies before it (harbour) or all round (shark).
using System;
using UnityEngine;

public static partial class Scenes
{
	static partial void AddNavalUnits(SpawnPoint spawn, string level)
	{
		if(level != "harbour" && level != "shark")
			return;
		var shell = Template("shipShell", typeof(SphereCollider), typeof(AudioSource), typeof(EnemyCannonBallShip));
		shell.GetComponent<EnemyCannonBallShip>().explosion = explosion;
		shell.GetComponent<EnemyCannonBallShip>().timeOut = 6f;
		GameObject halfMan = Debris("halfMan").gameObject;
		Rigidbody wreck = Debris("boatWreck");
		if(level == "harbour")
			Harbour(spawn, shell.GetComponent<Rigidbody>(), halfMan, wreck);
		else
			Shark(spawn, shell.GetComponent<Rigidbody>(), halfMan, wreck);
	}

	// One ship a wave sails in from the left to 40 units out, shells the cannon and sends three boats,
	// then leaves to the right. The boats row to 27 units out: ship and boat keep over 15 units off, as
	// nearer both would stop short of their route's end. The men land 20 units out and walk in to fire.
	static void Harbour(SpawnPoint spawn, Rigidbody shell, GameObject halfMan, Rigidbody wreck)
	{
		spawn.ship = Ship("ship", typeof(SeekerLoopingShip), shell);
		spawn.ship.GetComponent<SeekerLoopingShip>().loop = false;
		spawn.ship.GetComponent<SeekerLoopingShip>().smooth = 2f;
		Route("shipwaypoint1", -70f, 50f, 0f, 40f);
		Route("shipleavewaypoint1", 15f, 42f, 85f, 55f);

		spawn.boat = Boat("boat", typeof(SeekerLoopingBoat), typeof(BoatDamageReceiver));
		spawn.boat.GetComponent<SeekerLoopingBoat>().loop = false;
		var sinking = spawn.boat.GetComponent<BoatDamageReceiver>();
		sinking.pointsCombo = points;
		sinking.halfMan = halfMan;
		sinking.deadReplacement = wreck;
		spawn.boatGuy = Marine("boatGuy", typeof(SeekerLoopingBoatGuy));
		for(int n = 1; n <= 3; n++)
		{
			float x = (n - 2) * 14f;
			Route("boatwaypoint" + n, x, 35f, x, 27f);
			Route("boatguywaypoint" + n, x, 20f, x * 0.5f, 6f);
		}
	}

	// Fort Sumter: two ships circle the fort and drop boats; four boats are out at the start. A boat
	// makes for the nearest landing point, 22 units out, and its four men run for the fort's walls.
	static void Shark(SpawnPoint spawn, Rigidbody shell, GameObject halfMan, Rigidbody wreck)
	{
		spawn.mainCamera.GetComponent<MouseOrbit>().Shark = true;
		var landings = new Transform[4];
		var walls = new Transform[4];
		// East, north, west and south of the fort; the boats out at the start are 30 to 48 units off.
		float[] east = { 1f, 0f, -1f, 0f }, north = { 0f, 1f, 0f, -1f };
		for(int i = 0; i < 4; i++)
		{
			landings[i] = Point("landing" + (i + 1), east[i] * 22f, north[i] * 22f).transform;
			walls[i] = Point("fortWall" + (i + 1), east[i] * 8f, north[i] * 8f).transform;
			float off = 52f + 6f * i;
			typeof(SpawnPoint).GetField("initBoat" + (i + 1)).SetValue(spawn, Point("initBoat" + (i + 1), east[i] * off, north[i] * off).transform);
		}
		spawn.sharkShip = SharkShip("sharkShip", shell, 45f, 1f);
		spawn.sharkShip2 = SharkShip("sharkShip2", shell, 55f, -1f);
		spawn.sharkShipSpawnPos = Point("sharkShipSpawnPos", 70f, 70f).transform;
		spawn.sharkShipSpawnPos2 = Point("sharkShipSpawnPos2", -80f, 80f).transform;

		spawn.sharkBoat = Boat("sharkBoat", typeof(SharkBoat), typeof(SharkBoatDamageReceiver));
		spawn.sharkBoat.layer = LayerMask.NameToLayer("sharkBoatLayer");
		spawn.sharkBoat.GetComponent<SharkBoat>().landingPoints = landings;
		spawn.sharkBoat.GetComponent<SharkBoat>().deadReplacement = wreck;
		var sinking = spawn.sharkBoat.GetComponent<SharkBoatDamageReceiver>();
		sinking.pointsCombo = points;
		sinking.halfMan = halfMan;
		sinking.deadReplacement = wreck;
		spawn.sharkBoatGuy = Marine("sharkBoatGuy", typeof(SharkBoatGuy));
		spawn.sharkBoatGuy.GetComponent<SharkBoatGuy>().landingPoints = walls;
	}

	// A warship with its gun and the receiver that sinks it and pays for it.
	static GameObject Ship(string name, Type seeker, Rigidbody shell)
	{
		GameObject ship = Template(name, typeof(BoxCollider), typeof(AudioSource), seeker, typeof(EnemyShipLauncher),
			typeof(ShipDamageReceiver));
		ship.GetComponent<BoxCollider>().size = new Vector3(6f, 6f, 20f);
		ship.GetComponent<BoxCollider>().center = new Vector3(0f, 3f, 0f);
		var launcher = ship.GetComponent<EnemyShipLauncher>();
		launcher.projectile = shell;
		launcher.fireEffect = fireEffect;
		launcher.fireSound = Clip("shipCannonFire");
		launcher.gun = Child(ship, "muzzle", 0f, 7f, 0f).transform;
		ship.GetComponent<ShipDamageReceiver>().pointsCombo = points;
		ship.GetComponent<ShipDamageReceiver>().deadReplacement = Debris("shipWreck");
		return ship;
	}

	// A shark ship circles its square of waypoints, radius r, one way or the other, and drops its
	// boats over the side.
	static GameObject SharkShip(string name, Rigidbody shell, float r, float turn)
	{
		GameObject ship = Ship(name, typeof(SharkShip), shell);
		ship.layer = LayerMask.NameToLayer("sharkShipLayer");
		var circle = ship.GetComponent<SharkShip>();
		circle.boatSpawnPoint = Child(ship, "boatSpawnPoint", 8f, 0f, 0f).transform;
		circle.waypoint = new Transform[4];
		for(int i = 0; i < 4; i++)
			circle.waypoint[i] = Point(name + "Waypoint" + (i + 1), (i == 1 || i == 2 ? -r : r) * turn, i < 2 ? r : -r).transform;
		return ship;
	}

	// A landing boat with its four men aboard; each goes as he lands.
	static GameObject Boat(string name, Type seeker, Type receiver)
	{
		GameObject boat = Template(name, typeof(BoxCollider), seeker, receiver);
		boat.GetComponent<BoxCollider>().size = new Vector3(2f, 1.5f, 6f);
		boat.GetComponent<BoxCollider>().center = new Vector3(0f, 0.75f, 0f);
		Component rower = boat.GetComponent(seeker);
		string[] men = { "manOne", "manTwo", "manThree", "manFour" };
		for(int i = 0; i < 4; i++)
		{
			GameObject man = Child(boat, men[i], 0f, 1f, i * 1.2f - 1.8f);
			man.AddComponent<Animation>();
			seeker.GetField(men[i]).SetValue(rower, man);
		}
		return boat;
	}

	// A soldier landed from a boat, with the musket that shoots the cannon.
	static GameObject Marine(string name, Type seeker)
	{
		GameObject man = Template(name, typeof(CapsuleCollider), typeof(Animation), seeker, typeof(MachineGun),
			typeof(DamageReceiverBoatGuy));
		var receiver = man.GetComponent<DamageReceiverBoatGuy>();
		receiver.pointsCombo = points;
		receiver.deadReplacement = Debris("deadBoatGuy");
		return man;
	}
}
