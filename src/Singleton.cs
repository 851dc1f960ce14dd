using UnityEngine;

public class Singleton<T> : MonoBehaviour
            where T : Component {
    /// <summary>
    /// Creat Instances
    /// </summary>
    private static T instance;

    /// <summary>
    /// Return Instances
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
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
