/*
 * One card of the collection the player has not found yet: the enemy's locked icon, a frame in the
 * colour of its rarity, and its level-1 data for the view that pressing it opens (ViewCardLock).
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyNotFoundViewController : MonoBehaviour
{
    [HideInInspector]
    public int EnemyId;

    public Image Frame;

    public Image Icon;

    public Sprite[] RarityFrames;

    public void SetUp(string type, int enemyId)
    {
        EnemyId = enemyId;
        gameObject.SetActive(true);
        Icon.sprite = Singleton<Gamemanager>.Instance.IconEnemyLock[enemyId - 1];
        GetComponent<EnemyCardLockInfomation>().SetupData(1, enemyId, 0, (int)Singleton<Gamemanager>.Instance.DatalevelEnemy[enemyId][1].cardUpgrade, type);
        Frame.sprite = RarityFrames[type == "Rare" ? 1 : type == "Epic" ? 2 : type == "Legendary" ? 3 : 0];
    }
}
