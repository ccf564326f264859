using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class waterSplash : MonoBehaviour
{
	public virtual void Start()
	{
	}
	public virtual void OnTriggerEnter(Collider other)
	{
		// Uses UnityScript runtime equality between the hit object's name and the clone name. A
		// match only logs.
		if (RuntimeServices.EqualityOperator(other.gameObject.name, "CannonBall_standalone(Clone)"))
		{
			Debug.Log(RuntimeServices.op_Addition("ball hit ", other.gameObject));
		}
	}
	public virtual void Update()
	{
	}
	public virtual void Main()
	{
	}
}
