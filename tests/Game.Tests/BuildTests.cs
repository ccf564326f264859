/*
 * Builds a bare scene with Engine.Build, a damage receiver plus a soldier whose gun deals 10 at
 * rate 1, and fires once per frame.
 */
using UnityEngine;
using Xunit;

/// <summary>The game's own classes that the first commit called and lacked.</summary>
public class BuildTests : HostTest
{
	[Fact]
	public void InfantryFireHurtsThePlayerNoFasterThanItsRateOfFire()
	{
		Engine.Build(() =>
		{
			var player = new GameObject("mainPlayer");
			player.AddComponent<PlayerDamageReceiver>();
			var soldier = new GameObject("soldier");
			MachineGun gun = soldier.AddComponent<MachineGun>();
			gun.IncreaseDamage(10f);
			gun.SetROF(1f);
		});
		Global.player_total_health_current = 100f;
		Global.player_defence_current = 1f;
		GameObject soldierObject = GameObject.Find("soldier");
		for(int i = 0; i < 45; i++)
		{
			soldierObject.SendMessage("Fire");
			Run("frames 1");
		}
		// Forty-five Fire messages land only two hits of 10 each, taking health from 100 to 80.
		Assert.Equal(80f, Global.player_total_health_current);
	}
}
