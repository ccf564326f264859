/*
 * Fires the player's cannon. Start looks up the player, camera, barrel and gun objects by name.
 * PlayerFire spawns a ball at the gun, gives it the global explosion damage, shows a muzzle effect
 * and plays a sound, and launches it along this object's forward axis with an upward part taken
 * from the barrel's pitch. In normal mode each shot spends global ammo, and an empty magazine
 * makes SpawnPoint surrender. SetMode switches to a mode that neither counts nor spends ammo.
 */
using UnityEngine;

public class PlayerGun : MonoBehaviour 
{
	public Rigidbody projectile;
	public float initialSpeed = 20.0f;
	public int trajectory= 4;
	private float reloadTime = 1.0f;
	private float lastShot = -10.0f;
	private GameObject gun;
	private Transform barrel;
	private Transform playerCamera;
	private bool infiniteAmmo = false;
	public int angleTweak = 100;
	public GameObject fireEffect;
	private GameObject player;
	public AudioClip cannonFire;
	public AudioSource audioSrc;
	private float damage;

	public virtual void Start()
	{
		player = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();
		playerCamera = GameObject.Find("Camera").transform;
		barrel = GameObject.Find("mobile_confed_barrel_pl").transform;
		gun = GameObject.Find("gun");
	}

	/// <summary>
	/// Only 1 and 0 change the mode. Any other value leaves it as it was.
	/// </summary>
	public virtual void SetMode(int mode)
	{
		if(mode == 1)
		{
			infiniteAmmo = true;
		}
		else if(mode == 0)
		{
			infiniteAmmo = false;	
		}
	}

	public virtual void SetDamage(float dmg)
	{
		this.damage = dmg;
	}

	public virtual void ROF(float rof)
	{
		reloadTime = rof;
	}

	public virtual void PlayerFire()
	{
		var upwardSpeed = 0;
		Rigidbody projectileCast;
		GameObject haloEffect;
		if(!infiniteAmmo)
		{
			// Shots are spaced by Global.player_ROF_current seconds. Because lastShot starts at
			// -10, the first shot can fire at once.
			if(Time.time > Global.player_ROF_current + lastShot && Global.player_ammo_amount > 0)
			{
				Global.ballsFired +=1;
				projectileCast = (Rigidbody)Instantiate(projectile, gun.transform.position, transform.rotation);
				projectileCast.GetComponent<CannonBall>().SetDamage(Global.player_explosion_damage_current);
				haloEffect = (GameObject)Instantiate(fireEffect, gun.transform.position, barrel.rotation);
				// The muzzle effect removes itself after 3 seconds.
				Destroy(haloEffect, 3);
				// This uses the quaternion's x component, not an angle, and the int cast
				// truncates. With x = -0.1 and angleTweak 100 the result is 10, but with x =
				// -0.005 it is 0.5, which becomes 0.
				upwardSpeed = (int)(-barrel.localRotation.x * angleTweak);
				projectileCast.velocity = transform.TransformDirection(new Vector3(0, upwardSpeed, initialSpeed));
				audioSrc.PlayOneShot(cannonFire);
				// The ball ignores the firing ship's root collider so it does not hit its own ship
				// as it leaves.
				Physics.IgnoreCollision(projectileCast.GetComponent<Collider>(), transform.root.GetComponent<Collider>());
				lastShot = Time.time;
				Global.player_ammo_amount--;
			}
			// This check runs on every call, even when the cooldown blocked a shot, so each call
			// with no ammo calls Surrender again.
			if(Global.player_ammo_amount <= 0)
			{
				var playerspawn = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>();
				playerspawn.Surrender();
			}
		}
		else if(infiniteAmmo)
		{
			Debug.Log("using inf ammo");
			// Infinite mode keeps the same cooldown but leaves ballsFired and the ammo count
			// unchanged.
			if(Time.time > Global.player_ROF_current + lastShot)
			{
				projectileCast = (Rigidbody)Instantiate(projectile, gun.transform.position, transform.rotation);
				projectileCast.GetComponent<CannonBall>().SetDamage(Global.player_explosion_damage_current);
				haloEffect = (GameObject)Instantiate(fireEffect, gun.transform.position, barrel.rotation);
				Destroy(haloEffect, 3);
				upwardSpeed = (int)(-barrel.localRotation.x * angleTweak);
				projectileCast.velocity = transform.TransformDirection(new Vector3(0, upwardSpeed, initialSpeed));
				audioSrc.PlayOneShot(cannonFire);
				Physics.IgnoreCollision(projectileCast.GetComponent<Collider>(), transform.root.GetComponent<Collider>());
				lastShot = Time.time;
			}
		}
	}
}
