/*
 * Same hit-point and delayed-detonation flow as the other receivers, for a man in a boat. Detonate
 * always scores with IncreaseScore and shows a points object for five seconds. It spawns a body
 * and an optional musket, throws them using the point given to SetExplosionPos, and unparents the
 * particle emitter so it outlives this object.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[System.Serializable]
public class DamageReceiverBoatGuy : MonoBehaviour {
	float hitPoints = 100.0f;
	public float detonationDelay;
	public int killScore = 1;
	public Transform explosion;
	public Rigidbody deadReplacement;
	Vector3 explosionPosition;
	float explosionPower = 50;

	SpawnPoint spawnPoint;
	public GameObject pointsCombo;
	public GameObject musketReplace;
	
	public void SetHitPoints (float hp) {
		hitPoints = hp;
	}
	public void ApplyDamage (float damage) { // the bullets will soon send a message to this object when they hit
		// Hits after death are ignored, so Detonate is scheduled only once.
		if (hitPoints <= 0) return;
		hitPoints -= damage;
		if (hitPoints <= 0) {
			ParticleEmitter ps = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
			if (ps)
				ps.emit = true;
			Invoke("DelayedDetonate", detonationDelay);
		}
	}

	public void Start () {
		// Fetched in Start; Detonate relies on it, so Start must run before the unit can die.
		spawnPoint = (SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint));
	}

	public void SetExplosionPos (Vector3 explostionPos) {
		explosionPosition = explostionPos;
	}
	public void DelayedDetonate () { // sent a message to this script. Message goes to all children.
		BroadcastMessage("Detonate");
	}
		

	public void Detonate () {
		// Destroy is deferred, so the spawns below can still read transform.
		Destroy(gameObject);
		spawnPoint.IncreaseScore(killScore);
		GameObject pc = (GameObject)Instantiate (pointsCombo, transform.position, Quaternion.identity);
		Destroy (pc, 5);

		if (deadReplacement) {
			Rigidbody clone = (Rigidbody)Instantiate(deadReplacement, transform.position, transform.rotation);
			GameObject weapCatch = null;
			
			if (musketReplace) {
				weapCatch = (GameObject)Instantiate (musketReplace, transform.position, transform.rotation);
			}
			
			// The 0.0001 keeps dist positive when the blast point equals this position; a blast 10
			// units away gives dist about 0.5 and y = 50 / dist about 100.
			float dist = (Vector3.Distance(transform.position, explosionPosition) + 0.0001f) / 20;
			// An x from 0 to 0.999 becomes +50 and one above -0.999 below zero -50; any other x
			// gives 50 over x.
			if (explosionPosition.x <= 0.999f && explosionPosition.x >= 0) {
				explosionPosition.x = explosionPower;
			} else if (explosionPosition.x > -0.999f && explosionPosition.x <= 0) {
				explosionPosition.x = -explosionPower;
			} else if (explosionPosition.x - explosionPower / explosionPosition.x == 0) {

			} else {
				// For example, x = 10 becomes 5 and x = -25 becomes -2; an unset explosionPosition
				// is zero and yields +50.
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
			
			if (musketReplace) {
				// The dropped musket gets a fifth of the body's velocity.
				weapCatch.GetComponent<Rigidbody>().velocity = explosionPosition * 0.2f;
			}
			clone.GetComponent<Rigidbody>().velocity = explosionPosition;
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
