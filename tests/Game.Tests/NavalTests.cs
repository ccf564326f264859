/*
 * Plays the harbour and Fort Sumter battles frame by frame and checks how ships, boats and landed
 * men move, land, shoot and die. RunUntil steps single frames until a condition holds and fails
 * once simulated time passes a limit, so every wait is bounded. All collects the live components
 * of a type on each call, so counts reflect the current frame. Damage is applied with
 * SendMessage("ApplyDamage", amount), and results are read from Global, the SpawnPoint score and
 * clones found by name.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The harbour and Fort Sumter battles: ships, landing boats, the men they land, and their receivers.</summary>
public class NavalTests : HostTest
{
	static void RunUntil(Func<bool> done, float seconds, string what)
	{
		// The condition is tested before each frame, so one that is already true runs no frame at
		// all. t sums Engine.frameLength; for example, with 0.02 s frames a 10 s limit allows 500
		// frames.
		for(float t = 0f; !done(); t += Engine.frameLength)
		{
			Assert.True(t < seconds, "no " + what + " within " + seconds + " s");
			Run("frames 1");
		}
	}

	static T[] All<T>() where T : Component
	{
		// FindObjectsOfType returns active objects only, and each call builds a new array, so
		// comparing two calls with Except finds what appeared between them.
		return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	[Fact]
	public void ABoatAtItsLastWaypointLandsAManEveryThreeSeconds()
	{
		Scenes.Open("harbour_3");
		RunUntil(() => GameObject.Find("boat(Clone)") != null, 40f, "boat");
		var boat = Find<SeekerLoopingBoat>("boat(Clone)");
		// Timing starts only once the private seekState, read through Private, reaches 7.
		RunUntil(() => (int)Private(boat, "seekState") == 7, 30f, "boat at its last waypoint");
		float start = Time.time;
		// The first man leaves at 3 s and the second at 6 s, each within 0.1 s, as GetNumOfMen
		// falls from 3 to 2.
		RunUntil(() => boat.GetNumOfMen() == 3, 10f, "first man");
		Assert.InRange(Time.time - start, 2.9f, 3.1f);
		RunUntil(() => boat.GetNumOfMen() == 2, 10f, "second man");
		Assert.InRange(Time.time - start, 5.9f, 6.1f);
	}

	[Fact]
	public void AShipThatComesNearTheCannonStopsThereAndSendsItsBoats()
	{
		Scenes.Open("harbour_3");
		RunUntil(() => GameObject.Find("ship(Clone)") != null, 30f, "ship");
		GameObject ship = GameObject.Find("ship(Clone)");
		// The ship is placed near the cannon. The boat appearing within 10 s and a zero rigidbody
		// velocity show that the ship stopped there.
		ship.transform.position = new Vector3(-12f, 0f, 6f);
		RunUntil(() => GameObject.Find("boat(Clone)") != null, 10f, "boat");
		Assert.Equal(Vector3.zero, ship.GetComponent<Rigidbody>().velocity);
	}

	[Fact]
	public void AHarbourShipShellsTheCannonAndSendsBoatsWhoseMenLandAndShoot()
	{
		Scenes.Open("harbour_3");
		RunUntil(() => GameObject.Find("shipShell(Clone)") != null, 30f, "shell");
		GameObject ship = GameObject.Find("ship(Clone)");
		// The first shell comes from the ship's stop at shipwaypoint14, within one unit of it.
		Assert.True(Vector3.Distance(ship.transform.position, GameObject.Find("shipwaypoint14").transform.position) < 1f);
		RunUntil(() => Global.player_total_health_current < Global.player_total_health_default, 10f, "shell on the cannon");

		RunUntil(() => GameObject.Find("boat(Clone)") != null, 30f, "boat");
		GameObject boat = GameObject.Find("boat(Clone)");
		// Men ride as children named manOne and manTwo. Landing one removes manOne from the boat
		// and spawns a boatGuy clone, while manTwo is still aboard.
		Assert.NotNull(boat.transform.Find("manOne"));
		RunUntil(() => GameObject.Find("boatGuy(Clone)") != null, 30f, "man landed");
		Assert.Null(boat.transform.Find("manOne"));
		Assert.NotNull(boat.transform.Find("manTwo"));
		var man = Find<SeekerLoopingBoatGuy>("boatGuy(Clone)");
		// An ammoCount below 20 is taken as the landed man's first musket shot.
		RunUntil(() => man.ammoCount < 20, 15f, "musket shot");
	}

	[Fact]
	public void FortSumterBoatsLandFourMenEachWhileShipsCircleAndDropMoreBoats()
	{
		PlayerPrefs.SetInt("extralevels", 1); //Fort Sumter is a bonus battle, bought
		Scenes.Open("shark_5");
		Run("frames 1");
		// One frame after loading there are four SharkBoat, and their landing brings exactly four
		// men ashore.
		SharkBoat[] first = All<SharkBoat>();
		Assert.Equal(4, first.Length);
		RunUntil(() => All<SharkBoatGuy>().Length > 0, 15f, "landing");
		Assert.Equal(4, All<SharkBoatGuy>().Length);
		RunUntil(() => All<SharkBoatGuy>().All(m => m.ammoCount < 20), 10f, "shots from every man");

		RunUntil(() => All<SharkBoat>().Except(first).Any(), 40f, "boat dropped by a ship");
		// Single requires exactly one boat that is new since the first four. Its position, within
		// one unit of some SharkShip's boatSpawnPoint, ties it to that ship.
		SharkBoat dropped = All<SharkBoat>().Except(first).Single();
		Assert.Contains(All<SharkShip>(), s => Vector3.Distance(s.boatSpawnPoint.position, dropped.transform.position) < 1f);
		int men = 0; //the men ashore the frame before it lands, as other dropped boats land meanwhile
		RunUntil(() =>
		{
			if(dropped.transform.Find("manOne") == null)
				return true;
			men = All<SharkBoatGuy>().Length;
			return false;
		}, 40f, "second landing");
		// The lambda records the men ashore on every frame while manOne is still aboard, so at the
		// landing frame men holds the count from just before, and the landing must add four.
		Assert.Equal(men + 4, All<SharkBoatGuy>().Length);
	}

	// Fort Sumter's first four men just landed, the cannon moved out of their reach so they run for their spots.
	static SharkBoatGuy[] SharkMenLandedOutOfReach()
	{
		PlayerPrefs.SetInt("extralevels", 1); //Fort Sumter is a bonus battle, bought
		Scenes.Open("shark_5");
		Run("frames 1");
		// Moving mainPlayer 300 units away puts the cannon out of the men's reach, so they run to
		// their spots instead of firing.
		GameObject.Find("mainPlayer").transform.position = new Vector3(0f, 0f, -300f);
		RunUntil(() => All<SharkBoatGuy>().Length > 0, 15f, "landing");
		return All<SharkBoatGuy>();
	}

	[Fact]
	public void SharkMenLandAtWaterLevelAroundTheLandingPointAndStandStillAtTheirSpot()
	{
		SharkBoatGuy[] men = SharkMenLandedOutOfReach();
		Vector3 landing = GameObject.Find("landing1").transform.position;
		// A landed man stands at y within 0.01 of zero and within 8.5 units of landing1 on the
		// ground plane.
		Assert.All(men, m => Assert.True(Mathf.Abs(m.transform.position.y) < 0.01f
			&& Vector2.Distance(new Vector2(m.transform.position.x, m.transform.position.z), new Vector2(landing.x, landing.z)) < 8.5f, "at " + m.transform.position));
		Run("seconds 10");
		Assert.All(men, m => Assert.Equal(Vector3.zero, m.GetComponent<Rigidbody>().velocity));
	}

	[Fact]
	public void RunningSharkMenStopWhenThePlayerIsGone()
	{
		SharkBoatGuy[] men = SharkMenLandedOutOfReach();
		Run("seconds 1");
		Assert.All(men, m => Assert.NotEqual(Vector3.zero, m.GetComponent<Rigidbody>().velocity));
		// Object.Destroy takes effect at the end of the frame, so two frames are run before the
		// men's velocities are checked.
		Object.Destroy(GameObject.Find("mainPlayer"));
		Run("frames 2");
		Assert.All(men, m => Assert.Equal(Vector3.zero, m.GetComponent<Rigidbody>().velocity));
	}

	[Fact]
	public void ASunkShipPaysTenCoinsAndABoatSinksAtItsHealthThrowingTheMenStillAboard()
	{
		Scenes.Open("harbour_3");
		RunUntil(() => GameObject.Find("boat(Clone)") != null, 40f, "boat");
		var spawn = Find<SpawnPoint>("SpawnPoint");
		GameObject ship = GameObject.Find("ship(Clone)"), boat = GameObject.Find("boat(Clone)");
		int score = spawn.GetScore(), coins = Global.player_cannon_coins;

		// Damage equal to the ship's current health sinks it: the score rises by 1 and coins by
		// 10, and a tenDollar and a shipWreck clone appear.
		ship.SendMessage("ApplyDamage", Global.ship_current_health);
		Run("frames 2");
		Assert.True(ship == null);
		Assert.Equal(score + 1, spawn.GetScore());
		Assert.Equal(coins + 10, Global.player_cannon_coins);
		Assert.NotNull(GameObject.Find("tenDollar(Clone)"));
		Assert.NotNull(GameObject.Find("shipWreck(Clone)"));

		// Damage one point short of the boat's health leaves it afloat. The last point sinks it,
		// throws its four men as halfMan clones, adds 1 to the score and adds nothing to the
		// coins.
		boat.SendMessage("ApplyDamage", Global.boat_current_health - 1f);
		Run("frames 2");
		Assert.True(boat != null);
		boat.SendMessage("ApplyDamage", 1f);
		Run("frames 2");
		Assert.True(boat == null);
		Assert.Equal(4, All<Rigidbody>().Count(b => b.name == "halfMan(Clone)"));
		Assert.Equal(score + 2, spawn.GetScore());
		Assert.Equal(coins + 10, Global.player_cannon_coins);
	}

	[Fact]
	public void ASharkBoatPaysFourCoinsAndThrowsOnlyMenAboardAndALandedManDiesIntoABody()
	{
		PlayerPrefs.SetInt("extralevels", 1); //Fort Sumter is a bonus battle, bought
		Scenes.Open("shark_5");
		Run("frames 1");
		var spawn = Find<SpawnPoint>("SpawnPoint");
		int score = spawn.GetScore(), coins = Global.player_cannon_coins;
		// Boats are ordered by their distance from the origin. The nearest has already landed its
		// men when sunk, so no halfMan appears, while the farthest still carries four.
		SharkBoat[] boats = All<SharkBoat>().OrderBy(b => b.transform.position.magnitude).ToArray();
		RunUntil(() => All<SharkBoatGuy>().Length > 0, 15f, "landing");
		boats[0].SendMessage("ApplyDamage", Global.boat_current_health);
		Run("frames 2");
		Assert.True(boats[0] == null);
		Assert.Equal(0, All<Rigidbody>().Count(b => b.name == "halfMan(Clone)"));
		// Each shark boat pays 4 coins: +4 after the first sinking and +8 after the second.
		Assert.Equal(coins + 4, Global.player_cannon_coins);

		boats[3].SendMessage("ApplyDamage", Global.boat_current_health);
		Run("frames 2");
		Assert.Equal(4, All<Rigidbody>().Count(b => b.name == "halfMan(Clone)"));
		Assert.Equal(coins + 8, Global.player_cannon_coins);

		SharkBoatGuy man = All<SharkBoatGuy>()[0];
		// A landed man killed with his full health becomes a deadBoatGuy thrown at an x speed of
		// 50, and the three kills add 3 to the score.
		man.SendMessage("ApplyDamage", Global.soldier_current_health);
		Run("frames 2");
		Assert.True(man == null);
		Assert.Equal(50f, GameObject.Find("deadBoatGuy(Clone)").GetComponent<Rigidbody>().velocity.x);
		Assert.Equal(score + 3, spawn.GetScore());
	}
}
