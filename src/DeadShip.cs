/*
 * Destroys this wreck destroyTime seconds after it wakes.
 */
using System;
using UnityEngine;

[Serializable]
public class DeadShip : MonoBehaviour
{
	public int destroyTime;

	public void Awake()
	{
		Destroy(gameObject, destroyTime);
	}
}
