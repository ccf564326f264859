/*
 * Destroys its game object timeOut seconds after it awakes.
 */
using UnityEngine;

public class KillObjectAfterTime : MonoBehaviour {
	public int timeOut;
		
	public void Awake () {
		Destroy (gameObject, timeOut);
	}
}
