/*
 * detonationDelay seconds after Start, destroys this object and spawns deadReplacement at its
 * position and rotation; the spawn happens before the deferred destroy runs.
 */
using UnityEngine;

[System.Serializable]
public class DamagedReplace : MonoBehaviour {
	
	public float detonationDelay = 5.0f;
	public GameObject deadReplacement;
	
	public void Start () {
		Invoke("KillObject", detonationDelay);
	}
	
	public void KillObject () {
		Destroy(gameObject);
		GameObject clone = (GameObject)Instantiate(deadReplacement, transform.position, transform.rotation);		
	}
	
	public void Update () {
	}
	public void Main () {

	}
}
