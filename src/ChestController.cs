/*
 * Simulates repeated chest openings and tallies how many cards land in each slot of four rarity
 * arrays, printing every award. Start loads the drop table into ChestData and sizes common, rare,
 * epic and legendary from row 1's card lists. Each chest method then advances the shared level
 * counter and splits level + 4 cards across TurnCountToOpenCard turns. Each turn rolls a rarity
 * from that chest's row-1 ratios and hands it to GetResult(int, int, int), which adds the turn's
 * cards to the least-filled slot of that rarity. Start must run before any chest call or
 * ClearData.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;

[System.Serializable]
public class ChestController : MonoBehaviour
{
    //  Reference Section
    public Dictionary<int, ChestData> ChestData;

    //Value Section
    int level;
    //Common Section
    public int[] common;

    //Rare Section
    public int[] rare;

    //Epic Section
    public int[] epic;
    //Legendary Section
    public int[] legendary;

    /// <summary>
    /// Number of rolls each opening is split into; at 0 or below the chest methods roll nothing,
    /// though level still advances.
    /// </summary>
    public int TurnCountToOpenCard = 2;

    /// <summary>
    /// Every lookup here and in the chest methods uses key 1, so the loaded table must contain it
    /// or a KeyNotFoundException is thrown.
    /// </summary>
    void Start()
    {
        // ToDictionary throws ArgumentException if the reader yields the same key twice.
        ChestData = CSVReaderChestInfomation.Read("ChestData/ChestDropRate").ToDictionary(entry => entry.Key, entry => entry.Value);
        // An empty tier list leaves that array unallocated by this method, so awards to that tier
        // have no slot to pick from.
        if (ChestData[1].CommonCard.Count != 0)
        {
            common = new int[ChestData[1].CommonCard.Count];
        }

        if (ChestData[1].RareCard.Count != 0)
        {
            rare = new int[ChestData[1].RareCard.Count];
        }

        if (ChestData[1].EpicCard.Count != 0)
        {
            epic = new int[ChestData[1].EpicCard.Count];
        }

        if (ChestData[1].LegendaryCard.Count != 0)
        {
            legendary = new int[ChestData[1].LegendaryCard.Count];
        }
    }

    public void WoodChest()
    {
        // level is a field starting at 0 that all five chest methods share and ClearData never
        // resets, so the first opening of any kind uses 1.
        level += 1;
        // Total cards for this opening: 5 at level 1, 6 at level 2, and so on.
        int gotCardCount = (level + 4);

        //CommonSection
        int commonRangeI = (int)ChestData[1].CommonWoodChestRatio;
        //RareSection
        int rareRangeI = commonRangeI + (int)ChestData[1].RareWoodChestRatio;
        //EpicSection
        int epicRangeI = rareRangeI + (int)ChestData[1].EpicWoodChestRatio;
        //LegendarySection
        int legendaryRangeI = epicRangeI + (int)ChestData[1].LegendaryWoodChestRatio;

        // The ratios above were summed into running totals so each tier owns a band of the roll
        // range: ratios 60, 25, 10, 5 give thresholds 60, 85, 95, 100.
        int count;
        int result;
        for (int i = 0; i < TurnCountToOpenCard; i++)
        {
            // Divides the remaining cards evenly over the turns left, so integer remainders fall
            // to later turns and the turns add up to the starting total: with 5 cards and 2 turns,
            // turn 0 gets 5 / 2 = 2 and turn 1 gets the remaining 3.
            count = gotCardCount / (TurnCountToOpenCard - i);
            gotCardCount = gotCardCount - count;

            result = GetResult(commonRangeI, rareRangeI, epicRangeI, legendaryRangeI);
            // This is the three-argument overload, which applies the award; the two GetResult
            // overloads differ only by parameter count.
            GetResult(result, count, i);
        }
    }

    /// <summary>
    /// Maps one uniform roll in [0, legendaryRange) to tier 1–4 by testing the cumulative
    /// thresholds in order: with 60, 85, 95, 100, a roll of 72 fails the common test and returns 2.
    /// </summary>
    int GetResult(int commonRange, int rareRange, int epicRange, int legendaryRange)
    {
        // If every ratio is zero, Random.Range(0, 0) returns 0, no threshold exceeds it, and the
        // result is 4.
        int roll = UnityEngine.Random.Range(0, legendaryRange);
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
    /// <summary>
    /// Same flow as WoodChest using row 1's silver ratios.
    /// </summary>
    public void SilverChest()
    {
        level += 1;
        int gotCardCount = (level + 4);

        //CommonSection
        int commonRangeI = (int)ChestData[1].CommonSilverChestRatio;
        //RareSection
        int rareRangeI = commonRangeI + (int)ChestData[1].RareSilverChestRatio;
        //EpicSection
        int epicRangeI = rareRangeI + (int)ChestData[1].EpicSilverChestRatio;
        //LegendarySection
        int legendaryRangeI = epicRangeI + (int)ChestData[1].LegendarySilverChestRatio;

        int count;
        int result;
        for (int i = 0; i < TurnCountToOpenCard; i++)
        {
            count = gotCardCount / (TurnCountToOpenCard - i);
            gotCardCount = gotCardCount - count;

            result = GetResult(commonRangeI, rareRangeI, epicRangeI, legendaryRangeI);
            GetResult(result, count, i);
        }
    }
    /// <summary>
    /// Same flow as WoodChest using row 1's gold ratios.
    /// </summary>
    public void GoldChest()
    {
        level += 1;
        int gotCardCount = (level + 4);

        //CommonSection
        int commonRangeI = (int)ChestData[1].CommonGoldChestRatio;
        //RareSection
        int rareRangeI = commonRangeI + (int)ChestData[1].RareGoldChestRatio;
        //EpicSection
        int epicRangeI = rareRangeI + (int)ChestData[1].EpicGoldChestRatio;
        //LegendarySection
        int legendaryRangeI = epicRangeI + (int)ChestData[1].LegendaryGoldChestRatio;

        int count;
        for (int i = 0; i < TurnCountToOpenCard; i++)
        {
            count = gotCardCount / (TurnCountToOpenCard - i);
            gotCardCount = gotCardCount - count;

            int result = GetResult(commonRangeI, rareRangeI, epicRangeI, legendaryRangeI);
            GetResult(result, count, i);
        }
    }
    /// <summary>
    /// Same flow as WoodChest using row 1's magic ratios.
    /// </summary>
    public void MagicChest()
    {
        level += 1;
        int gotCardCount = (level + 4);

        //CommonSection
        int commonRangeI = (int)ChestData[1].CommonMagicChestRatio;
        //RareSection
        int rareRangeI = commonRangeI + (int)ChestData[1].RareMagicChestRatio;
        //EpicSection
        int epicRangeI = rareRangeI + (int)ChestData[1].EpicMagicChestRatio;
        //LegendarySection
        int legendaryRangeI = epicRangeI + (int)ChestData[1].LegendaryMagicChestRatio;

        int count;
        for (int i = 0; i < TurnCountToOpenCard; i++)
        {
            count = gotCardCount / (TurnCountToOpenCard - i);
            gotCardCount = gotCardCount - count;

            int result = GetResult(commonRangeI, rareRangeI, epicRangeI, legendaryRangeI);
            GetResult(result, count, i);
        }
    }
    /// <summary>
    /// Same flow as WoodChest using row 1's super magic ratios.
    /// </summary>
    public void SuperMagicChest()
    {
        level += 1;
        int gotCardCount = (level + 4);

        //CommonSection
        int commonRangeI = (int)ChestData[1].CommonSuperMagicChestRatio;
        //RareSection
        int rareRangeI = commonRangeI + (int)ChestData[1].RareSuperMagicChestRatio;
        //EpicSection
        int epicRangeI = rareRangeI + (int)ChestData[1].EpicSuperMagicChestRatio;
        //LegendarySection
        int legendaryRangeI = epicRangeI + (int)ChestData[1].LegendarySuperMagicChestRatio;

        int count;

        for (int i = 0; i < TurnCountToOpenCard; i++)
        {
            count = gotCardCount / (TurnCountToOpenCard - i);
            gotCardCount = gotCardCount - count;

            int result = GetResult(commonRangeI, rareRangeI, epicRangeI, legendaryRangeI);
            GetResult(result, count, i);
        }

    }

    public int ChooseEnemyID(int i)
    {
        int id = 0;

        return id;
    }

    /// <summary>
    /// Returns an index into common, not a card id: it picks uniformly among the slots holding the
    /// smallest tally, so awards spread evenly. For common = {3, 1, 1, 4}, slots 1 and 2 qualify
    /// and one is returned at random.
    /// </summary>
    public int ReturnCommonEnemyGetCard()
    {
        // The sorted copy only supplies the minimum in res[0]; common keeps its order so the
        // collected indices stay valid.
        int[] res = common.ToList().OrderBy(id => id).ToArray();
        List<int> numOfCard = new List<int>();

        for (int i = 0; i < res.Length; i++)
        {
            if (common[i] == res[0])
            {
                numOfCard.Add(i);
            }
        }

        // With an empty array numOfCard stays empty, Random.Range(0, 0) returns 0 and the lookup
        // throws ArgumentOutOfRangeException.
        return numOfCard[UnityEngine.Random.Range(0, numOfCard.Count)];
    }

    /// <summary>
    /// Rare counterpart of ReturnCommonEnemyGetCard, with the same least-filled rule.
    /// </summary>
    public int ReturnRareEnemyGetCard()
    {
        int[] res = rare.ToList().OrderBy(id => id).ToArray();
        List<int> numOfCard = new List<int>();

        for (int j = 0; j < res.Length; j++)
        {
            if (rare[j] == res[0])
            {
                numOfCard.Add(j);
            }
        }
        return numOfCard[UnityEngine.Random.Range(0, numOfCard.Count)];
    }

    /// <summary>
    /// Epic counterpart of ReturnCommonEnemyGetCard.
    /// </summary>
    public int ReturnEpicEnemyGetCard()
    {
        int[] res = epic.ToList().OrderBy(id => id).ToArray();
        List<int> numOfCard = new List<int>();

        for (int j = 0; j < res.Length; j++)
        {
            if (epic[j] == res[0])
            {
                numOfCard.Add(j);
            }
        }
        return numOfCard[UnityEngine.Random.Range(0, numOfCard.Count)];
    }

    /// <summary>
    /// Legendary counterpart of ReturnCommonEnemyGetCard.
    /// </summary>
    public int ReturnLegendaryEnemyGetCard()
    {
        int[] res = legendary.ToList().OrderBy(id => id).ToArray();
        List<int> numOfCard = new List<int>();

        for (int j = 0; j < res.Length; j++)
        {
            if (legendary[j] == res[0])
            {
                numOfCard.Add(j);
            }
        }
        return numOfCard[UnityEngine.Random.Range(0, numOfCard.Count)];
    }

    /// <summary>
    /// Applies one turn's roll: adds GotCardCount to the least-filled slot of the rolled tier and
    /// logs level, turn, tier and count. A result outside 1–4 matches no case and changes nothing.
    /// </summary>
    public void GetResult(int result, int GotCardCount, int i)
    {
        switch (result)
        {
            case 1:
                common[ReturnCommonEnemyGetCard()] += GotCardCount;
                print("level " + level + " turn " + i + " Common" + GotCardCount);
                break;
            case 2:
                rare[ReturnRareEnemyGetCard()] += GotCardCount;
                print("level " + level + " turn " + i + " Rare" + GotCardCount);
                break;
            case 3:
                epic[ReturnEpicEnemyGetCard()] += GotCardCount;
                print("level " + level + " turn " + i + " Epic" + GotCardCount);
                break;
            case 4:
                legendary[ReturnLegendaryEnemyGetCard()] += GotCardCount;
                print("level " + level + " turn " + i + " legend" + GotCardCount);
                break;
        }
    }

    /// <summary>
    /// Zeroes every slot of the four tallies so a new run starts from empty; array sizes and level
    /// are kept. Each array must be non-null or its Length access throws.
    /// </summary>
    public void ClearData()
    {
        for (int i = 0; i < common.Length; i++)
        {
            common[i] = 0;
        }
        for (int i = 0; i < rare.Length; i++)
        {
            rare[i] = 0;
        }
        for (int i = 0; i < epic.Length; i++)
        {
            epic[i] = 0;
        }
        for (int i = 0; i < legendary.Length; i++)
        {
            legendary[i] = 0;
        }
    }
}
