using UnityEngine;

[System.Serializable]
public class SharkShip : MonoBehaviour {
	public Transform[] waypoint;
	private float speed=6;
	public bool loop=true;
	private Vector3 target=Vector3.zero;
	private Vector3 moveDirection=Vector3.zero;
	private Vector3 distFromPlayer=Vector3.zero;
	private Vector3 velocity;
	private float startTime;
	private float elapsedTime;
	private GameObject player;
	private int currentWaypoint;
	private float lastShot=-10f;
	private float reloadTime=10;
	public int ammoCount=20;
	private bool doOnce=true;
	private int seekState;
	private int NEXTWAYPOINT;
	private int FIRING=1;
	private int RUNNING=2;
	private int PLAYERDIED=3;
	private int OUTOFBULLETS=4;
	private int RUNAWAY=5;
	private int RUNATPLAYER=6;
	private int ENDWAYPOINTREACHED=7;
	private int MOVEOFF=8;
	private float spawnBoatInterval=6000;
	private float spawnBoatCountdown;
	private bool inRange=false;
	public float smooth=2;
	public Transform boatSpawnPoint;

	public virtual void SetSpeed(float spd){
		speed=spd;
	}
	public virtual void SetInterval(float interval){
		spawnBoatInterval=interval;
	}
	public virtual void Awake () {
		spawnBoatCountdown=spawnBoatInterval;
		elapsedTime=startTime=Time.time;
		// NEXTWAYPOINT is never assigned, so it is 0. The ship starts in this state.
		seekState=NEXTWAYPOINT;
	}
	public virtual void Start () {
		player=((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).GetPlayerObject();
	}
	public virtual void Update () {
			elapsedTime=Time.deltaTime*1000;
			// The countdown is in milliseconds and loses one frame's worth each frame, so once in
			// range the ship drops a boat every spawnBoatInterval milliseconds.
			spawnBoatCountdown-=elapsedTime;

		if(seekState==NEXTWAYPOINT){
				if(currentWaypoint<waypoint.Length){
					target.x=waypoint[currentWaypoint].position.x;
					target.z=waypoint[currentWaypoint].position.z;
					// Only x and z are set, so moveDirection.y stays 0 and distance is measured on
					// the water plane.
					moveDirection.x=target.x-transform.position.x;
					moveDirection.z=target.z-transform.position.z;
					// Reads the current velocity so that on an arrival frame, when no new
					// velocity is set below, the ship keeps its motion.
					velocity=GetComponent<Rigidbody>().velocity;

					if(inRange){
						if(((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).CheckPlayer()){
							// lastShot starts at -10, minus reloadTime, so the first shot is
							// not held back by reload. doOnce still skips the first in-range frame
							// with the player present.
							if(Time.time>(reloadTime+lastShot) && ammoCount>0 && !doOnce){
								SendMessage("Fire",player.transform);
								lastShot=Time.time;
								ammoCount--;
							}else{
								doOnce=false;
							}
						}

						if(spawnBoatCountdown<0){
							startTime=Time.time;
							spawnBoatCountdown=spawnBoatInterval;
							((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).SpawnSharkBoat(boatSpawnPoint);
						}
					}

					if(moveDirection.magnitude<1){
						currentWaypoint++;
						// Firing and spawning start only after the second waypoint (index 1) is
						// reached.
						if(currentWaypoint>1){
							inRange=true;	
						}
					}else{
						velocity=moveDirection.normalized*speed;
					}
				}else{
					if(loop==true){
							currentWaypoint=0;
						}else{
							velocity=Vector3.zero;
							// Update keeps writing the zeroed velocity every frame after this.
							seekState=ENDWAYPOINTREACHED;
						}
				}
		}

				// control Y position
				{
					// Pins the hull at y = 0 whatever the physics does.
					Vector3 position=transform.position;
					position.y=0;
					transform.position=position;
				}
				GetComponent<Rigidbody>().velocity=velocity;

				Vector3 targetDir = target - transform.position;
				targetDir.y=0;
				
				// Rotate towards the target
				Quaternion rotation = Quaternion.LookRotation(targetDir);
				transform.rotation=Quaternion.Slerp(transform.rotation,rotation, smooth * Time.deltaTime);
	}
	/// <summary>
	/// Needs at least six entries in both waypoint and points.
	/// </summary>
	public virtual void SetWaypoint(GameObject[] points){
		waypoint[0]=points[0].transform;
		waypoint[1]=points[1].transform;
		waypoint[2]=points[2].transform;
		waypoint[3]=points[3].transform;
		waypoint[4]=points[4].transform;
		waypoint[5]=points[5].transform;
	}
}
