/*
 * Each frame while SpawnPoint reports a player, turns the player's transform toward the camera
 * pivot's yaw and the barrel toward its clamped pitch, both smoothed with Slerp. Restarted must
 * run after a new player object appears, to refresh the cached references.
 */
using UnityEngine;

[System.Serializable]
public class CannonPivot : MonoBehaviour {
	
	Transform cannonPosition;
	Transform cameraRotation;
	public GameObject barrelPosition;
	public float angleTweak = 20.0f;
	public float smooth = 2.0f;
	GameObject player;
	SpawnPoint spawnComp;
	Quaternion target;
	Quaternion barrelTarget;
	public float minYRotate;
	public float maxYRotate;
	public float midYRotate;
	public float minXRotate;
	public float maxXRotate;
	public float midXRotate;
	
	public void Start () {
		spawnComp = (SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint));
		player = spawnComp.GetPlayerObject();
		cannonPosition = player.transform;
		cameraRotation = GameObject.Find("PivotPoint").transform;
		// Replaces any barrel assigned in the inspector with the object found by this name.
		barrelPosition  = GameObject.Find("mobile_confed_barrel_pl");
	}
	
	public void Restarted () {
		player = spawnComp.GetPlayerObject();
		cannonPosition = player.transform;
		cameraRotation = GameObject.Find("PivotPoint").transform;
		barrelPosition  = GameObject.Find("mobile_confed_barrel_pl");
	}
	public void Update () {
		if (spawnComp.CheckPlayer()) {
			Vector3 rotation = cameraRotation.rotation.eulerAngles;
			target = Quaternion.Euler(0, rotation.y, 0);
			cannonPosition.localRotation = Quaternion.Slerp(cannonPosition.localRotation, target, Time.deltaTime * smooth);

			// Euler angles run from 0 to 360, so midXRotate splits the range. With max 30, mid 180
			// and min 330, a pitch of 60 clamps to 30 and a pitch of 300 clamps to 330.
			if (rotation.x > maxXRotate && rotation.x <= midXRotate) {
				rotation.x = maxXRotate;
			} else if (rotation.x < minXRotate && rotation.x > midXRotate) {
				rotation.x = minXRotate;
			}
			
			barrelTarget = Quaternion.Euler(rotation.x - angleTweak, 0, 0);
			barrelPosition.transform.localRotation = Quaternion.Slerp(barrelPosition.transform.localRotation, barrelTarget, Time.deltaTime * smooth);
		}
	}
	public void Main () {
		
	}
}
