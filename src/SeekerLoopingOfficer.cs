/*
 * Drives an officer that walks through six waypoints, each goal jittered by up to 5 units, and
 * leaves the walk once the player comes within 15 units or the last point is passed. A flag man
 * then stands still in state 7, which his followers take as their signal to fire; any other
 * officer fires at the player under the same reload, ammo and delay gates as the followers.
 * Followers read GetState, GetCurrentWayPoint and GetWayPoints, so this state, index and array
 * steer them too. Every unpaused frame outside state 7 pins the officer to the terrain, applies
 * the velocity and turns him toward target.
 */
using System;
using UnityEngine;

[Serializable]
public class SeekerLoopingOfficer : MonoBehaviour
{
    /// <summary>
    /// Slot 0 is this object's own transform until SetWaypoint replaces all six; GetWayPoints hands
    /// out this same array.
    /// </summary>
    private Transform[] waypoint = new Transform[6];

    private float speed = 1.9f;

    public bool loop = true;

    private Vector3 target = Vector3.zero;

    private Vector3 moveDirection = Vector3.zero;

    private Vector3 distFromPlayer = Vector3.zero;

    private Vector3 velocity;

    public float reloadTime = 0.5f;

    public int ammoCount = 20;

    private GameObject player;

    private int currentWaypoint = 0;

    /// <summary>
    /// Starting at -10 leaves the reload gate open from the start; doOnce and waitTime still hold
    /// back the first shot.
    /// </summary>
    private float lastShot = -10f;

    private float waitTime = 1f;

    private int seekState;

    private int NEXTWAYPOINT = 0;

    private int FIRING = 1;

    private int RUNNING = 2;

    private int PLAYERDIED = 3;

    private int OUTOFBULLETS = 4;

    private int RUNAWAY = 5;

    private int RUNATPLAYER = 6;

    private int ENDWAYPOINTREACHED = 7;

    private bool doOnce = true;

    /// <summary>
    /// A flag man never fires: each place that would start firing puts him in state 7 instead.
    /// </summary>
    public bool isFlagMan;

    public GameObject musketFire;

    public Transform musketPos;

    public AudioClip gunFire;

    private Terrain terrain;

    public virtual void SetSpeed(float spd) => speed = spd;

    public virtual void Awake()
    {
        waypoint[0] = transform;
        seekState = NEXTWAYPOINT;
        GetComponent<Animation>()["walk-armed"].speed = 4f;
        GetComponent<Animation>().CrossFade("walk-armed");
    }

    public virtual void Start()
    {
        player = ((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).GetPlayerObject();
        // The first goal is slot 0 with no jitter; if slot 0 is still the officer's own transform,
        // the first frame finds it reached and moves on to slot 1.
        target.x = waypoint[currentWaypoint].position.x;
        target.z = waypoint[currentWaypoint].position.z;
        terrain = (Terrain)FindObjectOfType(typeof(Terrain));
    }

    public virtual void Update()
    {
        if (!Global.gamePause)
        {
            if (player)
            {
                distFromPlayer.x = player.transform.position.x - transform.position.x;
                distFromPlayer.z = player.transform.position.z - transform.position.z;
            }
            else
            {
                distFromPlayer.x = 50;
                distFromPlayer.z = 50;
                // PLAYERDIED leads to case 3 in the same frame, which destroys the officer;
                // followers then see him as gone.
                seekState = PLAYERDIED;
                GetComponent<Animation>().CrossFade("stand");
            }

            switch (seekState)
            {
                case 0:
                {
                    if (currentWaypoint < waypoint.Length)
                    {
                        moveDirection.x = target.x - transform.position.x;
                        moveDirection.z = target.z - transform.position.z;
                        velocity = GetComponent<Rigidbody>().velocity;
                        // Within one unit the point counts as reached and the next goal is chosen,
                        // so slot 2 at (20, 60) becomes a goal between (15, 55) and (25, 65).
                        if (moveDirection.magnitude < 1)
                        {
                            currentWaypoint++;
                            if (currentWaypoint < waypoint.Length)
                            {
                                target.x = waypoint[currentWaypoint].position.x + UnityEngine.Random.Range(-5f, 5f);
                                target.z = waypoint[currentWaypoint].position.z + UnityEngine.Random.Range(-5f, 5f);
                                // The seed is only the whole second of game time, so reseeds
                                // within the same second restart the same sequence of draws.
                                UnityEngine.Random.seed = (int)Time.time;
                            }
                            else
                            {
                                // Passing slot 5 ends the walk: a flag man stands, and any other
                                // officer fires.
                                if (isFlagMan)
                                {
                                    seekState = ENDWAYPOINTREACHED;
                                    GetComponent<Animation>().CrossFade("stand");
                                }
                                else
                                {
                                    seekState = FIRING;
                                    GetComponent<Animation>().CrossFade("stand-fire");
                                }
                            }
                        }
                        else
                        {
                            // Coming closer than 15 units to the player ends the walk the same way
                            // as reaching the end; this test runs only on frames when the goal is
                            // not yet reached.
                            if (!(distFromPlayer.magnitude >= 15))
                            {
                                if (isFlagMan)
                                {
                                    seekState = ENDWAYPOINTREACHED;
                                    GetComponent<Animation>().CrossFade("stand");
                                }
                                else
                                {
                                    seekState = FIRING;
                                    GetComponent<Animation>().CrossFade("stand-fire");
                                }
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
                        // Reached only if the index is already past the end on entering state 0,
                        // since passing the last slot above leaves state 0.
                        Debug.Log("end waypoint reached");
                        if (loop)
                        {
                            currentWaypoint = 0;
                        }
                        else
                        {
                            velocity = Vector3.zero;
                            if (isFlagMan)
                            {
                                seekState = ENDWAYPOINTREACHED;
                                GetComponent<Animation>().CrossFade("stand");
                            }
                            else
                            {
                                seekState = FIRING;
                                GetComponent<Animation>().CrossFade("stand-fire");
                            }
                        }
                    }

                    break;
                }

                case 1:
                {
                    velocity = Vector3.zero;
                    target.x = player.transform.position.x;
                    target.z = player.transform.position.z;
                    // This velocity is set to zero below on every path, so in this state the
                    // officer only turns toward the player and never moves.
                    velocity = (player.transform.position - transform.position).normalized * speed;
                    if (((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).CheckPlayer())
                    {
                        // A shot needs the reload time passed since lastShot, ammo left, doOnce
                        // cleared by an earlier frame, and waitTime below zero, which with the
                        // default 1 takes about a second of firing frames.
                        if (Time.time > reloadTime + lastShot && ammoCount > 0 && !doOnce && !(waitTime >= 0))
                        {
                            SendMessage("Fire");
                            GetComponent<Animation>().CrossFade("stand-fire");
                            // Sound, pitch change and flash all depend on musketFire being set,
                            // while the Fire message, animation, lastShot and ammo do not.
                            if (musketFire)
                            {
                                GetComponent<AudioSource>().PlayOneShot(gunFire);
                                UnityEngine.Random.seed = (int)Time.time ^ UnityEngine.Random.Range(int.MinValue, int.MaxValue);
                                GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.9f, 1.1f);
                                GameObject flash = (GameObject)UnityEngine.Object.Instantiate(musketFire, musketPos.position, transform.rotation);
                                Destroy(flash, 5);
                            }

                            lastShot = Time.time;
                            ammoCount-- ;
                        }
                        else
                        {
                            doOnce = false;
                            if (ammoCount <= 0)
                            {
                                GetComponent<Animation>().CrossFade("stand");
                            }
                        }
                    }

                    velocity = Vector3.zero;
                    // Counts down on every firing frame, whether or not CheckPlayer allows a shot.
                    waitTime -= Time.deltaTime;
                    break;
                }

                case 2:
                {
                    break;
                }

                case 3:
                {
                    Destroy(gameObject);
                    break;
                }

                case 4:
                {
                    break;
                }

                case 5:
                {
                    break;
                }

                case 6:
                {
                    break;
                }

                case 7:
                {
                    // State 7 skips the shared block below, so the flag man's pinning and stopping
                    // happen here instead, and he no longer turns.
                    if (isFlagMan)
                    {
                        GetComponent<Animation>().CrossFade("stand");
                        float terrainY = terrain.SampleHeight(transform.position);
                        Vector3 position = transform.position;
                        position.y = terrainY;
                        transform.position = position;
                        GetComponent<Rigidbody>().velocity = Vector3.zero;
                    }

                    break;
                }
            }

            if (player && seekState != ENDWAYPOINTREACHED)
            {
                float terrainY = terrain.SampleHeight(transform.position);
                Vector3 position = transform.position;
                position.y = terrainY;
                transform.position = position;
                GetComponent<Rigidbody>().velocity = velocity;
                target.y = GetComponent<Rigidbody>().position.y;
                transform.LookAt(target);
            }
        }
        else
        {
            float terrainY = terrain.SampleHeight(transform.position);
            Vector3 position = transform.position;
            position.y = terrainY;
            transform.position = position;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }

    public virtual int GetState() => seekState;

    /// <summary>
    /// Returns the live array rather than a copy, so followers holding it see later SetWaypoint
    /// writes.
    /// </summary>
    public virtual Transform[] GetWayPoints() => waypoint;

    /// <summary>
    /// Followers copy this each frame while the officer exists, and use their last copy as their
    /// starting slot afterwards.
    /// </summary>
    public virtual int GetCurrentWayPoint() => currentWaypoint;

    public virtual void SetWaypoint(GameObject[] points)
    {
        // points needs at least six entries; with fewer, the first missing index throws.
        waypoint[0] = points[0].transform;
        waypoint[1] = points[1].transform;
        waypoint[2] = points[2].transform;
        waypoint[3] = points[3].transform;
        waypoint[4] = points[4].transform;
        waypoint[5] = points[5].transform;
    }
}
