/*
 * Carries men to the nearest landing point, drops them and then removes itself. Start picks the
 * closest of landingPoints as target. Update then moves through seekState: sailing until within 1
 * unit, a single frame that spawns four men through SpawnPoint and marks the damage receiver as
 * empty, and a 3-second countdown that scores, leaves a wreck and destroys the boat. Every frame
 * the boat is held at height 0, given the chosen velocity and turned level toward target.
 */
using System;
[System.Serializable]
public class SharkBoat : UnityEngine.MonoBehaviour
{
		
		public virtual void SetSpeed (float spd)
		{
				speed = spd;
		}
		
		public virtual void Awake ()
		{
				// It is reset to 3000 on landing, so the wait is timed from then.
				spawnTime = 3000;
				elapsedTime = startTime = UnityEngine.Time.time;
				seekState = NEXTWAYPOINT;
		}
		
		public virtual void Start ()
		{
				player = ((SpawnPoint)UnityEngine.GameObject.Find ("SpawnPoint").GetComponent (typeof(SpawnPoint))).GetPlayerObject ();
				// This switches off collisions between every object on these two layers, not only
				// this boat.
				UnityEngine.Physics.IgnoreLayerCollision (UnityEngine.LayerMask.NameToLayer ("sharkBoatLayer"), UnityEngine.LayerMask.NameToLayer ("sharkShipLayer"));
				// Only points nearer than 1000 units can be chosen, so landingPoints needs at
				// least one such point to set targetLanding.
				int nearestDistance = 1000;
				UnityEngine.Transform landingPoint;
				float distance;
				var enumerator = landingPoints.GetEnumerator ();
				while (enumerator.MoveNext()) {
						landingPoint = (UnityEngine.Transform)enumerator.Current;
						distance = UnityEngine.Vector3.Distance (transform.position, landingPoint.position);
						if (distance < nearestDistance) {
								// The best distance is stored truncated, so a later point must
								// beat the whole number. With 10.7 then 10.4, the first stays
								// chosen, since 10.4 is not below 10.
								nearestDistance = (int)distance;
								targetLanding = landingPoint;
						}
				}
				target.x = targetLanding.position.x;
				target.z = targetLanding.position.z;
		}
		
		public virtual int GetNumOfMen ()
		{
				return numberOfMen;
		}
		
		public virtual void Update ()
		{
				if (seekState == NEXTWAYPOINT) {
						moveDirection.x = target.x - transform.position.x;
						moveDirection.z = target.z - transform.position.z;
						velocity = GetComponent<UnityEngine.Rigidbody>().velocity;
						// This is horizontal distance, as moveDirection's y stays 0.
						if (moveDirection.magnitude < 1) {
								velocity = UnityEngine.Vector3.zero;
								seekState = ENDWAYPOINTREACHED;
						} else {
								velocity = moveDirection.normalized * speed;
						}
				} else if (seekState == ENDWAYPOINTREACHED) {
						((SharkBoatDamageReceiver)GetComponent (typeof(SharkBoatDamageReceiver))).NoGuys ();
						// This state lasts one frame. NoGuys above stops a later detonation from
						// throwing out men who have already landed, and seekState moves on at the
						// end.
						UnityEngine.Vector3 vector = target;
						// Each soldier lands up to 6 units from the landing point on x and on z,
						// at water level.
						vector.x = target.x + UnityEngine.Random.Range (-6F, 6F);
						vector.z = target.z + UnityEngine.Random.Range (-6F, 6F);
						((SpawnPoint)UnityEngine.GameObject.Find ("SpawnPoint").GetComponent (typeof(SpawnPoint))).SpawnSharkBoatGuy (vector);
						vector.x = target.x + UnityEngine.Random.Range (-6F, 6F);
						vector.z = target.z + UnityEngine.Random.Range (-6F, 6F);
						((SpawnPoint)UnityEngine.GameObject.Find ("SpawnPoint").GetComponent (typeof(SpawnPoint))).SpawnSharkBoatGuy (vector);
						vector.x = target.x + UnityEngine.Random.Range (-6F, 6F);
						vector.z = target.z + UnityEngine.Random.Range (-6F, 6F);
						((SpawnPoint)UnityEngine.GameObject.Find ("SpawnPoint").GetComponent (typeof(SpawnPoint))).SpawnSharkBoatGuy (vector);
						vector.x = target.x + UnityEngine.Random.Range (-6F, 6F);
						vector.z = target.z + UnityEngine.Random.Range (-6F, 6F);
						((SpawnPoint)UnityEngine.GameObject.Find ("SpawnPoint").GetComponent (typeof(SpawnPoint))).SpawnSharkBoatGuy (vector);
						// The four passenger objects set in the inspector give way to the four men
						// just spawned.
						UnityEngine.Object.Destroy (manOne);
						UnityEngine.Object.Destroy (manTwo);
						UnityEngine.Object.Destroy (manThree);
						UnityEngine.Object.Destroy (manFour);
						spawnTime = 3000;
						seekState = DESTROYBOAT;
				} else if (seekState == DESTROYBOAT) {
						// The same countdown as the ship: each frame's time in milliseconds is
						// subtracted from 3000, so the boat leaves 3 seconds after landing its men.
						elapsedTime = UnityEngine.Time.deltaTime * 1000;
						spawnTime -= elapsedTime;
						// This scores 1, places the optional wreck at the boat's pose and destroys
						// the boat. Destroy waits for the frame's end, so the lines after this
						// block still run once.
						if (spawnTime < 0) {
								((SpawnPoint)UnityEngine.GameObject.Find ("SpawnPoint").GetComponent (typeof(SpawnPoint))).IncreaseScore (1);
								if (null != deadReplacement) {
										UnityEngine.Object.Instantiate (deadReplacement, transform.position, transform.rotation);
								}
								UnityEngine.Object.Destroy (gameObject);
						}
				}
				UnityEngine.Vector3 position = transform.position;
				position.y = 0;
				transform.position = position;
				GetComponent<UnityEngine.Rigidbody>().velocity = velocity;
				// target.y follows the body's height so LookAt only yaws the boat.
				target.y = GetComponent<UnityEngine.Rigidbody>().position.y;
				transform.LookAt (target);
		}
		
		/// <summary>
		/// Copies the first six entries of each array; both arrays need at least six.
		/// </summary>
		public virtual void SetWaypoint (UnityEngine.GameObject[] points, UnityEngine.GameObject[] guypoints)
		{
				waypoint [0] = points [0].transform;
				waypoint [1] = points [1].transform;
				waypoint [2] = points [2].transform;
				waypoint [3] = points [3].transform;
				waypoint [4] = points [4].transform;
				waypoint [5] = points [5].transform;
				guyWayPoints [0] = guypoints [0].transform;
				guyWayPoints [1] = guypoints [1].transform;
				guyWayPoints [2] = guypoints [2].transform;
				guyWayPoints [3] = guypoints [3].transform;
				guyWayPoints [4] = guypoints [4].transform;
				guyWayPoints [5] = guypoints [5].transform;
		}
		
		public virtual void Main ()
		{
		}
		
		private UnityEngine.Transform[] waypoint;
		
		private float speed;
		
		public bool loop;
		
		private UnityEngine.Vector3 target;
		
		private UnityEngine.Vector3 moveDirection;
		
		private UnityEngine.Vector3 velocity;
		
		public float reloadTime;
		
		public int ammoCount;
		
		private UnityEngine.Transform[] guyWayPoints;
		
		/// <summary>
		/// SharkBoatDamageReceiver reads this to set how many half-men a detonation throws.
		/// </summary>
		public int numberOfMen;
		
		public UnityEngine.GameObject manOne;
		
		public UnityEngine.GameObject manTwo;
		
		public UnityEngine.GameObject manThree;
		
		public UnityEngine.GameObject manFour;
		
		public UnityEngine.Rigidbody deadReplacement;
		
		private float startTime;
		
		private float spawnTime;
		
		private float elapsedTime;
		
		private UnityEngine.GameObject player;
		
		private int currentWaypoint;
		
		private float lastShot;
		
		private int seekState;
		
		private int NEXTWAYPOINT;
		
		private int FIRING;
		
		private int RUNNING;
		
		private int PLAYERDIED;
		
		private int OUTOFBULLETS;
		
		private int RUNAWAY;
		
		private int RUNATPLAYER;
		
		private int ENDWAYPOINTREACHED;
		
		private int DESTROYBOAT;
		
		public UnityEngine.Transform[] landingPoints;
		
		private UnityEngine.Transform targetLanding;
		
		public UnityEngine.Transform spawnPos;
		

		public SharkBoat ()
		{
				waypoint = new UnityEngine.Transform[6];
				speed = 3;
				loop = true;
				target = UnityEngine.Vector3.zero;
				moveDirection = UnityEngine.Vector3.zero;
				reloadTime = 0.5F;
				ammoCount = 20;
				guyWayPoints = new UnityEngine.Transform[6];
				numberOfMen = 4;
				lastShot = -10F;
				FIRING = 1;
				RUNNING = 2;
				PLAYERDIED = 3;
				OUTOFBULLETS = 4;
				RUNAWAY = 5;
				RUNATPLAYER = 6;
				ENDWAYPOINTREACHED = 7;
				DESTROYBOAT = 8;
		}
}
