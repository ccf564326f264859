/*
 * A projectile that destroys itself after timeOut seconds or on its first collision, whichever
 * comes first. On impact it spawns the explosion prefab at the contact point, turned to the
 * surface normal, and passes it the damage given through SetDamage. It then reports the contact to
 * the owner's EnemyCannonLauncher and the scene's SpawnPoint and plays fireSound there.
 */
using UnityEngine;

[RequireComponent(typeof( Rigidbody))]

[System.Serializable]
public class ArtilleryCannonBall : MonoBehaviour
{
    public GameObject explosion; //explosion prefab
    public float timeOut;
    public AudioClip fireSound;
    private GameObject owner;
    private float damage;
    private SpawnPoint spawnPoint;

    public ArtilleryCannonBall()
    {
        timeOut = 3.0f;
    }

    public virtual void Awake()
    {
        spawnPoint = (SpawnPoint) GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint));
    }

    public virtual void Start()
    {
        Invoke("Kill", timeOut);
    }

    public virtual void SetDamage(float dmg)
    {
        damage = dmg;
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        // Only the first contact point is used for placing the explosion, the sound and both
        // reports.
        ContactPoint contact = collision.contacts[0];
        Quaternion rotation = Quaternion.FromToRotation(Vector3.up, contact.normal);
        GameObject expl = (GameObject) Instantiate(explosion, contact.point, rotation);
        ((Explosion) expl.GetComponent(typeof(Explosion))).SetDamage(damage);

        if (owner)
            ((EnemyCannonLauncher) owner.GetComponent(typeof(EnemyCannonLauncher))).SetPreviousHit(contact);

        AudioSource.PlayClipAtPoint(fireSound, contact.point);
        spawnPoint.SetLastImpactPoint(contact.point);
        Kill();
    }

    public virtual void Kill()
    {
        ParticleEmitter emitter = (ParticleEmitter) GetComponentInChildren(typeof(ParticleEmitter));
        if (emitter)
            emitter.emit = false;
        // Detaching lets a child, such as the emitter stopped just above, stay in the scene when
        // the ball is destroyed.
        transform.DetachChildren();
        Destroy(gameObject);
    }

    public virtual void SetOwner(GameObject ownerCannon)
    {
        owner = ownerCannon;
    }
}
