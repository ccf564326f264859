/*
 * Leads a cavalry group along six waypoints. It plays a bugle once, then starts looping audio a
 * few seconds later. Followers read its waypoint array and current index through GetWayPoints and
 * GetCurrentWayPoint. After the last waypoint it adds a kill on SpawnPoint and destroys itself. A
 * flag man does this through ENDWAYPOINTREACHED; any other leader does it on the next frame
 * through the index check in NEXTWAYPOINT. If the player object is missing, the leader is
 * destroyed without counting a kill.
 */
using System;
using UnityEngine;
[Serializable]
public class SeekerLoopingCavLead : MonoBehaviour
{
    private Transform[] waypoint = new Transform[6];
    private float speed = 6.0f;
    public bool loop = true;
    private Vector3 target = Vector3.zero;
    private Vector3 moveDirection = Vector3.zero;
    private Vector3 distFromPlayer = Vector3.zero;
    private Vector3 velocity;
    private GameObject player;
    private int currentWaypoint;
    private float lastShot = -10.0f;
    private float waitTime = 1.0f;
    private int seekState;
    private int NEXTWAYPOINT;
    private int FIRING = 1;
    private int RUNNING = 2;
    private int PLAYERDIED = 3;
    private int OUTOFBULLETS = 4;
    private int RUNAWAY = 5;
    private int RUNATPLAYER = 6;
    private int ENDWAYPOINTREACHED = 7;
    private bool doOnce = true;
    public bool isFlagMan;
    public AudioClip bugleAudio;
    private Terrain terrain;
    public virtual void SetSpeed(float spd)
    {
        speed = spd;
    }
    public virtual void Awake()
    {
        // Stays the first target only if SetWaypoint has not run before Start; SetWaypoint
        // replaces it with points[0].
        waypoint[0] = transform;
        seekState = NEXTWAYPOINT;
        GetComponent<Animation>()["gallop"].speed = 6;
        GetComponent<Animation>().CrossFade("gallop");
    }
    public virtual void Start()
    {
        player = ((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).GetPlayerObject();
        // The first target takes slot 0 with no jitter; reaching it moves the index to 1.
        target.x = waypoint[currentWaypoint].position.x;
        target.z = waypoint[currentWaypoint].position.z;
        terrain = (Terrain)UnityEngine.Object.FindObjectOfType(typeof(Terrain));
        GetComponent<AudioSource>().PlayOneShot(bugleAudio);
        // After 5 to 6.5 seconds, PlayLoop loops the AudioSource's assigned clip, which is
        // separate from the bugle clip.
        Invoke("PlayLoop", UnityEngine.Random.Range(5.0f, 6.5f));
    }
    public virtual void PlayLoop()
    {
        GetComponent<AudioSource>().loop = true;
        GetComponent<AudioSource>().Play();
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
                if (currentWaypoint < waypoint.Length)
                {
                    moveDirection.x = (target.x - transform.position.x);
                    moveDirection.z = (target.z - transform.position.z);
                    velocity = GetComponent<Rigidbody>().velocity;
                    //new target
                    if (moveDirection.magnitude < 1)
                    {
                        // Followers read this index through GetCurrentWayPoint; its value runs
                        // from 0 to 6, and 6 means past the last waypoint.
                        currentWaypoint++;
                        if (currentWaypoint < waypoint.Length)
                        {
                            target.x = waypoint[currentWaypoint].position.x;
                            target.z = waypoint[currentWaypoint].position.z;
                            // Reseeds Unity's global generator with the whole seconds of
                            // Time.time.
                            UnityEngine.Random.seed = (int)Time.time;
                        }
                        // for flagMan, we have to activate the end reached after we've reached the last waypoint
                        else
                        {
                            if (isFlagMan)
                            {
                                // The if/else chain is already past, so the ENDWAYPOINTREACHED
                                // branch counts and destroys the leader on the next frame.
                                seekState = ENDWAYPOINTREACHED;
                            }
                        }
                    }
                    else
                    {
                        velocity = (moveDirection.normalized) * speed;
                        // Replays the gallop cross-fade on every moving frame.
                        GetComponent<Animation>().CrossFade("gallop");
                    }
                }
                else
                {
                    // A leader that is not a flag man, with the index at 6, ends here one frame
                    // after reaching its last waypoint. Destroy is deferred, so the lines below
                    // still run in this frame.
                    Debug.Log("end waypoint reached");
                    ((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).UpKillAmount();
                    UnityEngine.Object.Destroy(gameObject);
                    if (loop)
                    {
                        currentWaypoint = 0;
                    }
                    else
                    {
                        velocity = Vector3.zero;
                    }
                }
            }
            else if (seekState == FIRING || seekState == RUNNING)
            {
            }
            else if (seekState == PLAYERDIED)
            {
                UnityEngine.Object.Destroy(gameObject);
            }
            else if (seekState == OUTOFBULLETS || seekState == RUNAWAY || seekState == RUNATPLAYER)
            {
            }
            else if (seekState == ENDWAYPOINTREACHED)
            {
                ((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).UpKillAmount();
                UnityEngine.Object.Destroy(gameObject);
            }
            // Skipping this block on ENDWAYPOINTREACHED means a finishing flag man is neither
            // regrounded nor given a new velocity; the body keeps its previous velocity.
            if (player && seekState != ENDWAYPOINTREACHED)
            {
                float checkHeight = terrain.SampleHeight(transform.position);
                Vector3 position = transform.position;
                position.y = checkHeight;
                transform.position = position;
                GetComponent<Rigidbody>().velocity = velocity;
                target.y = GetComponent<Rigidbody>().position.y;
                transform.LookAt(target);
            }
        }
        else
        {
            // While paused, the leader is still held on the terrain and its velocity is zeroed
            // every frame.
            float checkHeight = terrain.SampleHeight(transform.position);
            Vector3 position = transform.position;
            position.y = checkHeight;
            transform.position = position;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }
    public virtual int GetState()
    {
        return seekState;
    }
    public virtual Transform[] GetWayPoints()
    {
        // Returns the array itself, so followers that store it share every slot with this leader.
        return waypoint;
    }
    public virtual int GetCurrentWayPoint()
    {
        return currentWaypoint;
    }
    public virtual void SetWaypoint(GameObject[] points)
    {
        // Needs at least six objects, or it throws IndexOutOfRangeException; slot 0 stops being
        // the leader's own transform.
        waypoint[0] = points[0].transform;
        waypoint[1] = points[1].transform;
        waypoint[2] = points[2].transform;
        waypoint[3] = points[3].transform;
        waypoint[4] = points[4].transform;
        waypoint[5] = points[5].transform;
    }
}
