/*
 * Drives one follower that, while its officer object exists, walks to a single assigned point,
 * copies the officer's waypoint index every frame, and switches to firing when the player comes
 * within range. Once the officer is gone, a one-time roll chooses between two routes along the
 * officer's own waypoint array. One is a retreat that counts the index down and removes the unit
 * at slot 0. The other is a charge toward jittered points that counts it up and turns to firing
 * when the player is near. SetOfficer and SetWaypointClone must run before the first Update,
 * because the route array and the second walk slot come only from them. Each unpaused frame ends
 * by pinning the unit to the terrain height, writing the chosen velocity to the Rigidbody and
 * turning it toward target on the horizontal plane.
 */
using System;
using UnityEngine;

/// <summary>
/// Follower that keeps to one assigned point beside its officer while he lives, then runs off or
/// charges along the officer's route once the officer is gone. States are plain ints matching the
/// constants below, so the switch uses the literal values.
/// </summary>
[Serializable]
public class SeekerLoopingClone : MonoBehaviour
{
    private GameObject runAwayPoint;

    /// <summary>
    /// Index into waypoint: 0 and 1 are walk goals, and 2 means the end was passed, which is reset
    /// to 0 while looping.
    /// </summary>
    private int currentWaypoint;

    private Vector3 target = Vector3.zero;

    private Vector3 moveDirection = Vector3.zero;

    private Vector3 distFromPlayer = Vector3.zero;

    private Vector3 velocity;

    /// <summary>
    /// Time of the last shot; starting at 3 with reloadTime 0.5, no shot can come before game time
    /// 3.5.
    /// </summary>
    private float lastShot = 3f;

    private GameObject officer;

    private GameObject player;

    /// <summary>
    /// Slot 0 is this unit's own transform, reached at once, and slot 1 is set by SetWaypointClone,
    /// so the walk keeps to that one point.
    /// </summary>
    private Transform[] waypoint = new Transform[2];

    /// <summary>
    /// Set by SetOfficer to the very array the officer returns from GetWayPoints, so later writes
    /// to his slots show here; retreat and charge both index it with currentOfficeWaypoint.
    /// </summary>
    private Transform[] runAwayPoints;

    /// <summary>
    /// Copied from the officer each frame while he exists; afterwards it is this unit's own place
    /// in runAwayPoints, counted down when retreating and up when charging.
    /// </summary>
    private int currentOfficeWaypoint;

    public float reloadTime = 0.5f;

    public int ammoCount = 20;

    /// <summary>
    /// Replaced by runSpeed once the officer is gone, so retreat and charge use the faster value.
    /// </summary>
    private float speed = 1.9f;

    private float runSpeed = 3.5f;

    public bool loop = true;

    /// <summary>
    /// Player distance under which the walk turns to firing; SetOfficer overwrites it, and the
    /// charge uses a fixed 25 instead.
    /// </summary>
    private float range = 25f;

    /// <summary>
    /// Starts true so the first firing frame only clears it and cannot shoot.
    /// </summary>
    private bool doOnce = true;

    public GameObject musketFire;

    public Transform musketPos;

    /// <summary>
    /// Counted down only on firing frames; a shot needs it below zero, so with the default 1 the
    /// first shot needs about a second spent firing.
    /// </summary>
    private float waitTime = 1f;

    private Vector3 nextTarget;

    private int seekState;

    private int NEXTWAYPOINT = 0;

    private int FIRING = 1;

    private int RUNNING = 2;

    private int PLAYERDIED = 3;

    private int OUTOFBULLETS = 4;

    private int RUNAWAY = 5;

    private int RUNATPLAYER = 6;

    private int ENDWAYPOINTREACHED = 7;

    public AudioClip musketFireSnd;

    private SeekerLoopingOfficer officerComp;

    private Terrain terrain;

    public virtual void SetSpeed(float spd) => speed = spd;

    public virtual void SetRunSpeed(float spd) => runSpeed = spd;

    public virtual void Awake()
    {
        waypoint[0] = transform;
        GetComponent<Animation>()["walk-armed"].speed = 4f;
        GetComponent<Animation>().CrossFade("walk-armed");
        seekState = NEXTWAYPOINT;
    }

    public virtual void Start()
    {
        // The player comes from the scene object named SpawnPoint; if no such object exists, Find
        // returns null and this line throws.
        player = ((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).GetPlayerObject();
        terrain = (Terrain)FindObjectOfType(typeof(Terrain));
        Debug.Log("Terrain found: " + terrain);
    }

    public virtual int GetState() => seekState;

    public virtual void Update()
    {
        if (!Global.gamePause)
        {
            // While the officer is in state 7, the unit is forced into firing every frame, so it
            // cannot leave that state as long as he stays there.
            if (officer && officerComp.GetState() == 7)
            {
                seekState = FIRING;
            }

            // Checked after the officer test so that a missing player's PLAYERDIED wins over the
            // firing set above; the cases that read player are then never reached that frame, and
            // the 50,50 offset (about 70.7 long) keeps the distance beyond every range test.
            if (player)
            {
                distFromPlayer.x = player.transform.position.x - transform.position.x;
                distFromPlayer.z = player.transform.position.z - transform.position.z;
            }
            else
            {
                distFromPlayer.x = 50;
                distFromPlayer.z = 50;
                seekState = PLAYERDIED;
                GetComponent<Animation>().CrossFade("stand");
            }

            switch (seekState)
            {
                case 0:
                {
                    // Unity reports a destroyed officer as null here; this block runs once,
                    // because each of its branches moves the state out of 0.
                    if (officer == null)
                    {
                        float roll = UnityEngine.Random.Range(0f, 2f);
                        // Rounding a draw from 0 to 2 gives 0 only for draws up to about 0.5, so
                        // about one unit in four retreats and the rest charge; for example 0.4
                        // rounds to 0 and 1.6 to 2.
                        roll = Mathf.Round(roll);
                        if (roll == 0)
                        {
                            seekState = RUNAWAY;
                            // Steps back one from the officer's last index so the retreat starts
                            // at the point behind him; an index of 3 makes slot 2 the first
                            // retreat target.
                            currentOfficeWaypoint-- ;
                            ((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).UpKillAmount();
                        }
                        else
                        {
                            seekState = RUNATPLAYER;
                            // If the officer had already passed his last slot, no forward point is
                            // left and the unit fires instead.
                            if (currentOfficeWaypoint < runAwayPoints.Length)
                            {
                                // The charge goal is the officer's current point shifted by up to
                                // 10 units on x and z, so a point at (100, 40) can become anything
                                // from (90, 30) to (110, 50).
                                nextTarget.x = runAwayPoints[currentOfficeWaypoint].position.x + UnityEngine.Random.Range(-10f, 10f);
                                nextTarget.z = runAwayPoints[currentOfficeWaypoint].position.z + UnityEngine.Random.Range(-10f, 10f);
                                // Reseeding mixes the time into the generator's own next number,
                                // so units that reseed in the same second still draw their own.
                                UnityEngine.Random.seed = (int)Time.time ^ UnityEngine.Random.Range(int.MinValue, int.MaxValue);
                            }
                            else
                            {
                                seekState = FIRING;
                            }
                        }

                        // Applies to both outcomes, so the retreat and the charge both run at
                        // runSpeed.
                        speed = runSpeed;
                        GetComponent<Animation>().CrossFade("run");
                        GetComponent<Animation>()["run"].speed = 4f;
                    }

                    // The officer's index is copied every frame he exists, so it is current at the
                    // moment he disappears.
                    if (currentWaypoint < waypoint.Length && officer)
                    {
                        currentOfficeWaypoint = ((SeekerLoopingOfficer)officer.GetComponent(typeof(SeekerLoopingOfficer))).GetCurrentWayPoint();
                        target.x = waypoint[currentWaypoint].position.x;
                        target.z = waypoint[currentWaypoint].position.z;
                        moveDirection.x = target.x - transform.position.x;
                        moveDirection.z = target.z - transform.position.z;
                        // Reading the body's velocity first means a frame that sets nothing new
                        // writes the same velocity back at the end of Update.
                        velocity = GetComponent<Rigidbody>().velocity;
                        // Within one unit counts as reached. Reaching slot 1 makes the index 2,
                        // the branch below resets it to 0, and slot 0 passes at once, so the unit
                        // holds near slot 1.
                        if (moveDirection.magnitude >= 1)
                        {
                            // Outside range it keeps walking; on the first frame the player is
                            // closer than range it stops and switches to firing.
                            if (distFromPlayer.magnitude >= range)
                            {
                                velocity = moveDirection.normalized * speed;
                                GetComponent<Animation>().CrossFade("walk-armed");
                            }
                            else
                            {
                                GetComponent<Animation>().CrossFade("stand-fire");
                                seekState = FIRING;
                            }
                        }
                        else
                        {
                            currentWaypoint++;
                        }
                    }
                    else if (officer)
                    {
                        // Only while the officer lives: once he is gone the state chosen above
                        // stands. Resetting here keeps currentWaypoint inside waypoint's bounds.
                        if (loop)
                        {
                            currentWaypoint = 0;
                        }
                        else
                        {
                            velocity = Vector3.zero;
                            seekState = ENDWAYPOINTREACHED;
                        }
                    }

                    break;
                }

                case 1:
                {
                    velocity = Vector3.zero;
                    target.x = player.transform.position.x;
                    target.z = player.transform.position.z;
                    // This approach velocity is zeroed further down unless the player is within 3
                    // units, so the unit only closes in when it is already that near.
                    velocity = (player.transform.position - transform.position).normalized * speed;
                    // Inside 3 units no shot is tried and the approach velocity stands.
                    if (!(distFromPlayer.magnitude <= 3))
                    {
                        if (((SpawnPoint)GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).CheckPlayer())
                        {
                            // All four gates must hold: the reload time has passed since lastShot
                            // (a shot at 10.0 with reloadTime 0.5 allows the next after 10.5),
                            // ammo is left, doOnce is cleared, and waitTime is below zero.
                            if (Time.time > reloadTime + lastShot && ammoCount > 0 && !doOnce && !(waitTime >= 0))
                            {
                                SendMessage("Fire");
                                GetComponent<AudioSource>().PlayOneShot(musketFireSnd);
                                UnityEngine.Random.seed = (int)Time.time ^ UnityEngine.Random.Range(int.MinValue, int.MaxValue);
                                // Each shot uses a random pitch between 0.9 and 1.1, which stays
                                // on the source until the next shot.
                                GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.9f, 1.1f);
                                GetComponent<Animation>().CrossFade("stand-fire");
                                if (musketFire)
                                {
                                    GameObject flash = (GameObject)UnityEngine.Object.Instantiate(musketFire, musketPos.position, transform.rotation);
                                    Destroy(flash, 5);
                                }

                                lastShot = Time.time;
                                ammoCount-- ;
                            }
                            else
                            {
                                // Any firing frame without a shot clears doOnce, which is why the
                                // very first firing frame never shoots.
                                doOnce = false;
                                if (ammoCount <= 0)
                                {
                                    GetComponent<Animation>().CrossFade("stand");
                                }
                            }
                        }

                        velocity = Vector3.zero;
                    }

                    // Counts down on every firing frame, shot or not, including when the player is
                    // within 3 units.
                    waitTime -= Time.deltaTime;
                    break;
                }

                case 2:
                {
                    break;
                }

                case 3:
                {
                    // This state is only set in the frame the player goes missing, so the unit is
                    // removed at once.
                    Destroy(gameObject);
                    break;
                }

                case 4:
                {
                    // Post-decrement: currentWaypoint takes the old index and
                    // currentOfficeWaypoint drops by one, so 4 gives currentWaypoint 4 and a
                    // retreat start of 3.
                    currentWaypoint = currentOfficeWaypoint--;
                    seekState = RUNAWAY;
                    break;
                }

                case 5:
                {
                    // The index test avoids reading slot -1; with a negative index, target keeps
                    // its last value.
                    if (currentOfficeWaypoint > -1)
                    {
                        target.x = runAwayPoints[currentOfficeWaypoint].position.x;
                        target.z = runAwayPoints[currentOfficeWaypoint].position.z;
                    }

                    moveDirection.x = target.x - transform.position.x;
                    moveDirection.z = target.z - transform.position.z;
                    velocity = GetComponent<Rigidbody>().velocity;
                    // On arriving within one unit of a point, the index steps down to the previous
                    // slot.
                    if (moveDirection.magnitude >= 1)
                    {
                        velocity = moveDirection.normalized * speed;
                    }
                    else
                    {
                        currentOfficeWaypoint--;
                    }

                    // The unit is removed as soon as the index reaches 0, so slot 0 is never
                    // walked to. Starting at 2, it reaches slot 2, then slot 1, and is destroyed
                    // on arriving there.
                    if (currentOfficeWaypoint <= 0)
                    {
                        Destroy(gameObject);
                    }

                    break;
                }

                case 6:
                {
                    if (currentOfficeWaypoint < runAwayPoints.Length)
                    {
                        target.x = nextTarget.x;
                        target.z = nextTarget.z;
                        moveDirection.x = target.x - transform.position.x;
                        moveDirection.z = target.z - transform.position.z;
                        velocity = GetComponent<Rigidbody>().velocity;
                        if (moveDirection.magnitude >= 1)
                        {
                            // The charge uses a fixed 25 rather than range, so the range set by
                            // SetOfficer does not affect when the charge turns to firing.
                            if (distFromPlayer.magnitude >= 25)
                            {
                                velocity = moveDirection.normalized * speed;
                            }
                            else
                            {
                                seekState = FIRING;
                                GetComponent<Animation>().CrossFade("stand-fire");
                            }
                        }
                        else
                        {
                            // On arriving, the unit moves on to the next slot with a fresh
                            // jittered goal; passing the last slot turns it to firing.
                            currentOfficeWaypoint++;
                            if (currentOfficeWaypoint < runAwayPoints.Length)
                            {
                                nextTarget.x = runAwayPoints[currentOfficeWaypoint].position.x + UnityEngine.Random.Range(-10f, 10f);
                                nextTarget.z = runAwayPoints[currentOfficeWaypoint].position.z + UnityEngine.Random.Range(-10f, 10f);
                                UnityEngine.Random.seed = (int)Time.time ^ UnityEngine.Random.Range(int.MinValue, int.MaxValue);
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
                        // Reached only when the index is already past the last slot on entering
                        // this case.
                        if (loop)
                        {
                            currentOfficeWaypoint = 0;
                        }
                        else
                        {
                            velocity = Vector3.zero;
                            seekState = ENDWAYPOINTREACHED;
                        }
                    }

                    break;
                }

                case 7:
                {
                    break;
                }
            }

            if (player)
            {
                // Height is taken from the terrain each frame, so the body's own vertical motion
                // is discarded.
                float terrainY = terrain.SampleHeight(transform.position);
                Vector3 position = transform.position;
                position.y = terrainY;
                transform.position = position;
                GetComponent<Rigidbody>().velocity = velocity;
                // Giving target the unit's own height makes LookAt turn it only around the
                // vertical axis.
                target.y = GetComponent<Rigidbody>().position.y;
                transform.LookAt(target);
            }
        }
        else
        {
            // While paused the unit stays pinned to the ground and stopped, but its state and
            // timers do not advance.
            float terrainY = terrain.SampleHeight(transform.position);
            Vector3 position = transform.position;
            position.y = terrainY;
            transform.position = position;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }

    public virtual void SetOfficer(GameObject off, float ran)
    {
        officer = off;
        range = ran;
        officerComp = officer.GetComponent(typeof(SeekerLoopingOfficer)) as SeekerLoopingOfficer;
        // runAwayPoints keeps the officer's array itself, and the reference stays in this field
        // after the officer is destroyed. Because state 0 reads it once the officer is null, this
        // call must come before the first Update.
        runAwayPoints = ((SeekerLoopingOfficer)officer.GetComponent(typeof(SeekerLoopingOfficer))).GetWayPoints();
    }

    public virtual void SetWaypointClone(object points)
    {
        waypoint[0] = transform;
        // The argument must be a Transform or null, since the cast throws for any other type.
        waypoint[1] = (Transform)points;
    }
}
