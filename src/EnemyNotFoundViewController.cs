/*
 * One card of the collection the player has not found yet: the enemy's id and a frame in the
 * colour of its rarity.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyNotFoundViewController : MonoBehaviour
{
    [HideInInspector]
    public int EnemyId;

    public Image Frame;

    public Sprite[] RarityFrames;

    public void SetUp(string type, int enemyId)
    {
        EnemyId = enemyId;
        gameObject.SetActive(true);
        int index = type == "Rare" ? 1 : type == "Epic" ? 2 : type == "Legendary" ? 3 : 0;
        if (Frame != null && index < RarityFrames.Length)
        {
            Frame.sprite = RarityFrames[index];
        }
    }
}
