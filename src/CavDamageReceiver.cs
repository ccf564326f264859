/*
 * Tracks a cavalry unit's hit points and, when they reach zero or below, schedules Detonate after
 * detonationDelay. Detonate scores the kill and shows an optional points object. It spawns two
 * body pieces and an optional weapon and throws them with a velocity built from the point given to
 * SetExplosionPos.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[System.Serializable]
public class CavDamageReceiver : MonoBehaviour {
	float hitPoints = 100.0f;
	public float detonationDelay;
	public int killScore = 1;
	public Rigidbody deadReplacement;
	public Rigidbody deadReplacement2;
	Vector3 explosionPosition;
	float explosionPower = 50;
	GameObject playerCamera;
	public GameObject pointsCombo;
	public GameObject weaponReplace;
	
	public void Start () {
		playerCamera = GameObject.Find("Camera");
	}
	
	public void ApplyDamage (float damage) { // the bullets will soon send a message to this object when they hit
		// Once the unit is dead, further hits return early, so Detonate is scheduled only once.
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

	public void SetHitPoints (float points) {
		hitPoints = points;
	}
	public void DelayedDetonate () { // sent a message to this script. Message goes to all children.
		BroadcastMessage("Detonate");
	}
		

	public void Detonate () {
		// Destroy takes effect at the end of the frame, so transform stays readable for the spawns
		// below.
		Destroy(gameObject);  // destroy cav
		((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).IncreaseScore(killScore);

		GameObject pc;
		if (pointsCombo) {
			pc = (GameObject)Instantiate (pointsCombo, transform.position, Quaternion.identity);
			Destroy (pc, 5);
		}

		// Both replacements must be set; if either is missing, no pieces and no weapon are
		// spawned.
		if (deadReplacement && deadReplacement2) {
			Rigidbody clone = (Rigidbody)Instantiate (deadReplacement, transform.position, transform.rotation);
			Rigidbody clone2 = (Rigidbody)Instantiate (deadReplacement2, transform.position, transform.rotation);
			GameObject weapCatch = null;

			if (weaponReplace) {
				weapCatch = (GameObject)Instantiate (weaponReplace, transform.position, transform.rotation);
			}

			// Adding 0.0001 keeps dist above zero, so y stays finite when the blast point is this
			// position; a blast 10 units away gives dist about 0.5 and y about 100.
			float dist = (Vector3.Distance(transform.position, explosionPosition) + 0.0001f) / 20;
			// As in the other receivers, each horizontal axis near zero becomes ±50 by its sign and
			// any other 50 over it, while y shrinks with the distance from the blast point.
			if (explosionPosition.x <= 0.999f && explosionPosition.x >= 0) {
				explosionPosition.x = explosionPower;
			} else if (explosionPosition.x > -0.999f && explosionPosition.x <= 0) {
				explosionPosition.x = -explosionPower;
			} else if (explosionPosition.x - explosionPower / explosionPosition.x== 0) {

			} else {
				// For example, x = 10 becomes 5 and x = -25 becomes -2; an explosionPosition never
				// set stays zero and so gives +50 on both axes.
				explosionPosition.x = explosionPower/explosionPosition.x;
			}

			explosionPosition.y = explosionPower / dist;

			if (explosionPosition.z <= 0.999f && explosionPosition.z >= 0) {
				explosionPosition.z = explosionPower;
			} else if (explosionPosition.z > -0.999f && explosionPosition.z <= 0) {
				explosionPosition.z = -explosionPower;
			} else if (explosionPosition.z - explosionPower / explosionPosition.z== 0) {
				
			} else {
				explosionPosition.z = explosionPower/explosionPosition.z;
			}

			if (weaponReplace) {
				// The weapon flies at a fifth of the pieces' velocity.
				weapCatch.GetComponent<Rigidbody>().velocity = explosionPosition * 0.2f;
			}
			clone.GetComponent<Rigidbody>().velocity = explosionPosition;
			clone2.GetComponent<Rigidbody>().velocity = explosionPosition;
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
