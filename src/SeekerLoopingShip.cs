/*
 * Drives a ship along a route of waypoints over the terrain, parks it near the player to release
 * boats and fire, then sends it off along an exit route. Update is a state machine keyed by
 * seekState. NEXTWAYPOINT steers toward waypoint[currentWaypoint]. ENDWAYPOINTREACHED counts down
 * to each SpawnBoat call and fires while SpawnPoint.CheckPlayer holds. MOVEOFF follows the exit
 * points. Every frame, whatever the state, ends by pinning the ship to the terrain height,
 * applying the chosen velocity and turning toward target.
 */
using System;
[System.Serializable]
public class SeekerLoopingShip : UnityEngine.MonoBehaviour
{
		
		public virtual void SetSpeed (float spd)
		{
				speed = spd;
		}
		
		public virtual void Awake ()
		{
				// spawnTime is a millisecond countdown to the next boat, and it is drained only in
				// ENDWAYPOINTREACHED.
				spawnTime = 8000;
				elapsedTime = startTime = UnityEngine.Time.time;
				// The constructor leaves NEXTWAYPOINT at the int default 0, which differs from the
				// state codes 1 to 8, so the ship starts on its route.
				seekState = NEXTWAYPOINT;
				terrain = (UnityEngine.Terrain)UnityEngine.Object.FindObjectOfType (typeof(UnityEngine.Terrain));
		}
		
		public virtual void Start ()
		{
				player = ((SpawnPoint)UnityEngine.GameObject.Find ("SpawnPoint").GetComponent (typeof(SpawnPoint))).GetPlayerObject ();
				target.x = waypoint [currentWaypoint].position.x;
				target.z = waypoint [currentWaypoint].position.z;
				// target keeps the ship's own height so LookAt only yaws it; waypoint[0] must
				// already be set by SetWaypoint.
				target.y = GetComponent<UnityEngine.Rigidbody>().position.y;
				transform.LookAt (target);
		}
		
		public virtual void Update ()
		{
				if (!Global.gamePause) {
						if (null != player) {
								distFromPlayer.x = player.transform.position.x - transform.position.x;
								distFromPlayer.z = player.transform.position.z - transform.position.z;
						} else {
								// A distance of 50,50 (about 70.7) is beyond the 15-unit check.
								// Destroy takes effect only after the frame, so the rest of this
								// Update still runs once.
								distFromPlayer.x = 50;
								distFromPlayer.z = 50;
								UnityEngine.Object.Destroy (gameObject);
						}
						if (seekState == NEXTWAYPOINT) {
								// With loop set, the index wraps to 0 and ENDWAYPOINTREACHED is
								// entered only when the player comes within 15 units.
								if (currentWaypoint < waypoint.Length) {
										target.x = waypoint [currentWaypoint].position.x;
										target.z = waypoint [currentWaypoint].position.z;
										// moveDirection's y stays 0, so its magnitude is
										// horizontal distance only.
										moveDirection.x = target.x - transform.position.x;
										moveDirection.z = target.z - transform.position.z;
										// A frame that only advances the index keeps the body's
										// current velocity.
										velocity = GetComponent<UnityEngine.Rigidbody>().velocity;
										if (moveDirection.magnitude < 1) {
												currentWaypoint++;
										} else if (distFromPlayer.magnitude < 15) {
												// Within reach of the player the ship holds there as
												// at its route's end.
												velocity = UnityEngine.Vector3.zero;
												seekState = ENDWAYPOINTREACHED;
										} else {
												velocity = moveDirection.normalized * speed;
										}
								} else if (loop) {
										currentWaypoint = 0;
								} else {
										velocity = UnityEngine.Vector3.zero;
										seekState = ENDWAYPOINTREACHED;
								}
						} else if (seekState == ENDWAYPOINTREACHED) {
								// elapsedTime is this frame's time in milliseconds, so the 8000
								// budget sends a boat every 8 seconds whatever the frame rate.
								elapsedTime = UnityEngine.Time.deltaTime * 1000;
								// No velocity is set in this state, so the zero set on entry keeps
								// the ship parked while spawnTime drains.
								spawnTime -= elapsedTime;
								// With numberOfBoats 3, boats come about 8, 16 and 24 seconds
								// after arrival. The third decrement makes the zero check below
								// true in the same frame.
								if (spawnTime < 0 && numberOfBoats > 0) {
										spawnTime = 8000;
										startTime = UnityEngine.Time.time;
										((SpawnPoint)UnityEngine.GameObject.Find ("SpawnPoint").GetComponent (typeof(SpawnPoint))).SpawnBoat ();
										numberOfBoats--;
								}
								if (((SpawnPoint)UnityEngine.GameObject.Find ("SpawnPoint").GetComponent (typeof(SpawnPoint))).CheckPlayer ()) {
										// lastShot starts at -10, so reload is ready at once.
										// doOnce starts true, so the first frame that passes
										// CheckPlayer only clears it, and shooting begins a frame
										// later.
										if (UnityEngine.Time.time > reloadTime + lastShot && ammoCount > 0 && !doOnce) {
												SendMessage ("Fire", player.transform);
												lastShot = UnityEngine.Time.time;
												ammoCount--;
										} else {
												doOnce = false;
										}
								}
								// A numberOfBoats of 0 takes this branch on the first frame here,
								// with no boat spawned. UpKillAmount runs once, on leaving.
								if (numberOfBoats == 0) {
										((SpawnPoint)UnityEngine.GameObject.Find ("SpawnPoint").GetComponent (typeof(SpawnPoint))).UpKillAmount ();
										seekState = MOVEOFF;
										// The exit points are scene objects found by name. Slot 1
										// repeats slot 0, so once that point is within 1 unit the
										// index passes slot 1 on the next frame too.
										waypoint = new UnityEngine.Transform[6];
										waypoint [0] = UnityEngine.GameObject.Find ("shipleavewaypoint1").transform;
										waypoint [1] = waypoint [0];
										waypoint [2] = UnityEngine.GameObject.Find ("shipleavewaypoint11").transform;
										waypoint [3] = UnityEngine.GameObject.Find ("shipleavewaypoint12").transform;
										waypoint [4] = UnityEngine.GameObject.Find ("shipleavewaypoint13").transform;
										waypoint [5] = UnityEngine.GameObject.Find ("shipleavewaypoint14").transform;
										currentWaypoint = 0;
								}
						} else if (seekState == MOVEOFF) {
								if (currentWaypoint < waypoint.Length) {
										target.x = waypoint [currentWaypoint].position.x;
										target.z = waypoint [currentWaypoint].position.z;
										moveDirection.x = target.x - transform.position.x;
										moveDirection.z = target.z - transform.position.z;
										velocity = GetComponent<UnityEngine.Rigidbody>().velocity;
										if (moveDirection.magnitude < 1) {
												currentWaypoint++;
										} else if (distFromPlayer.magnitude < 15) {
												// A leaving ship has done its shelling and sails on.
												velocity = moveDirection.normalized * speed;
										} else {
												velocity = moveDirection.normalized * speed;
										}
								} else if (loop) {
										// loop defaults to true, so the exit route repeats; the
										// branch below, which destroys the ship and scores 1, runs
										// only with loop false.
										currentWaypoint = 0;
								} else {
										velocity = UnityEngine.Vector3.zero;
										UnityEngine.Object.Destroy (gameObject);
										((SpawnPoint)UnityEngine.GameObject.Find ("SpawnPoint").GetComponent (typeof(SpawnPoint))).IncreaseScore (1);
								}
						}
						float y = terrain.SampleHeight (transform.position);
						UnityEngine.Vector3 position = transform.position;
						position.y = y;
						transform.position = position;
						GetComponent<UnityEngine.Rigidbody>().velocity = velocity;
						UnityEngine.Vector3 targetDir = target - transform.position;
						// Flattening keeps the turn horizontal. smooth*deltaTime is the Slerp
						// fraction: smooth 2 at 60 fps closes about 3% of the remaining angle per
						// frame, and smooth 0 gives no turn.
						targetDir.y = 0;
						UnityEngine.Quaternion rotation = UnityEngine.Quaternion.LookRotation (targetDir);
						transform.rotation = UnityEngine.Quaternion.Slerp (transform.rotation, rotation, smooth * UnityEngine.Time.deltaTime);
				} else {
						// While paused the ship stays on the terrain with a stopped body, and
						// states and timers do not advance.
						float y = terrain.SampleHeight (transform.position);
						UnityEngine.Vector3 position = transform.position;
						position.y = y;
						transform.position = position;
						GetComponent<UnityEngine.Rigidbody>().velocity = UnityEngine.Vector3.zero;
				}
		}
		
		/// <summary>
		/// Copies exactly five points into the five-slot route; points needs at least five entries.
		/// </summary>
		public virtual void SetWaypoint (UnityEngine.GameObject[] points)
		{
				waypoint [0] = points [0].transform;
				waypoint [1] = points [1].transform;
				waypoint [2] = points [2].transform;
				waypoint [3] = points [3].transform;
				waypoint [4] = points [4].transform;
		}
		
		public virtual void Main ()
		{
		}
		
		private UnityEngine.Transform[] waypoint;
		
		private float speed;
		
		public bool loop;
		
		private UnityEngine.Vector3 target;
		
		private UnityEngine.Vector3 moveDirection;
		
		private UnityEngine.Vector3 distFromPlayer;
		
		private UnityEngine.Vector3 velocity;
		
		public int numberOfBoats;
		
		private float startTime;
		
		private float spawnTime;
		
		private float elapsedTime;
		
		private UnityEngine.GameObject player;
		
		private int currentWaypoint;
		
		private float lastShot;
		
		public float reloadTime;
		
		public int ammoCount;
		
		private bool doOnce;
		
		private int seekState;
		
		private int NEXTWAYPOINT;
		
		private int FIRING;
		
		private int RUNNING;
		
		private int PLAYERDIED;
		
		private int OUTOFBULLETS;
		
		private int RUNAWAY;
		
		private int RUNATPLAYER;
		
		private int ENDWAYPOINTREACHED;
		
		private int MOVEOFF;
		
		public float smooth;
		
		private UnityEngine.Terrain terrain;
		

		public SeekerLoopingShip ()
		{
				waypoint = new UnityEngine.Transform[5];
				speed = 20;
				loop = true;
				target = UnityEngine.Vector3.zero;
				moveDirection = UnityEngine.Vector3.zero;
				distFromPlayer = UnityEngine.Vector3.zero;
				numberOfBoats = 3;
				lastShot = -10F;
				reloadTime = 0.5F;
				ammoCount = 20;
				doOnce = true;
				FIRING = 1;
				RUNNING = 2;
				PLAYERDIED = 3;
				OUTOFBULLETS = 4;
				RUNAWAY = 5;
				RUNATPLAYER = 6;
				ENDWAYPOINTREACHED = 7;
				MOVEOFF = 8;
		}
}
