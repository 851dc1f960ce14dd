/*
 * Picks a free shop card of one rarity for the player's region and shows it on a card button. On
 * its first enable, while no card of its own is saved, InitGenericCardFreeInShop draws a random id
 * from the region's pool for typeCard. It then fills the button through initDataForCardButton and
 * passes the id to the DailyDealController on the same object; a later enable shows the kept id.
 */
using UnityEngine;

public class CardFreeInShopController : MonoBehaviour
{
    public CardInShopController.TypeCardInShop typeCard;
    [HideInInspector]
    public CardInShopData datasCardFrees;
    public int idCardFree;
    public CardButtonController cardButton;
    public bool IsSynchronize;

    private void OnEnable()
    {
        // Each deal draws once, on its first enable, until PlayerPrefs are cleared; later draws
        // come only from explicit calls.
        if (!PlayerPrefs.HasKey(KeyCardFree))
        {
            InitGenericCardFreeInShop();
        }
        else
        {
            idCardFree = PlayerPrefs.GetInt(KeyCardFree);
            initDataForCardButton();
            GetComponent<DailyDealController>().cardId = this.idCardFree;
        }
    }

    // The drawn card is kept from one launch to the next, one for each kind of deal and rarity.
    string KeyCardFree => "InitFreeCardInShop" + GetComponent<DailyDealController>().typeCard + typeCard;

    public void InitGenericCardFreeInShop()
    {
        // Ten map levels make one region, using integer division: MaxLevelMap 10 gives 9/10+1 = 1,
        // 11 gives 10/10+1 = 2, and 25 gives 24/10+1 = 3.
        int indexRegion = (Singleton<Gamemanager>.Instance.UserData.MaxLevelMap - 1) / 10 + 1;
        datasCardFrees = Singleton<Gamemanager>.Instance.DataCardInShop[indexRegion];

        switch (typeCard)
        {
            case CardInShopController.TypeCardInShop.Common:
                idCardFree = UltiGenerics.GetRandomItemInList(datasCardFrees.CommonCards);
                break;
            case CardInShopController.TypeCardInShop.Rare:
                idCardFree = UltiGenerics.GetRandomItemInList(datasCardFrees.RareCards);
                break;
            case CardInShopController.TypeCardInShop.Epic:
                idCardFree = UltiGenerics.GetRandomItemInList(datasCardFrees.EpicCards);
                break;
            case CardInShopController.TypeCardInShop.Legendary:
                idCardFree = UltiGenerics.GetRandomItemInList(datasCardFrees.LegendCards);
                break;
            // Any other rarity keeps the previous idCardFree.
            default:
                break;
        }

        PlayerPrefs.SetInt(KeyCardFree, idCardFree);
        initDataForCardButton();
        GetComponent<DailyDealController>().cardId = this.idCardFree;
    }

    public void initDataForCardButton()
    {
        // Unsynchronized buttons, and cards the player has not found, show the card at level 1
        // with count 1 and level-1 upgrade data.
        if (!IsSynchronize)
        {
            cardButton.SetUpDataCardInfomation(
            1, idCardFree,
            1,
            (int)Singleton<Gamemanager>.Instance.DatalevelEnemy[idCardFree][1].cardUpgrade,
            (int)Singleton<Gamemanager>.Instance.Enemydata[idCardFree].Mana,
            typeCard.ToString(),
            true);
        }
        else
        {
            if (!UltiGenerics.ExistIdInList(idCardFree,
    Singleton<Gamemanager>.Instance.UserData.CardNotBeFound))
            {
                // Found cards show the player's level for the card, read from Level at index id-1,
                // along with that level's upgrade data and the owned EnemyCard count.
                cardButton.SetUpDataCardInfomation(
                        Singleton<Gamemanager>.Instance.Level[idCardFree - 1],
                        idCardFree,
                        Singleton<Gamemanager>.Instance.UserData.EnemyUserData[idCardFree].EnemyCard,
                        (int)Singleton<Gamemanager>.Instance
                        .DatalevelEnemy[idCardFree][Singleton<Gamemanager>.Instance.Level[idCardFree - 1]].cardUpgrade,
                        (int)Singleton<Gamemanager>.Instance.Enemydata[idCardFree].Mana,
                        typeCard.ToString(),
                        true);
            }
            else
            {
                cardButton.SetUpDataCardInfomation(
            1, idCardFree,
            1,
            (int)Singleton<Gamemanager>.Instance.DatalevelEnemy[idCardFree][1].cardUpgrade,
            (int)Singleton<Gamemanager>.Instance.Enemydata[idCardFree].Mana,
            typeCard.ToString(),
            true);
            }
        }
    }
}
