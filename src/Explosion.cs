using UnityEngine;
using System.Collections;

[System.Serializable]
public class Explosion : MonoBehaviour
{
    private float explosionRadius;
    private float explosionDamage;
    public float explosionTime;
    public AudioClip sound;
    public float soundVolume;
    private GameObject player;

    public Explosion()
    {
        explosionRadius = 10.0f;
        explosionDamage = 100.0f;
        explosionTime = 1.0f;
        soundVolume = 2.0f;
    }

    public virtual void Awake()
    {
        // The scene needs an object named "SpawnPoint" that has a SpawnPoint component, or this
        // throws.
        player = ((SpawnPoint) GameObject.Find("SpawnPoint").GetComponent(typeof(SpawnPoint))).GetPlayerObject();
    }

    public virtual IEnumerator Start()
    {
        Vector3 explosionPosition = transform.position;
        // Colliders are found with explosionRadius, but the damage falloff below uses the Global
        // radius; the damage is the one the shell set.
        Collider[] colliders = Physics.OverlapSphere(explosionPosition, explosionRadius);
        foreach (Collider hit in colliders)
        {
            Vector3 closestPoint = hit.ClosestPointOnBounds(explosionPosition);
            float distance = Vector3.Distance(closestPoint, explosionPosition);

            Vector3 direction = closestPoint - explosionPosition;

            // Damage falls off linearly from the closest bounds point. With a Global radius of 10
            // and a damage of 100, a point 4 away takes 60.
            float hitPoints = 1.0f - Mathf.Clamp01(distance/Global.player_explosion_radius_current);
            hitPoints *= explosionDamage;

            // Each collider sends its own message, so an object with several colliders in range is
            // damaged once per collider.
            hit.SendMessageUpwards("ApplyDamage", hitPoints, SendMessageOptions.DontRequireReceiver);

            // This direction runs from the centre to the hit point and is not normalised.
            hit.SendMessageUpwards("SetExplosionPos", direction, SendMessageOptions.DontRequireReceiver);
        }

        if (sound) AudioSource.PlayClipAtPoint(sound, transform.position, soundVolume);

        if (GetComponent<ParticleEmitter>())
        {
            GetComponent<ParticleEmitter>().emit = true;
            // Destroy is scheduled after this wait, so with an emitter the object lives 0.5 s plus
            // explosionTime.
            yield return new WaitForSeconds(.5f);
            GetComponent<ParticleEmitter>().emit = false;
        }

        Destroy(gameObject, explosionTime);
    }

    public virtual void SetDamage(float dmg)
    {
        explosionDamage = dmg;
    }

    public virtual void SetRadius(float rad)
    {
        explosionRadius = rad;
    }
}
