using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(Rigidbody))]

public class ObjectMeshDamageReceiver : MonoBehaviour
{
	public float hitPoints = 100.0f;		// Total hit points - once this is zero we detonate
	public float detonationDelay;			// Delay detonation after the hit points are spent
	public Transform explosion;
	public GameObject deadReplacement;		// Replace the object with a completely destroyed version of the object
	private Vector3 explosionPosition;		// Position where the shell exploded
	private float explosionPower = 20;		// Force of the explosion

	/// <summary>
	/// Damage after death is ignored, so detonation is scheduled only once.
	/// </summary>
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
				
			// A detonationDelay of zero still defers detonation to a later frame through Invoke.
			Invoke("DelayedDetonate", detonationDelay);
		}
	}
	
	// Delayed detonation
	public void DelayedDetonate()
	{
		// Send message to self to detonate
		BroadcastMessage("Detonate");
	}
	
	// Sets the position where the shell exploded
	public void SetExplosionPos(Vector3 explostionPos)
	{
		explosionPosition = explostionPos;
	}	
	
	// We're dead!
	public void Detonate()
	{
		// Destroy ourselves
		Destroy(gameObject);
		
		// Replace with a broken down version
		GameObject replacement;
		// Destroy takes effect at the end of the frame, so transform and children are still
		// readable here for the replacement and emitter.
		replacement = (GameObject)Instantiate (deadReplacement, transform.position, transform.rotation);
		
		// Turn off any particle emitters in our children - like fire and smoke - if there is any
		ParticleEmitter emitter = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
		if (emitter) {
			emitter.emit = false;
			// Detach particles from our object so they burn out
			emitter.transform.parent = null;
		}
	}
}
