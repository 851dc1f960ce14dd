/*
 * The player's state while the game runs: user level and experience, current and highest map level,
 * stamina, coins and gems, the cards found (by enemy id) and the ids not found yet, and the three battle
 * decks (deck number -> enemy id per slot) with the one in use. LoadingController and
 * Gamemanager.AcceptDataUser build it from PlayerPrefs; the card and experience changes made here are
 * written back under the same PlayerPrefs keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UserData
{
    public int LevelUserInfomation;
    public int CurrentExp;
    public int ExpNeedUpgrade;
    public int CurrentLevel;
    public int MaxLevelMap;
    public int Stamina;
    public int Coin;
    public int Gem;
    public Dictionary<int, EnemyUserData> EnemyUserData;
    public int CurrentBattleDeck;
    public Dictionary<int, List<int>> BattleDeck;
    public List<int> CardNotBeFound;

    // Both callers pass the map index (CurrentLevel / 10) as currentMap; nothing reads it back.
    public UserData(int levelUser, int currentExp, int expNeedUpgrade, int currentLevel, int maxLevelMap, int stamina, int coin, int gem,
        Dictionary<int, EnemyUserData> enemyUserData, int currentBattleDeck, int currentMap, Dictionary<int, List<int>> battleDeck, List<int> cardNotBeFound)
    {
        LevelUserInfomation = levelUser;
        CurrentExp = currentExp;
        ExpNeedUpgrade = expNeedUpgrade;
        CurrentLevel = currentLevel;
        MaxLevelMap = maxLevelMap;
        Stamina = stamina;
        Coin = coin;
        Gem = gem;
        EnemyUserData = enemyUserData;
        CurrentBattleDeck = currentBattleDeck;
        BattleDeck = battleDeck;
        CardNotBeFound = cardNotBeFound;
    }

    public bool IsNewcard(int enemyId)
    {
        return !EnemyUserData.ContainsKey(enemyId);
    }

    // A card found for the first time starts at level 1 with the cards just won.
    public void AddNewCard(int enemyId, int count)
    {
        EnemyUserData.Add(enemyId, new EnemyUserData(enemyId, 1, count, Singleton<Gamemanager>.Instance.Enemydata[enemyId].Type));
        CardNotBeFound.Remove(enemyId);
        Singleton<Gamemanager>.Instance.Level[enemyId - 1] = 1;
        SaveCard(enemyId);
    }

    public void UpdateData(int enemyId, int count)
    {
        EnemyUserData[enemyId].EnemyCard += count;
        SaveCard(enemyId);
    }

    public void UpdateData(int enemyId, int level, int currentCard)
    {
        EnemyUserData[enemyId].EnemyLevel = level;
        EnemyUserData[enemyId].EnemyCard = currentCard;
        SaveCard(enemyId);
    }

    void SaveCard(int enemyId)
    {
        PlayerPrefs.SetInt(StaticDatagame.EnemyLevel + enemyId, EnemyUserData[enemyId].EnemyLevel);
        PlayerPrefs.SetInt(StaticDatagame.Enemycard + enemyId, EnemyUserData[enemyId].EnemyCard);
    }

    public int GetEnemyId(int slot)
    {
        return BattleDeck[CurrentBattleDeck][slot];
    }

    public void UpdateCardBattleDeck(int slot, int enemyId)
    {
        BattleDeck[CurrentBattleDeck][slot] = enemyId;
    }

    public bool IsInBattleDeck(int enemyId)
    {
        return BattleDeck[CurrentBattleDeck].Contains(enemyId);
    }

    // Data/DataExp gives, for each user level, the experience that the next level needs; the last level there is the highest.
    public void UpdateExp(int exp)
    {
        var levels = Singleton<Gamemanager>.Instance.DataTowers;
        CurrentExp += exp;
        while (CurrentExp >= ExpNeedUpgrade && levels.ContainsKey(LevelUserInfomation + 1))
        {
            CurrentExp -= ExpNeedUpgrade;
            LevelUserInfomation++;
            ExpNeedUpgrade = levels[LevelUserInfomation].ExpUpgrade;
        }
        PlayerPrefs.SetInt(StaticDatagame.UserLevel, LevelUserInfomation);
        PlayerPrefs.SetInt(StaticDatagame.UserCurrentExp, CurrentExp);
        PlayerPrefs.SetInt(StaticDatagame.UserExpNeedUpgrade, ExpNeedUpgrade);
    }
}
