// Stand-in for the Run helper's CoroutineHelper: the persistent object whose coroutines run the
// Run actions, made on first use.
using UnityEngine;

public class CoroutineHelper : MonoBehaviour
{
    static CoroutineHelper instance;

    public static CoroutineHelper Instance
    {
        get
        {
            if (!instance)
            {
                var go = new GameObject("[CoroutineHelper]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<CoroutineHelper>();
            }
            return instance;
        }
    }
}
