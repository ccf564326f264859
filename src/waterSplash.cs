/*
 * Reacts only to trigger entry, logging when the entering object's name exactly matches the
 * cannonball clone name; the other hooks are empty.
 */
using System;
using UnityEngine;
[Serializable]
public class waterSplash : MonoBehaviour
{
	public virtual void Start()
	{
	}
	public virtual void OnTriggerEnter(Collider other)
	{
		// A cannonball clone entering only logs.
		if (other.gameObject.name == "CannonBall_standalone(Clone)")
		{
			Debug.Log("ball hit " + other.gameObject);
		}
	}
	public virtual void Update()
	{
	}
	public virtual void Main()
	{
	}
}
