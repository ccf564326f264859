/*
 * Takes damage until hit points run out, starts the child particle emitter, then after
 * detonationDelay broadcasts Detonate. Detonate removes the object and spawns the sound, an
 * optional wreck and rigidbody pieces thrown relative to the stored explosion point.
 * SetExplosionPos should come before detonation, or the point stays at the zero vector.
 */
using System;
using UnityEngine;
[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class StaticMeshDamageReceiver : MonoBehaviour
{
	public float hitPoints = 100f;
	public float detonationDelay;
	public GameObject deadReplacement;
	public Rigidbody[] replacement;
	public GameObject sound;
	private Vector3 explosionPosition;
	private float explosionPower = 20f;
	public virtual void ApplyDamage(float damage)
	{
		// Once hit points are spent, further damage is ignored, so the detonation is scheduled
		// only once.
		if (!(hitPoints > 0f))
		{
			return;
		}
		hitPoints -= damage;
		if (!(hitPoints > 0f))
		{
			ParticleEmitter emitter = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
			if (emitter)
			{
				emitter.emit = true;
			}
			Invoke("DelayedDetonate", detonationDelay);
		}
	}
	public virtual void DelayedDetonate()
	{
		// BroadcastMessage reaches this object and all its children, so any child component with a
		// Detonate method runs too.
		BroadcastMessage("Detonate");
	}
	public virtual void SetExplosionPos(Vector3 explostionPos)
	{
		explosionPosition = explostionPos;
	}
	public virtual void Detonate()
	{
		// Destroy takes effect at the end of the frame, so the transform can still be read below.
		UnityEngine.Object.Destroy(gameObject);
		UnityEngine.Object.Instantiate(sound, gameObject.transform.position, gameObject.transform.rotation);
		if (deadReplacement)
		{
			UnityEngine.Object.Instantiate(deadReplacement, gameObject.transform.position, gameObject.transform.rotation);
		}
		Vector3 blast = explosionPosition;
		for (int i = 0; i < replacement.Length; i++)
		{
			explosionPosition = blast;
			Rigidbody piece = (Rigidbody)UnityEngine.Object.Instantiate(replacement[i], gameObject.transform.position, gameObject.transform.rotation);
			Vector3 spin = new Vector3();
			spin.x = UnityEngine.Random.Range(-20f, 20.5f);
			// Each seed set here fixes the next draw: y uses seed (int)(i*Time.time), z adds
			// 234132, and the next piece's x adds 4563.
			UnityEngine.Random.seed = (int)(i * Time.time);
			spin.y = UnityEngine.Random.Range(10, 20.5f);
			UnityEngine.Random.seed = (int)(i * Time.time + 234132f);
			spin.z = UnityEngine.Random.Range(-20f, 20.5f);
			UnityEngine.Random.seed = (int)(i * Time.time + 4563f);
			float dist = (Vector3.Distance(gameObject.transform.position, explosionPosition) + 0.0001f) / 20f;
			// Example: an x of 4 gives 20/4 = 5, an x of -0.5 gives -20, and an x of 0.3 gives 20.
			if (explosionPosition.x >= 1f || explosionPosition.x < 0f)
			{
				if (!(explosionPosition.x > -1f && explosionPosition.x <= 0f))
				{
					explosionPosition.x = explosionPower / explosionPosition.x;
				}
				else
				{
					explosionPosition.x = -explosionPower;
				}
			}
			else
			{
				explosionPosition.x = explosionPower;
			}
			// Upward speed falls with distance: at 10 units, dist ≈ 0.5, so y ≈ 40.
			explosionPosition.y = explosionPower / dist;
			if (explosionPosition.z >= 1f || explosionPosition.z < 0f)
			{
				if (!(explosionPosition.z > -1f && explosionPosition.z <= 0f))
				{
					explosionPosition.z = explosionPower / explosionPosition.z;
				}
				else
				{
					explosionPosition.z = -explosionPower;
				}
			}
			else
			{
				explosionPosition.z = explosionPower;
			}
			// explosionPosition is overwritten in place; each piece starts again from the blast.
			piece.GetComponent<Rigidbody>().velocity = explosionPosition;
			// Each piece keeps this body's spin and adds its own random spin.
			piece.GetComponent<Rigidbody>().angularVelocity = gameObject.GetComponent<Rigidbody>().angularVelocity + spin;
		}
		ParticleEmitter emitter = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
		if (emitter)
		{
			emitter.emit = false;
			// Detaching lets the emitter outlive the parent being destroyed.
			emitter.transform.parent = null;
		}
	}
	public virtual void Main()
	{
	}
}
