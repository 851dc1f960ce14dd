/*
 * Holds inspector-set starting values for a new player (coins, experience, level, gems, stamina,
 * battle deck, region and tutorial flags) and a list of chest rewards keyed by level. CheckLevel
 * tests whether a level has an entry and GetDataChestReward fetches it. Both scan the list in
 * order and stop at the first entry whose Level matches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InitialDataCreate : MonoBehaviour
{
    public List<int> IdEnemy;
    public int Coin;
    public int Exp;
    public int Level;

    public int Gem;
    public int Stamina;
    public int InitSlotBattle;
    public List<int> BattleDeckId;
    public List<DataChestReward> ListDataChestReward;
    public int RangeActive = 11;
    public bool IsResetData;
    [HideInInspector] public bool IsTutorial;
    public bool IsSkipTutorial;

    public int CurrentRegion;

    /// <summary>
    /// One chest reward entry. The constructor stores the list arguments as given, so the caller's
    /// list objects are shared rather than copied.
    /// </summary>
    [Serializable]
    public class DataChestReward
    {
        public int Level;
        public List<int> EnemyIds;
        public int CountCardReward;
        public List<int> Coins;
        public List<int> Exps;
        public int Gem;

        public DataChestReward(int level, List<int> enemyIds, int countCardReward, List<int> coins, List<int> exps,
            int gem)
        {
            Level = level;
            EnemyIds = enemyIds;
            CountCardReward = countCardReward;
            Coins = coins;
            Exps = exps;
            Gem = gem;
        }

        public int GetIdEnemy(int index)
        {
            // Indexes EnemyIds directly, so an index outside 0..Count-1 throws
            // ArgumentOutOfRangeException.
            return EnemyIds[index];
        }
    }

    public bool CheckLevel(int level)
    {
        foreach (var item in ListDataChestReward)
        {
            if (item.Level == level) return true;
        }

        return false;
    }

    public DataChestReward GetDataChestReward(int level)
    {
        foreach (var item in ListDataChestReward)
        {
            if (item.Level == level) return item;
        }

        // Returns null when no entry has this level, so callers need CheckLevel or a null test
        // first.
        return null;
    }

    public void InitListDataChestReward(List<DataChestReward> listDataChestRewards)
    {
        // Replaces the list with new entry objects, but each entry still refers to the same
        // EnemyIds, Coins and Exps lists as its source.
        ListDataChestReward = new List<DataChestReward>();
        for (int i = 0; i < listDataChestRewards.Count; i++)
        {
            var itemNew = new DataChestReward(listDataChestRewards[i].Level,
                listDataChestRewards[i].EnemyIds,
                listDataChestRewards[i].CountCardReward,
                listDataChestRewards[i].Coins,
                listDataChestRewards[i].Exps,
                listDataChestRewards[i].Gem);
            ListDataChestReward.Add(itemNew);
        }
    }


    [Serializable]
    public class DataBoss
    {
        public int IndexMap;
        public int IndexBoss;
        public Vector3 Offset;

        public DataBoss(int indexMap, int indexBoss, Vector3 offset)
        {
            this.IndexMap = indexMap;
            this.IndexBoss = indexBoss;
            this.Offset = offset;
        }
    }
}
