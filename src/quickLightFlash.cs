/*
 * After timer seconds the Start coroutine toggles the attached light's enabled state once.
 */
using System;
using UnityEngine;
using System.Collections;
[Serializable]
public class quickLightFlash : MonoBehaviour
{
	public float timer = 0.1f;
	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(timer);
		GetComponent<Light>().enabled = !GetComponent<Light>().enabled;
	}
	public virtual void Update()
	{
	}
	public virtual void Main()
	{
	}
}
