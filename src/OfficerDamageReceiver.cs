using UnityEngine;
using System;

[System.Serializable]
[RequireComponent(typeof(Rigidbody))]

public class OfficerDamageReceiver : MonoBehaviour
{
	/// <summary>
	/// Private, so only SetHitPoints changes the starting 100.
	/// </summary>
	private float hitPoints = 100.0f;		// Total hit points - once this is zero we detonate
	public float detonationDelay;			// Delay detonation after the hit points are spent
	public int killScore = 1;				// Score awarded to the player for killing the object
	public Rigidbody deadReplacement;		// Replace the object with a completely destroyed version of the object
	public GameObject pointsCombo;			// Points that are displayed above the killed object (+killScore)
	public GameObject weaponReplace;		// Weapon that spawns after the object dies
	private Vector3 explosionPosition;		// Position where the shell exploded - used for the scatter velocity
	private float explosionPower = 50;		// Force of the explosion

	public void ApplyDamage(float damage)
	{
		// We already have no hit points left
		if (hitPoints <= 0) 
			return;
		
		hitPoints -= damage;
		
		// We spent all hitpoints, start delayed detonation
		if (hitPoints <= 0)
		{
			// Enable smoke particle emitter for the shooting flame if we have any
			ParticleEmitter emitter = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
			if (emitter)
				emitter.emit = true;
				
			Invoke("DelayedDetonate", detonationDelay);
		}
	}
	
	// Sets the position where the shell exploded - used for calculating scatter force
	public void SetExplosionPos(Vector3 explostionPos)
	{
		explosionPosition = explostionPos;
	}
	
	// Used to set the number of hit points the object will have. Mostly useful to set 1 hit point so the bullet kills it
	public void SetHitPoints(float points)
	{
		hitPoints = points;
	}
	
	// Delayed detonation
	public void DelayedDetonate()
	{
		// Send message to self to detonate
		BroadcastMessage("Detonate");
	}
	
	// We're dead!
	public void Detonate()
	{
		// Removal waits until the frame ends, so the score, spawns and emitter handling below
		// still use this object.
		Destroy(gameObject);
		
		GameObject desObj = GameObject.Find ("SpawnPoint");
		SpawnPoint spPoint = desObj.GetComponent(typeof(SpawnPoint)) as SpawnPoint;
		// Requires a "SpawnPoint" object in the scene; the score rises once per death.
		spPoint.IncreaseScore(killScore);
		
		GameObject combo;
		if(pointsCombo) {
			combo = (GameObject)Instantiate(pointsCombo, transform.position, Quaternion.identity);
			// The points popup removes itself after 5 seconds.
			Destroy(combo, 5);
		}
		 
		if(deadReplacement)
		{
			Rigidbody replace;
			GameObject weapon = null;
			
			replace = (Rigidbody)Instantiate (deadReplacement, transform.position, transform.rotation);
			
			if(weaponReplace) {
				weapon = (GameObject)Instantiate (weaponReplace, transform.position, transform.rotation);
			}

			
			// Distance is scaled down by 20 and nudged so it is never zero; a blast 40 units away
			// gives about 2, so upward speed is 50 / 2 = 25.
			float dist = (Vector3.Distance(transform.position, explosionPosition) + 0.0001f) / 20;
			// The explosion position is turned into a launch velocity in place. An x within 1 of
			// zero gets the full power with its sign; otherwise power over x, so x 10 gives 5 and
			// x -25 gives -2.
			if (explosionPosition.x < 1.0f && explosionPosition.x >= 0)
				explosionPosition.x = explosionPower;
			else if (explosionPosition.x > -1.0f && explosionPosition.x <= 0)
				explosionPosition.x = -explosionPower;
			else
				explosionPosition.x = explosionPower / explosionPosition.x;
				
			
			explosionPosition.y = explosionPower / dist;
			
			// Z follows the same rule as x: near zero gives plus or minus power, beyond gives
			// power over z.
			if (explosionPosition.z < 1.0f && explosionPosition.z >= 0)
				explosionPosition.z = explosionPower;
			else if (explosionPosition.z > -1.0f && explosionPosition.z <= 0)
				explosionPosition.z = -explosionPower;
			else
				explosionPosition.z = explosionPower / explosionPosition.z;
			
			if(weaponReplace) {
				// The dropped weapon flies at a fifth of the body's velocity.
				weapon.GetComponent<Rigidbody>().velocity = explosionPosition*0.2F;
			}
			
			replace.GetComponent<Rigidbody>().velocity = explosionPosition;
		}

		
		// Turn off any particle emitters in our children - like fire and smoke - if there is any
		ParticleEmitter emitter = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
		if (emitter) {
			emitter.emit = false;
			// Detach particles from our object
			emitter.transform.parent = null;
		}
	}
}
