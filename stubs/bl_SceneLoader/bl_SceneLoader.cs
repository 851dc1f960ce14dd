// Stand-in for the bl_SceneLoader loading screen: LoadLevel loads the scene through SceneManager.
// IsLoadBattle is the flag the game sets before loading a battle.
using UnityEngine;
using UnityEngine.SceneManagement;

public class bl_SceneLoader : MonoBehaviour
{
    public bool IsLoadBattle;

    public void LoadLevel(string level) => SceneManager.LoadScene(level);
}
