/*
 * A projectile whose Kill removes it two seconds later. Kill runs after timeOut, on entering the
 * water trigger (which also spawns a splash), or on a collision. A collision spawns an explosion
 * turned to the surface normal, passes on the damage from SetDamage, and reports the impact point
 * to the SpawnPoint.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[System.Serializable]
public class CannonBall : MonoBehaviour {
	public GameObject explosion;
	public GameObject waterExplosion;
	public float timeOut = 3.0f;

	GameObject water;
	float damage;
	SpawnPoint spawnPoint;
	
	public void Start () {
		Invoke("Kill", timeOut);
	}
	
	public void Awake () {
		water = GameObject.Find ("waterCollision");
		spawnPoint=(SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint));
	}
	
	public void OnTriggerEnter (Collider other) {
		if (other.gameObject == water){
			Instantiate(waterExplosion, transform.position, transform.rotation);
			Kill();
		}
	}
	
	public void SetDamage (float dmg) {

		damage = dmg;
	} 
	
	public void OnCollisionEnter (Collision collision){
		// Only the first contact point is used, both for placement and for orientation.
		ContactPoint hit = collision.contacts[0];
		Quaternion rotation = Quaternion.FromToRotation (Vector3.up, hit.normal);
		
		GameObject expl = (GameObject)Instantiate(explosion, hit.point, rotation);
		((Explosion)expl.GetComponent(typeof(Explosion))).SetDamage(damage);
		
		spawnPoint.SetLastImpactPoint(hit.point);
		Kill();
	}
	
	public void Kill () {
		Destroy(gameObject, 2);
	}
	public void Main () {

	}
}
