/*
 * Orbit camera like MouseOrbit, except that yaw is never clamped and no button-driven move methods
 * exist. LateUpdate reads the shared control type each frame. The thumb and circle joysticks
 * change yaw and pitch, and pitch stays between yMinLimit and yMaxLimit. The camera is then placed
 * distance units behind the target and raised by heightOffset.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MouseOrbitNoXRot : MonoBehaviour
{
	public float heightOffset;
	private Transform target;
	public float distance = 10.0f;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	public int yMinLimit = -20;
	public int yMaxLimit = 80;
	private float x;
	private float y;
	private bool isInvert;
	public float initRot;
	private SpawnPoint spawnPoint;
	public float mobileXSpeed = 250.0f;
	public float mobileYSpeed = 120.0f;

	public Joystick rotateJoystick;
	public JoystickCircle dynamicJoystick;
	public float playerRot;
 
	private Gyroscope gyro;
	private Quaternion rotFix;
 
	private float startingGyroYRotation; 
	private Quaternion rotation;
	
	/// <summary>
	/// The values passed in multiply the joystick input and the frame time, so they set how fast
	/// the camera turns.
	/// </summary>
	public void SetMobileSpeed(float xs, float ys) {
		mobileXSpeed = xs;
		mobileYSpeed = ys;
	}

    public void SetDistOff(float dist, float off)
    {
        heightOffset = off;
        distance = dist;
    }
	public float GetDist() {
		return distance;
	}
	
	public float GetOff() {
		return heightOffset;
	}
	
	public void Start ()
	{
		// Angles start at initRot yaw and level pitch, so the first frame looks along the
		// direction initRot gives.
		x = initRot;
		y = 0;	
		
		spawnPoint = GameObject.Find ("SpawnPoint").GetComponent (typeof(SpawnPoint)) as SpawnPoint;
		GameObject player = spawnPoint.GetPlayerObject ();
		target = player.transform;
 
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = false;
		
		PlayerPrefs.SetInt("isGyro",1);
		PlayerPrefs.SetInt("isTilt",1);
		
		if(PlayerPrefs.GetInt("isInvert")==1) isInvert=true; else isInvert=false;
	}
	
	public void SetInverse (bool invert)
	{
		isInvert = invert;
	}
	
	public void LateUpdate()
	{
		if (target && !spawnPoint.GetPause()) {
			// In dpad mode nothing moves the angles in this class, so the camera only follows the
			// target at its starting angles.
			if(Global.controltype=="dpad") {
				rotation = Quaternion.Euler (y, x, 0);
			} else if(Global.controltype=="thumb")
			{
				// Yaw adds up without limit, so it can pass 360; Quaternion.Euler gives the same
				// rotation as for the wrapped angle.
				x += rotateJoystick.position.x * mobileXSpeed * Time.deltaTime;
				if (!isInvert)
					y -= rotateJoystick.position.y * mobileYSpeed * Time.deltaTime;
				else
					y += rotateJoystick.position.y * mobileYSpeed * Time.deltaTime;
				y = ClampAngle (y, yMinLimit, yMaxLimit);
				rotation = Quaternion.Euler (y, x, 0);
			}else if(Global.controltype=="circle"){
				x += dynamicJoystick.outputXY.x * mobileXSpeed * dynamicJoystick.outputForce * Time.deltaTime;
				if (!isInvert)
					y -= dynamicJoystick.outputXY.y  * mobileYSpeed * dynamicJoystick.outputForce * Time.deltaTime;
				else
					y += dynamicJoystick.outputXY.y * mobileYSpeed * dynamicJoystick.outputForce * Time.deltaTime;
				y = ClampAngle (y, yMinLimit, yMaxLimit);
				rotation = Quaternion.Euler (y, x, 0);
			}


			Vector3 position = target.position;
			position.y = position.y + heightOffset;
			// Example: x = 90, y = 0, distance 10 and the target at the origin put the camera at
			// (-10, heightOffset, 0), looking along +x.
			Vector3 camposition = (rotation * new Vector3 (0.0f, 0.0f, -distance)) + position;
			transform.rotation = rotation;
			transform.position = camposition;
		}
	}
 
	
	public static float ClampAngle (float angle, float min, float max)
	{
		return Mathf.Clamp (angle, min, max);
	}
}
