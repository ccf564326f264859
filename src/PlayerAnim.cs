/*
 * Plays animation clips from code. GallopAttackAnim plays a fast attack clip when called.
 * PlayerAnim plays cannonpush forward or backward while the object turns about y and starts a
 * wheel sound.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GallopAttackAnim : MonoBehaviour
{
	public void PlayAttackAnim()
	{
		GetComponent<Animation>()["gallop_attack"].speed = 6f;
		GetComponent<Animation>().CrossFade("gallop_attack");
	}

	public void Start ()
	{
	}
	
	public void Update ()
	{
	}
}

[System.Serializable]
public class PlayerAnim : MonoBehaviour
{
	private float previousYRotation;
	public AudioClip wheels;
	public AudioSource audioSrc;
	private bool isSndPlaying;
	
	public void Awake ()
	{
		GetComponent<Animation>().CrossFade("cannonpush");
			GetComponent<Animation>().Play();
	}
	
	public void Start ()
	{
		GetComponent<Animation>().Stop();
	}
	
	public void Update ()
	{
		Vector3 currentRotation = transform.rotation.eulerAngles;
    // A change of more than 0.15 degrees since the last frame counts as turning. A drop plays the
    // clip forward at speed 2, or at 6 when the drop is over 3 degrees. A rise plays it backward
    // at -2 or -6.
    if (currentRotation.y < (previousYRotation - 0.15f)) {
			// isSndPlaying lets the wheel sound start only once per turn. It is cleared when
			// turning stops, and the audio source is stopped at that point.
			if(!isSndPlaying) {
				audioSrc.PlayOneShot(wheels);
				isSndPlaying=true;
			}
			GetComponent<Animation>().CrossFade("cannonpush");
			if(Mathf.Abs(currentRotation.y - previousYRotation)>3.0f)
    		GetComponent<Animation>()["cannonpush"].speed = 6f;
			else
				GetComponent<Animation>()["cannonpush"].speed = 2f;
    } else if (currentRotation.y > (previousYRotation + 0.15f)) {
			if(!isSndPlaying) {
				audioSrc.PlayOneShot(wheels);
				isSndPlaying=true;
			}
			GetComponent<Animation>().CrossFade("cannonpush");
			if(Mathf.Abs(currentRotation.y - previousYRotation)>3.0f)
    		GetComponent<Animation>()["cannonpush"].speed = -6f;
			else
				GetComponent<Animation>()["cannonpush"].speed = -2f;    } else {
				GetComponent<Animation>()["cannonpush"].speed = 0f;
				isSndPlaying=false;
				audioSrc.Stop();
			}
		previousYRotation = currentRotation.y;
	}
}
