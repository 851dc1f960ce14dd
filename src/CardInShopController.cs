/*
 * Builds and runs a card shop of three offers. Each draw rolls a rarity weighted by the CardData
 * entry for the player's range level and picks a card id of that rarity. It records the slot in
 * the parallel lists ListTypeCardInShop and CurrentIdCardAvaiable and puts its price in
 * CurrentCostOfCards; a slot with nothing to offer gets a fresh negative id and costs 0.
 * SorftIncreaseValue orders the slots by price, SaveData writes them to PlayerPrefs and LoadAgain
 * rebuilds them. SetupState must fill StateCardForRangeLevel first, because every price is read at
 * the card's purchase state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class CardInShopController : MonoBehaviour
{
    /// <summary>
    /// Values 0 to 3 double as indexes into the four cost arrays in ShowOffer; the rolls 1 to 4
    /// from GetResult correspond to them plus one.
    /// </summary>
    public enum TypeCardInShop
    {
        Common = 0,
        Rare = 1,
        Epic = 2,
        Legendary = 3
    }

    /// <summary>
    /// Keyed by range level, (MaxLevelMap - 1) / 10 + 1 in integer division: levels 1 to 10 map to
    /// 1, and levels 11 to 20 map to 2.
    /// </summary>
    [HideInInspector]
    public Dictionary<int, CardInShopData> CardData;

    /// <summary>
    /// Holds the rarity of each slot, index-aligned with CurrentIdCardAvaiable; the swaps in
    /// SorftIncreaseValue keep the two lists in step.
    /// </summary>
    [HideInInspector]
    public List<TypeCardInShop> ListTypeCardInShop = new List<TypeCardInShop>();
    [HideInInspector]
    public List<int> CurrentIdCardAvaiable;
    /// <summary>
    /// Card ids that reached the purchase limit; draws skip them, and SaveData persists them by
    /// position.
    /// </summary>
    [HideInInspector]
    public List<int> ListIdNotAvaiableNow;

    /// <summary>
    /// With the default 5, a card's state runs from 0 to 4 and it sells out on the purchase made at
    /// state 4, so every cost array needs at least this many entries.
    /// </summary>
    public int MaximumCardCanBuy = 5;

    /// <summary>
    /// Maps a card id to its purchase count, read from PlayerPrefs by SetupState and used as the
    /// index into that rarity's cost array.
    /// </summary>
    [HideInInspector]
    public Dictionary<int, int> StateCardForRangeLevel;

    /// <summary>
    /// Static, so it is shared by every instance. Each sold-out slot takes the current value and
    /// then decrements it, which yields distinct negative ids that ShowOffer treats as sold out and
    /// that can sit side by side as keys in CurrentCostOfCards.
    /// </summary>
    static int IdSoldout = -1;

    /// <summary>
    /// Holds the price for each offered id; negative ids are held at 0.
    /// </summary>
    [HideInInspector]
    public Dictionary<int, int> CurrentCostOfCards;


    [HideInInspector]
    public List<int> Costs; // giá tiền

    [HideInInspector]
    public List<int> Temp; // Id card

    /// <summary>
    /// Draws twice in [0, legendaryRange) and keeps the smaller value, so commoner rarities come up
    /// more often. Example: rates 50, 30, 15 and 5 give bounds 50, 80, 95 and 100. A common needs
    /// the smaller draw below 50, with chance 1 - 0.5 × 0.5 = 0.75; draws of 70 and 90 keep 70,
    /// which returns 2 (rare).
    /// </summary>
    public int GetResult(int commonRange, int rareRange, int epicRange, int legendaryRange)
    {
        var ranNumber1 = UnityEngine.Random.Range(0, legendaryRange);

        var ranNumber2 = UnityEngine.Random.Range(0, legendaryRange);

        var result = Mathf.Min(ranNumber1, ranNumber2); // sẽ bị tính theo Trung Bình Cộng và rơi về những số nhỏ hơn

        if (commonRange > result)
        {
            return 1;
        }
        if (rareRange > result)
        {
            return 2;
        }

        if (epicRange > result)
        {
            return 3;
        }

        // legendary
        return 4;
    }

    public int CardNormalize(bool isExcept = false, int _id = -1)
    {
        var rangeLevel = (Singleton<Gamemanager>.Instance.UserData.MaxLevelMap - 1) / 10 + 1;

        // The rates accumulate into upper bounds, so each rarity's chance follows from the gap
        // between consecutive bounds.
        var commonRange = CardData[rangeLevel].CommonRate;
        var rareRange = commonRange + CardData[rangeLevel].RareRate;
        var epicRange = rareRange + CardData[rangeLevel].EpicRate;
        var legendaryRange = epicRange + CardData[rangeLevel].LegendRate;

        // The roll of 1 to 4 goes to the overload below, which draws the card and appends a slot.
        var result = GetResult(commonRange, rareRange, epicRange, legendaryRange);

        return GetResult(result);
    }


    /// <summary>
    /// Appends one slot for the rolled rarity and returns its id. It acts only when isExcept is
    /// false and idExcept is -1; otherwise, or for a result outside 1 to 4, it returns 0 and
    /// changes nothing.
    /// </summary>
    public int GetResult(int result, bool isExcept = false, int idExcept = -1)
    {
        int returnValue = 0;
        var rangeLevel = (Singleton<Gamemanager>.Instance.UserData.MaxLevelMap - 1) / 10 + 1;
        if (!isExcept && idExcept == -1)
        {
            switch (result)
            {
                case 1:
                    returnValue = ReturnCommonEnemyId();

                    // A picked id can already be on offer, because the picker returns an unowned
                    // card before filtering. In that case it is swapped for a new sold-out id so
                    // the ids stay distinct.
                    if (UltiGenerics.ExistIdInList(returnValue, CurrentIdCardAvaiable))
                    {
                        returnValue = IdSoldout--;
                    }


                    ListTypeCardInShop.Add(TypeCardInShop.Common);

                    // Zeroing the common rate makes commonRange 0 in later CardNormalize calls for
                    // this range level, so no later roll returns 1.
                    CardData[rangeLevel].CommonRate = 0;

                    CurrentIdCardAvaiable.Add(returnValue);

                    // A price is added only for an id not yet in the dictionary; sold-out ids cost
                    // 0 and skip the cost lookup, which would need a StateCardForRangeLevel entry.
                    if (CurrentCostOfCards.Count == 0 || !UltiGenerics.ExistInDictionary(CurrentCostOfCards, returnValue))
                    {
                        if (returnValue < 0)
                        {
                            CurrentCostOfCards.Add(returnValue, 0);
                            break;

                        }

                        // The price is the cost array entry at the card's purchase count, so
                        // SetupState must have registered the id or the lookup throws.
                        CurrentCostOfCards.Add(returnValue, CardData[rangeLevel].CostCommons[StateCardForRangeLevel[returnValue]]);
                    }

                    break;
                case 2:
                    returnValue = ReturnRareEnemyId();

                    if (UltiGenerics.ExistIdInList(returnValue, CurrentIdCardAvaiable))
                    {
                        returnValue = IdSoldout--;
                    }

                    // Unlike the common case, the rare, epic and legendary cases leave their rates
                    // unchanged.
                    ListTypeCardInShop.Add(TypeCardInShop.Rare);

                    CurrentIdCardAvaiable.Add(returnValue);

                    if (CurrentCostOfCards.Count == 0 || !UltiGenerics.ExistInDictionary(CurrentCostOfCards, returnValue))
                    {
                        if (returnValue < 0)
                        {
                            CurrentCostOfCards.Add(returnValue, 0);
                            break;

                        }
                        CurrentCostOfCards.Add(returnValue, CardData[rangeLevel].CostRares[StateCardForRangeLevel[returnValue]]);
                    }

                    break;
                case 3:
                    returnValue = ReturnEpicEnemyId();

                    if (UltiGenerics.ExistIdInList(returnValue, CurrentIdCardAvaiable))
                    {
                        returnValue = IdSoldout--;
                    }

                    ListTypeCardInShop.Add(TypeCardInShop.Epic);

                    CurrentIdCardAvaiable.Add(returnValue);

                    if (CurrentCostOfCards.Count == 0 || !UltiGenerics.ExistInDictionary(CurrentCostOfCards, returnValue))
                    {
                        if (returnValue < 0)
                        {
                            CurrentCostOfCards.Add(returnValue, 0);
                            break;

                        }
                        CurrentCostOfCards.Add(returnValue, CardData[rangeLevel].CostEpics[StateCardForRangeLevel[returnValue]]);
                    }

                    break;
                case 4:
                    returnValue = ReturnLegendaryEnemyId();

                    if (UltiGenerics.ExistIdInList(returnValue, CurrentIdCardAvaiable))
                    {
                        returnValue = IdSoldout--;
                    }

                    ListTypeCardInShop.Add(TypeCardInShop.Legendary);

                    CurrentIdCardAvaiable.Add(returnValue);

                    if (CurrentCostOfCards.Count == 0 || !UltiGenerics.ExistInDictionary(CurrentCostOfCards, returnValue))
                    {
                        if (returnValue < 0)
                        {
                            CurrentCostOfCards.Add(returnValue, 0);
                            break;

                        }
                        CurrentCostOfCards.Add(returnValue, CardData[rangeLevel].CostLegendaris[StateCardForRangeLevel[returnValue]]);
                    }

                    break;
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Returns the first card in list order that the player doesn't own yet, without any filtering.
    /// Otherwise it picks at random among the cards that are neither maxed out nor already on
    /// offer, or returns a new sold-out id when none remain.
    /// </summary>
    int ReturnCommonEnemyId()
    {
        var cards = new List<int>(CardData[(Singleton<Gamemanager>.Instance.UserData.MaxLevelMap - 1) / 10 + 1].CommonCards);

        foreach (var _id in cards)
        {
            if (Singleton<Gamemanager>.Instance.UserData.IsNewcard(_id))
            {
                return _id;
            }
        }

        foreach(var _id in ListIdNotAvaiableNow)
        {
            // Iterating a ToArray snapshot lets Remove run on the list, and every copy of a
            // matching id is removed.
            foreach(var ele in cards.ToArray())
            {
                if(ele == _id)
                {
                    cards.Remove(ele);
                }
            }
        }

        foreach(var _id in CurrentIdCardAvaiable)
        {
            foreach(var ele in cards.ToArray())
            {
                if(ele == _id)
                {
                    cards.Remove(ele);
                }
            }
        }

        if(cards.Count == 0)
        {
            return IdSoldout--;
        }

        return cards[UnityEngine.Random.Range(0, cards.Count)];
    }

    /// <summary>
    /// Follows the same rules as ReturnCommonEnemyId, over the rare list.
    /// </summary>
    int ReturnRareEnemyId()
    {
        var cards = new List<int>(CardData[(Singleton<Gamemanager>.Instance.UserData.MaxLevelMap - 1) / 10 + 1].RareCards);

        foreach(var _id in cards)
        {
            if (Singleton<Gamemanager>.Instance.UserData.IsNewcard(_id))
            {
                return _id;
            }
        }

        foreach (var _id in ListIdNotAvaiableNow)
        {
            foreach (var ele in cards.ToArray())
            {
                if (ele == _id)
                {
                    cards.Remove(ele);
                }
            }
        }

        foreach (var _id in CurrentIdCardAvaiable)
        {
            foreach (var ele in cards.ToArray())
            {
                if (ele == _id)
                {
                    cards.Remove(ele);
                }
            }
        }

        if (cards.Count == 0)
        {
            return IdSoldout--;
        }
        return cards[UnityEngine.Random.Range(0, cards.Count)];
    }

    /// <summary>
    /// Follows the same rules as ReturnCommonEnemyId, over the epic list.
    /// </summary>
    int ReturnEpicEnemyId()
    {
        var cards = new List<int>(CardData[(Singleton<Gamemanager>.Instance.UserData.MaxLevelMap - 1) / 10 + 1].EpicCards);

        foreach (var _id in cards)
        {
            if (Singleton<Gamemanager>.Instance.UserData.IsNewcard(_id))
            {
                return _id;
            }
        }

        foreach (var _id in ListIdNotAvaiableNow)
        {
            foreach (var ele in cards.ToArray())
            {
                if (ele == _id)
                {
                    cards.Remove(ele);
                }
            }
        }

        foreach (var _id in CurrentIdCardAvaiable)
        {
            foreach (var ele in cards.ToArray())
            {
                if (ele == _id)
                {
                    cards.Remove(ele);
                }
            }
        }

        if (cards.Count == 0)
        {
            return IdSoldout--;
        }

        return cards[UnityEngine.Random.Range(0, cards.Count)];
    }

    /// <summary>
    /// Follows the same rules as ReturnCommonEnemyId, over the legendary list.
    /// </summary>
    int ReturnLegendaryEnemyId()
    {
        var cards = new List<int>(CardData[(Singleton<Gamemanager>.Instance.UserData.MaxLevelMap - 1) / 10 + 1].LegendCards);

        foreach (var _id in cards)
        {
            if (Singleton<Gamemanager>.Instance.UserData.IsNewcard(_id))
            {
                return _id;
            }
        }

        foreach (var _id in ListIdNotAvaiableNow)
        {
            foreach (var ele in cards.ToArray())
            {
                if (ele == _id)
                {
                    cards.Remove(ele);
                }
            }
        }

        foreach (var _id in CurrentIdCardAvaiable)
        {
            foreach (var ele in cards.ToArray())
            {
                if (ele == _id)
                {
                    cards.Remove(ele);
                }
            }
        }

        if (cards.Count == 0)
        {
            return IdSoldout--;
        }

        return cards[UnityEngine.Random.Range(0, cards.Count)];
    }

    /// <summary>
    /// Picks at random from the common list with the first copy of _id removed. The break matters:
    /// continuing the foreach after a Remove would throw.
    /// </summary>
    int ReturnCommonEnemyId(int _id)
    {
        var enemyConfigs = new List<int>(CardData[(Singleton<Gamemanager>.Instance.UserData.MaxLevelMap - 1) / 10 + 1].CommonCards);

        foreach (var card in enemyConfigs)
        {
            if (card == _id)
            {
                enemyConfigs.Remove(card);
                break;
            }
        }

        return enemyConfigs[UnityEngine.Random.Range(0, enemyConfigs.Count)];
    }

    /// <summary>
    /// Same as the common overload, over the rare list.
    /// </summary>
    int ReturnRareEnemyId(int _id)
    {
        var enemyConfigs = new List<int>(CardData[(Singleton<Gamemanager>.Instance.UserData.MaxLevelMap - 1) / 10 + 1].RareCards);

        foreach (var card in enemyConfigs)
        {
            if (card == _id)
            {
                enemyConfigs.Remove(card);
                break;
            }
        }

        return enemyConfigs[UnityEngine.Random.Range(0, enemyConfigs.Count)];
    }

    /// <summary>
    /// Same as the common overload, over the epic list.
    /// </summary>
    int ReturnEpicEnemyId(int _id)
    {
        var enemyConfigs = new List<int>(CardData[(Singleton<Gamemanager>.Instance.UserData.MaxLevelMap - 1) / 10 + 1].EpicCards);

        foreach (var card in enemyConfigs)
        {
            if (card == _id)
            {
                enemyConfigs.Remove(card);
                break;
            }
        }

        return enemyConfigs[UnityEngine.Random.Range(0, enemyConfigs.Count)];
    }

    /// <summary>
    /// Same as the common overload, over the legendary list.
    /// </summary>
    int ReturnLegendaryEnemyId(int _id)
    {
        var enemyConfigs = new List<int>(CardData[(Singleton<Gamemanager>.Instance.UserData.MaxLevelMap - 1) / 10 + 1].LegendCards);

        foreach (var card in enemyConfigs)
        {
            if (card == _id)
            {
                enemyConfigs.Remove(card);
                break;
            }
        }

        return enemyConfigs[UnityEngine.Random.Range(0, enemyConfigs.Count)];
    }

    /// <summary>
    /// A missing flag or a reset starts a fresh shop: it stores the range level, loads purchase
    /// states for CardData[index], clears the slots, draws three, then sorts and saves. A stored
    /// flag of 0 does the same but stores MaxLevelMap itself as CurrentRangeLevel. Any other flag
    /// value restores the saved shop. Draws read CardData at the range level from UserData, while
    /// states come from index.
    /// </summary>
    public void InitDataCardInShop(int index, bool reset = false)
    {
        if (reset || !PlayerPrefs.HasKey("RealyInitData"))
        {
            PlayerPrefs.SetInt("RealyInitData", 1);

            PlayerPrefs.SetInt(StaticDatagame.CurrentRangeLevel, (PlayerPrefs.GetInt(StaticDatagame.MaxLevelMap) - 1) / 10 + 1);

            SetupState(index);

            CurrentCostOfCards = new Dictionary<int, int>();
            ListTypeCardInShop = new List<TypeCardInShop>();
            CurrentIdCardAvaiable = new List<int> { };

            ListIdNotAvaiableNow = new List<int>();

            // Three draws fill the three slots that ReciveOldData reads back.
            for (int i = 0; i < 3; i++)
            {
                CardNormalize();

            }

            // Sorting before saving makes the saved slot order the price order.
            SorftIncreaseValue();

            SaveData();
        }
        else
        {
            if (PlayerPrefs.HasKey("RealyInitData"))
            {
                if(PlayerPrefs.GetInt("RealyInitData") == 0)
                {
                    SetupState(index);

                    PlayerPrefs.SetInt(StaticDatagame.CurrentRangeLevel, PlayerPrefs.GetInt(StaticDatagame.MaxLevelMap));

                    CurrentCostOfCards = new Dictionary<int, int>();
                    ListTypeCardInShop = new List<TypeCardInShop>();
                    CurrentIdCardAvaiable = new List<int> { };

                    ListIdNotAvaiableNow = new List<int>();

                    for (int i = 0; i < 3; i++)
                    {
                        CardNormalize();

                    }

                    SorftIncreaseValue();
                    SaveData();
                }else
                {
                    LoadAgain(index);
                }
                
            }
        }
    }

    public void LoadAgain(int index)
    {
        // Subtracting one keeps new sold-out ids below any that were handed out before the last
        // save.
        IdSoldout = PlayerPrefs.GetInt(StaticDatagame.LastIdSoldout) - 1;
        // States come first because ReciveOldData prices each restored card by its state.
        SetupState(index);
        ReciveOldData();
        SorftIncreaseValue();
    }

    public void SaveData()
    {
        // Keys are the base names suffixed with the slot position, so list order is what gets
        // restored; types are stored as lowercase names.
        for (int i = 0; i < ListTypeCardInShop.Count; i++)
        {
            PlayerPrefs.SetString(StaticDatagame.TypeCardInShop + i, ReverseConvert(ListTypeCardInShop[i]));
        }

        for (int i = 0; i < CurrentIdCardAvaiable.Count; i++)
        {
            PlayerPrefs.SetInt(StaticDatagame.IdCardAvaiableInShop + i, CurrentIdCardAvaiable[i]);
        }

        for (int i = 0; i < ListIdNotAvaiableNow.Count; i++)
        {
            PlayerPrefs.SetInt(StaticDatagame.IdCardNotAvaiableInShop + i, ListIdNotAvaiableNow[i]);

        }

        PlayerPrefs.SetInt(StaticDatagame.LastIdSoldout, IdSoldout);
    }

    /// <summary>
    /// Bumps a bought card's purchase state. Below the limit, the state rises, is saved, and the
    /// item's price label shows the next cost. At the limit, the card joins the not-available list
    /// and its slot becomes sold out. Keys are iterated from a snapshot so the dictionary can be
    /// written inside the loop without invalidating the enumeration.
    /// </summary>
    public void ChangeStateForCardId(int _cardId, string type, SIS.IAPItem root)
    {
        foreach (int key in StateCardForRangeLevel.Keys.ToArray())
        {
            if(_cardId == key)
            {
                // Example with MaximumCardCanBuy 5: a buy at state 3 moves the card to 4 and shows
                // cost index 4; the next buy, at state 4, sells the card out.
                if (StateCardForRangeLevel[key] < MaximumCardCanBuy - 1)
                {
                    StateCardForRangeLevel[key] += 1;

                    PlayerPrefs.SetInt(StaticDatagame.StateCardInShop + key, StateCardForRangeLevel[key]);

                    // The label is chosen from the type string passed in, not from
                    // ListTypeCardInShop.
                    switch (UltiGenerics.TypeItem(type).ToLower())
                    {
                        case "rare":
                            root.price[0].text = string.Empty + CardData[(Singleton<Gamemanager>.Instance.UserData.MaxLevelMap - 1) / 10 + 1].CostRares[StateCardForRangeLevel[_cardId]];
                            break;
                        case "epic":
                            root.price[0].text = string.Empty + CardData[(Singleton<Gamemanager>.Instance.UserData.MaxLevelMap - 1) / 10 + 1].CostEpics[StateCardForRangeLevel[_cardId]];
                            break;
                        case "common":
                            root.price[0].text = string.Empty + CardData[(Singleton<Gamemanager>.Instance.UserData.MaxLevelMap - 1) / 10 + 1].CostCommons[StateCardForRangeLevel[_cardId]];
                            break;
                        case "legendary":
                            root.price[0].text = string.Empty + CardData[(Singleton<Gamemanager>.Instance.UserData.MaxLevelMap - 1) / 10 + 1].CostLegendaris[StateCardForRangeLevel[_cardId]];
                            break;
                    }
                }else
                {
                    ListIdNotAvaiableNow.Add(key);
                    // Written at the new last position, matching the indexing SaveData uses for
                    // this list.
                    PlayerPrefs.SetInt(StaticDatagame.IdCardNotAvaiableInShop + (ListIdNotAvaiableNow.Count - 1), key);
                    int _index = -1;
                    // Finds the slot holding the card; if the card appears more than once, the
                    // last match wins.
                    for (int i = 0; i < CurrentIdCardAvaiable.Count; i++)
                    {
                        if (CurrentIdCardAvaiable[i] == key)
                        {
                            _index = i;
                        }
                        
                    }

                    CurrentIdCardAvaiable[_index] = IdSoldout--;
                    // Saved whole: a launch sorts the saved offers by their prices again.
                    SaveData();

                    root.HideDetail();
                    root.GetComponent<Button>().interactable = false;
                    root.SoldOut.gameObject.SetActive(true);
                }
            }
        }
    }

    public void SetupState(int index)
    {
        // Rebuilt from scratch. Ids of 0 are skipped, a non-zero id listed twice across the four
        // rarity lists would make Add throw, and unsaved states read as 0.
        StateCardForRangeLevel = new Dictionary<int, int>();

        foreach (var card in CardData[index].CommonCards)
        {
            if (card != 0)
                StateCardForRangeLevel.Add(card, PlayerPrefs.GetInt(StaticDatagame.StateCardInShop + card));
        }


        foreach (var card in CardData[index].RareCards)
            if (card != 0)
                StateCardForRangeLevel.Add(card, PlayerPrefs.GetInt(StaticDatagame.StateCardInShop + card));

        foreach (var card in CardData[index].EpicCards)
            if (card != 0)
                StateCardForRangeLevel.Add(card, PlayerPrefs.GetInt(StaticDatagame.StateCardInShop + card));

        foreach (var card in CardData[index].LegendCards)
            if (card != 0)
                StateCardForRangeLevel.Add(card, PlayerPrefs.GetInt(StaticDatagame.StateCardInShop + card));
    }

    public void SorftIncreaseValue()
    {
        // Temp and Costs are parallel copies of the dictionary's ids and prices, taken in its
        // enumeration order. That order must match the slot order of ListTypeCardInShop for the
        // type swaps to stay aligned.
        Temp = new List<int>();
        Costs = new List<int>();
        foreach (int key in CurrentCostOfCards.Keys)
        {
            Temp.Add(key);
            Costs.Add(CurrentCostOfCards[key]);
        }

        // Bubble sort in ascending order: each pass moves the cheapest remaining price down to
        // position i - 1, carrying its id and type along. Example: prices 300, 0, 100 become 0,
        // 300, 100 after the first pass and 0, 100, 300 after the second. The strict comparison
        // keeps equal prices in their order.
        for (int i = 1; i < Costs.Count; i++)
        {
            for (int j = Costs.Count - 1; j >= i; j--)
            {
                if (Costs[j] < Costs[j - 1])
                {
                    int t = Costs[j];

                    Costs[j] = Costs[j - 1];

                    Costs[j - 1] = t;

                    int id = Temp[j];

                    Temp[j] = Temp[j - 1];

                    Temp[j - 1] = id;

                    var typeCard = ListTypeCardInShop[j];
                    ListTypeCardInShop[j] = ListTypeCardInShop[j - 1];
                    ListTypeCardInShop[j - 1] = typeCard;
                }
            }
        }
        // The ids follow the types into price order, so each is saved beside its own type.
        CurrentIdCardAvaiable = new List<int>(Temp);
    }

    /// <summary>Shows offer index on its shop item: the card and its price, or sold out.</summary>
    public void ShowOffer(int index, SIS.IAPItem root)
    {
        // Positive ids are cards; negative ids show the sold-out marker and disable the button.
        int id = CurrentIdCardAvaiable[index];
        var card = root.GetComponentInChildren<CardButtonController>(true);
        card.gameObject.SetActive(id > 0);
        root.SoldOut.SetActive(id < 0);
        root.GetComponent<Button>().interactable = id > 0;
        if (id < 0)
        {
            root.HideDetail();
            return;
        }
        var data = CardData[(Singleton<Gamemanager>.Instance.UserData.MaxLevelMap - 1) / 10 + 1];
        // The enum value indexes this array, so its order must match Common, Rare, Epic,
        // Legendary; for example, a Rare at state 2 costs CostRares[2].
        var costs = new[] { data.CostCommons, data.CostRares, data.CostEpics, data.CostLegendaris }[(int)ListTypeCardInShop[index]];
        int price = costs[StateCardForRangeLevel[id]];
        // The price is written into the IAP object that BuyOffer charges, so ShowOffer must run
        // for a slot before it can be bought.
        SIS.IAPManager.GetIAPObject(root.productId).price = price;
        root.price[0].text = string.Empty + price;
        card.SetUpDataCardInfomation(1, id, 1, (int)Singleton<Gamemanager>.Instance.DatalevelEnemy[id][1].cardUpgrade,
            (int)Singleton<Gamemanager>.Instance.Enemydata[id].Mana, ListTypeCardInShop[index].ToString(), false);
    }

    /// <summary>A bought offer: its price in coins is paid, the card given, and the offer's price raised or sold out.</summary>
    public void BuyOffer(int index, SIS.IAPItem root)
    {
        int id = CurrentIdCardAvaiable[index];
        // Coins drop by the price that ShowOffer last stored for this product.
        SIS.DBManager.IncreaseFunds(StaticDatagame.Coin, -SIS.IAPManager.GetIAPObject(root.productId).price);
        if (Singleton<Gamemanager>.Instance.UserData.IsNewcard(id))
            Singleton<Gamemanager>.Instance.UserData.AddNewCard(id, 1);
        else
            Singleton<Gamemanager>.Instance.UserData.UpdateData(id, 1);
        // The slot's type comes from the string SaveData stored; ShowOffer then redraws the slot
        // with its new price or sold-out state.
        ChangeStateForCardId(id, PlayerPrefs.GetString(StaticDatagame.TypeCardInShop + index), root);
        ShowOffer(index, root);
    }

    /// <summary>
    /// Rebuilds the three slots from PlayerPrefs in saved order; positive ids are priced from their
    /// type and purchase state, and the others cost 0.
    /// </summary>
    public void ReciveOldData()
    {
        ListTypeCardInShop = new List<TypeCardInShop>();
        CurrentIdCardAvaiable = new List<int>();
        ListIdNotAvaiableNow = new List<int>();
        CurrentCostOfCards = new Dictionary<int, int>();

        for (int i = 0; i < 3; i++)
        {
            ListTypeCardInShop.Add(Convert(PlayerPrefs.GetString(StaticDatagame.TypeCardInShop + i)));
            CurrentIdCardAvaiable.Add(PlayerPrefs.GetInt(StaticDatagame.IdCardAvaiableInShop + i));

            if (CurrentIdCardAvaiable[i] > 0)
            {
                switch (ListTypeCardInShop[i])
                {
                    case TypeCardInShop.Common:
                        CurrentCostOfCards.Add(CurrentIdCardAvaiable[i], CardData[(Singleton<Gamemanager>.Instance.UserData.MaxLevelMap - 1) / 10 + 1].CostCommons[StateCardForRangeLevel[CurrentIdCardAvaiable[i]]]);
                        break;
                    case TypeCardInShop.Rare:
                        CurrentCostOfCards.Add(CurrentIdCardAvaiable[i], CardData[(Singleton<Gamemanager>.Instance.UserData.MaxLevelMap - 1) / 10 + 1].CostRares[StateCardForRangeLevel[CurrentIdCardAvaiable[i]]]);
                        break;
                    case TypeCardInShop.Epic:
                        CurrentCostOfCards.Add(CurrentIdCardAvaiable[i], CardData[(Singleton<Gamemanager>.Instance.UserData.MaxLevelMap - 1) / 10 + 1].CostEpics[StateCardForRangeLevel[CurrentIdCardAvaiable[i]]]);
                        break;
                    case TypeCardInShop.Legendary:
                        CurrentCostOfCards.Add(CurrentIdCardAvaiable[i], CardData[(Singleton<Gamemanager>.Instance.UserData.MaxLevelMap - 1) / 10 + 1].CostLegendaris[StateCardForRangeLevel[CurrentIdCardAvaiable[i]]]);
                        break;
                    default:
                        break;
                }
            }else
            {
                // Two saved sold-out slots with the same id would collide as dictionary keys, so
                // the later one moves down by one and IdSoldout follows it. Example: saved ids -3
                // and -3 restore as -3 and -4.
                for (int j = i - 1; j >= 0; j--)
                {
                    if(CurrentIdCardAvaiable[i] == CurrentIdCardAvaiable[j])
                    {
                        CurrentIdCardAvaiable[i]--;
                        IdSoldout = CurrentIdCardAvaiable[i];
                    }
                }
                CurrentCostOfCards.Add(CurrentIdCardAvaiable[i], 0);
            }
        }

        // The not-available count is read from its own key rather than counted from the entries.
        var cardNotAvaColec = PlayerPrefs.GetInt(StaticDatagame.CountCardNotAvaiable);

        for (int i = 0; i < cardNotAvaColec; i++)
        {
            ListIdNotAvaiableNow.Add(PlayerPrefs.GetInt(StaticDatagame.IdCardNotAvaiableInShop + i));
        }
    }

    /// <summary>
    /// The match is case-insensitive. "legend" and "legendary" both map to Legendary, and any other
    /// value falls back to Common.
    /// </summary>
    public TypeCardInShop Convert(string typeCard)
    {
        switch (typeCard.ToLower())
        {
            case "common":
                return TypeCardInShop.Common;
            case "rare":
                return TypeCardInShop.Rare;
            case "epic":
                return TypeCardInShop.Epic;
            case "legend":
            case "legendary":
                return TypeCardInShop.Legendary;
        }

        return TypeCardInShop.Common;
    }

    /// <summary>
    /// Produces the lowercase names that Convert reads back, so saved types round-trip.
    /// </summary>
    public string ReverseConvert(TypeCardInShop typeCard)
    {
        switch (typeCard)
        {
            case TypeCardInShop.Common:
                return "common";
            case TypeCardInShop.Rare:
                return "rare";
            case TypeCardInShop.Epic:
                return "epic";
            case TypeCardInShop.Legendary:
                return "legendary";
        }

        return string.Empty;
    }



}
