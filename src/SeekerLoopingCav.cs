/*
 * Moves a cavalry rider that follows a leader carrying SeekerLoopingCavLead. SetOfficer must run
 * before Start, because Start reads the officer's component. SetOfficer also stores the leader's
 * own waypoint array as runAwayPoints. While the leader exists, the rider shuttles between slot 0,
 * which is itself, and slot 1, the clone point, and copies the leader's waypoint index every
 * frame. Once the leader is gone, the rider switches to RUNATPLAYER and runs through the leader's
 * remaining waypoints, starting from the last copied index. Each of those targets is jittered by
 * up to 10 units. At the end of that route it adds a kill on SpawnPoint and destroys itself. If
 * the player object is missing, the rider is destroyed without counting.
 */
using System;
using UnityEngine;
[Serializable]
public class SeekerLoopingCav : MonoBehaviour
{
    /// <summary>
    /// Follower keeps to the clone point given to it: slot 0 is its own transform, reached at once.
    /// </summary>
    private GameObject runAwayPoint;
    private int currentWaypoint;
    private Vector3 target = Vector3.zero;
    private Vector3 moveDirection = Vector3.zero;
    private Vector3 distFromPlayer = Vector3.zero;
    private Vector3 velocity;
    private float lastShot = 3.0f;
    private GameObject officer;
    private GameObject player;
    private Transform[] waypoint = new Transform[2];
    private Transform[] runAwayPoints;
    /// <summary>
    /// Mirrors the leader's index while the leader lives; afterwards it serves as the rider's own
    /// index into runAwayPoints.
    /// </summary>
    private int currentOfficeWaypoint;
    private float speed = 6.0f;
    public bool loop = true;
    private float range = 25;
    private bool doOnce = true;
    private float waitTime = 1.0f;
    private Vector3 nextTarget;
    private int seekState;
    private int NEXTWAYPOINT;
    private int FIRING = 1;
    private int RUNNING = 2;
    private int PLAYERDIED = 3;
    private int OUTOFBULLETS = 4;
    private int RUNAWAY = 5;
    private int RUNATPLAYER = 6;
    private int ENDWAYPOINTREACHED = 7;
    private SeekerLoopingCavLead officerComp;
    private Terrain terrain;
    public virtual void SetSpeed(float spd)
    {
        speed = spd;
    }
    public virtual void Awake()
    {
        waypoint[0] = transform;
        GetComponent<Animation>()["gallop"].speed = 6;
        GetComponent<Animation>().CrossFade("gallop");
        seekState = NEXTWAYPOINT;
    }
    public virtual void Start()
    {
        player = ((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).GetPlayerObject();
        // Throws if SetOfficer has not yet set officer.
        officerComp = (SeekerLoopingCavLead)officer.GetComponent(typeof(SeekerLoopingCavLead));
        terrain = (Terrain)UnityEngine.Object.FindObjectOfType(typeof(Terrain));
    }
    public virtual int GetState()
    {
        return seekState;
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
                distFromPlayer.x = 50;
                distFromPlayer.z = 50;
                seekState = PLAYERDIED;
            }
            if (seekState == NEXTWAYPOINT)
            {
                // Unity's == reports a destroyed object as null, so this fires when the leader
                // dies. The state changes in the same step, so the branch runs only once.
                if (officer == null)
                {
                    // Turning looping off means RUNATPLAYER ends at the last waypoint and leads to
                    // ENDWAYPOINTREACHED.
                    loop = false;
                    float roll = UnityEngine.Random.Range(0, 2.0f);
                    roll = UnityEngine.Mathf.Round(roll);
                    seekState = RUNATPLAYER;
                    // scatter
                    if (currentOfficeWaypoint < runAwayPoints.Length)
                    {
                        // Example: if the leader last reported index 3, the rider heads for a
                        // point within 10 units of waypoint 3. If the copied index is already 6,
                        // nextTarget keeps its old value, and the next frame goes straight to
                        // ENDWAYPOINTREACHED.
                        nextTarget.x = runAwayPoints[currentOfficeWaypoint].position.x + UnityEngine.Random.Range(-10.0f, 10.0f);
                        nextTarget.z = runAwayPoints[currentOfficeWaypoint].position.z + UnityEngine.Random.Range(-10.0f, 10.0f);
                        // XOR-ing the time with a random int reseeds Unity's global generator,
                        // which changes the sequence for every other caller too.
                        UnityEngine.Random.seed = (int)Time.time ^ UnityEngine.Random.Range(int.MinValue, int.MaxValue);
                    }
                }
                // After the scatter setup above, officer is null and loop is false, so neither
                // branch runs in that frame.
                if ((currentWaypoint < waypoint.Length) && officer)
                {
                    // Copies the leader's progress each frame, so a scatter starts from wherever
                    // the leader got to.
                    currentOfficeWaypoint = ((SeekerLoopingCavLead)officer.GetComponent(typeof(SeekerLoopingCavLead))).GetCurrentWayPoint();
                    // Follower targets have no jitter, unlike the scatter targets.
                    target.x = waypoint[currentWaypoint].position.x;
                    target.z = waypoint[currentWaypoint].position.z;
                    moveDirection.x = (target.x - transform.position.x);
                    moveDirection.z = (target.z - transform.position.z);
                    velocity = GetComponent<Rigidbody>().velocity;
                    //new target
                    if (moveDirection.magnitude < 1)
                    {
                        // With two slots, reaching slot 1 makes the index 2, and the loop branch
                        // below resets it to 0.
                        currentWaypoint++;
                    }
                    else
                    {
                        velocity = (moveDirection.normalized) * speed;
                    }
                }
                else if (loop)
                {
                    // Looping restarts at waypoint 0, which is the rider's own transform and so
                    // reached at once, so it keeps riding at the clone point beside its leader.
                    currentWaypoint = 0;
                }
            }
            else if (seekState == FIRING)
            {
            }
            //if running, do nothing
            else if (seekState == RUNNING)
            {
            }
            else if (seekState == PLAYERDIED)
            {
                UnityEngine.Object.Destroy(gameObject);
            }
            else if (seekState == OUTOFBULLETS)
            {
            }
            else if (seekState == RUNAWAY)
            {
            }
            else if (seekState == RUNATPLAYER)
            {
                //setting target to next waypoint
                if (currentOfficeWaypoint < runAwayPoints.Length)
                {
                    // nextTarget is computed only when the index advances, so the target stays
                    // fixed until the rider is within one unit of it.
                    target.x = nextTarget.x;
                    target.z = nextTarget.z;
                    //calculating direction
                    moveDirection.x = (target.x - transform.position.x);
                    moveDirection.z = (target.z - transform.position.z);
                    velocity = GetComponent<Rigidbody>().velocity;
                    //new target
                    if (moveDirection.magnitude < 1)
                    {
                        // The index walks the leader's shared array. Its bound is the array
                        // length, which is 6 for the leader's array.
                        currentOfficeWaypoint++;
                        if (currentOfficeWaypoint < runAwayPoints.Length)
                        {
                            nextTarget.x = runAwayPoints[currentOfficeWaypoint].position.x + UnityEngine.Random.Range(-10.0f, 10.0f);
                            nextTarget.z = runAwayPoints[currentOfficeWaypoint].position.z + UnityEngine.Random.Range(-10.0f, 10.0f);
                            UnityEngine.Random.seed = (int)Time.time ^ UnityEngine.Random.Range(int.MinValue, int.MaxValue);
                        }
                    }
                    else
                    {
                        velocity = (moveDirection.normalized) * speed;
                    }
                }
                else if (loop)
                {
                    currentOfficeWaypoint = 0;
                }
                else
                {
                    // Reached once the last runaway point is passed with loop off; the next frame
                    // counts the kill and destroys the rider.
                    velocity = Vector3.zero;
                    seekState = ENDWAYPOINTREACHED;
                }
            }
            else if (seekState == ENDWAYPOINTREACHED)
            {
                // Destroy takes effect at the end of the frame, so the grounding code below still
                // runs once on this object.
                Debug.Log("non cav lead endwaypoint");
                ((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).UpKillAmount();
                UnityEngine.Object.Destroy(gameObject);
            }
            if (player)
            {
                float checkHeight = terrain.SampleHeight(transform.position);
                Vector3 position = transform.position;
                position.y = checkHeight;
                transform.position = position;
                GetComponent<Rigidbody>().velocity = velocity;
                // Holding the target at body height keeps LookAt to a turn about the vertical
                // axis.
                target.y = GetComponent<Rigidbody>().position.y;
                transform.LookAt(target);
            }
        }
        else
        {
            // While paused, the rider stays on the terrain and its velocity is zeroed every frame.
            float checkHeight = terrain.SampleHeight(transform.position);
            Vector3 position = transform.position;
            position.y = checkHeight;
            transform.position = position;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }
    public virtual void SetOfficer(GameObject off, float ran)
    {
        officer = off;
        range = ran;
        // GetWayPoints returns the leader's array itself, so later changes made by the leader's
        // SetWaypoint are seen here too.
        runAwayPoints = ((SeekerLoopingCavLead)officer.GetComponent(typeof(SeekerLoopingCavLead))).GetWayPoints();
    }
    /// <summary>
    /// The object is cast to Transform and throws InvalidCastException for anything else; it
    /// becomes the second waypoint.
    /// </summary>
    public virtual void SetWaypointClone(object points)
    {
        waypoint[0] = transform;
        waypoint[1] = (Transform)points;
    }
}
