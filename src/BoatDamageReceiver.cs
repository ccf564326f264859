using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[System.Serializable]
public class BoatDamageReceiver : MonoBehaviour {
	float hitPoints = 100.0f;
	public float detonationDelay;
	public int killScore = 1;
	public Transform explosion;
	public Rigidbody deadReplacement;
	public GameObject halfMan;
	Vector3 explosionPosition;
	float explosionPower = 50;
	GameObject playerCamera;
	public GameObject pointsCombo;
	
	public void Start () {
		playerCamera = GameObject.Find("Camera");
	}
	
	public void SetHitPoints (float hp) {
		hitPoints = hp;
	}
	
	public void ApplyDamage (float damage) { // the bullets will soon send a message to this object when they hit
		// A receiver already at zero or below ignores further hits, so the detonation is scheduled
		// only once.
		if (hitPoints <= 0) return;
		hitPoints -= damage;
		if (hitPoints <= 0) {
			ParticleEmitter ps = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
			if (ps)
				ps.emit = true;
			Invoke("DelayedDetonate", detonationDelay);
		}
	}
	public void SetExplosionPos (Vector3 explostionPos) {
		explosionPosition = explostionPos;
	}
	public void DelayedDetonate () { // sent a message to this script. Message goes to all children.
		BroadcastMessage("Detonate");
	}

	public void Detonate () { // the boat dies
		// Destroy takes effect at the end of the frame, so the rest of this method can still read
		// transform and components.
		Destroy(gameObject);  // destroy the boat
		((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).IncreaseScore(killScore);

		GameObject pc = (GameObject)Instantiate (pointsCombo, transform.position, Quaternion.identity);
		Destroy (pc,5);

		// get boat position + direction
		// spawn this object + that position + direction
		Rigidbody clone;
		// Without a dead replacement prefab the wreck is skipped but the thrown men are still
		// spawned.
		if (deadReplacement)
			clone = (Rigidbody)Instantiate(deadReplacement, transform.position, transform.rotation);

		GameObject cloneMan = null;
		Vector3 blast = explosionPosition;
		// GetNumOfMen is called on every loop pass, and a SeekerLoopingBoat is required on this
		// object.
		for(int i = 0; i < ((SeekerLoopingBoat)GetComponent(typeof(SeekerLoopingBoat))).GetNumOfMen(); i++) {
			cloneMan = (GameObject)Instantiate(halfMan, transform.position, transform.rotation);
			explosionPosition = blast;
			
			// The small constant keeps the divisor above zero when the explosion is at the boat's
			// centre; at distance 20 the divisor is 1, giving an upward speed of 50.
			float dist = (Vector3.Distance(transform.position, explosionPosition) + 0.0001f) / 20;
			// An x from 0 to 0.999 becomes +50 and one above -0.999 below zero -50; any other x
			// gives 50 over x.
			if (explosionPosition.x <= 0.999f && explosionPosition.x >= 0) {
				explosionPosition.x = explosionPower;
			} else if (explosionPosition.x > -0.999f && explosionPosition.x <= 0) {
				explosionPosition.x = -explosionPower;
			} else if (explosionPosition.x - explosionPower / explosionPosition.x == 0) {

			} else {
				explosionPosition.x = explosionPower/explosionPosition.x;
			}

			explosionPosition.y = explosionPower / dist;

			if (explosionPosition.z <= 0.999f && explosionPosition.z >= 0) {
				explosionPosition.z = explosionPower;
			} else if (explosionPosition.z > -0.999f && explosionPosition.z <= 0) {
				explosionPosition.z = -explosionPower;
			} else if (explosionPosition.z - explosionPower / explosionPosition.z == 0) {
				
			} else {
				explosionPosition.z = explosionPower/explosionPosition.z;
			}

			// Every man gets the same velocity, because each pass starts again from the blast.
			cloneMan.GetComponent<Rigidbody>().velocity = explosionPosition;
		}

		ParticleEmitter ps = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
		if (ps) {
			ps.emit = false;
			// Unparenting lets the smoke emitter outlive the destroyed object so existing
			// particles can fade.
			ps.transform.parent = null;
		}
	}
	public void Main () {

	}
}
