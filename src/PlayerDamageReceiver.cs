/*
 * Handles damage to the player. ApplyDamage scales each hit by the global defence multiplier and
 * takes it from the shared global health. When health drops to zero or below, it calls Detonate.
 * Detonate removes the object and may leave wreck pieces flying off, then tells the scene's
 * SpawnPoint that the player died.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class PlayerDamageReceiver : MonoBehaviour {
	public Rigidbody deadReplacement;
	public Rigidbody deadReplacementTwo;
	public GameObject cannonReplacement;
	private GameObject playerCamera;

	public virtual void Awake() {
		

	}
			
	// Use this for initialization
	public virtual void  Start () 
	{
		playerCamera = GameObject.Find("Camera");
	}

	public virtual void ApplyDamage (float damage) 
	{
		// The defence value is a multiplier, not a subtraction: with 0.5, a hit of 10 removes 5
		// health.
		damage *= Global.player_defence_current;
		// Once health is at or below zero, later hits are ignored, so Detonate runs only on the
		// hit that crosses zero.
		if (Global.player_total_health_current > 0) 
		{
			Global.player_total_health_current -= damage;
			if (Global.player_total_health_current <= 0) 
			{
					Detonate();
			} 
		}
	}

	public virtual void Detonate () 
	{
		Destroy(gameObject);
		if (cannonReplacement) 
		{
			// Destroy takes effect after the current update, so transform and Rigidbody stay
			// usable here. The shifts of -1, +2 and -1 place the two pieces at x-1 and x+1 and the
			// cannon at the original x.
			var root_transform = transform;
			var pos = root_transform.position;
			pos.x = root_transform.position.x - 1;
			root_transform.position = pos;
			Rigidbody clone;
			clone = (Rigidbody)Instantiate(deadReplacement, root_transform.position, transform.rotation);
			pos = root_transform.position;
			pos.x = root_transform.position.x + 2;
			root_transform.position = pos;
			Rigidbody clone2;
			clone2 = (Rigidbody)Instantiate(deadReplacementTwo, root_transform.position, transform.rotation);
			pos = root_transform.position;
			pos.x = root_transform.position.x - 1;
			root_transform.position = pos;
			GameObject clone3;
			clone3 = (GameObject)Instantiate(cannonReplacement, transform.position, transform.rotation);
			var deathForce = new Vector3();
			deathForce.x = -Random.Range(0f, 20.5f);
			deathForce.y = Random.Range(0f, 20.5f);
			deathForce.z = -Random.Range(0f, 20.5f);
			// The seed is fixed after the first push is drawn, so the second piece's push is the
			// same on every death.
			Random.seed = 34224552;
			// Each piece keeps the player's motion plus a random push, and the same vector is
			// added to its spin. The first piece goes toward -x and the second toward +x.
			clone.GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity + deathForce;
			clone.angularVelocity = GetComponent<Rigidbody>().angularVelocity + deathForce;
			deathForce.x = Random.Range(0f, 20.5f);
			deathForce.y = Random.Range(0f, 20.5f);
			deathForce.z = -Random.Range(0f, 20.5f);
			clone2.GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity + deathForce;
			clone2.angularVelocity = GetComponent<Rigidbody>().angularVelocity + deathForce;
		} 
		var playerspawn = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>();
		playerspawn.PlayerDead();

	}


}
