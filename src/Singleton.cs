using UnityEngine;

public class Singleton<T> : MonoBehaviour
            where T : Component {
    /// <summary>
    /// Creat Instances
    /// </summary>
    private static T instance;

    /// <summary>
    /// Return Instances: the cached object, otherwise one found in the scene, otherwise T added to
    /// a new GameObject.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();

                if (instance == null)
                {
                    var obj = new GameObject();
                    instance = obj.AddComponent<T>();
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Unity Start Alwasy
    /// </summary>
    protected virtual void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = this.GetComponent<T>();
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
