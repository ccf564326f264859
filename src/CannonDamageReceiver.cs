/*
 * Tracks a cannon's hit points and, once they drop to zero or below, turns on its particles and
 * runs Detonate after detonationDelay. Detonate scores the kill with SpawnPoint and shows a points
 * object for five seconds. It then spawns two wreck pieces and a dead cannon, flings the pieces
 * with random velocities, and detaches the particle emitter.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[System.Serializable]
public class CannonDamageReceiver : MonoBehaviour {
	float hitPoints = 100.0f;
	public float detonationDelay;
	public int killScore = 1;
	public Rigidbody deadReplacement;
	public Rigidbody deadReplacement2;
	public GameObject deadCannon;
	GameObject playerCamera;
	public GameObject pointsCombo;
	
	public void Start ()
	{
		playerCamera = GameObject.Find("Camera");
	}

	public void ApplyDamage (float damage) { // the bullets will soon send a message to this object when they hit
		// Hits on a dead cannon are ignored, so Detonate is scheduled only once; 100 hp hit for 60
		// drops to 40, and a second 60 drops it to -20 and schedules it.
		if (hitPoints <= 0) return;
		hitPoints -= damage;
		if (hitPoints <= 0) {
			ParticleEmitter ps = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
			if (ps)
				ps.emit = true;
			Invoke("DelayedDetonate", detonationDelay);
		}
	}	

	public void SetHitPoints (float points) {
		hitPoints = points;
	}
	public void DelayedDetonate () { // sent a message to this script. Message goes to all children.
		BroadcastMessage("Detonate");
	}

	public void Detonate () {
		// Destroy takes effect at the end of the frame, so transform and Rigidbody are still used
		// below.
		Destroy(gameObject);
		((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).IncreaseScore(killScore);
		GameObject pc = (GameObject)Instantiate (pointsCombo, transform.position, Quaternion.identity);
		Destroy (pc, 5);

		if (deadReplacement) {
			// This is the object's own transform, not a copy: shifts of -1, +2 and -1 put clone at
			// x-1, clone2 at x+1 and the dead cannon back at the original x.
			Transform cannonTransform = transform;
			cannonTransform.position = new Vector3(cannonTransform.position.x-1, cannonTransform.position.y, cannonTransform.position.z);
			Rigidbody clone = (Rigidbody)Instantiate(deadReplacement, cannonTransform.position, transform.rotation);
			cannonTransform.position = new Vector3(cannonTransform.position.x+2, cannonTransform.position.y, cannonTransform.position.z);
			Rigidbody clone2 = (Rigidbody)Instantiate(deadReplacement2, cannonTransform.position, transform.rotation);
			cannonTransform.position = new Vector3(cannonTransform.position.x-1, cannonTransform.position.y, cannonTransform.position.z);
			GameObject clone3 = (GameObject)Instantiate(deadCannon, transform.position, transform.rotation);
			Vector3 randomForce = new Vector3();
			randomForce.x = Random.Range(0,20.5f);
			randomForce.y = Random.Range(0,20.5f);
			randomForce.z = Random.Range(0,20.5f);
			// Resets Unity's global random state, so the draws for clone2 follow the same sequence
			// on every detonation.
			Random.seed = 35874832;
			clone.GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity + randomForce;
			clone.angularVelocity = GetComponent<Rigidbody>().angularVelocity + randomForce;

			randomForce.x = Random.Range(0,20.5f);
			randomForce.y = Random.Range(0,20.5f);
			randomForce.z = -Random.Range(0,20.5f);
			clone2.GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity + randomForce;
			clone2.angularVelocity = GetComponent<Rigidbody>().angularVelocity + randomForce;
		}

		ParticleEmitter ps = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
		if (ps) {
			ps.emit = false;
			ps.transform.parent = null;
		}
	}
	public void Main () {

	}
}
