/*
 * Each time the object is enabled, waits TimeEffectActive seconds through MEC and then deactivates
 * it; CancelWith ties the wait to this GameObject.
 */
using MEC;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class ActiveEffect : MonoBehaviour
{
    public float TimeEffectActive = 1;

    private void OnEnable()
    {
        Timing.RunCoroutine(Active().CancelWith(gameObject));
    }

    private IEnumerator<float> Active()
    {
        yield return Timing.WaitForSeconds(TimeEffectActive);
        gameObject.SetActive(false);
    }
}
