/*
 * Picks which card id a reward chest hands out and tracks how often each card has been picked.
 * Each row of DataEnemyInChestShop names up to four card ids, one per tier, with a rate list per
 * tier; a per-card state saved in PlayerPrefs selects the entry of that list now in use. InitData
 * must run first: SetupState loads the states, CaculateTotalRate sums each tier's current rates,
 * and CaculateRateOfEnemy turns those rates into percentages. Each draw rebuilds the percentages,
 * picks an id, advances its state and resums the totals, so later draws see the changed rates.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EnemyInChestShopController : MonoBehaviour
{
    /// <summary>
    /// Rows keyed by an int; it must be filled before InitData, because every method reads it.
    /// </summary>
    public Dictionary<int, EnemyInChestShopData> DataEnemyInChestShop = new Dictionary<int, EnemyInChestShopData>();

    /// <summary>
    /// Card id to an index into that card's tier rate list; SetupState fills it and
    /// EditStateEnemyInChest moves it forward.
    /// </summary>
    public Dictionary<int, int> StateEnemyInChestForRate;

    /// <summary>
    /// Four sums of each card's current rate, in the order common, rare, epic and legendary; they
    /// are the denominators for the percentages.
    /// </summary>
    public List<int> TotalRates;
    /// <summary>
    /// Per-tier maps from card id to its share of the tier total in percent; they are rebuilt at
    /// the start of each draw.
    /// </summary>
    private Dictionary<int, double> CurrentRateEnemyCommon;
    private Dictionary<int, double> CurrentRateEnemyRare;
    private Dictionary<int, double> CurrentRateEnemyEpic;
    private Dictionary<int, double> CurrentRateEnemyLegendary;

    /// <summary>
    /// Reads the saved state of each nonzero card id from PlayerPrefs under StateCardInChest plus
    /// the id, getting 0 when nothing is saved; an id of 0 means the row has no card in that tier.
    /// Dictionary.Add throws if the same id appears twice, in any row or tier, so ids must be
    /// unique across the table.
    /// </summary>
    public void SetupState()
    {
        StateEnemyInChestForRate = new Dictionary<int, int>();
        // The order rows are read in does not change the result, since each id maps to its own
        // state.
        foreach (var itData in DataEnemyInChestShop.Keys)
        {
            if (DataEnemyInChestShop[itData].IdCommon != 0)
            {
                StateEnemyInChestForRate.Add(DataEnemyInChestShop[itData].IdCommon,PlayerPrefs.GetInt(StaticDatagame.StateCardInChest+DataEnemyInChestShop[itData].IdCommon));
            }
            if (DataEnemyInChestShop[itData].IdRare != 0)
            {
                StateEnemyInChestForRate.Add(DataEnemyInChestShop[itData].IdRare,PlayerPrefs.GetInt(StaticDatagame.StateCardInChest+DataEnemyInChestShop[itData].IdRare));
            }
            if (DataEnemyInChestShop[itData].IdEpic != 0)
            {
                StateEnemyInChestForRate.Add(DataEnemyInChestShop[itData].IdEpic,PlayerPrefs.GetInt(StaticDatagame.StateCardInChest+DataEnemyInChestShop[itData].IdEpic));
            }
            if (DataEnemyInChestShop[itData].IdLegendary != 0)
            {
                StateEnemyInChestForRate.Add(DataEnemyInChestShop[itData].IdLegendary,PlayerPrefs.GetInt(StaticDatagame.StateCardInChest+DataEnemyInChestShop[itData].IdLegendary));
            }
        }
    }

    /// <summary>
    /// Resets the sums, then for each row adds the rate at each card's current state to that tier's
    /// slot. For example, a row with IdCommon 5 in state 1 and RateCommonReduction [50, 30, 10]
    /// adds 30 to TotalRates[0]; each state must be a valid index into its list.
    /// </summary>
    public void CaculateTotalRate()
    {
        // The four zeros must exist first so the += below can index slots 0 to 3.
        TotalRates = new List<int>();
        for (int i = 0; i < 4; i++)
        {
            TotalRates.Add(0);
        }

        foreach (var itRow in DataEnemyInChestShop.Keys)
        {
            // The inner scan finds, for each tier, the one id equal to the row's id, so each card
            // adds its rate once.
            foreach (var itCardId in StateEnemyInChestForRate.Keys)
            {
                if (DataEnemyInChestShop[itRow].IdCommon == itCardId)
                {
                    TotalRates[0] += DataEnemyInChestShop[itRow].RateCommonReduction[StateEnemyInChestForRate[itCardId]];
                }
                if (DataEnemyInChestShop[itRow].IdRare == itCardId)
                {
                    TotalRates[1] += DataEnemyInChestShop[itRow].RateRareReduction[StateEnemyInChestForRate[itCardId]];
                }
                if (DataEnemyInChestShop[itRow].IdEpic == itCardId)
                {
                    TotalRates[2] += DataEnemyInChestShop[itRow].RateEpicReduction[StateEnemyInChestForRate[itCardId]];
                }
                if (DataEnemyInChestShop[itRow].IdLegendary == itCardId)
                {
                    TotalRates[3] += DataEnemyInChestShop[itRow].RateLegendaryReduction[StateEnemyInChestForRate[itCardId]];
                }
            }
        }
    }

    /// <summary>
    /// Divides each card's current rate by its tier total and scales it to a percent; with common
    /// rates 30 and 10 the total is 40, giving 75 and 25. The values are cast to float before
    /// dividing, so a tier total of 0 gives NaN or infinity rather than an exception. It reads
    /// TotalRates as the last CaculateTotalRate left them.
    /// </summary>
    void CaculateRateOfEnemy()
    {
        CurrentRateEnemyCommon = new Dictionary<int, double>();
        CurrentRateEnemyRare = new Dictionary<int, double>();
        CurrentRateEnemyEpic = new Dictionary<int, double>();
        CurrentRateEnemyLegendary = new Dictionary<int, double>();

        foreach (var itRow in DataEnemyInChestShop.Keys)
        {
            foreach (var itCardId in StateEnemyInChestForRate.Keys)
            {
                if (DataEnemyInChestShop[itRow].IdCommon == itCardId)
                {
                    // Add cannot clash here, because SetupState already required ids to be unique
                    // across tiers.
                    CurrentRateEnemyCommon.Add(DataEnemyInChestShop[itRow].IdCommon, (float)DataEnemyInChestShop[itRow].RateCommonReduction[StateEnemyInChestForRate[itCardId]] / (float)TotalRates[0] * 100f);
                }
                if (DataEnemyInChestShop[itRow].IdRare == itCardId)
                {
                    CurrentRateEnemyRare.Add(DataEnemyInChestShop[itRow].IdRare, (float)DataEnemyInChestShop[itRow].RateRareReduction[StateEnemyInChestForRate[itCardId]] / (float)TotalRates[1] * 100f);
                }
                if (DataEnemyInChestShop[itRow].IdEpic == itCardId)
                {
                    CurrentRateEnemyEpic.Add(DataEnemyInChestShop[itRow].IdEpic, (float)DataEnemyInChestShop[itRow].RateEpicReduction[StateEnemyInChestForRate[itCardId]] / (float)TotalRates[2] * 100f);
                }
                if (DataEnemyInChestShop[itRow].IdLegendary == itCardId)
                {
                    CurrentRateEnemyLegendary.Add(DataEnemyInChestShop[itRow].IdLegendary, (float)DataEnemyInChestShop[itRow].RateLegendaryReduction[StateEnemyInChestForRate[itCardId]] / (float)TotalRates[3] * 100f);
                }
            }
        }
    }

    /// <summary>
    /// Order matters: the totals need the states, and the percentages need the totals.
    /// </summary>
    public void InitData()
    {
        SetupState();
        CaculateTotalRate();
        CaculateRateOfEnemy();
    }

    /// <summary>
    /// Maps the chest kind to a tier (Wood common, Silver rare, Gold epic, Magic legendary) and
    /// returns -1 for SuperMagic or an empty tier. Ids are sorted by percentage, highest first, and
    /// RandomMaxSpecal draws a value bounded by 0 and the top percentage. The loop then walks up
    /// from the lowest percentage and takes the first id whose percentage is at least that value.
    /// With A 60, B 30, C 10 and a draw of 25, C fails and B is chosen.
    /// </summary>
    public int GetIDEnemyInChest(RewardChest.KindOfChest kindOfChest)
    {
        // Rebuilds the percentages from the totals that EditStateEnemyInChest left after the
        // previous draw.
        CaculateRateOfEnemy();
        float randomValue = 0;
        switch (kindOfChest)
        {
            case RewardChest.KindOfChest.Wood:
                List<int> listSortedCommon = CurrentRateEnemyCommon.OrderByDescending(p => p.Value).Select(p => p.Key).ToList();
                // An empty tier skips the draw, leaves 0, and falls through to the break and -1.
                randomValue = listSortedCommon.Count > 0 ? UltiGenerics.RandomMaxSpecal(0, (float)CurrentRateEnemyCommon[listSortedCommon[0]]) : 0f;
                if (listSortedCommon.Count > 0)
                {
                    // Walking from the end starts at the lowest percentage, so a small draw lands
                    // on a low-percentage card and only larger draws reach the higher ones.
                    for (int i = listSortedCommon.Count-1; i >= 0; i--)
                    {
                        // This scan only locates the key equal to the current sorted id, so each
                        // pass of the outer loop tests one id.
                        foreach (var item in CurrentRateEnemyCommon.Keys)
                        {
                            if (item == listSortedCommon[i]&& randomValue <= CurrentRateEnemyCommon[item])
                            {
                                // When other ids share exactly the same percentage, one of them is
                                // picked at random through GetRandomItemInList, so ties are not
                                // settled by sort order.
                                List<int> listItemsHaveSamePercent = CheckIsExistInDictionary(CurrentRateEnemyCommon[item],CurrentRateEnemyCommon);
                                if (listItemsHaveSamePercent.Count>1)
                                {
                                    // The state of the randomly picked tie id is advanced, not the
                                    // state of item.
                                    int id = UltiGenerics.GetRandomItemInList(listItemsHaveSamePercent);
                                    EditStateEnemyInChest(id,kindOfChest);
                                    return id;
                                }
                                EditStateEnemyInChest(item,kindOfChest);
                                return item;
                            }
                        }
                    }
                    // Reached only if no percentage reaches the drawn value; the id with the
                    // highest percentage is returned.
                    EditStateEnemyInChest(listSortedCommon[0],kindOfChest);
                    return listSortedCommon[0];
                }
                break;
            case RewardChest.KindOfChest.Silver:
                // The Silver, Gold and Magic cases repeat the Wood logic on the rare, epic and
                // legendary maps.
                List<int> listSortedRate = CurrentRateEnemyRare.OrderByDescending(p => p.Value).Select(p => p.Key).ToList();
                randomValue = listSortedRate.Count > 0 ? UltiGenerics.RandomMaxSpecal(0, (float)CurrentRateEnemyRare[listSortedRate[0]]) : 0f;
                if (listSortedRate.Count > 0)
                {
                    for (int i = listSortedRate.Count-1; i >= 0; i--)
                    {
                        foreach (var item in CurrentRateEnemyRare.Keys)
                        {
                            if (item == listSortedRate[i]&& randomValue <= CurrentRateEnemyRare[item])
                            {
                                List<int> listItemsHaveSamePercent = CheckIsExistInDictionary(CurrentRateEnemyRare[item],CurrentRateEnemyRare);
                                if (listItemsHaveSamePercent.Count>1)
                                {
                                    int id = UltiGenerics.GetRandomItemInList(listItemsHaveSamePercent);
                                    EditStateEnemyInChest(id,kindOfChest);
                                    return id;
                                }
                                EditStateEnemyInChest(item,kindOfChest);
                                return item;
                            }
                        }
                    }
                    EditStateEnemyInChest(listSortedRate[0],kindOfChest);
                    return listSortedRate[0];
                }
                break;
            case RewardChest.KindOfChest.Gold:
                List<int> listSortedEpic = CurrentRateEnemyEpic.OrderByDescending(p => p.Value).Select(p => p.Key).ToList();
                randomValue = listSortedEpic.Count > 0 ? UltiGenerics.RandomMaxSpecal(0, (float)CurrentRateEnemyEpic[listSortedEpic[0]]) : 0f;
                if (listSortedEpic.Count > 0)
                {
                    for (int i = listSortedEpic.Count-1; i >= 0; i--)
                    {
                        foreach (var item in CurrentRateEnemyEpic.Keys)
                        {
                            if (item == listSortedEpic[i]&& randomValue <= CurrentRateEnemyEpic[item])
                            {
                                List<int> listItemsHaveSamePercent = CheckIsExistInDictionary(CurrentRateEnemyEpic[item],CurrentRateEnemyEpic);
                                if (listItemsHaveSamePercent.Count>1)
                                {
                                    int id = UltiGenerics.GetRandomItemInList(listItemsHaveSamePercent);
                                    EditStateEnemyInChest(id,kindOfChest);
                                    return id;
                                }
                                EditStateEnemyInChest(item,kindOfChest);
                                return item;
                            }
                        }
                    }
                    EditStateEnemyInChest(listSortedEpic[0],kindOfChest);
                    return listSortedEpic[0];
                }
                break;
            case RewardChest.KindOfChest.Magic:
                List<int> listSortedLegendary = CurrentRateEnemyLegendary.OrderByDescending(p => p.Value).Select(p => p.Key).ToList();
                randomValue = listSortedLegendary.Count > 0 ? UltiGenerics.RandomMaxSpecal(0, (float)CurrentRateEnemyLegendary[listSortedLegendary[0]]) : 0f;
                if (listSortedLegendary.Count > 0)
                {
                    for (int i = listSortedLegendary.Count-1; i >= 0; i--)
                    {
                        foreach (var item in CurrentRateEnemyLegendary.Keys)
                        {
                            if (item == listSortedLegendary[i]&& randomValue <= CurrentRateEnemyLegendary[item])
                            {
                                List<int> listItemsHaveSamePercent = CheckIsExistInDictionary(CurrentRateEnemyLegendary[item],CurrentRateEnemyLegendary);
                                if (listItemsHaveSamePercent.Count>1)
                                {
                                    int id = UltiGenerics.GetRandomItemInList(listItemsHaveSamePercent);
                                    EditStateEnemyInChest(id,kindOfChest);
                                    return id;
                                }
                                EditStateEnemyInChest(item,kindOfChest);
                                return item;
                            }
                        }
                    }
                    EditStateEnemyInChest(listSortedLegendary[0],kindOfChest);
                    return listSortedLegendary[0];
                }
                break;
            case RewardChest.KindOfChest.SuperMagic:
                break;
        }
        return -1;
    }
    
    /// <summary>
    /// Same tiered pick as GetIDEnemyInChest, but _idExcept is left out. The excluded id is removed
    /// from the sorted list, so the outer loop never tests it, and from each tie list. If it was
    /// the tier's only card, the list is empty and -1 is returned.
    /// </summary>
    public int GetIDEnemyInChestExcept(RewardChest.KindOfChest kindOfChest, int _idExcept)
    {
        CaculateRateOfEnemy();
        // RandomMaxTwice takes no arguments, so the draw is not scaled to this tier's percentages;
        // if it is above every remaining percentage, the loop finds nothing and the top remaining
        // id is returned after it.
        float randomValue = UltiGenerics.RandomMaxTwice();
        switch (kindOfChest)
        {
            case RewardChest.KindOfChest.Wood:
                List<int> listSortedCommon = CurrentRateEnemyCommon.OrderByDescending(p => p.Value).Select(p => p.Key).ToList();
                // Remove deletes only the first match; dictionary keys are unique, so that match
                // is the only one.
                if (UltiGenerics.ExistIdInList(_idExcept, listSortedCommon))
                {
                    listSortedCommon.Remove(_idExcept);
                }

                if (listSortedCommon.Count > 0)
                {
                    for (int i = listSortedCommon.Count-1; i >= 0; i--)
                    {
                        foreach (var item in CurrentRateEnemyCommon.Keys)
                        {
                            if (item == listSortedCommon[i]&& randomValue <= CurrentRateEnemyCommon[item])
                            {
                                List<int> listItemsHaveSamePercent = CheckIsExistInDictionary(CurrentRateEnemyCommon[item],CurrentRateEnemyCommon);
                                // If the removal leaves a single tie, that tie is item itself,
                                // which is returned below.
                                listItemsHaveSamePercent.Remove(_idExcept);
                                if (listItemsHaveSamePercent.Count>1)
                                {
                                    int id = UltiGenerics.GetRandomItemInList(listItemsHaveSamePercent);
                                    EditStateEnemyInChest(id,kindOfChest);
                                    return id;
                                }
                                EditStateEnemyInChest(item,kindOfChest);
                                return item;
                            }
                        }
                    }
                    EditStateEnemyInChest(listSortedCommon[0],kindOfChest);
                    return listSortedCommon[0];
                }
                break;
            case RewardChest.KindOfChest.Silver:
                List<int> listSortedRate = CurrentRateEnemyRare.OrderByDescending(p => p.Value).Select(p => p.Key).ToList();
                if (UltiGenerics.ExistIdInList(_idExcept, listSortedRate))
                {
                    listSortedRate.Remove(_idExcept);
                }
                if (listSortedRate.Count > 0)
                {
                    for (int i = listSortedRate.Count-1; i >= 0; i--)
                    {
                        foreach (var item in CurrentRateEnemyRare.Keys)
                        {
                            if (item == listSortedRate[i]&& randomValue <= CurrentRateEnemyRare[item])
                            {
                                List<int> listItemsHaveSamePercent = CheckIsExistInDictionary(CurrentRateEnemyRare[item],CurrentRateEnemyRare);
                                listItemsHaveSamePercent.Remove(_idExcept);
                                if (listItemsHaveSamePercent.Count>1)
                                {
                                    int id = UltiGenerics.GetRandomItemInList(listItemsHaveSamePercent);
                                    EditStateEnemyInChest(id,kindOfChest);
                                    return id;
                                }
                                EditStateEnemyInChest(item,kindOfChest);
                                return item;
                            }
                        }
                    }
                    EditStateEnemyInChest(listSortedRate[0],kindOfChest);
                    return listSortedRate[0];
                }
                break;
            case RewardChest.KindOfChest.Gold:
                List<int> listSortedEpic = CurrentRateEnemyEpic.OrderByDescending(p => p.Value).Select(p => p.Key).ToList();
                if (UltiGenerics.ExistIdInList(_idExcept, listSortedEpic))
                {
                    listSortedEpic.Remove(_idExcept);
                }
                if (listSortedEpic.Count > 0)
                {
                    for (int i = listSortedEpic.Count-1; i >= 0; i--)
                    {
                        foreach (var item in CurrentRateEnemyEpic.Keys)
                        {
                            if (item == listSortedEpic[i]&& randomValue <= CurrentRateEnemyEpic[item])
                            {
                                List<int> listItemsHaveSamePercent = CheckIsExistInDictionary(CurrentRateEnemyEpic[item],CurrentRateEnemyEpic);
                                listItemsHaveSamePercent.Remove(_idExcept);
                                if (listItemsHaveSamePercent.Count>1)
                                {
                                    int id = UltiGenerics.GetRandomItemInList(listItemsHaveSamePercent);
                                    EditStateEnemyInChest(id,kindOfChest);
                                    return id;
                                }
                                EditStateEnemyInChest(item,kindOfChest);
                                return item;
                            }
                        }
                    }
                    EditStateEnemyInChest(listSortedEpic[0],kindOfChest);
                    return listSortedEpic[0];
                }
                break;
            case RewardChest.KindOfChest.Magic:
                List<int> listSortedLegendary = CurrentRateEnemyLegendary.OrderByDescending(p => p.Value).Select(p => p.Key).ToList();
                if (UltiGenerics.ExistIdInList(_idExcept, listSortedLegendary))
                {
                    listSortedLegendary.Remove(_idExcept);
                }
                if (listSortedLegendary.Count > 0)
                {
                    for (int i = listSortedLegendary.Count-1; i >= 0; i--)
                    {
                        foreach (var item in CurrentRateEnemyLegendary.Keys)
                        {
                            if (item == listSortedLegendary[i]&& randomValue <= CurrentRateEnemyLegendary[item])
                            {
                                List<int> listItemsHaveSamePercent = CheckIsExistInDictionary(CurrentRateEnemyLegendary[item],CurrentRateEnemyLegendary);
                                listItemsHaveSamePercent.Remove(_idExcept);
                                if (listItemsHaveSamePercent.Count>1)
                                {
                                    int id = UltiGenerics.GetRandomItemInList(listItemsHaveSamePercent);
                                    EditStateEnemyInChest(id,kindOfChest);
                                    return id;
                                }
                                EditStateEnemyInChest(item,kindOfChest);
                                return item;
                            }
                        }
                    }
                    EditStateEnemyInChest(listSortedLegendary[0],kindOfChest);
                    return listSortedLegendary[0];
                }
                break;
            case RewardChest.KindOfChest.SuperMagic:
                break;
        }
        return -1;
    }

    /// <summary>
    /// Moves a picked card to the next entry of its tier's rate list and stops at the last entry:
    /// with 3 entries, state 0 becomes 1, 1 becomes 2, and 2 stays 2. totalState comes from
    /// scanning for the row whose id in the chest's tier matches; callers pass ids taken from that
    /// tier's map, so a row is found.
    /// </summary>
    void EditStateEnemyInChest(int _itemId,RewardChest.KindOfChest kindChest)
    {
        int currentState = 0;
        int totalState = 0;
        // The dictionary indexer throws KeyNotFoundException for an id that SetupState never
        // loaded.
        currentState = StateEnemyInChestForRate[_itemId];
        switch (kindChest)
        {
            case RewardChest.KindOfChest.Wood:
                foreach (var itId in DataEnemyInChestShop.Keys)
                {
                    if (DataEnemyInChestShop[itId].IdCommon == _itemId)
                    {
                        totalState = DataEnemyInChestShop[itId].RateCommonReduction.Count;
                    }
                }
                break;
            case RewardChest.KindOfChest.Silver:
                foreach (var itId in DataEnemyInChestShop.Keys)
                {
                    if (DataEnemyInChestShop[itId].IdRare == _itemId)
                    {
                        totalState = DataEnemyInChestShop[itId].RateRareReduction.Count;
                    }
                }
                break;
            case RewardChest.KindOfChest.Gold:
                foreach (var itId in DataEnemyInChestShop.Keys)
                {
                    if (DataEnemyInChestShop[itId].IdEpic == _itemId)
                    {
                        totalState = DataEnemyInChestShop[itId].RateEpicReduction.Count;
                    }
                }
                break;
            case RewardChest.KindOfChest.Magic:
                foreach (var itId in DataEnemyInChestShop.Keys)
                {
                    if (DataEnemyInChestShop[itId].IdLegendary == _itemId)
                    {
                        totalState = DataEnemyInChestShop[itId].RateLegendaryReduction.Count;
                    }
                }
                break;
            case RewardChest.KindOfChest.SuperMagic:
                break;
        }

        if (totalState-1 > currentState)
        {
            currentState++;
        }
        else
        {
            currentState = totalState - 1;
        }
        
        // Saves the new state so it lasts across sessions, updates the copy in memory and resums
        // the totals; the percentages are rebuilt only at the start of the next draw.
        PlayerPrefs.SetInt(StaticDatagame.StateCardInChest+_itemId,currentState);
        StateEnemyInChestForRate[_itemId] = currentState;
        CaculateTotalRate();
    }

    /// <summary>
    /// Returns every key whose value is exactly equal to rate; when rate comes from the same map,
    /// the list always holds at least the key it came from.
    /// </summary>
    private List<int> CheckIsExistInDictionary(double rate, Dictionary<int, double> dictionaryRate)
    {
        List<int> listItem = new List<int>();
        foreach (var item in dictionaryRate.Keys)
        {
            if (dictionaryRate[item] == rate)
            {
                listItem.Add(item);
            }
        }

        return listItem;
    }
}
