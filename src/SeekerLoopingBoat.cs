/*
 * Moves an enemy boat through six waypoints on the terrain and then lands up to four men. Update
 * runs a state machine held in seekState. State 0 steers toward the current waypoint, jittered by
 * up to 5 units. At the end of the list it loops, or it switches to state 7 if loop is off. It
 * also switches to state 7 when the player comes within 15 units. State 7 lands one man every 3
 * seconds through SpawnPoint, removes one figure from the boat each time, and with the last man
 * destroys the boat and adds a point of score. On every frame, paused or not, the boat is set to
 * terrain height.
 */
using UnityEngine;
using Object = UnityEngine.Object;

public class SeekerLoopingBoat : MonoBehaviour 
{
	/// <summary>
	/// Until SetWaypoint runs, only slot 0 is filled, and Awake sets it to the boat's own
	/// transform.
	/// </summary>
	private Transform[] waypoint = new Transform[6];
	private float speed = 20;
	public bool loop = true;
	private Vector3 target = Vector3.zero;
	private Vector3 moveDirection = Vector3.zero;
	private Vector3 distFromPlayer = Vector3.zero;
	private Vector3 velocity;
	public float reloadTime = 0.5f;
	public int ammoCount = 20;
	/// <summary>
	/// This array is handed to SpawnPoint.SpawnBoatGuy for every man landed.
	/// </summary>
	private Transform[] guyWayPoints = new Transform[6];
	public int numberOfMen = 4;
	public GameObject manOne;
	public GameObject manTwo;
	public GameObject manThree;
	public GameObject manFour;
	private float startTime;
	private float spawnTime;
	private float elapsedTime;
	private GameObject player;
	private int currentWaypoint = 0;
	private float lastShot = -10.0f;
	private int seekState = 0;
	/// <summary>
	/// These state numbers match the literal case labels in Update's switch.
	/// </summary>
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
		// A countdown in milliseconds, cut by each frame's time once the boat has reached its last
		// waypoint, so a man lands every 3 seconds whatever the frame rate.
		spawnTime = 3000;
		elapsedTime = startTime = Time.time;
		waypoint[0] = transform;
		seekState = NEXTWAYPOINT;
		// Update samples this terrain's height on every frame, paused or not.
		terrain = (Terrain)FindObjectOfType(typeof(Terrain));
	}

	public virtual void Start()
	{
		player = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>().GetPlayerObject();
		// Only x and z are taken. Update sets target.y to the boat's height before facing the
		// target.
		target.x = waypoint[currentWaypoint].position.x;
		target.z = waypoint[currentWaypoint].position.z;
	}
	
	public virtual int GetNumOfMen(){
		return numberOfMen;
	}

	public virtual void Update ()
	{

		if (!Global.gamePause)
		{
			if (player) {
				distFromPlayer.x = player.transform.position.x - transform.position.x;
				distFromPlayer.z = player.transform.position.z - transform.position.z;
			}
			else {
				// With no player, the boat destroys itself. Destroy is deferred, so the rest of
				// this frame still runs.
				distFromPlayer.x = 50;
				distFromPlayer.z = 50;
				Destroy(gameObject);
			}
			switch (seekState)
			{
				case 0:
					// When currentWaypoint reaches 6, the boat has passed the last waypoint.
					if (currentWaypoint < waypoint.Length)
					{
						moveDirection.x = target.x - transform.position.x;
						moveDirection.z = target.z - transform.position.z;
						// On the frame a waypoint is reached, the Rigidbody's current velocity is
						// kept, not recomputed.
						velocity = GetComponent<Rigidbody>().velocity;
						// Moving within 1 unit of the target in x and z counts as arriving.
						if (moveDirection.magnitude < 1 )
						{
							currentWaypoint +=1;
							if (currentWaypoint < waypoint.Length)
							{
								target.x = waypoint[currentWaypoint].position.x + Random.Range(-5f, 5f);
								target.z = waypoint[currentWaypoint].position.z + Random.Range(-5f, 5f);
								// Reseeding mixes the time into the generator's own next number,
								// so boats reaching waypoints in the same second get their own jitter.
								Random.seed = (int)Time.time ^ Random.Range(int.MinValue, int.MaxValue);
							}
						}
						else
						{
							// Within 15 units of the player the boat stops and lands its men
							// there, as at its last waypoint.
							if (distFromPlayer.magnitude < 15) 
							{
								velocity = Vector3.zero;
								seekState = ENDWAYPOINTREACHED;
							}
							else
							{
								velocity = moveDirection.normalized * speed;
							}
						}
					}
					else 
					{
						if (loop) 
						{
							// Looping returns to waypoint 0, which is the boat's spawn transform
							// unless SetWaypoint replaced it, and heads for it as Start does.
							currentWaypoint = 0;
							target.x = waypoint[currentWaypoint].position.x;
							target.z = waypoint[currentWaypoint].position.z;
						}
						else 
						{
							velocity = Vector3.zero;
							seekState = ENDWAYPOINTREACHED;
						}
					}
					break;
				case 1:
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
					// Each assigned man's animation is stopped on every frame in this state.
					Animation animation;
					if (manOne) 
					{
						animation = manOne.GetComponent<Animation>();
						animation.Stop();
					}
					if (manTwo) 
					{
						animation = manTwo.GetComponent<Animation>();
						animation.Stop();
					}
					if (manThree) 
					{
						animation = manThree.GetComponent<Animation>();
						animation.Stop();
					}
					if (manFour) 
					{
						animation = manFour.GetComponent<Animation>();
						animation.Stop();
					}
					// At 60 frames a second each frame takes about 16.7 ms, so the 3000 ms
					// countdown lasts about 180 frames.
					elapsedTime = Time.deltaTime * 1000;
					spawnTime -= elapsedTime;
					// The first man also waits a full 3 seconds after the boat stops.
					if (spawnTime < 0)
					{
						if(numberOfMen > 0)
						{
							spawnTime = 3000;
							startTime = Time.time;
							var boatSpawn = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>();
							boatSpawn.SpawnBoatGuy(guyWayPoints);
							// Men leave in order: manOne at a count of 4, manTwo at 3, manThree at
							// 2. Any other count, including a count set above 4, takes the last
							// branch and also destroys the boat and scores.
							if(numberOfMen == 4)
							{
								Destroy(manOne);
							}
							else if(numberOfMen == 3)
							{
								Destroy(manTwo);
							}
							else if(numberOfMen == 2)
							{
								Destroy(manThree);
							}
							else 
							{
								Destroy(manFour);
								Destroy(gameObject);
								var spawnpoint = GameObject.Find("SpawnPoint").GetComponent<SpawnPoint>();
								spawnpoint.IncreaseScore(1);
							}
							numberOfMen--;
						}
					}
					break;
			}
			// Height is snapped to the terrain before velocity is applied, and the target is
			// raised to the boat's own height so LookAt turns it without tilting.
			var terrainY = terrain.SampleHeight(transform.position);
			var posi = transform.position;
			posi.y = terrainY;
			transform.position = posi;
			GetComponent<Rigidbody>().velocity = velocity;
			target.y = GetComponent<Rigidbody>().position.y;
			transform.LookAt(target);
		
		}
		else
		{
			// While paused, the state and the landing countdown are frozen, and the boat is only
			// held still on the terrain.
			var terrainY = terrain.SampleHeight(transform.position);
			var posn = transform.position;
			posn.y = terrainY;
			transform.position = posn;
			GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
	}

	/// <summary>
	/// Both arrays need at least six entries, and their first six are copied. Replacing slot 0
	/// changes where a looping boat returns to.
	/// </summary>
	public virtual void SetWaypoint(GameObject[] points, GameObject[] guypoints)
	{
		waypoint[0] = points[0].transform;
		waypoint[1] = points[1].transform;
		waypoint[2] = points[2].transform;
		waypoint[3] = points[3].transform;
		waypoint[4] = points[4].transform;
		waypoint[5] = points[5].transform;
		
		guyWayPoints[0] = guypoints[0].transform;
		guyWayPoints[1] = guypoints[1].transform;
		guyWayPoints[2] = guypoints[2].transform;
		guyWayPoints[3] = guypoints[3].transform;
		guyWayPoints[4] = guypoints[4].transform;
		guyWayPoints[5] = guypoints[5].transform;
	}
}
