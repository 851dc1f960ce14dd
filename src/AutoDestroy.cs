/*
 * Destroys a particle effect's object once every particle it can emit has died out.
 */
using System.Collections;
using System.Collections.Generic;
using MEC;
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    float TimeToDestroy = 1f;

    void Start()
    {
        // The wait is the emission duration plus the longest particle lifetime, so the last
        // particles finish first: for example, 2 + 1.5 = 3.5 seconds.
        TimeToDestroy = GetComponent<ParticleSystem>().main.duration + GetComponent<ParticleSystem>().main.startLifetime.constantMax;
        Timing.RunCoroutine(DestroyGameObject().CancelWith(gameObject));
    }

    IEnumerator<float> DestroyGameObject()
    {
        yield return Timing.WaitForSeconds(TimeToDestroy);
        Destroy(gameObject);
    }
}
