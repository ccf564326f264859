/*
 * Fires enemy ship cannon balls at the player and adjusts their arc based on where the previous
 * ball landed. Each shot first turns the gun toward the player. Every spawned ball receives this
 * launcher as its owner and the current damage. On impact the ball calls SetPreviousHit, so the
 * next Fire compares that stored point with the player's position.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class EnemyShipLauncher : MonoBehaviour
{
	public Rigidbody projectile;

	public float initialSpeed;

	/// <summary>
	/// This is the upward part of the launch velocity, and Awake sets it to a value from 15 to 19.
	/// </summary>
	private int trajectory;

	private ContactPoint previousHitVector;

	private Vector3 distFromPlayer;

	private Vector3 distFromHit;

	private float cannonWobble;

	public GameObject fireEffect;

	public AudioClip fireSound;

	private float damage;

	public Transform gun;

	public EnemyShipLauncher()
	{
		initialSpeed = 20f;
		trajectory = 18;
		distFromPlayer = Vector3.zero;
		distFromHit = Vector3.zero;
	}

	public virtual void Awake()
	{
		trajectory = Random.Range(15, 20);
	}

	public virtual void SetDamage(float dmg)
	{
		damage = dmg;
	}

	public virtual void Fire(Transform player)
	{
		// Attempt to target player for all subsequent shots.
		gun.LookAt(player);
		GetComponent<AudioSource>().PlayOneShot(fireSound);
		distFromPlayer.x = player.position.x - transform.position.x;
		distFromPlayer.z = player.position.z - transform.position.z;
		// Until a hit is reported, previousHitVector is a default struct, so its point is the
		// world origin.
		distFromHit.x = previousHitVector.point.x - transform.position.x;
		distFromHit.z = previousHitVector.point.z - transform.position.z;
		GameObject currentEffect = Instantiate(fireEffect, gun.transform.position, gun.transform.rotation) as GameObject;
		Destroy(currentEffect, 3);

		// When the two XZ distances are within 3 units, the arc is left alone and only the
		// sideways wobble narrows to ±1.
		if (Mathf.Abs(distFromHit.magnitude - distFromPlayer.magnitude) > 3)
		{
			if (distFromHit.magnitude > distFromPlayer.magnitude)
				trajectory = (int) (trajectory - Random.Range(0.5f, 8f));

			if (distFromHit.magnitude < distFromPlayer.magnitude)
				trajectory = (int) (trajectory + Random.Range(0.5f, 8f));

			cannonWobble = Random.Range(-2f, 2f);
		}
		else
		{
			cannonWobble = Random.Range(-1f, 1f);
		}

		Vector3 cannonPos = gun.position;
		cannonPos.z += 1;
		Rigidbody projectileObj = Instantiate(projectile, cannonPos, transform.rotation) as Rigidbody;
		// The velocity uses the gun's axes, which LookAt has just pointed at the player.
		projectileObj.velocity = gun.TransformDirection(new Vector3(cannonWobble,trajectory,initialSpeed));
		(projectileObj.GetComponent(typeof(EnemyCannonBallShip)) as EnemyCannonBallShip).SetOwner(gameObject);
		(projectileObj.GetComponent(typeof(EnemyCannonBallShip)) as EnemyCannonBallShip).SetDamage(damage);
		Physics.IgnoreCollision(projectileObj.GetComponent<Collider>(), transform.root.GetComponent<Collider>());
	}

	public virtual void SetPreviousHit(ContactPoint hit)
	{
		previousHitVector = hit;
	}
}
