/*
 * Picks one enemy card id from a shop chest. Each chest method turns CurrentLevel into a table key
 * by tens, builds cumulative thresholds from that chest's rate columns in ChestData and rolls a
 * rarity with a min-of-two bias. GetResult(int, bool, int) then prefers the first new card from
 * Gamemanager's DataChestInShop list for that rarity, otherwise handing the choice to
 * EnemyChestShopController with a chest kind mapped from the rarity. ChestData must be assigned
 * before use; the card lists and the fallback pickers belong to the Gamemanager singleton.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ChestShopController : MonoBehaviour
{
    /// <summary>
    /// Per-level shop rates keyed like the reward table; the rates are ints, so thresholds are
    /// summed without casts.
    /// </summary>
    public Dictionary<int, ChestInShopData> ChestData;
    [ContextMenu("Data card in chest")]
    public void ShowData(int index)
    {
    }
    /// <summary>
    /// Returns the tier of the smaller of two rolls in [0, legendaryRange): rates 50, 30, 15, 5
    /// give thresholds 50, 80, 95, 100, and common comes out 1 − 0.5² = 75% of the time instead of
    /// 50%. Zero total rates make both rolls 0 and yield 4.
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
        // Levels 1–10 map to key 1 and 11–20 to key 2; the key must exist in ChestData or a
        // KeyNotFoundException is thrown.
        int level = (Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1;

        // Wood chests read the Free rate columns.
        int commonRangeI = ChestData[level].FreeCommonRate;
        int rareRangeI = commonRangeI + ChestData[level].FreeRareRate;
        int epicRangeI = rareRangeI + ChestData[level].FreeEpicRate;
        int legendaryRangeI = epicRangeI + ChestData[level].FreeLegendRate;

        int result = GetResult(commonRangeI, rareRangeI, epicRangeI, legendaryRangeI);
        // Exclusion needs both the flag and a real id; otherwise the new-card rule picks.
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

        // Silver chests read the Blue rate columns.
        int commonRangeI = ChestData[level].BlueCommonRate;
        //RareSection
        int rareRangeI = commonRangeI + ChestData[level].BlueRareRate;
        //EpicSection
        int epicRangeI = rareRangeI + ChestData[level].BlueEpicRate;
        //LegendarySection
        int legendaryRangeI = epicRangeI + ChestData[level].BlueLegendRate;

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
    public int GoldChest(bool isExcept = false, int _id = -1)
    {
        int level = (Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1;

        // Gold chests read the Violet rate columns.
        int commonRangeI = ChestData[level].VioletCommonRate;
        //RareSection
        int rareRangeI = commonRangeI + ChestData[level].VioletRareRate;
        //EpicSection
        int epicRangeI = rareRangeI + ChestData[level].VioletEpicRate;
        //LegendarySection
        int legendaryRangeI = epicRangeI + ChestData[level].VioletLegendRate;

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
    public int MagicChest(bool isExcept = false, int _id = -1)
    {
        int level = (Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1;

        // Magic chests read the Red rate columns.
        int commonRangeI = ChestData[level].RedCommonRate;
        //RareSection
        int rareRangeI = commonRangeI + ChestData[level].RedRareRate;
        //EpicSection
        int epicRangeI = rareRangeI + ChestData[level].RedEpicRate;
        //LegendarySection
        int legendaryRangeI = epicRangeI + ChestData[level].RedLegendRate;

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
    public int SuperMagicChest(bool isExcept = false, int _id = -1)
    {
        int level = (Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1;

        // SuperMagic reads the same Red columns as MagicChest, so both chests roll with identical
        // odds.
        int commonRangeI = ChestData[level].RedCommonRate;
        //RareSection
        int rareRangeI = commonRangeI + ChestData[level].RedRareRate;
        //EpicSection
        int epicRangeI = rareRangeI + ChestData[level].RedEpicRate;
        //LegendarySection
        int legendaryRangeI = epicRangeI + ChestData[level].RedLegendRate;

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
    /// Returns the first id in the shop's common list that IsNewcard accepts, scanning in stored
    /// order; if none qualifies, EnemyChestShopController picks an id for the Wood chest kind. The
    /// list comes from Gamemanager.DataChestInShop, not this component's ChestData.
    /// </summary>
    int ReturnCommonEnemyId()
    {

        List<int> numOfCard = Singleton<Gamemanager>.Instance.DataChestInShop[(Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1].CommonCards;
        foreach (int num in numOfCard)
        {
            if (Singleton<Gamemanager>.Instance.UserData.IsNewcard(num))
            {
                return num;
            }
        }

        return Singleton<Gamemanager>.Instance.EnemyChestShopController.GetIDEnemyInChest(RewardChest.KindOfChest.Wood);
    }

    /// <summary>
    /// Rare tier: same scan, falling back to the Silver chest kind.
    /// </summary>
    int ReturnRareEnemyId()
    {

        List<int> numOfCard = Singleton<Gamemanager>.Instance.DataChestInShop[(Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1].RareCards;
        foreach (int num in numOfCard)
        {
            if (Singleton<Gamemanager>.Instance.UserData.IsNewcard(num))
            {
                return num;
            }
        }
        return Singleton<Gamemanager>.Instance.EnemyChestShopController.GetIDEnemyInChest(RewardChest.KindOfChest.Silver);
    }

    /// <summary>
    /// Epic tier: same scan, falling back to the Gold chest kind.
    /// </summary>
    int ReturnEpicEnemyId()
    {


        List<int> numOfCard = Singleton<Gamemanager>.Instance.DataChestInShop[(Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1].EpicCards;
        foreach (int num in numOfCard)
        {
            if (Singleton<Gamemanager>.Instance.UserData.IsNewcard(num))
            {
                return num;
            }
        }
        return Singleton<Gamemanager>.Instance.EnemyChestShopController.GetIDEnemyInChest(RewardChest.KindOfChest.Gold);
    }

    /// <summary>
    /// Legendary tier: same scan, falling back to the Magic chest kind.
    /// </summary>
    int ReturnLegendaryEnemyId()
    {

        List<int> numOfCard = Singleton<Gamemanager>.Instance.DataChestInShop[(Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1].LegendCards;
        foreach (int num in numOfCard)
        {
            if (Singleton<Gamemanager>.Instance.UserData.IsNewcard(num))
            {
                return num;
            }
        }

        return Singleton<Gamemanager>.Instance.EnemyChestShopController.GetIDEnemyInChest(RewardChest.KindOfChest.Magic);
    }

    /// <summary>
    /// Copies the shop's common list, drops the first occurrence of _id and returns a random
    /// remaining id; an absent _id keeps the full list, and an emptied list makes the lookup throw.
    /// This overload reads Gamemanager.DataChestInShop, while the rare, epic and legendary
    /// overloads read this.ChestData.
    /// </summary>
    int ReturnCommonEnemyId(int _id)
    {

        List<int> numOfCard = new List<int>(Singleton<Gamemanager>.Instance.DataChestInShop[(Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1].CommonCards);
        foreach (int num in numOfCard)
        {
            if (num == _id)
            {
                // Breaking right after Remove keeps the foreach from advancing over the modified
                // list, which would throw InvalidOperationException.
                numOfCard.Remove(num);
                break;
            }
        }
        return numOfCard[UnityEngine.Random.Range(0, numOfCard.Count)];
    }

    int ReturnRareEnemyId(int _id)
    {
        // Copied so the removal does not alter the list held in ChestData.
        List<int> numOfCard = new List<int>(this.ChestData[(Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1].RareCards);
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

    int ReturnEpicEnemyId(int _id)
    {
        List<int> numOfCard = new List<int>(this.ChestData[(Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1].EpicCards);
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

    int ReturnLegendaryEnemyId(int _id)
    {
        List<int> numOfCard = new List<int>(this.ChestData[(Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1].LegendCards);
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
    //int 1 wood 
    //2 silver
    //3 gold
    //4 magic
    public int GetResult(int result, bool isExcept = false, int idExcept = -1)
    {
        // Stays 0 when result is outside 1–4, since no case assigns it.
        int id = 0;
        // The plain path needs isExcept false and idExcept -1 together; here each rarity first
        // prefers a new card from the shop list.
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
            // The exclusion path hands the pick to
            // EnemyChestShopController.GetIDEnemyInChestExcept with the chest kind for the rarity,
            // passing idExcept through unchanged, so the ReturnXEnemyId(int) overloads above are
            // not reached from here.
            switch (result)
            {
                case 1:
                    id = Singleton<Gamemanager>.Instance.EnemyChestShopController.GetIDEnemyInChestExcept(RewardChest.KindOfChest.Wood, idExcept);
                    break;
                case 2:
                    id = Singleton<Gamemanager>.Instance.EnemyChestShopController.GetIDEnemyInChestExcept(RewardChest.KindOfChest.Silver, idExcept);
                    break;
                case 3:
                    id = Singleton<Gamemanager>.Instance.EnemyChestShopController.GetIDEnemyInChestExcept(RewardChest.KindOfChest.Gold, idExcept);
                    break;
                case 4:
                    id = Singleton<Gamemanager>.Instance.EnemyChestShopController.GetIDEnemyInChestExcept(RewardChest.KindOfChest.Magic, idExcept);
                    break;

            }
        }
        return id;
    }
}
