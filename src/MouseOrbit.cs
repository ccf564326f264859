/*
 * Orbits the camera around the player found through SpawnPoint, keeping yaw in x and pitch in y
 * (in degrees) and rebuilding rotation and position from them. In thumb and circle modes
 * LateUpdate steers the angles from a joystick each frame. In dpad mode the angles change only
 * through MoveLeft, MoveRight, MoveUp and MoveDown, which PadArrow calls, and each of those places
 * the camera itself. Start and Restarted reset the angles to initRot and 0 and look up the target
 * again, and every placement needs that target.
 */
using System;
using UnityEngine;

[System.Serializable]
public class MouseOrbit : MonoBehaviour
{
	public float heightOffset = 2.0f;
	private Transform target;
	public float distance = 5.0f;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	public int yMinLimit = -20;
	public int yMaxLimit = 80;
	public int xMinLimit = -20;
	public int xMaxLimit = 80;
	private float x;
	private float y;
	private bool isInvert;
	public float initRot;
	private SpawnPoint spawnPoint;
	public float mobileXSpeed = 40.0f;
	public float mobileYSpeed = 40.0f;
	private bool isThumb;
	private bool isDpad;
	public Joystick rotateJoystick;
	public JoystickCircle dynamicJoystick;
	public float playerRot;
 
	private Gyroscope gyro;
	private Quaternion rotFix;
 
	private float startingGyroYRotation; 
	private Quaternion rotation;
    /// <summary>
    /// When set, yaw is left unclamped so the camera can circle all the way round; pitch is clamped
    /// in every path.
    /// </summary>
    public bool Shark;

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
	
	public void MoveLeft () {
		x -= mobileXSpeed * Time.deltaTime;
        if (!Shark)
		x = ClampAngle (x, xMinLimit, xMaxLimit);
		// Placement turns (0,0,-distance) by the rotation, which puts the camera behind the target
		// and raises it by heightOffset. With the target at the origin, x = y = 0, distance 5 and
		// heightOffset 2, the camera sits at (0,2,-5) facing +z.
		rotation = Quaternion.Euler (y, x, 0);
		Vector3 position = target.position;
		position.y = position.y + heightOffset;
		Vector3 camposition = (rotation * new Vector3 (0.0f, 0.0f, -distance)) + position;
		transform.rotation = rotation;
		transform.position = camposition;
	}
	
	public void MoveRight () {
		x += mobileXSpeed * Time.deltaTime;
        if (!Shark)
		x = ClampAngle (x, xMinLimit, xMaxLimit);
		rotation = Quaternion.Euler (y, x, 0);
		Vector3 position = target.position;
		position.y = position.y + heightOffset;
		Vector3 camposition = (rotation * new Vector3 (0.0f, 0.0f, -distance)) + position;
		transform.rotation = rotation;
		transform.position = camposition;
	}
	
	public void MoveUp () {
		// isInvert swaps which way the up and down buttons tilt the pitch.
		if (!isInvert)
			y -= mobileYSpeed * Time.deltaTime;
		else
			y += mobileYSpeed * Time.deltaTime;
		y = ClampAngle (y, yMinLimit, yMaxLimit);
		rotation = Quaternion.Euler (y, x, 0);
		Vector3 position = target.position;
		position.y = position.y + heightOffset;
		Vector3 camposition = (rotation * new Vector3 (0.0f, 0.0f, -distance)) + position;
		transform.rotation = rotation;
		transform.position = camposition;
	}
	
	public void MoveDown () {
		if (!isInvert)
			y += mobileYSpeed * Time.deltaTime;
		else
			y -= mobileYSpeed * Time.deltaTime;
		y = ClampAngle (y, yMinLimit, yMaxLimit);
		rotation = Quaternion.Euler (y, x, 0);
		Vector3 position = target.position;
		position.y = position.y + heightOffset;
		Vector3 camposition = (rotation * new Vector3 (0.0f, 0.0f, -distance)) + position;
		transform.rotation = rotation;
		transform.position = camposition;
		
	}
	
	public void Restarted ()
	{
		x = initRot;
		y = 0;
 
		spawnPoint = GameObject.Find ("SpawnPoint").GetComponent (typeof(SpawnPoint)) as SpawnPoint;
		GameObject player = spawnPoint.GetPlayerObject ();
		target = player.transform;
		
	}
	
	public void Start ()
	{
		x = initRot;
		y = 0;	
		
		spawnPoint = GameObject.Find ("SpawnPoint").GetComponent (typeof(SpawnPoint)) as SpawnPoint;
		GameObject player = spawnPoint.GetPlayerObject ();
		target = player.transform;
 
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = false;
		
		// Both flags are written as 1 every time this starts, replacing any stored value.
		PlayerPrefs.SetInt("isGyro",1);
		PlayerPrefs.SetInt("isTilt",1);
		
		if(PlayerPrefs.GetInt("isInvert")==1) isInvert=true; else isInvert=false;
	}
	
	public void SetInverse (bool invert)
	{
		isInvert = invert;
	}
	
	/// <summary>
	/// Runs after every Update, so the camera is placed after the target has moved this frame.
	/// Nothing happens while the target is missing or the game is paused.
	/// </summary>
	public void LateUpdate()
	{
		if (target && !spawnPoint.GetPause()) {
			if(Global.controltype=="dpad") {
			} else if(Global.controltype=="thumb"){
				x += rotateJoystick.position.x * mobileXSpeed * Time.deltaTime;
				// Example: a joystick y of 1, mobileYSpeed 40 and a 0.02 s frame lower y by 0.8
				// degrees when not inverted.
				if (!isInvert)
					y -= rotateJoystick.position.y * mobileYSpeed * Time.deltaTime;
				else
					y += rotateJoystick.position.y * mobileYSpeed * Time.deltaTime;
				y = ClampAngle (y, yMinLimit, yMaxLimit);
                if (!Shark)
                    x = ClampAngle(x, xMinLimit, xMaxLimit);
				rotation = Quaternion.Euler (y, x, 0);
			}else if(Global.controltype=="circle"){
				// The circle joystick also scales by outputForce, so a light push turns the camera
				// more slowly than a full one.
				x += dynamicJoystick.outputXY.x * mobileXSpeed * dynamicJoystick.outputForce * Time.deltaTime;
				if (!isInvert)
					y -= dynamicJoystick.outputXY.y  * mobileYSpeed * dynamicJoystick.outputForce * Time.deltaTime;
				else
					y += dynamicJoystick.outputXY.y * mobileYSpeed * dynamicJoystick.outputForce * Time.deltaTime;
				y = ClampAngle (y, yMinLimit, yMaxLimit);
                if (!Shark)
                    x = ClampAngle(x, xMinLimit, xMaxLimit);
				rotation = Quaternion.Euler (y, x, 0);
			}


			Vector3 position = target.position;
			position.y = position.y + heightOffset;
			Vector3 camposition = (rotation * new Vector3 (0.0f, 0.0f, -distance)) + position;
			transform.rotation = rotation;
			transform.position = camposition;
		}
	}
 
	
	/// <summary>
	/// A plain clamp with no wrapping: 370 with limits -20 and 80 gives 80, not 10.
	/// </summary>
	public static float ClampAngle (float angle, float min, float max)
	{
		return Mathf.Clamp (angle, min, max);
	}
}
