/*
 * Moves a landed soldier to near the closest landing point and then has him engage the player.
 * Start picks the nearest of landingPoints and adds up to 2 units of jitter. Update runs a
 * seekState machine: running until within 1 unit or until the player comes within 15 units, then
 * FIRING, and PLAYERDIED once no player remains. Every frame he is set on the terrain surface,
 * given the chosen velocity and turned level toward target.
 */
using System;
[System.Serializable]
public class SharkBoatGuy : UnityEngine.MonoBehaviour
{
		
		public virtual void SetSpeed (float spd)
		{
				speed = spd;
		}
		
		public virtual void Awake ()
		{
				// Only slot 0 is filled, and Update reads the array only for its length.
				waypoint [0] = transform;
				GetComponent<UnityEngine.Animation>()["run"].speed = 4F;
				seekState = NEXTWAYPOINT;
		}
		
		public virtual void Start ()
		{
				player = ((SpawnPoint)UnityEngine.GameObject.Find ("SpawnPoint").GetComponent (typeof(SpawnPoint))).GetPlayerObject ();
				int nearestDistance = 1000;
				UnityEngine.Transform landingPoint;
				float distance;
				var enumerator = landingPoints.GetEnumerator ();
				while (enumerator.MoveNext()) {
						landingPoint = (UnityEngine.Transform)enumerator.Current;
						distance = UnityEngine.Vector3.Distance (transform.position, landingPoint.position);
						if (distance < nearestDistance) {
								nearestDistance = (int)distance;
								targetLanding = landingPoint;
						}
				}
				// Each man gets his own offset within 2 units on x and z, so the men do not bunch
				// on one spot.
				target.x = targetLanding.position.x + UnityEngine.Random.Range (-2F, 2F);
				target.z = targetLanding.position.z + UnityEngine.Random.Range (-2F, 2F);
				terrain = (UnityEngine.Terrain)UnityEngine.Object.FindObjectOfType (typeof(UnityEngine.Terrain));
				// SampleHeight is relative to the terrain, so Update adds the terrain's world y
				// back.
				terrainHeight = terrain.GetPosition ().y;
		}
		
		public virtual void Update ()
		{
				if (null != player) {
						distFromPlayer.x = player.transform.position.x - transform.position.x;
						distFromPlayer.z = player.transform.position.z - transform.position.z;
				} else {
						// PLAYERDIED matches neither branch below, so he stays standing. This
						// check runs first, so FIRING never reads a null player.
						distFromPlayer.x = 50;
						distFromPlayer.z = 50;
						velocity = UnityEngine.Vector3.zero;
						seekState = PLAYERDIED;
						GetComponent<UnityEngine.Animation>().CrossFade ("stand");
				}
				if (seekState == NEXTWAYPOINT) {
						// currentWaypoint is not changed in this class, so with six slots this
						// test holds.
						if (currentWaypoint < waypoint.Length) {
								moveDirection.x = target.x - transform.position.x;
								moveDirection.z = target.z - transform.position.z;
								velocity = GetComponent<UnityEngine.Rigidbody>().velocity;
								// While he is within 1 unit this branch wins, so the 15-unit
								// player check is made only while he is still running.
								if (moveDirection.magnitude < 1) {
										// At the landing spot he stands, reseeding Unity's global
										// random generator from the game time mixed with its own
										// next number, so the draws do not repeat.
										velocity = UnityEngine.Vector3.zero;
										UnityEngine.Random.seed = (int)UnityEngine.Time.time ^ UnityEngine.Random.Range (int.MinValue, int.MaxValue);
								} else if (distFromPlayer.magnitude < 15) {
										seekState = FIRING;
								} else {
										velocity = moveDirection.normalized * speed;
										GetComponent<UnityEngine.Animation>().CrossFade ("run");
								}
						} else {
								velocity = UnityEngine.Vector3.zero;
								seekState = FIRING;
						}
				} else if (seekState == FIRING) {
						velocity = UnityEngine.Vector3.zero;
						target.x = player.transform.position.x;
						target.z = player.transform.position.z;
						velocity = (player.transform.position - transform.position).normalized * speed;
						// Beyond 3 units he stands and shoots when CheckPlayer holds, reloadTime
						// has passed and ammo remains. Within 3 units he keeps moving toward the
						// player without firing. lastShot at -10 makes the first shot immediate.
						if (distFromPlayer.magnitude > 3) {
								if (((SpawnPoint)UnityEngine.GameObject.Find ("SpawnPoint").GetComponent (typeof(SpawnPoint))).CheckPlayer () && UnityEngine.Time.time > reloadTime + lastShot && ammoCount > 0) {
										SendMessage ("Fire");
										GetComponent<UnityEngine.Animation>().CrossFade ("stand-fire");
										lastShot = UnityEngine.Time.time;
										ammoCount--;
								}
								velocity = UnityEngine.Vector3.zero;
						}
				}
				// Adding the terrain's own y turns the relative sample into a world height on the
				// surface.
				float y = terrain.SampleHeight (transform.position) + terrainHeight;
				UnityEngine.Vector3 position = transform.position;
				position.y = y;
				transform.position = position;
				GetComponent<UnityEngine.Rigidbody>().velocity = velocity;
				target.y = GetComponent<UnityEngine.Rigidbody>().position.y;
				transform.LookAt (target);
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
		
		public float reloadTime;
		
		public int ammoCount;
		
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
		
		public UnityEngine.Transform[] landingPoints;
		
		private UnityEngine.Transform targetLanding;
		
		private float terrainHeight;
		
		private UnityEngine.Terrain terrain;
		

		public SharkBoatGuy ()
		{
				waypoint = new UnityEngine.Transform[6];
				speed = 4;
				loop = true;
				target = UnityEngine.Vector3.zero;
				moveDirection = UnityEngine.Vector3.zero;
				distFromPlayer = UnityEngine.Vector3.zero;
				reloadTime = 0.5F;
				ammoCount = 20;
				lastShot = -10F;
				FIRING = 1;
				RUNNING = 2;
				PLAYERDIED = 3;
				OUTOFBULLETS = 4;
				RUNAWAY = 5;
				RUNATPLAYER = 6;
				ENDWAYPOINTREACHED = 7;
		}
}
