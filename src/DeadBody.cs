/*
 * Removes a dead body a few seconds after it spawns. When a scream prefab is set, it gives the
 * scream a random pitch and sometimes spawns it at the body.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class DeadBody : MonoBehaviour
{
	public GameObject scream;

	private AudioSource audioSrc;

	public void Awake()
	{
		// The integer overload of Random.Range returns 2 to 9, so FadeOut starts after that many
		// seconds.
		Invoke("FadeOut", Mathf.Round(Random.Range(2, 10)));

		if (scream)
		{
			float ranNumber = Random.Range(0.7f, 1.2f);
			audioSrc = scream.GetComponent(typeof(AudioSource)) as AudioSource;
			audioSrc.pitch = ranNumber;
			ranNumber = Random.Range(1f, 10f);
			Random.seed = (int) Time.time ^ Random.Range(int.MinValue, int.MaxValue);

			// ranNumber lies between 1 and 10, so roughly one body in nine spawns a scream.
			if (ranNumber < 2)
			{
				GameObject currentScream = Instantiate(scream, transform.position, transform.rotation) as GameObject;
			}
		}
	}

	public void FadeOut()
	{
		Destroy(gameObject, 5);
	}
}
