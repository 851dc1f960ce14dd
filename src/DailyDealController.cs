/*
 * A free card deal of the shop, on the object of its DailyReward (which runs the cooldown) and its
 * CardFreeInShopController (which draws cardId; a Daily deal draws again each time it comes back).
 * Collected covers the deal while it cools down. Claim, the deal button's click, gives the player
 * one card cardId and starts the cooldown.
 */
using UnityEngine;

public class DailyDealController : MonoBehaviour
{
    public enum TypeCard
    {
        Daily,
        Free
    }

    public TypeCard typeCard;

    public GameObject Collected;

    [HideInInspector]
    public int cardId;

    public void Claim()
    {
        if (Singleton<Gamemanager>.Instance.UserData.IsNewcard(cardId))
        {
            Singleton<Gamemanager>.Instance.UserData.AddNewCard(cardId, 1);
        }
        else
        {
            Singleton<Gamemanager>.Instance.UserData.UpdateData(cardId, 1);
        }
        GetComponent<DailyReward>().rewardClicked();
    }
}
