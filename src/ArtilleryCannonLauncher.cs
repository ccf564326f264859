/*
 * Fires a projectile on request: PreFire waits a random 0 to 1.5 seconds before FireArt, which
 * plays the firing sound, spawns the projectile one unit along world z from the gun, launches it
 * along the launcher's facing, and gives it the damage set by SetDamage.
 */
using UnityEngine;

[System.Serializable]
public class ArtilleryCannonLauncher : MonoBehaviour {

	public Rigidbody projectile;
	public float initialSpeed = 20.0f;
	private int trajectory = 18;
	private ContactPoint previousHitVector;
	private Vector3 distFromPlayer = Vector3.zero;
	private Vector3 distFromHit = Vector3.zero;
	private float cannonWobble;
	public GameObject fireEffect;
	
	public AudioClip fireSound;
	private float damage = 10000;

	public Transform objectAngle;
	public Transform gun;
	
	public void Awake () {		

	}
	
	public void SetDamage (float dmg) {
		damage = dmg;
	}
	
	public void Update () {	
	}
	
	public void PreFire () {
		Invoke("FireArt", Random.Range(0, 1.5f));
	}
	
	public void FireArt () {
		
		GetComponent<AudioSource>().PlayOneShot(fireSound);
		distFromHit.x = previousHitVector.point.x - (transform.position.x);
		distFromHit.z = previousHitVector.point.z - (transform.position.z);
		Vector3 gunPosNew = gun.position;
		gunPosNew.z = gunPosNew.z + 1;
		Rigidbody clone = (Rigidbody)Instantiate(projectile, gunPosNew, transform.rotation);
		// The vertical term is the x component of objectAngle's quaternion, which lies between -1
		// and 1 and is not an angle; it is turned into world space with the forward speed.
		clone.velocity = transform.TransformDirection(new Vector3(0, -objectAngle.localRotation.x, initialSpeed));
		((ArtilleryCannonBall)clone.GetComponent(typeof(ArtilleryCannonBall))).SetDamage(damage);
	}
	
	public void SetPreviousHit (ContactPoint hit) {
		previousHitVector = hit;
	}
	public void Main () {
	}
}
