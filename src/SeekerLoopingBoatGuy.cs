/*
 * Moves a landed soldier through six waypoints on the terrain and then shoots at the player. State
 * 0 walks toward each waypoint, jittered by up to 5 units, playing walk-armed. It switches to
 * state 1 at the end of the list or when the player is within 15 units. State 1 faces the player
 * and fires by SendMessage("Fire") when the reload time has passed, ammo remains and
 * SpawnPoint.CheckPlayer agrees. If the player object is gone, the soldier switches to state 3 and
 * is destroyed. Each frame the soldier is set to terrain height and turned toward its target, and
 * while paused it is only held still.
 */
using UnityEngine;

public class SeekerLoopingBoatGuy : MonoBehaviour 
{
	private Transform[] waypoint = new Transform[6];
	private float speed = 20;
	public bool loop = true;
	private Vector3 target = Vector3.zero;
	private Vector3 moveDirection = Vector3.zero;
	private Vector3 distFromPlayer = Vector3.zero;
	private Vector3 velocity;
	public float reloadTime = 0.5f;
	public int ammoCount = 20;
	private GameObject player;
	private int currentWaypoint = 0;
	private float lastShot = -10.0f;
	private int seekState = 0;
	private int NEXTWAYPOINT = 0;
	private int FIRING = 1;
	private int RUNNING = 2;
	private int PLAYERDIED = 3;
	private int OUTOFBULLETS = 4;
	private int RUNAWAY = 5;
	private int RUNATPLAYER = 6;
	private int ENDWAYPOINTREACHED = 7;
	private Terrain terrain;
	
	public virtual void SetSpeed(float spd)
	{
		speed = spd;
	}
	
	public virtual void Awake(){
		waypoint[0] = transform;
		// The walk clip plays at four times its normal speed.
		GetComponent<Animation>()["walk-armed"].speed = 4.0f;
		seekState = NEXTWAYPOINT;
		terrain = (Terrain)FindObjectOfType(typeof(Terrain));
	}
	
	public virtual void Start()
	{
		player = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();
		target.x = waypoint[currentWaypoint].position.x;
		target.z = waypoint[currentWaypoint].position.z;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		
		if (!Global.gamePause)
		{
			if (player) {
				distFromPlayer.x = player.transform.position.x - transform.position.x;
				distFromPlayer.z = player.transform.position.z - transform.position.z;
			}
			else {
				distFromPlayer.x = 50;
				distFromPlayer.z = 50;
				// Setting state 3 before the switch sends this frame to the destroy case, so state
				// 1 never reads the missing player.
				seekState = PLAYERDIED;
				GetComponent<Animation>().CrossFade("stand");
			}
		
		switch (seekState)
		{
			case 0:
				if (currentWaypoint < waypoint.Length)
				{
					moveDirection.x = target.x - transform.position.x;
					moveDirection.z = target.z - transform.position.z;
					velocity = GetComponent<Rigidbody>().velocity;
					if (moveDirection.magnitude < 1 )
					{
						currentWaypoint +=1;
						if (currentWaypoint < waypoint.Length)
						{
							// Arrival within 1 unit moves to the next waypoint, with the same
							// per-waypoint jitter and reseeding as the boat.
							target.x = waypoint[currentWaypoint].position.x + Random.Range(-5f, 5f);
							target.z = waypoint[currentWaypoint].position.z + Random.Range(-5f, 5f);
							Random.seed = (int)Time.time ^ Random.Range(int.MinValue, int.MaxValue);
						}
					}
					else
					{
						if (distFromPlayer.magnitude < 15) 
						{
							seekState = FIRING;
						}
						else
						{
							velocity = moveDirection.normalized * speed;
							GetComponent<Animation>().CrossFade("walk-armed");
						}
					}
				}
				else 
				{
					velocity = Vector3.zero;
					seekState = FIRING;
					
				}
				break;
			case 1:
				//shoot at player
				velocity = Vector3.zero;
				target.x = player.transform.position.x;
				target.z = player.transform.position.z;
				// Within 3 units this velocity is kept, so the soldier walks into the player. At
				// 10 units it instead stops at the end of the block and may fire.
				velocity = (player.transform.position - transform.position).normalized * speed;
				if (distFromPlayer.magnitude > 3){
					var playerspawn = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>();
					// With reloadTime 0.5 and lastShot starting at -10, the first shot can come at
					// once, and at most 20 shots are fired in all.
					if(playerspawn.CheckPlayer() && Time.time > reloadTime + lastShot && ammoCount > 0)
					{
						// SendMessage calls Fire on every component of this GameObject that
						// defines it.
						SendMessage("Fire");
						GetComponent<Animation>().CrossFade("stand-fire");
						lastShot = Time.time;
						ammoCount -=1;
					}
					velocity = Vector3.zero;
				}
			
				break;
			case 2:
				break;
			case 3:
				Destroy(gameObject);
				break;
			case 4:
				break;
			case 5:
				break;
			case 6:
				break;
			case 7:
				break;
		}
		
		var terrainY = terrain.SampleHeight(transform.position);
		var posi = transform.position;
		posi.y = terrainY;
		transform.position = posi;
		// The same height snap and flat LookAt as the boat. In state 1 the target follows the
		// player.
		GetComponent<Rigidbody>().velocity = velocity;
		target.y = GetComponent<Rigidbody>().position.y;
		transform.LookAt(target);
		
		}
		else
		{
			var terrainY = terrain.SampleHeight(transform.position);
			var posn = transform.position;
			posn.y = terrainY;
			transform.position = posn;
			GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
	}

	/// <summary>
	/// points must hold at least six transforms. The first six replace the whole path, including
	/// slot 0.
	/// </summary>
	public virtual void SetWaypoint(Transform[] points)
	{
		waypoint[0] = points[0];
		waypoint[1] = points[1];
		waypoint[2] = points[2];
		waypoint[3] = points[3];
		waypoint[4] = points[4];
		waypoint[5] = points[5];
	}
}
