/*
 * Looks up the scene's SpawnPoint component at start, and its per-frame update does nothing,
 * whether or not the game is paused.
 */
using UnityEngine;

public class PlayerFire : MonoBehaviour 
{
	private float lastShot = -10.0f;
	private bool fireHeld = false;
	private SpawnPoint spawnComp = null;

	public virtual void Start()
	{
		spawnComp = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>();

	}

	// Update is called once per frame
	public virtual void  Update () 
	{
		if(!Global.gamePause)
		{	

		}

	}
	
}
