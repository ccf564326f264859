/*
 * Tracks a foot soldier's hit points and, when they fall to zero or below, runs Detonate after
 * detonationDelay through a broadcast to this object and its children. Detonate scores through
 * SpawnPoint and shows a points object for five seconds. It spawns a body and an optional musket,
 * throws them with a velocity derived from SetExplosionPos, and detaches the particle emitter.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[System.Serializable]
public class DamageReceiver : MonoBehaviour {
	float hitPoints = 100.0f;
	public float detonationDelay;
	public int killScore = 1;
	public Rigidbody deadReplacement;
	Vector3 explosionPosition;
	float explosionPower = 50;
	SpawnPoint spawnPoint;
	public GameObject pointsCombo;
	public GameObject musketReplace;
	
	public void ApplyDamage (float damage) { // the bullets will soon send a message to this object when they hit
		// The early return keeps a dead unit from scheduling Detonate twice; 100 hp hit for 60 and
		// then 60 ends at -20 and schedules it once.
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
		spawnPoint = (SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint));
	}
	public void SetHitPoints (float points) {
		hitPoints = points;
	}	
	public void SetExplosionPos (Vector3 explostionPos) {
		explosionPosition = explostionPos;
	}
	public void DelayedDetonate () { // sent a mesage to this script. Message goes to all children.
		BroadcastMessage("Detonate");
	}

	public void Detonate () {
		Destroy(gameObject);
		// Still reachable after Destroy because destruction is deferred; state 5 scores through
		// JustScore and any other state through IncreaseScore.
		if (((SeekerLoopingClone)GetComponent(typeof(SeekerLoopingClone))).GetState() != 5) {
			spawnPoint.IncreaseScore(killScore);
		} else {
			spawnPoint.JustScore(killScore);
		}

		GameObject pc = (GameObject)Instantiate (pointsCombo, transform.position, Quaternion.identity);
		Destroy (pc, 5);

		if (deadReplacement) {
			Rigidbody clone = (Rigidbody)Instantiate(deadReplacement, transform.position, transform.rotation);
			GameObject weapCatch = null;

			if (musketReplace) {
				weapCatch = (GameObject)Instantiate (musketReplace, transform.position, transform.rotation);
			}

			// dist is the blast distance over 20, kept above zero. The branches below map x and z
			// near zero to ±50 and turn x = 10 into 5. They set y to 50 / dist, so a blast 10
			// units away gives y about 100.
			float dist = (Vector3.Distance(transform.position, explosionPosition) + 0.0001f) / 20;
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

			if (musketReplace) {
				// The musket gets a fifth of the body's velocity.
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
