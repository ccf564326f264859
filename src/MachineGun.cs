using UnityEngine;

/// <summary>
/// The musket of an infantry man, an officer or a boat soldier. SpawnPoint gives it the wave's
/// damage and rate of fire when the unit spawns, and the seeker script on the same object sends
/// "Fire" each time it shoots at the player. A shot hurts the player's cannon at once; no ball is
/// thrown.
/// </summary>
public class MachineGun : MonoBehaviour
{
	/// <summary>
	/// Damage of one shot. It starts at 0, so after SpawnPoint's one IncreaseDamage call it equals
	/// the wave's soldier or officer damage.
	/// </summary>
	public float damage = 0.0f;

	/// <summary>
	/// Seconds between two shots. Global keeps ROF as an interval (soldier 1, officer 5, enemy
	/// cannon 10), like the player's ROF, which falls as it is upgraded.
	/// </summary>
	public float reloadTime = 1.0f;

	// A negative start lets the first shot through.
	private float lastShot = -10.0f;

	private PlayerDamageReceiver playerReceiver;

	/// <summary>
	/// Adds to the damage of one shot. SpawnPoint passes the whole current damage once per unit.
	/// </summary>
	public void IncreaseDamage(float dmg)
	{
		damage += dmg;
	}

	/// <summary>
	/// Sets the seconds between two shots. 0 or less leaves only the seeker's own reload time.
	/// </summary>
	public void SetROF(float rof)
	{
		reloadTime = rof;
	}

	/// <summary>
	/// Reached by SendMessage("Fire") from the seeker scripts. A call that comes before reloadTime
	/// has passed since the last shot does nothing.
	/// </summary>
	public void Fire()
	{
		if(Time.time < lastShot + reloadTime)
			return;

		//the player is made again on a restart, so look again once the old one is gone
		if(!playerReceiver)
			FindPlayer();

		if(playerReceiver)
		{
			lastShot = Time.time;
			playerReceiver.ApplyDamage(damage);
		}
	}

	//finds the cannon the way the other scripts do, through the spawn point
	private void FindPlayer()
	{
		GameObject spawnObj = GameObject.Find("SpawnPoint");
		GameObject player = null;
		if(spawnObj)
		{
			SpawnPoint spawnComp = spawnObj.GetComponent<SpawnPoint>();
			if(spawnComp)
				player = spawnComp.GetPlayerObject();
		}
		if(!player)
			player = GameObject.Find("mainPlayer");
		if(player)
			playerReceiver = player.GetComponent<PlayerDamageReceiver>();
	}
}
