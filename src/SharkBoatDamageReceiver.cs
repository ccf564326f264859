/*
 * Tracks a shark boat's hit points and blows it up once they run out. ApplyDamage starts the child
 * particle emitter and schedules DelayedDetonate after detonationDelay seconds, which broadcasts
 * Detonate down the hierarchy. Detonate scores through SpawnPoint, shows a points popup and,
 * unless NoGuys was called, throws half-men with a velocity built from the position given to
 * SetExplosionPos.
 */
using System;
[System.Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.Rigidbody))]
public class SharkBoatDamageReceiver : UnityEngine.MonoBehaviour
{
		
		public virtual void SetHitPoints (float hp)
		{
				hitPoints = hp;
		}
		
		public virtual void ApplyDamage (float damage)
		{
				// Only the hit that takes hitPoints from above 0 to 0 or below starts detonation,
				// and later hits are ignored. With 100 hp and 30-point hits: 70, 40, 10, then -20
				// triggers it.
				if (hitPoints > 0) {
						hitPoints -= damage;
						if (hitPoints <= 0) {
								UnityEngine.ParticleEmitter particleEmitter = (UnityEngine.ParticleEmitter)GetComponentInChildren (typeof(UnityEngine.ParticleEmitter));
								if (null != particleEmitter) {
										particleEmitter.emit = true;
								}
								Invoke ("DelayedDetonate", detonationDelay);
						}
				}
		}
		
		public virtual void SetExplosionPos (UnityEngine.Vector3 explostionPos)
		{
				explosionPosition = explostionPos;
		}
		
		public virtual void NoGuys ()
		{
				isGuys = false;
		}
		
		public virtual void DelayedDetonate ()
		{
				// BroadcastMessage reaches this object and every child, so this component's own
				// Detonate runs through it.
				BroadcastMessage ("Detonate");
		}
		
		public virtual void Detonate ()
		{
				UnityEngine.Object.Destroy (gameObject);
				((SpawnPoint)UnityEngine.GameObject.Find ("SpawnPoint").GetComponent (typeof(SpawnPoint))).IncreaseScore (killScore);
				((SpawnPoint)UnityEngine.GameObject.Find ("SpawnPoint").GetComponent (typeof(SpawnPoint))).BoatMoney ();
				UnityEngine.GameObject combo = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (pointsCombo, transform.position, UnityEngine.Quaternion.identity);
				UnityEngine.Object.Destroy (combo, 5F);
				if (isGuys) {
						if (null != deadReplacement) {
								UnityEngine.Rigidbody rigidbody = (UnityEngine.Rigidbody)UnityEngine.Object.Instantiate (deadReplacement, transform.position, transform.rotation);
						}
						UnityEngine.GameObject halfManObject = null;
						// Each pass restores explosionPosition from blast before rewriting it, so
						// every half-man gets the same velocity.
						UnityEngine.Vector3 blast = explosionPosition;
						for (int i = 0; i < ((SharkBoat)GetComponent (typeof(SharkBoat))).GetNumOfMen (); i++) {
								halfManObject = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (halfMan, transform.position, transform.rotation);
								explosionPosition = blast;
								// The 0.0001 keeps dist above 0 for the y division. At 10 units
								// away, dist is about 0.5 and y about 100.
								float dist = (UnityEngine.Vector3.Distance (transform.position, explosionPosition) + 0.0001F) / 20F;
								// This uses the blast's own coordinate: from 0 up to 1 gives +50,
								// above -1 and below 0 gives -50, and otherwise 50 divided by it,
								// so 25 gives 2 and -10 gives -5.
								if (explosionPosition.x < 1.0F && explosionPosition.x >= 0) {
										explosionPosition.x = explosionPower;
								} else if (explosionPosition.x > -1.0F && explosionPosition.x <= 0) {
										explosionPosition.x = -explosionPower;
								} else {
										explosionPosition.x = explosionPower / explosionPosition.x;
								}
								explosionPosition.y = explosionPower / dist;
								if (explosionPosition.z < 1.0F && explosionPosition.z >= 0) {
										explosionPosition.z = explosionPower;
								} else if (explosionPosition.z > -1.0F && explosionPosition.z <= 0) {
										explosionPosition.z = -explosionPower;
								} else {
										explosionPosition.z = explosionPower / explosionPosition.z;
								}
								halfManObject.GetComponent<UnityEngine.Rigidbody>().velocity = explosionPosition;
						}
				}
				UnityEngine.ParticleEmitter particleEmitter = (UnityEngine.ParticleEmitter)GetComponentInChildren (typeof(UnityEngine.ParticleEmitter));
				if (null != particleEmitter) {
						particleEmitter.emit = false;
						// Detaching lets the emitter outlive the boat, whose children are
						// destroyed with it.
						particleEmitter.transform.parent = null;
				}
		}
		
		public virtual void Main ()
		{
		}
		
		private float hitPoints;
		
		public float detonationDelay;
		
		public int killScore;
		
		public UnityEngine.Rigidbody deadReplacement;
		
		public UnityEngine.GameObject halfMan;
		
		public UnityEngine.GameObject pointsCombo;
		
		private UnityEngine.Vector3 explosionPosition;
		
		private float explosionPower;
		
		private bool isGuys;
		

		public SharkBoatDamageReceiver ()
		{
				hitPoints = 100F;
				killScore = 1;
				explosionPower = 50F;
				isGuys = true;
		}
}
