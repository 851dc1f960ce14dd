/*
 * Picks one card id from a chest for the player using per-level drop tables in ChestData. Each
 * chest method turns the player's current level into a table key, builds cumulative rarity
 * thresholds from that chest's ratios and rolls a rarity biased toward common. GetResult(int,
 * bool, int) then takes that rarity's card list and returns either the first card
 * UserData.IsNewcard accepts, a random card when none does, or, when an id to exclude is given, a
 * random card other than that id. ChestData is not filled here and must be assigned before any
 * chest call.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ChestRewardController : MonoBehaviour
{
    /// <summary>
    /// Drop table keyed by level band; the key computed from CurrentLevel must exist or every
    /// lookup throws KeyNotFoundException.
    /// </summary>
    public Dictionary<int, ChestData> ChestData;
    /// <summary>
    /// Logs every card id of each tier list for the given table key, tier by tier.
    /// </summary>
    [ContextMenu("Data card in chest")]
    public void ShowData(int index)
    {
        foreach (var element in ChestData[index].CommonCard)
        {
            Debug.Log("Common : " + index + "---" + element);
        }
        foreach (var element in ChestData[index].RareCard)
        {
            Debug.Log("rare : " + index + "---" + element);
        }

        foreach (var element in ChestData[index].EpicCard)
        {
            Debug.Log("epic : " + index + "---" + element);
        }

        foreach (var element in ChestData[index].LegendaryCard)
        {
            Debug.Log("legend : " + index + "---" + element);
        }
    }
    /// <summary>
    /// Keeps the smaller of two rolls in [0, legendaryRange), shifting odds toward the low bands.
    /// With thresholds 60, 85, 95, 100, common needs just one roll below 60, so its chance rises
    /// from 60% to 1 − 0.4² = 84%, while legendary needs both rolls at 95 or above, 0.05² = 0.25%.
    /// If all ratios are zero both rolls are 0 and the result is 4.
    /// </summary>
    public int GetResult(int commonRange, int rareRange, int epicRange, int legendaryRange)
    {
        int roll1 = Random.Range(0, legendaryRange);
        int roll2 = Random.Range(0, legendaryRange);
        int roll = Mathf.Min(roll1, roll2);
        if (commonRange > roll)
        {
            return 1;
        }

        else if (rareRange > roll)
        {
            return 2;
        }

        else if (epicRange > roll)
        {
            return 3;
        }

        else
        {
            return 4;
        }
    }
    public int WoodChest(bool isExcept = false, int _id = -1)
    {
        // Integer division groups levels in tens: levels 1 and 10 give key 1, level 11 gives key
        // 2, level 25 gives key 3.
        int level = (Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1;

        // Ratios are cast to int, so any fractional part is dropped before they are summed into
        // thresholds.
        int commonRangeI = (int)ChestData[level].CommonWoodChestRatio;
        int rareRangeI = commonRangeI + (int)ChestData[level].RareWoodChestRatio;
        int epicRangeI = rareRangeI + (int)ChestData[level].EpicWoodChestRatio;
        int legendaryRangeI = epicRangeI + (int)ChestData[level].LegendaryWoodChestRatio;

        int result = GetResult(commonRangeI, rareRangeI, epicRangeI, legendaryRangeI);

        // The exclusion path runs only when the flag is set and an id is given; otherwise the
        // new-card preference applies.
        if (isExcept && _id != -1)
        {
            return GetResult(result, isExcept, _id);
        }
        else
        {
            return GetResult(result);
        }
    }
    public int SilverChest(bool isExcept = false, int _id = -1)
    {
        int level = (Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1;

        int commonRangeI = (int)ChestData[level].CommonSilverChestRatio;
        //RareSection
        int rareRangeI = commonRangeI + (int)ChestData[level].RareSilverChestRatio;
        //EpicSection
        int epicRangeI = rareRangeI + (int)ChestData[level].EpicSilverChestRatio;
        //LegendarySection
        int legendaryRangeI = epicRangeI + (int)ChestData[level].LegendarySilverChestRatio;

        int result = GetResult(commonRangeI, rareRangeI, epicRangeI, legendaryRangeI);

        if (isExcept && _id != -1)
        {
            return GetResult(result, isExcept, _id);
        }
        else
        {
            return GetResult(result);
        }
    }
    /// <summary>
    /// Gold, Magic and SuperMagic chests take no exclusion arguments and always use the new-card
    /// preference.
    /// </summary>
    public int GoldChest()
    {
        int level = (Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1;

        int commonRangeI = (int)ChestData[level].CommonGoldChestRatio;
        //RareSection
        int rareRangeI = commonRangeI + (int)ChestData[level].RareGoldChestRatio;
        //EpicSection
        int epicRangeI = rareRangeI + (int)ChestData[level].EpicGoldChestRatio;
        //LegendarySection
        int legendaryRangeI = epicRangeI + (int)ChestData[level].LegendaryGoldChestRatio;

        int result = GetResult(commonRangeI, rareRangeI, epicRangeI, legendaryRangeI);
        return GetResult(result);

    }
    public int MagicChest()
    {
        int level = (Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1;

        int commonRangeI = (int)ChestData[level].CommonMagicChestRatio;
        //RareSection
        int rareRangeI = commonRangeI + (int)ChestData[level].RareMagicChestRatio;
        //EpicSection
        int epicRangeI = rareRangeI + (int)ChestData[level].EpicMagicChestRatio;
        //LegendarySection
        int legendaryRangeI = epicRangeI + (int)ChestData[level].LegendaryMagicChestRatio;

        int result = GetResult(commonRangeI, rareRangeI, epicRangeI, legendaryRangeI);
        return GetResult(result);
    }
    public int SuperMagicChest()
    {
        int level = (Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1;

        int commonRangeI = (int)ChestData[level].CommonSuperMagicChestRatio;
        //RareSection
        int rareRangeI = commonRangeI + (int)ChestData[level].RareSuperMagicChestRatio;
        //EpicSection
        int epicRangeI = rareRangeI + (int)ChestData[level].EpicSuperMagicChestRatio;
        //LegendarySection
        int legendaryRangeI = epicRangeI + (int)ChestData[level].LegendarySuperMagicChestRatio;

        int result = GetResult(commonRangeI, rareRangeI, epicRangeI, legendaryRangeI);
        return GetResult(result);
    }
    /// <summary>
    /// Walks the tier list in stored order and returns the first id IsNewcard accepts, so list
    /// order decides which new card comes first; only when none qualifies is a random id drawn. An
    /// empty list makes that random lookup throw ArgumentOutOfRangeException.
    /// </summary>
    int ReturnCommonEnemyId()
    {

        List<int> numOfCard = ChestData[(Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1].CommonCard;
        foreach (int num in numOfCard)
        {
            if (Singleton<Gamemanager>.Instance.UserData.IsNewcard(num))
            {
                return num;
            }
        }

        return numOfCard[UnityEngine.Random.Range(0, numOfCard.Count)];
    }

    /// <summary>
    /// Rare tier, same rule as the common picker.
    /// </summary>
    int ReturnRareEnemyId()
    {

        List<int> numOfCard = ChestData[(Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1].RareCard;
        foreach (int num in numOfCard)
        {
            if (Singleton<Gamemanager>.Instance.UserData.IsNewcard(num))
            {
                return num;
            }
        }
        return numOfCard[UnityEngine.Random.Range(0, numOfCard.Count)];
    }

    /// <summary>
    /// Epic tier, same rule as the common picker.
    /// </summary>
    int ReturnEpicEnemyId()
    {


        List<int> numOfCard = ChestData[(Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1].EpicCard;
        foreach (int num in numOfCard)
        {
            if (Singleton<Gamemanager>.Instance.UserData.IsNewcard(num))
            {
                return num;
            }
        }

        return numOfCard[UnityEngine.Random.Range(0, numOfCard.Count)];
    }

    /// <summary>
    /// Legendary tier, same rule as the common picker.
    /// </summary>
    int ReturnLegendaryEnemyId()
    {

        List<int> numOfCard = ChestData[(Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1].LegendaryCard;
        foreach (int num in numOfCard)
        {
            if (Singleton<Gamemanager>.Instance.UserData.IsNewcard(num))
            {
                return num;
            }
        }
        return numOfCard[UnityEngine.Random.Range(0, numOfCard.Count)];
    }

    /// <summary>
    /// Copies the tier list so removing the excluded id leaves ChestData untouched, then draws at
    /// random from what remains. Only the first occurrence of _id is removed; if _id is absent
    /// every entry stays eligible, and if it was the only entry the lookup throws.
    /// </summary>
    int ReturnCommonEnemyId(int _id)
    {

        List<int> numOfCard = new List<int>(ChestData[(Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1].CommonCard);
        foreach (int num in numOfCard)
        {
            if (num == _id)
            {
                // Breaking right after Remove stops the foreach before its enumerator advances
                // over the changed list, which would throw InvalidOperationException.
                numOfCard.Remove(num);
                break;
            }
        }
        return numOfCard[UnityEngine.Random.Range(0, numOfCard.Count)];
    }

    /// <summary>
    /// Rare-tier version of the exclusion picker, same rules.
    /// </summary>
    int ReturnRareEnemyId(int _id)
    {
        List<int> numOfCard = new List<int>(ChestData[(Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1].RareCard);
        foreach (int num in numOfCard)
        {
            if (num == _id)
            {
                numOfCard.Remove(num);
                break;
            }
        }
        return numOfCard[UnityEngine.Random.Range(0, numOfCard.Count)];
    }

    /// <summary>
    /// Epic-tier version of the exclusion picker, same rules.
    /// </summary>
    int ReturnEpicEnemyId(int _id)
    {
        List<int> numOfCard = new List<int>(ChestData[(Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1].EpicCard);
        foreach (int num in numOfCard)
        {
            if (num == _id)
            {
                numOfCard.Remove(num);
                break;
            }
        }
        return numOfCard[UnityEngine.Random.Range(0, numOfCard.Count)];
    }

    /// <summary>
    /// Legendary-tier version of the exclusion picker, same rules.
    /// </summary>
    int ReturnLegendaryEnemyId(int _id)
    {
        List<int> numOfCard = new List<int>(ChestData[(Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1].LegendaryCard);
        foreach (int num in numOfCard)
        {
            if (num == _id)
            {
                numOfCard.Remove(num);
                break;
            }
        }
        return numOfCard[UnityEngine.Random.Range(0, numOfCard.Count)];
    }
    /// <summary>
    /// Dispatches the rolled tier 1–4 to its id picker; any other value returns 0. The plain path
    /// needs isExcept false and idExcept -1 together, so setting only one selects the exclusion
    /// path, which excludes idExcept as given.
    /// </summary>
    public int GetResult(int result, bool isExcept = false, int idExcept = -1)
    {
        int id = 0;
        if (!isExcept && idExcept == -1)
        {
            switch (result)
            {
                case 1:
                    id = ReturnCommonEnemyId();
                    break;
                case 2:
                    id = ReturnRareEnemyId();
                    break;
                case 3:
                    id = ReturnEpicEnemyId();
                    break;
                case 4:
                    id = ReturnLegendaryEnemyId();
                    break;

            }
        }
        else
        {
            switch (result)
            {
                case 1:
                    id = ReturnCommonEnemyId(idExcept);
                    break;
                case 2:
                    id = ReturnRareEnemyId(idExcept);
                    break;
                case 3:
                    id = ReturnEpicEnemyId(idExcept);
                    break;
                case 4:
                    id = ReturnLegendaryEnemyId(idExcept);
                    break;

            }
        }
        return id;
    }
}
