/*
 * Filters the emitter's particles every LateUpdate. Each particle with energy above burstEnergy
 * spawns explosionObject at its position, if one is set, and is dropped. The remaining particles
 * are written back, so each high-energy particle bursts only once.
 */
using UnityEngine;

[System.Serializable]
public class findcollideparticles : MonoBehaviour
{
    public float burstEnergy;
    public Transform explosionObject;

    public findcollideparticles()
    {
        burstEnergy = 10.0f;
    }

    public virtual void LateUpdate()
    {
        Particle[] particles = GetComponent<ParticleEmitter>().particles;
        // Indices of the particles that stay, sized for the case where none burst.
        int[] myList = new int[particles.Length];
        int numInList = 0;

        int i;
        for (i = 0; i < GetComponent<ParticleEmitter>().particleCount; i++)
        {
            if (particles[i].energy > burstEnergy)
            {
                particles[i].color = Color.yellow;

                if (explosionObject)
                {
                    Instantiate(explosionObject, particles[i].position, Quaternion.identity);
                   
                }
                
            }
            else
            {
                myList[numInList++] = i;
            }
        }

        // Writing a shorter array back to the emitter removes the burst particles.
        Particle[] lowParticles = new Particle[numInList];
        for (i = 0; i < numInList; i++)
        {
            lowParticles[i] = particles[myList[i]];
        }
        GetComponent<ParticleEmitter>().particles = lowParticles;
    }
}
