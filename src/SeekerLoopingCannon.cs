/*
 * Drives a cannon along six waypoints over the terrain, then, when looping is off, chases the
 * player and fires on a timer until its ammunition runs out. Update runs an integer state machine.
 * NEXTWAYPOINT steers toward a target that is jittered around each waypoint. ENDWAYPOINTREACHED
 * pursues the player and fires. PLAYERDIED destroys the object once the player object is gone.
 * Every unpaused frame that still has a player ends the same way: the body is snapped to the
 * sampled terrain height, given the chosen velocity, and turned toward the target. SetWaypoint
 * fills all six slots; Awake alone fills only slot 0.
 */
using System;
using UnityEngine;
[Serializable]
public class SeekerLoopingCannon : MonoBehaviour
{
    private int currentWaypoint;
    /// <summary>
    /// Starting at -10 makes reloadTime + lastShot equal 0 with the default 10-second reload, so
    /// the timer never holds back the first shot.
    /// </summary>
    private float lastShot = -10;
    private Vector3 target = Vector3.zero;
    private Vector3 moveDirection = Vector3.zero;
    private Vector3 distFromPlayer = Vector3.zero;
    private Vector3 velocity;
    private Transform[] waypoint = new Transform[6];
    private GameObject player;
    public bool loop = true;
    private float speed = 1.9f;
    private float reloadTime = 10.0f;
    public int ammoCount = 20;
    private bool doOnce = true;
    /// <summary>
    /// Holds one of the codes below; NEXTWAYPOINT keeps its default 0, which is the state Awake
    /// sets.
    /// </summary>
    private int seekState;
    private int NEXTWAYPOINT;
    private int FIRING = 1;
    private int PLAYERDIED = 2;
    private int OUTOFBULLETS = 3;
    private int ENDWAYPOINTREACHED = 4;
    private Terrain terrain;
    public virtual void SetSpeed(float spd)
    {
        speed = spd;
    }
    public virtual void SetROF(float rof)
    {
        // The value is a number of seconds between shots, checked against Time.time in Update.
        reloadTime = rof;
    }
    public virtual void Awake()
    {
        // The cannon's own transform fills slot 0 until SetWaypoint replaces it.
        waypoint[0] = transform;
        GetComponent<Animation>()["cannonpush"].speed = 4;
        seekState = NEXTWAYPOINT;
    }
    public virtual void Start()
    {
        // Needs a scene object named SpawnPoint; if GameObject.Find returns null, the GetComponent
        // call throws.
        player = ((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).GetPlayerObject();
        // The first target lies within 5 units of slot 0 on x and z. When slot 0 is still the
        // cannon itself, the target can be up to about 7.07 units away (5√2), so the cannon pushes
        // a short way before advancing.
        target.x = waypoint[currentWaypoint].position.x + UnityEngine.Random.Range(-5.0f, 5.0f);
        target.z = waypoint[currentWaypoint].position.z + UnityEngine.Random.Range(-5.0f, 5.0f);
        terrain = (Terrain)UnityEngine.Object.FindObjectOfType(typeof(Terrain));
    }
    public virtual void Update()
    {
        if (!Global.gamePause)
        {
            if (player)
            {
                //Calculates dist in the x & z axis from target
                distFromPlayer.x = player.transform.position.x - transform.position.x;
                distFromPlayer.z = player.transform.position.z - transform.position.z;
            }
            else
            {
                // Without a player, the state becomes PLAYERDIED, and the branch below destroys
                // the cannon in this same frame.
                distFromPlayer.x = 50;
                distFromPlayer.z = 50;
                seekState = PLAYERDIED;
                GetComponent<Animation>().CrossFade("cannonidle");
            }
            if (seekState == NEXTWAYPOINT)
            {
                if (currentWaypoint < waypoint.Length)
                {
                    // Only x and z are set and y stays 0, so the one-unit arrival test below
                    // measures horizontal distance only.
                    moveDirection.x = (target.x - transform.position.x);
                    moveDirection.z = (target.z - transform.position.z);
                    // On the frame of arrival, the body keeps its current velocity instead of
                    // stopping.
                    velocity = GetComponent<Rigidbody>().velocity;
                    //sets the next target as the next waypoint when close to the next waypoint
                    if (moveDirection.magnitude < 1)
                    {
                        currentWaypoint++;
                        if (currentWaypoint < waypoint.Length)
                        {
                            // Later waypoints use a smaller jitter of up to 2 units, against 5 for
                            // the first.
                            target.x = waypoint[currentWaypoint].position.x + UnityEngine.Random.Range(-2.0f, 2.0f);
                            target.z = waypoint[currentWaypoint].position.z + UnityEngine.Random.Range(-2.0f, 2.0f);
                            // Reseeds Unity's global generator with the whole seconds of
                            // Time.time, which changes the random sequence for every other caller
                            // too.
                            UnityEngine.Random.seed = (int)Time.time;
                        }
                    }
                    else
                    {
                        velocity = (moveDirection.normalized) * speed;
                        GetComponent<Animation>().CrossFade("cannonpush");
                    }
                }
                else if (loop)
                {
                    // The target is not refreshed here, so the next frame still measures against
                    // the last waypoint's target; if that is within one unit, the index moves on
                    // to 1 at once.
                    currentWaypoint = 0;
                }
                else
                {
                    velocity = Vector3.zero;
                    // Reached only with loop off; from here on the cannon chases and fires instead
                    // of patrolling.
                    seekState = ENDWAYPOINTREACHED;
                }
            }
            //if fireing do nothing
            else if (seekState == FIRING)
            {
            }
            else if (seekState == PLAYERDIED)
            {
                UnityEngine.Object.Destroy(gameObject);
            }
            else if (seekState == OUTOFBULLETS)
            {
            }
            else if (seekState == ENDWAYPOINTREACHED)
            {
                velocity = Vector3.zero;
                //moves to the player's current position
                target.x = player.transform.position.x;
                target.z = player.transform.position.z;
                // The direction uses full 3D positions before normalising, so a height difference
                // lowers the horizontal speed below speed.
                velocity = ((player.transform.position - transform.position).normalized) * speed;
                //allows seeker within shooting range
                if (distFromPlayer.magnitude > 3)
                {
                    // Beyond 3 horizontal units, the cannon is stopped by the zero velocity
                    // further down and may fire. Within 3 units, it keeps the chase velocity set
                    // above.
                    if (((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).CheckPlayer())
                    {
                        //shooting with timer
                        if (Time.time > (reloadTime + lastShot) && ammoCount > 0 && !doOnce)
                        {
                            // All three conditions must hold. The first qualifying frame only
                            // clears doOnce, so the earliest shot comes one frame later. Example:
                            // reloadTime 10 and lastShot 12 allow the next shot once Time.time
                            // passes 22, and only while ammoCount is above 0.
                            SendMessage("Fire", player.transform);
                            GetComponent<Animation>().CrossFade("cannonidle");
                            lastShot = Time.time;
                            ammoCount--;
                        }
                        else
                        {
                            doOnce = false;
                        }
                    }
                    // Runs after the firing check whenever the cannon is beyond range, whether or
                    // not it fired.
                    velocity = Vector3.zero;
                }
            }
            if (player)
            {
                float checkHeight = terrain.SampleHeight(transform.position);
                Vector3 position = transform.position;
                position.y = checkHeight;
                transform.position = position;
                GetComponent<Rigidbody>().velocity = velocity;
                // Matching the target's height to the body makes LookAt turn the cannon about the
                // vertical axis only.
                target.y = GetComponent<Rigidbody>().position.y;
                transform.LookAt(target);
            }
        }
        else
        {
            // While paused, the cannon is still snapped to the terrain and its velocity is zeroed
            // every frame.
            float checkHeight = terrain.SampleHeight(transform.position);
            Vector3 position = transform.position;
            position.y = checkHeight;
            transform.position = position;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }
    public virtual void SetWaypoint(GameObject[] points)
    {
        // Reads exactly points[0] to points[5]. A shorter array throws IndexOutOfRangeException,
        // extra entries are ignored, and slot 0 stops being the cannon's own transform.
        waypoint[0] = points[0].transform;
        waypoint[1] = points[1].transform;
        waypoint[2] = points[2].transform;
        waypoint[3] = points[3].transform;
        waypoint[4] = points[4].transform;
        waypoint[5] = points[5].transform;
    }
}
