/*
 * Damages the player by the current cavalry damage whenever one of the listed cavalry clones
 * enters a trigger on this object.
 */
using UnityEngine;

[System.Serializable]
public class DamagePlayer : MonoBehaviour {
	PlayerDamageReceiver playerReceiver;
	
	public void Start () {
		// The receiver is fetched only once at Start, so a player object created later is never
		// reached by this component.
		GameObject player = ((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).GetPlayerObject();
		// If no player exists at Start, playerReceiver stays empty and cavalry contact deals no
		// damage for this object's lifetime.
		if (player) playerReceiver = (PlayerDamageReceiver)player.GetComponent(typeof(PlayerDamageReceiver));
	}
	
	public void Update () {
	}
	
	public void OnTriggerEnter (Collider collider) {
		string col = collider.gameObject.name;
		// Matches exact instance names, including the (Clone) suffix Unity adds, so any object
		// outside these eight names is ignored.
		if (col == "union_cavalry_lead_mounted(Clone)" || col == "union_cavalry_mounted(Clone)" || col == "confed_cavalry_lead_mounted(Clone)" || col == "confed_cavalry_mounted(Clone)" || col == "union_cavalry_lead_mounted_mobile(Clone)" || col == "union_cavalry_mounted_mobile(Clone)" || col == "confed_cavalry_lead_mounted_mobile(Clone)" || col == "confed_cavalry_mounted_mobile(Clone)") {
			Debug.Log ("CavHit: " + col);
			if (playerReceiver) playerReceiver.ApplyDamage(Global.cavalry_current_damage);
		}
	}
	public void Main () {
	}
}
