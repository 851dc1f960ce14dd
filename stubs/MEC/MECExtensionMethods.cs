// Stand-in for MEC's extension methods: CancelWith ends a coroutine once its GameObject is destroyed
// or inactive.
using System.Collections.Generic;
using UnityEngine;

public static class MECExtensionMethods
{
    public static IEnumerator<float> CancelWith(this IEnumerator<float> coroutine, GameObject gameObject)
    {
        while (gameObject && gameObject.activeInHierarchy && coroutine.MoveNext())
            yield return coroutine.Current;
    }
}
