/*
 * Loads the scene named in NextSceneName through the assigned scene loader.
 */
using UnityEngine;

public class EventHorizonController : MonoBehaviour
{
    public bl_SceneLoader loader;
    public string NextSceneName;

    public void StartChangeScene()
    {
        loader.LoadLevel(NextSceneName);
    }
}
