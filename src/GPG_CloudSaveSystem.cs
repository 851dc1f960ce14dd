/*
 * Saves the player's game (a SaveDataBundle that Gamemanager.InitDataBundleToSave fills) on this
 * device with SaveLoadBinaryController (Play Games' cloud is not rebuilt here); on sign-in,
 * LoadFromCloud restores it.
 * Gamemanager.cloudSaveSystem and Instance are the same component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds one bundle in m_currentSaveBundle, which both methods share: SaveToCloud writes whatever
/// the field holds, so it must be filled before the call. LoadFromCloud replaces the field with the
/// stored bundle and then has Gamemanager accept the player's data.
/// </summary>
public class GPG_CloudSaveSystem : Singleton<GPG_CloudSaveSystem>
{
    /// <summary>
    /// The bundle last filled for saving or last loaded; each save writes it as it is at that
    /// moment.
    /// </summary>
    public SaveDataBundle m_currentSaveBundle;

    public void SaveToCloud()
    {
        // The device save runs whether or not the player is signed in; the check below only logs.
        SaveLoadBinaryController.Save(m_currentSaveBundle);
        if (!Social.localUser.authenticated)
        {
            Debug.Log("Cloud save skipped: not signed in to Play Games");
        }
    }

    /// <summary>A signed-in player's saved game: the bundle saved with this game, written back into the saved state.</summary>
    public void LoadFromCloud()
    {
        // The field is set before AcceptDataUser runs, so any read of this bundle during that call
        // sees the loaded data and not the earlier one.
        m_currentSaveBundle = SaveLoadBinaryController.Load();
        Singleton<Gamemanager>.Instance.AcceptDataUser();
    }

    /// <summary>
    /// Marked serializable so the binary save can write it; EnemyUserData, held in cardCollection,
    /// carries the same attribute.
    /// </summary>
    [Serializable]
    public class SaveDataBundle
    {
        public int userLevel;
        public int currentExpUserLevel;
        public int expNeedUpgradeUserLevel;
        public int coinUser;
        public int gemUser;
        public int arenaPointUser;
        public int maxSlotBattleDeck;
        public int maxEnemyCount;
        public int currentBattleDeck;
        public Dictionary<int, List<int>> battleDeck;
        public Dictionary<int, EnemyUserData> cardCollection;
        public List<int> cardNotbeFound;
        public List<int> enemyCardLevel;
        public List<int> stateMap;
        public int currentRegion;
        public int maxLevelMap;
        public int currentLevelMap;
        public bool isMusic;
        public bool isSoundSfx;

        /// <summary>
        /// The lists and dictionaries are kept by reference, not copied, so changing them after the
        /// bundle is built also changes what the next save writes.
        /// </summary>
        public SaveDataBundle(int userLevel, int currentExpUserLevel, int expNeedUpgradeUserLevel, int coinUser, int gemUser,
            int arenaPointUser, int maxSlotBattleDeck, int maxEnemyCount, int currentBattleDeck,
            Dictionary<int, List<int>> battleDeck, Dictionary<int, EnemyUserData> cardCollection, List<int> cardNotbeFound,
            List<int> enemyCardLevel, List<int> stateMap, int currentRegion, int maxLevelMap, int currentLevelMap,
            bool isMusic, bool isSoundSfx)
        {
            this.userLevel = userLevel;
            this.currentExpUserLevel = currentExpUserLevel;
            this.expNeedUpgradeUserLevel = expNeedUpgradeUserLevel;
            this.coinUser = coinUser;
            this.gemUser = gemUser;
            this.arenaPointUser = arenaPointUser;
            this.maxSlotBattleDeck = maxSlotBattleDeck;
            this.maxEnemyCount = maxEnemyCount;
            this.currentBattleDeck = currentBattleDeck;
            this.battleDeck = battleDeck;
            this.cardCollection = cardCollection;
            this.cardNotbeFound = cardNotbeFound;
            this.enemyCardLevel = enemyCardLevel;
            this.stateMap = stateMap;
            this.currentRegion = currentRegion;
            this.maxLevelMap = maxLevelMap;
            this.currentLevelMap = currentLevelMap;
            this.isMusic = isMusic;
            this.isSoundSfx = isSoundSfx;
        }
    }
}
