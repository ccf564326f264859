/*
 * An enemy ship's cannon ball reacts to its first collision. It spawns an explosion whose up axis
 * matches the hit surface and passes its damage to it. It reports the contact back to the
 * EnemyShipLauncher that fired it, so that launcher can correct its aim, then plays a sound and
 * removes itself. A ball that hits nothing is removed after timeOut seconds.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class EnemyCannonBallShip : MonoBehaviour
{
	public GameObject explosion;

	public float timeOut;

	public AudioClip fireSound;

	private GameObject owner;

	private float damage;

	public EnemyCannonBallShip()
	{
		timeOut = 3f;
	}

	public virtual void Start()
	{
		Invoke("Kill", timeOut);
	}

	public virtual void SetDamage(float dmg)
	{
		damage = dmg;
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		ContactPoint contact = collision.contacts[0];
		Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
		GameObject expl = Instantiate(explosion, contact.point, rotation) as GameObject;
		(expl.GetComponent(typeof(Explosion)) as Explosion).SetDamage(damage);
		if (owner) (owner.GetComponent(typeof(EnemyShipLauncher)) as EnemyShipLauncher).SetPreviousHit(contact);
		AudioSource.PlayClipAtPoint(fireSound, contact.point);
		Kill();
	}

	public virtual void Kill()
	{
		// Stopping emission and then detaching children lets any exhaust trail fade out on its own
		// instead of vanishing with the ball.
		ParticleEmitter childExhaust = GetComponentInChildren(typeof(ParticleEmitter)) as ParticleEmitter;
		if (childExhaust) childExhaust.emit = false;
		transform.DetachChildren();
		Destroy(gameObject);
	}

	public virtual void SetOwner(GameObject ownerCannon)
	{
		owner = ownerCannon;
	}
}
