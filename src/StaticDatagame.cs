/*
 * Shared game constants and state: the PlayerPrefs keys of the saved game, the object tags, the
 * fund names of the store ("coins", "gems"), the size limits, and flags and counters that the
 * scenes share while the game runs.
 */
using System.Collections.Generic;

public static class StaticDatagame
{
    // Sizes: enemy ids run 1..MaxEnemyCount-1; levels 1..MaxMapCountInGame, ten to a map.
    public const int MaxEnemyCount = 20;
    public const int MaxMapCountInGame = 60;
    public const int MaxSlotBattleDeck = 6;

    // Fund names in the store, also the PlayerPrefs keys of the saved amounts.
    public const string Coin = "coins";
    public const string Gem = "gems";

    // PlayerPrefs keys.
    public const string CurrentLevel = "CurrentLevel";
    public const string MaxLevelMap = "MaxLevelMap";
    public const string LastMapIndex = "LastMapIndex";
    public const string CurrentRegion = "CurrentRegion";
    public const string CurrentRangeLevel = "CurrentRangeLevel";
    public const string UserLevel = "UserLevel";
    public const string UserCurrentExp = "UserCurrentExp";
    public const string UserExpNeedUpgrade = "UserExpNeedUpgrade";
    public const string Stamina = "Stamina";
    public const string EnemyLevel = "EnemyLevel";
    public const string Enemycard = "Enemycard";
    public const string EnemyMaxCount = "EnemyMaxCount";
    public const string EnemyCardStatus = "EnemyCardStatus";
    public const string StateCardInChest = "StateCardInChest";
    public const string StateCardInShop = "StateCardInShop";
    public const string SlotBattleDeck = "SlotBattleDeck";
    public const string BattleDeck = "BattleDeck";
    public const string NotiInShop = "NotiInShop";
    public const string NotiInUpgarde = "NotiInUpgarde";
    public const string NotiInArena = "NotiInArena";
    public const string StateGameForSale = "StateGameForSale";
    public const string IdCardAvaiableInShop = "IdCardAvaiableInShop";
    public const string IdCardNotAvaiableInShop = "IdCardNotAvaiableInShop";
    public const string CountCardNotAvaiable = "CountCardNotAvaiable";
    public const string TypeCardInShop = "TypeCardInShop";
    public const string LastIdSoldout = "LastIdSoldout";
    public const string Tutorials = "Tutorials";
    // The tutorial flag's key, and the suffix of the tutorial scenes ("Gameplay" + Tutorial).
    public const string Tutorial = "Tutorial";

    // Tags and texts.
    public const string TowerTag = "Tower";
    public const string BoxAttackTag = "BoxAttack";
    public const string DisplayLevel = "Lv.";

    // The lands a unit can stand on and target.
    public static List<string> Target = new List<string> { "Ground", "Fly" };

    // Shared state.
    public static bool IsCreatGuiController;
    public static bool IsGuest;
    public static bool IsPause;
    // No camera move is under way: the menu's tabs answer.
    public static bool IsFinishTouch = true;
    public static bool IsTouchInCard;
    public static bool IsInTouch;
    public static float ScaleTime = 1f;
    public static int LevelId;
    public static int CurrentMapIndex;
    public static int MaxMapIndex;
    public static int CurrentSlotBattleDeck;
    public static int CurrentRegionIndex;
    public static int CountNotiInShop;
    public static int CountNotiInUpgrade;
    public static int CountNotiInArena;
}
