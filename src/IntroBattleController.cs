/*
 * On first launch it stores a PlayerPrefs flag and shows Background instead of Root. On later
 * launches a nonzero flag shows Root instead, while a stored zero leaves both unchanged.
 */
using UnityEngine;

public class IntroBattleController : MonoBehaviour
{
    public GameObject Root;
    public GameObject Background;

    void Start()
    {
        if (!PlayerPrefs.HasKey("introTutorialss"))
        {
            PlayerPrefs.SetInt("introTutorialss", 1);
            Background.SetActive(true);
            Root.SetActive(false);
        }
        else
        {
            if (PlayerPrefs.GetInt("introTutorialss") != 0)
            {
                Background.SetActive(false);
                Root.SetActive(true);
            }
        }
    }
}
