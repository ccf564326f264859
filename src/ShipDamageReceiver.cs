/*
 * Tracks a ship's hit points and blows it up once damage drops them to zero or below. The killing
 * hit turns on a child particle emitter and, after detonationDelay seconds, broadcasts Detonate,
 * which destroys the ship, credits score and money through the SpawnPoint object, and leaves a
 * points effect, an optional wreck and the emitter behind.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[System.Serializable]
public class ShipDamageReceiver : MonoBehaviour {

	private float hitPoints=1000;
	public float detonationDelay;
	public int killScore=1;
	public Transform explosion;
	public Rigidbody deadReplacement;
	private Vector3 explosionPosition;
	private float explosionPower=50;
	public GameObject pointsCombo;
	private GameObject playerCamera;

	public virtual void Start () {
		playerCamera=GameObject.Find("Camera");
	}
	public virtual void SetHitPoints(float hp){
		hitPoints=hp;
	}
	public virtual void ApplyDamage (float damage) {
		// Stops later hits on a dead ship from scheduling a second detonation.
		if(hitPoints<=0)
			return;
		hitPoints-=damage;

		if(hitPoints<=0){
			ParticleEmitter ps=(ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
			if(ps)ps.emit=true;
			Invoke("DelayedDetonate",detonationDelay);
		}
	}
	public virtual void SetExplosionPos(Vector3 explostionPos){
		explosionPosition=explostionPos;
	}
	public virtual void DelayedDetonate () {
		BroadcastMessage("Detonate");
	}
	public virtual void Detonate () {
		// Unity delays Destroy until the end of the frame, so the lines below can still read
		// transform.position.
		Destroy(gameObject);
		((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).IncreaseScore(killScore);
		((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).ShipMoney();
		GameObject combo=(GameObject)Instantiate(pointsCombo, transform.position, Quaternion.identity);
		Destroy(combo,5f);
		if(deadReplacement){
			Rigidbody dead=(Rigidbody)Instantiate(deadReplacement,transform.position,transform.rotation);
		}
		ParticleEmitter ps=(ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
		if(ps){
			ps.emit=false;
				// Unparenting keeps the emitter alive after the ship goes, and its particles fade
				// out since emission is off.
				ps.transform.parent=null;
		}
	}
}
