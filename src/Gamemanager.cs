/*
 * Keeps the game's loaded tables and battle state in one object that survives scene loads, and
 * runs battles from them. Awake reads the CSV tables once: coin upgrades, enemies, enemy levels,
 * towers, chests and skills. It also creates the Ground and Fly lists in EnemyDataPosition and
 * PlayerDataPosition. A battle needs a filled Gameplan (LoadDataLevel or LoadDataLevelIntro),
 * towers from StartGame or StartTutorial, and then StartGamePlan, whose PlayTurn chain spends
 * EnergyEnemy to spawn enemies through CreatGameObject; Clear empties the lists afterwards. Those
 * lists feed the freeze, hide and spell-targeting helpers, while the shop, chest, save and
 * tutorial-scene methods read and write UserData and PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MEC;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Derives from Singleton&lt;Gamemanager&gt;, so other classes reach it through
/// Singleton&lt;Gamemanager&gt;.Instance. Many methods here also go through that property to read
/// this class's own fields.
/// </summary>
public class Gamemanager : Singleton<Gamemanager>
{
    // Setting Position Charater In Map
    public Vector3 OffsetPositionPlayerFollowTower;
    /// <summary>
    /// Subtracted in x and y from TowerEnemyStart in LoadTowerData to give StartPointEnemy; the
    /// player offset above is instead added to TowerPlayerStart to give StartPointPlayer.
    /// </summary>
    public Vector3 OffsetPositionEnemyFollowTower;

    #region DataRunInGame(Level, Ads, Skill, CoinBoss)

    /// <summary>
    /// Enemy ids spawned by CreatGameObject in the current battle, one entry per spawn, so repeats
    /// are kept. StartGame replaces it with an empty list, and CheckExistInBattle and
    /// GetCountIdExistInBattle search it.
    /// </summary>
    private List<int> idBattleEnemy;

    /// <summary>
    /// Player-side counterpart of idBattleEnemy, filled by the player branch of CreatGameObject and
    /// emptied by StartGame.
    /// </summary>
    private List<int> idBattlePlayer;

    [Header("Ads")]
    public bool IsShowAdsWhenClearBattle = false;

    [HideInInspector]
    public bool IsDefeat;

    // Set Define Down And Up Position;
    [Header("Normalize")]
    public float newPosisitonBottom;
    /// <summary>
    /// With newPosisitonBottom, bounds the random downward shift CreatGameObject gives a unit whose
    /// id is already on the field. newRangeBottom and newRangeTop bound the random amount it
    /// multiplies by the count of that id already present.
    /// </summary>
    public float newPositionTop;
    public float newRangeBottom;
    public float newRangeTop;

    public List<int> IdBattleEnemy
    {
        get
        {
            return idBattleEnemy;
        }

        set
        {
            idBattleEnemy = value;
        }
    }

    public List<int> IdBattlePlayer
    {
        get
        {
            return idBattlePlayer;
        }

        set
        {
            idBattlePlayer = value;
        }
    }

    /// <summary>
    /// Overrides the Singleton Awake without calling it. Here the frame rate comes from
    /// TargetFrame, the object is kept across scene loads, and Initialization reads every table and
    /// builds the position lists.
    /// </summary>
    protected override void Awake()
    {
        Application.targetFrameRate = TargetFrame;
        DontDestroyOnLoad(this.gameObject);
        Initialization();
    }

    public GameObject TowerPlayer, TowerEnemy;

    /// <summary>
    /// Indexed through UltiGenerics.GetPrefabBoss over DataBosss when StartGame sets up the first
    /// tutorial battle; the same helper family supplies the boss offset.
    /// </summary>
    public GameObject[] BossPrefabs;

    public List<InitialDataCreate.DataBoss> DataBosss;

    /// <summary>
    /// Indexed by enemy id minus one, so id 1 spawns element 0. Yoffset uses the same indexing, so
    /// both arrays must cover every id that can be spawned.
    /// </summary>
    public GameObject[] CharacterPrefabs;

    public Sprite[] IconEnemy;

    public Sprite IconBlackEnemy;

    public Sprite[] IconEnemyLock;

    public Sprite[] TypeCardBG;

    public Sprite[] TypeCardBG2ForShop;

    /// <summary>
    /// Per-id offset at index enemy id minus one; each spawn method adds it to both the y and the z
    /// of the spawn point.
    /// </summary>
    public float[] Yoffset;

    /// <summary>
    /// Key of the ground lists in both position dictionaries. Towers are registered only under this
    /// key. A unit's CharacterLand must equal this or Flyname to be registered.
    /// </summary>
    public readonly string GroundName = "Ground";
    public readonly string Flyname = "Fly";

    /// <summary>
    /// Default spawn points only; LoadTowerData, run during Awake, overwrites both from the tower
    /// start positions and the follow offsets.
    /// </summary>
    public Vector3 StartPointPlayer = new Vector3(-25.8f, -3.5f, 0f);
    public Vector3 StartPointEnemy = new Vector3(25.8f, 3.5f, 0f);

    /// <summary>
    /// Tower spawn positions used by StartGame and StartTutorial, and the base from which
    /// LoadTowerData derives the unit start points.
    /// </summary>
    public Vector3 TowerEnemyStart = new Vector3(31f, -5f, 0f);
    public Vector3 TowerPlayerStart = new Vector3(-31f, -5f, 0f);

    /// <summary>
    /// Units on the map per side, keyed by GroundName and Flyname. SetUp adds both keys; the tower
    /// setup and the spawn methods add transforms. Clear empties the lists without destroying the
    /// objects.
    /// </summary>
    public Dictionary<string, List<Transform>> EnemyDataPosition = new Dictionary<string, List<Transform>>();
    public Dictionary<string, List<Transform>> PlayerDataPosition = new Dictionary<string, List<Transform>>();

    #endregion

    #region Initialize Data

    /// <summary>
    /// Enemy definitions keyed by enemy id. Supplies Mana for PlayTurn, Type for coin and card
    /// lookups, and the attack, movement and skill values copied into CharacterData.
    /// </summary>
    public Dictionary<int, Enemydata> Enemydata;

    public Dictionary<int, NameEnemyData> NameEnemydata;

    public List<GamePlan> Gameplan;

    /// <summary>
    /// Its ChestData is filled by LoadCardRewardLevel, and ReturnIDKindOfChest draws card ids from
    /// it for level chests.
    /// </summary>
    public ChestRewardController ChestData;

    /// <summary>
    /// Receives DataChestInShop in LoadDataChestInShop; ReturnIDKindOfChestShop draws shop chest
    /// ids from it.
    /// </summary>
    public ChestShopController ChestShopData;

    public EnemyInChestShopController EnemyChestShopController;

    public CardInShopController CardShopData;

    /// <summary>
    /// Card level per enemy id at index id minus one. Player spawns read their level here, and
    /// AcceptDataUser replaces the whole array from the save bundle.
    /// </summary>
    public int[] Level;

    public UserData UserData;

    /// <summary>
    /// Originally data readed from file csv.
    /// </summary>
    public Dictionary<int, List<EnemyLevelData>> DatalevelEnemy = new Dictionary<int, List<EnemyLevelData>>();

    /// <summary>
    /// Originally data readed from file csv.
    /// </summary>
    public Dictionary<int, TowerData> DataTowers = new Dictionary<int, TowerData>();

    /// <summary>
    /// Originally data custom for Tutorial.
    /// </summary>
    public Dictionary<int, TowerData> DataTowersTutorial = new Dictionary<int, TowerData>();

    /// <summary>
    /// Originally data readed from file csv.
    /// </summary>
    public Dictionary<int, CSVReaderTowerEnemyData.LevelTowerEnemy> LevelTowerEnemyGameplan = new Dictionary<int, CSVReaderTowerEnemyData.LevelTowerEnemy>();

    /// <summary>
    /// Originally data readed from file csv.
    /// </summary>
    public Dictionary<int, RewardChestData> DataCoinRewards = new Dictionary<int, RewardChestData>();

    /// <summary>
    /// Originally data readed from file csv.
    /// </summary>
    public Dictionary<int, RewardChestData> DataExpRewards = new Dictionary<int, RewardChestData>();

    /// <summary>
    /// Originally data readed from file csv.
    /// </summary>
    public Dictionary<string, List<CoinUpgradeData>> CoinUpgradeData = new Dictionary<string, List<CoinUpgradeData>>();

    /// <summary>
    /// Originally data readed from file csv.
    /// </summary>
    public Dictionary<int, SkillDataCsv> DataSkillInfos = new Dictionary<int, SkillDataCsv>();

    /// <summary>
    /// Originally data readed from file csv.
    /// </summary>
    public Dictionary<int, CoinGemInChestShopData> DataCoinGemInChestShop = new Dictionary<int, CoinGemInChestShopData>();

    /// <summary>
    /// Originally data readed from file csv.
    /// </summary>
    public Dictionary<int, ChestInShopData> DataChestInShop = new Dictionary<int, ChestInShopData>();

    /// <summary>
    /// Originally data readed from file csv.
    /// </summary>
    public Dictionary<int, CardInShopData> DataCardInShop = new Dictionary<int, CardInShopData>();

    /// <summary>
    /// Energy the enemy side spends on spawns; PlayTurn subtracts each planned enemy's Mana from it
    /// and waits while it is too low.
    /// </summary>
    [HideInInspector]
    public int EnergyEnemy;

    [HideInInspector]
    public GameObject towerEnemy;
    [HideInInspector]
    public GameObject towerPlayer;
    /// <summary>
    /// One state value per map. AcceptDataUser restores it from the save bundle and
    /// InitDataBundleToSave saves it. AcceptDataUser also mirrors the first MaxMapCountInGame
    /// entries into PlayerPrefs.
    /// </summary>
    [HideInInspector]
    public List<int> StateMaps;

    public GPG_CloudSaveSystem cloudSaveSystem;

    #endregion Initialize Data End

    #region Load Data And Save Data

    /// <summary>
    /// Holds ListDataChestReward, which the chest reward methods fill per level, and
    /// IsSkipTutorial, which CheckTutorial and CreatGameObject consult.
    /// </summary>
    public InitialDataCreate InitialData;

    public TutorialController Tutorial;

    [HideInInspector]
    public int RangeActiveRegion = 11;

    /// <summary>
    /// Number of cards LoadCardRewardData draws into a level chest.
    /// </summary>
    public int CountCardInChest = 0;

    [Header("Setting Chest")]
    public int BottomSumCardReward;
    /// <summary>
    /// With BottomSumCardReward, added to level / 10 to form the random card-count range of each
    /// chest entry built in SetupDataChest.
    /// </summary>
    public int TopSumCardReward;

    [Header("Music Tutorial")]
    public AudioClip clipTutorial;

    /// <summary>
    /// Weights read by AiActiveSpellForEnemy. The Tank, Range and Fly rates are stacked into
    /// cumulative thresholds, so only their sizes relative to one another change the odds.
    /// </summary>
    [Header("Setting Rate Spell For Enemy")]
    [Range(0, 100)]
    public float RateSelectTank = 0;
    [Range(0, 100)]
    public float RateSelectRange = 0;
    [Range(0, 100)]
    public float RateSelectCrowd = 0;
    [Range(0, 100)]
    public float RateSelectFly = 0;

    [Header("Setting Count Card In Chest In Shop")]
    public int MaxCardInchestFree;
    public int MaxCardInchestRare;
    public int MaxCardInchestEpic;
    public int MaxCardInchestLegend;

    #region Render Game

    /// <summary>
    /// Applied to Application.targetFrameRate in Awake.
    /// </summary>
    public int TargetFrame = 60;

    #endregion

    /// <summary>
    /// Clip played by PlayAudioBuyInShop at _volumeClipBuyInShop through PlayAudio.
    /// </summary>
    public AudioClip _audioClipBuyInShop;

    public float _volumeClipBuyInShop = 0.6f;

    public int RangeShowIntitialAds = 3;

    /// <summary>
    /// Id all Card Enemy in Chest Shop
    /// </summary>
    [HideInInspector]
    public List<int> IdEnemyForChestInShop;

    /// <summary>
    /// Quatity for Every Card Enemy
    /// </summary>
    [HideInInspector]
    public Dictionary<int, int> CountEnemyForChestInShop;

    /// <summary>
    /// List coin reward for every Chest
    /// </summary>
    [HideInInspector]
    public List<int> CoinForChestShop;

    /// <summary>
    /// List Gem Reward for every Chest
    /// </summary>
    [HideInInspector]
    public List<int> GemsForChestShop;

    [HideInInspector]
    public bool CheckInitAgain = false;

    /// <summary>
    /// Set by StartGamePlan and reset by Clear.
    /// </summary>
    [HideInInspector]
    public bool IsStartGPforTutorial;

    /// <summary>
    /// While true, a pending PlayTurn idles one frame at a time before its delay starts.
    /// </summary>
    [HideInInspector]
    public bool IsPauseGamePlan;

    /// <summary>
    /// Open Chest Shop success and show coin, gem is times
    /// </summary>
    public void InitDataChestInShop()
    {
        // Also runs during Initialization. Coin and gem values load first, then the chest table,
        // then the enemy rate table for the tier of the saved MaxLevelMap;
        // LoadDataEnemyInChestShop turns that level into the tier.
        LoadDataCoinGemInChestShop();
        LoadDataChestInShop();
        LoadDataEnemyInChestShop(PlayerPrefs.GetInt(StaticDatagame.MaxLevelMap));
    }

    /// <summary>
    /// Open Card Shop success
    /// </summary>
    public void InitDataCardInShop()
    {
        LoadDataCardInShop();
    }

    // Status

    public void RemoveStatus(EnemyStates.CharacterStatus status, Character _char)
    {
        // Guarded by CheckStatus, so a status that is not present leaves the collection untouched.
        if (CheckStatus(status, _char))
        {
            _char.Data.Status.Remove(status);
        }
    }

    /// <summary>
    /// Adds a status only when it is not already present, which keeps each status at most once in
    /// the collection; an empty collection takes the status directly.
    /// </summary>
    public void AddStatus(EnemyStates.CharacterStatus status, Character _char)
    {
        if (_char.Data.Status == null)
        {
            _char.Data.Status.Add(status);
            return;
        }
        else if (_char.Data.Status.Count == 0)
        {
            _char.Data.Status.Add(status);
            return;
        }
        else
        {
            // Iterates a ToArray copy; a match returns early without adding anything.
            foreach (var statuscurent in _char.Data.Status.ToArray())
            {
                if (statuscurent == status)
                {
                    return;
                }
            }
            _char.Data.Status.Add(status);
            return;
        }
    }

    public bool CheckStatus(EnemyStates.CharacterStatus status, Character _char)
    {
        // Linear search over a ToArray copy of the status collection, true on the first equal
        // value.
        foreach (var statuscurent in _char.Data.Status.ToArray())
        {
            if (statuscurent == status)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Any kind other than Enemy searches the player list. Both lists stay null until StartGame
    /// creates them.
    /// </summary>
    public bool CheckExistInBattle(CharacterData.KindOfEnemy _kindEnemy,int _idEnemy)
    {
        if (_kindEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (var idenemy in IdBattleEnemy)
            {
                if (idenemy == _idEnemy)
                {
                    return true;
                }
            }
            return false;
        }
        else
        {
            foreach (var idplayer in IdBattlePlayer)
            {
                if (idplayer == _idEnemy)
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Counts repeats of an id in that side's list. CreatGameObject calls this before recording the
    /// new spawn, so the second unit of an id sees 1 and the third sees 2.
    /// </summary>
    public int GetCountIdExistInBattle(CharacterData.KindOfEnemy _kindEnemy, int _idEnemy)
    {
        int count = 0;
        if (_kindEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (var idenemy in IdBattleEnemy)
            {
                if (idenemy == _idEnemy)
                {
                    count++;
                }
            }
            return count;
        }
        else
        {
            foreach (var idplayer in IdBattlePlayer)
            {
                if (idplayer == _idEnemy)
                {
                    count++;
                }
            }
            return count;
        }
    }

    // TestMode Only
    [ContextMenu("LEVEL 10")]
    private void TEST10()
    {
        // Editor context-menu helpers; they write MaxLevelMap to PlayerPrefs only, leaving
        // UserData as it is until something reads the pref again.
        PlayerPrefs.SetInt(StaticDatagame.MaxLevelMap, 10);
    }

    [ContextMenu("LEVEL 20")]
    private void TEST20()
    {
        PlayerPrefs.SetInt(StaticDatagame.MaxLevelMap, 20);
    }

    [ContextMenu("LEVEL 30")]
    private void TEST30()
    {
        PlayerPrefs.SetInt(StaticDatagame.MaxLevelMap, 30);
    }

    [ContextMenu("MenuTutorial")]
    private void ToMenuTutorial()
    {
        // Loads the tutorial menu scene through LoadSceneByName, which also hooks background music
        // to the load.
        LoadSceneByName("MenuTutorial");
    }

    // Animation
    public bool CheckExistAniamtion(string nameAnimation, AnimationController _aniamtionController)
    {
        // Exact, case-sensitive string match against the controller's AnimationName entries.
        foreach (var animation in _aniamtionController.AnimationName)
        {
            if (animation == nameAnimation)
            {
                return true;
            }
        }
        return false;
    }

    public int GetIndexAnimationSpine(string nameAniamtion, Spine.Unity.SkeletonAnimation _skeleton)
    {
        // Walks the skeleton's animation list by index, calling GetSkeletonData(true) on each
        // pass. A name that is not found yields 0, the first animation, so a miss looks the same
        // as a match at index 0.
        for (int i = 0; i < _skeleton.skeletonDataAsset.GetSkeletonData(true).animations.Items.Length; i++)
        {
            if (_skeleton.skeletonDataAsset.GetSkeletonData(true).animations.Items[i].name == nameAniamtion)
            {
                return i;
            }
        }
        return 0;
    }

    public float GetDurationAnimation(string animationName, AnimationController _animationController)
    {
        // AnimationName and AnimationDuration are read as parallel arrays by the same index; an
        // absent name returns 0.
        for (int i = 0; i < _animationController.AnimationName.Length; i++)
        {
            if (_animationController.AnimationName[i] == animationName)
            {
                return _animationController.AnimationDuration[i];
            }
        }
        return 0;
    }

    public float GetDurationAnimation(string animationName, Spine.Unity.SkeletonAnimation _skeleton)
    {
        // Divides the clip duration by playback speed: 1.2 s at timeScale 2 gives 0.6 s. An
        // unknown name falls back to the duration at index 0, and timeScale 0 gives Infinity from
        // float division.
        int id = GetIndexAnimationSpine(animationName, _skeleton);
        return _skeleton.skeletonDataAsset.GetSkeletonData(true).animations.Items[id].duration / _skeleton.timeScale;
    }

    /// <summary>
    ///  Get tranform of Tower follow kindEnemy
    /// </summary>
    /// <param name="_kindEnemy"></param>
    /// <returns></returns>
    public Transform GetTowerTranform(CharacterData.KindOfEnemy _kindEnemy)
    {
        if (_kindEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            // For an Enemy the player-side tower is returned, and for a Player the enemy-side one,
            // so the result is always the opposing tower. Only the Ground lists are searched,
            // where the tower setup registers towers, and null comes back when no transform
            // carries the tower tag.
            foreach (var playerEnemy in PlayerDataPosition[GroundName].ToArray())
            {
                if (playerEnemy.gameObject.tag == StaticDatagame.TowerTag)
                {
                    return playerEnemy;
                }
            }
        }
        else if (_kindEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (var enemy in EnemyDataPosition[GroundName].ToArray())
            {
                if (enemy.gameObject.tag == StaticDatagame.TowerTag)
                {
                    return enemy;
                }
            }
        }
        return null;
    }

    public void FrozenAllMap()
    {
        // Every key in StaticDatagame.Target must exist in both position dictionaries. Every
        // non-tower unit must carry FrozenControllerCharacter, which is activated here with
        // 10000f.
        foreach (var target in StaticDatagame.Target)
        {
            foreach (var transform in PlayerDataPosition[target])
            {
                if (transform.gameObject.tag != StaticDatagame.TowerTag)
                {
                    transform.GetComponent<FrozenControllerCharacter>().Active(10000f);
                }
            }
            foreach (var transform in EnemyDataPosition[target])
            {
                if (transform.gameObject.tag != StaticDatagame.TowerTag)
                {
                    transform.GetComponent<FrozenControllerCharacter>().Active(10000f);
                }
            }
        }
    }

    #region Pool

    public void ReleaseCharacter(List<Transform> _transforms)
    {
        // Null entries are skipped. For units whose FrozenControllerCharacter is running, T is set
        // to 10000f, the same value FrozenAllMap passes to Active.
        foreach (var _tranform in _transforms)
        {
            if (_tranform != null)
            {
                if (_tranform.GetComponent<FrozenControllerCharacter>().IsRunning)
                {
                    _tranform.GetComponent<FrozenControllerCharacter>().T = 10000f;
                }
            }
        }
    }

    public void ReleaseAllMap()
    {
        // Same update as ReleaseCharacter, applied to every non-tower unit of both sides in the
        // Target lists, without the null check.
        foreach (var target in StaticDatagame.Target)
        {
            foreach (var transform in PlayerDataPosition[target])
            {
                if (transform.gameObject.tag != StaticDatagame.TowerTag)
                {
                    if (transform.GetComponent<FrozenControllerCharacter>().IsRunning)
                    {
                        transform.GetComponent<FrozenControllerCharacter>().T = 10000f;
                    }
                }
            }
            foreach (var transform in EnemyDataPosition[target])
            {
                if (transform.gameObject.tag != StaticDatagame.TowerTag)
                {
                    if (transform.GetComponent<FrozenControllerCharacter>().IsRunning)
                    {
                        transform.GetComponent<FrozenControllerCharacter>().T = 10000f;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Release Pool and Except Character
    /// </summary>
    public void ReleaseAllMap(Transform transformA, Transform transformB)
    {
        foreach (var target in StaticDatagame.Target)
        {
            // Units equal to transformA or transformB keep their current freeze state, on either
            // side.
            foreach (var transform in PlayerDataPosition[target])
            {
                if (transform.gameObject.tag != StaticDatagame.TowerTag && transform != transformA && transform != transformB)
                {
                    if (transform.GetComponent<FrozenControllerCharacter>().IsRunning)
                    {
                        transform.GetComponent<FrozenControllerCharacter>().T = 10000f;
                    }
                }
            }
            foreach (var transform in EnemyDataPosition[target])
            {
                if (transform.gameObject.tag != StaticDatagame.TowerTag && transform != transformA && transform != transformB)
                {
                    if (transform.GetComponent<FrozenControllerCharacter>().IsRunning)
                    {
                        transform.GetComponent<FrozenControllerCharacter>().T = 10000f;
                    }
                }
            }
        }
    }

    public void HideCharacterInMap(Transform _tranformCharacter)
    {
        // Turns off rendering and 2D collision and hides the health bar; the unit needs all three
        // components. ShowCharacterInMap restores only the renderer and collider, not the health
        // bar.
        _tranformCharacter.GetComponent<MeshRenderer>().enabled = false;
        _tranformCharacter.GetComponent<BoxCollider2D>().enabled = false;
        _tranformCharacter.GetComponent<HealthBar>().HideHeathBar();
    }

    public void ShowCharacterInMap(Transform _tranformCharacter)
    {
        _tranformCharacter.GetComponent<MeshRenderer>().enabled = true;
        _tranformCharacter.GetComponent<BoxCollider2D>().enabled = true;
    }

    public void HidenCharaterExcept(Transform tranformA, Transform tranformB)
    {
        foreach (var target in StaticDatagame.Target)
        {
            // tranformA is spared only among player units and tranformB only among enemy units;
            // towers are skipped on both sides.
            foreach (var transform in PlayerDataPosition[target])
            {
                if (transform.gameObject.tag != StaticDatagame.TowerTag && transform != tranformA)
                {
                    HideCharacterInMap(transform);
                }
            }
            foreach (var transform in EnemyDataPosition[target])
            {
                if (transform.gameObject.tag != StaticDatagame.TowerTag && transform != tranformB)
                {
                    HideCharacterInMap(transform);
                }
            }
        }
    }

    public void ShowCharaterAllMap()
    {
        foreach (var target in StaticDatagame.Target)
        {
            // Unlike the hide path, no tower filter applies here, so towers also get their
            // renderer and collider enabled.
            foreach (var transform in PlayerDataPosition[target])
            {
                ShowCharacterInMap(transform);
            }
            foreach (var transform in EnemyDataPosition[target])
            {
                ShowCharacterInMap(transform);
            }
        }
    }

    public void TurnOffHitAttackAllMap()
    {
        foreach (var target in StaticDatagame.Target)
        {
            foreach (var transform in PlayerDataPosition[target])
            {
                // For units with ThunderLightningSkillController, deactivates the first child
                // under its EndLightning transform when that transform has children.
                if (transform.GetComponent<ThunderLightningSkillController>())
                {
                    var _tranform = transform.GetComponent<ThunderLightningSkillController>().EndLightning.transform;
                    if (_tranform != null)
                    {
                        if (_tranform.childCount > 0)
                        {
                            _tranform.GetChild(0).gameObject.SetActive(false);
                        }
                    }
                }
            }
            foreach (var transform in EnemyDataPosition[target])
            {
                if (transform.GetComponent<ThunderLightningSkillController>())
                {
                    var _tranform = transform.GetComponent<ThunderLightningSkillController>().EndLightning.transform;
                    if (_tranform != null)
                    {
                        if (_tranform.childCount > 0)
                        {
                            _tranform.GetChild(0).gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    public bool ExistInBattleCard(int _id)
    {
        // Searches only the active deck, the BattleDeck entry at CurrentBattleDeck.
        foreach (var idcard in Singleton<Gamemanager>.Instance.UserData.BattleDeck[Singleton<Gamemanager>.Instance.UserData.CurrentBattleDeck])
        {
            if (_id == idcard)
            {
                return true;
            }
        }
        return false;
    }

    #endregion

    #region Audio

    /// <summary>
    /// Play Audio At Point Position
    /// </summary>
    /// <param name="clip"></param>
    /// <param name="volume"></param>
    /// <param name="_position"></param>
    /// <param name="isLoop"></param>
    public void PlayAudio(AudioClip clip, float volume, Vector3 _position, bool isLoop = false)
    {
        // A null clip plays nothing and leaves the volume as it is.
        if (clip != null)
        {
            // SfxVolume is changed on the shared SoundManager, and a MEC delayed call puts the
            // earlier value back after clip.length seconds.
            float previousVolume = SoundManager.Instance.SfxVolume;
            SoundManager.Instance.SfxVolume = volume;
            SoundManager.Instance.PlaySound(clip, _position, isLoop);

            Timing.CallDelayed(clip.length, delegate ()
            {
                SoundManager.Instance.SfxVolume = previousVolume;
            });
        }
    }

    /// <summary>
    /// Play Sound Buy In Shop
    /// </summary>
    /// <param name="_position"></param>
    public void PlayAudioBuyInShop(Vector3 _position)
    {
        Singleton<Gamemanager>.Instance.PlayAudio(_audioClipBuyInShop, _volumeClipBuyInShop, _position);
    }

    #endregion

    #region SAVE SYSTEM

    public void InitDataBundleToSave()
    {
        // Snapshots user level and exp, SIS fund balances, deck, card collections, card levels,
        // map states, region and sound toggles into a new bundle on cloudSaveSystem.
        // AcceptDataUser reads fields of the same bundle type back.
        Singleton<Gamemanager>.Instance.cloudSaveSystem.m_currentSaveBundle = new GPG_CloudSaveSystem.SaveDataBundle(Singleton<Gamemanager>.Instance.UserData.LevelUserInfomation,
                                                                                                                    Singleton<Gamemanager>.Instance.UserData.CurrentExp,
                                                                                                                    Singleton<Gamemanager>.Instance.UserData.ExpNeedUpgrade,
                                                                                                                    SIS.DBManager.GetFunds(StaticDatagame.Coin),
                                                                                                                    SIS.DBManager.GetFunds(StaticDatagame.Gem),
                                                                                                                    0,
                                                                                                                    StaticDatagame.MaxSlotBattleDeck,
                                                                                                                    StaticDatagame.MaxEnemyCount,
                                                                                                                    Singleton<Gamemanager>.Instance.UserData.CurrentBattleDeck,
                                                                                                                    Singleton<Gamemanager>.Instance.UserData.BattleDeck,
                                                                                                                    Singleton<Gamemanager>.Instance.UserData.EnemyUserData,
                                                                                                                    Singleton<Gamemanager>.Instance.UserData.CardNotBeFound,
                                                                                                                    Singleton<Gamemanager>.Instance.Level.ToList(),
                                                                                                                    Singleton<Gamemanager>.Instance.StateMaps,
                                                                                                                    StaticDatagame.CurrentRegionIndex,
                                                                                                                    Singleton<Gamemanager>.Instance.UserData.MaxLevelMap,
                                                                                                                    Singleton<Gamemanager>.Instance.UserData.CurrentLevel,
                                                                                                                    SoundManager.Instance.MusicOn,
                                                                                                                    SoundManager.Instance.SfxOn);
    }

    public void AcceptDataUser()
    {
        // Does nothing when no bundle is loaded. Otherwise PlayerPrefs are written first and
        // UserData is rebuilt by reading those prefs back, so the stored and in-memory values
        // agree.
        if (cloudSaveSystem.m_currentSaveBundle != null)
        {
            PlayerPrefs.SetInt(StaticDatagame.UserLevel, cloudSaveSystem.m_currentSaveBundle.userLevel);
            PlayerPrefs.SetInt(StaticDatagame.UserCurrentExp, cloudSaveSystem.m_currentSaveBundle.currentExpUserLevel);
            PlayerPrefs.SetInt(StaticDatagame.UserExpNeedUpgrade, cloudSaveSystem.m_currentSaveBundle.expNeedUpgradeUserLevel);
            PlayerPrefs.SetInt(StaticDatagame.CurrentLevel, cloudSaveSystem.m_currentSaveBundle.currentLevelMap);
            PlayerPrefs.SetInt(StaticDatagame.MaxLevelMap, cloudSaveSystem.m_currentSaveBundle.maxLevelMap);
            PlayerPrefs.SetInt(StaticDatagame.Stamina, cloudSaveSystem.m_currentSaveBundle.arenaPointUser);
            PlayerPrefs.SetInt(StaticDatagame.Coin, cloudSaveSystem.m_currentSaveBundle.coinUser);
            PlayerPrefs.SetInt(StaticDatagame.Gem, cloudSaveSystem.m_currentSaveBundle.gemUser);
            PlayerPrefs.SetInt(StaticDatagame.BattleDeck, cloudSaveSystem.m_currentSaveBundle.currentBattleDeck);

            // The value passed after the battle deck index is CurrentLevel / 10 in integer
            // division; for example, level 27 gives 2.
            Singleton<Gamemanager>.Instance.UserData = new UserData(PlayerPrefs.GetInt(StaticDatagame.UserLevel),
                                                                   PlayerPrefs.GetInt(StaticDatagame.UserCurrentExp),
                                                                   PlayerPrefs.GetInt(StaticDatagame.UserExpNeedUpgrade),
                                                                   PlayerPrefs.GetInt(StaticDatagame.CurrentLevel),
                                                                   PlayerPrefs.GetInt(StaticDatagame.MaxLevelMap),
                                                                   PlayerPrefs.GetInt(StaticDatagame.Stamina),
                                                                   PlayerPrefs.GetInt(StaticDatagame.Coin),
                                                                   PlayerPrefs.GetInt(StaticDatagame.Gem),
                                                                   cloudSaveSystem.m_currentSaveBundle.cardCollection,
                                                                   PlayerPrefs.GetInt(StaticDatagame.BattleDeck),
                                                                   PlayerPrefs.GetInt(StaticDatagame.CurrentLevel) / 10,
                                                                   cloudSaveSystem.m_currentSaveBundle.battleDeck,
                                                                   cloudSaveSystem.m_currentSaveBundle.cardNotbeFound);

            // Needs the rebuilt UserData: recomputes ExpNeedUpgrade from DataTowers for the
            // restored user level, replacing the value just taken from the bundle.
            Singleton<Gamemanager>.Instance.UpdateInfomationUser();

            // The bundle's per-enemy card levels become Level, indexed by enemy id minus one.
            Singleton<Gamemanager>.Instance.Level = cloudSaveSystem.m_currentSaveBundle.enemyCardLevel.ToArray();

            // For each card in the collection, stores Level[EnemyId - 1] under EnemyLevel plus the
            // id; for example, id 4 stores Level[3]. The level list must cover every collected id.
            foreach (var key in cloudSaveSystem.m_currentSaveBundle.cardCollection.Keys)
            {
                PlayerPrefs.SetInt(StaticDatagame.EnemyLevel + cloudSaveSystem.m_currentSaveBundle.cardCollection[key].EnemyId,
                                   Singleton<Gamemanager>.Instance.Level[cloudSaveSystem.m_currentSaveBundle.cardCollection[key].EnemyId - 1]);
            }

            // A fresh list is filled from the bundle rather than pointing StateMaps at the
            // bundle's own list.
            Singleton<Gamemanager>.Instance.StateMaps = new List<int>();

            foreach (var statemap in cloudSaveSystem.m_currentSaveBundle.stateMap)
            {
                Singleton<Gamemanager>.Instance.StateMaps.Add(statemap);
            }

            // Writes a pref under CurrentLevel plus the index for each of the first
            // MaxMapCountInGame map states, so StateMaps needs at least that many entries.
            for (int i = 0; i < StaticDatagame.MaxMapCountInGame; i++)
            {
                PlayerPrefs.SetInt(StaticDatagame.CurrentLevel + i, Singleton<Gamemanager>.Instance.StateMaps[i]);
            }

            PlayerPrefs.SetInt(StaticDatagame.CurrentRegion, cloudSaveSystem.m_currentSaveBundle.currentRegion);

            // Each sound toggle goes to SoundManager and to its MusicState or SfxState pref as On
            // or Off.
            SoundManager.Instance.MusicOn = cloudSaveSystem.m_currentSaveBundle.isMusic;
            if (SoundManager.Instance.MusicOn)
            {
                PlayerPrefs.SetString("MusicState", "On");
            }
            else
            {
                PlayerPrefs.SetString("MusicState", "Off");
            }

            SoundManager.Instance.SfxOn = cloudSaveSystem.m_currentSaveBundle.isSoundSfx;
            if (SoundManager.Instance.SfxOn)
            {
                PlayerPrefs.SetString("SfxState", "On");
            }
            else
            {
                PlayerPrefs.SetString("SfxState", "Off");
            }
            PlayerPrefs.SetInt("FirstLogin_1", 1);
        }
    }

    #endregion

    #endregion Load Data And Save Data End

    #region Initialize and Setup

    /// <summary>
    /// Must run before any transform is registered, because it creates the Ground and Fly lists for
    /// both sides. A second call would throw, since Dictionary.Add rejects an existing key.
    /// </summary>
    private void SetUp()
    {
        EnemyDataPosition.Add(GroundName, new List<Transform>());
        EnemyDataPosition.Add(Flyname, new List<Transform>());

        PlayerDataPosition.Add(GroundName, new List<Transform>());
        PlayerDataPosition.Add(Flyname, new List<Transform>());
    }

    /// <summary>
    /// Called from Awake. Order matters: SetupDataChest sizes its list from DataCoinRewards, so
    /// LoadCoinRewardLevel must run before it, and LoadTowerData is what sets the unit start
    /// points.
    /// </summary>
    private void Initialization()
    {
        // Init Coin Upgrade
        CoinUpgradeData.Add("Common", ReadCSVCoinUpgrade.Read("CoinUpgarde/Common"));
        // These four keys are the rarity names GetCoinTarget looks up with an enemy's Type; a Type
        // outside them throws KeyNotFoundException there.
        CoinUpgradeData.Add("Rare", ReadCSVCoinUpgrade.Read("CoinUpgarde/Rare"));
        CoinUpgradeData.Add("Epic", ReadCSVCoinUpgrade.Read("CoinUpgarde/Epic"));
        CoinUpgradeData.Add("Legendary", ReadCSVCoinUpgrade.Read("CoinUpgarde/Legendary"));

        SetUp();

        // Enemy definitions and names are copied into new dictionaries keyed by enemy id.
        Enemydata = new Dictionary<int, Enemydata>(CSVReaderEnemyData.Read("Data/DataEnemy"));

        NameEnemydata = new Dictionary<int, NameEnemyData>(CSVReaderNameEnemy.Read("Language/Languger"));

        // Level tables load for ids 1 to MaxEnemyCount - 1, one resource per id (id 5 reads
        // EnemyData/5). GetCharacterData then indexes each list by level minus one.
        for (int i = 1; i < StaticDatagame.MaxEnemyCount; i++)
        {
            DatalevelEnemy.Add(i, ReadEnemyLevelData.Read("EnemyData/" + i.ToString()));
        }

        LoadCardRewardLevel();

        LoadTowerData();

        LoadCoinRewardLevel();

        LoadExpRewardLevel();

        SetupDataChest();

        LoadDataSkillInfo();

        InitDataChestInShop();
    }

    #endregion Initialize and Setup End

    #region StartGame

    /// <summary>
    /// Resets both id lists, then spawns the enemy and player towers and registers them under
    /// GroundName. Towers from an earlier battle stay in the position lists unless Clear ran first.
    /// </summary>
    public void StartGame()
    {
        IdBattleEnemy = new List<int>();
        IdBattlePlayer = new List<int>();

        // A tutorial Battle step still in progress spawns a boss prefab at TowerEnemyStart plus
        // its boss offset; otherwise the normal enemy tower prefab is used.
        if (TutorialController.Instance.Step == TutorialController.StepProgress.Battle && TutorialController.Instance.StateTutorial == EStateTutorials.INPROGRESS)
        {
            // Creat Tower Enemy
            towerEnemy = Instantiate(Singleton<Gamemanager>.Instance.BossPrefabs[UltiGenerics.GetPrefabBoss(Singleton<Gamemanager>.Instance.DataBosss, 1)], TowerEnemyStart + UltiGenerics.GetOffsetBoss(Singleton<Gamemanager>.Instance.DataBosss, 1), Quaternion.identity);
        }
        else
        {
            // Creat Tower Enemy
            towerEnemy = Instantiate(TowerEnemy, TowerEnemyStart, Quaternion.identity);
        }

        Character tempEnemyCharacter = towerEnemy.GetComponent<Character>();

        // The health source depends on Step alone: Battle reads DataTowersTutorial even when the
        // tutorial state is not INPROGRESS. Both tables are keyed by GSLevelTower from
        // LevelTowerEnemyGameplan for UserData.CurrentLevel.
        if (TutorialController.Instance.Step == TutorialController.StepProgress.Battle)
        {
            tempEnemyCharacter.Data = new CharacterData(DataTowersTutorial[LevelTowerEnemyGameplan[Singleton<Gamemanager>.Instance.UserData.CurrentLevel].GSLevelTower].Health,
                                                      10f,
                                                      10f,
                                                     10f,
                                                     10f,
                                                     new List<string>() { GroundName, Flyname },
                                                     GroundName,
                                                     CharacterData.MovingDirection.Left, CharacterData.KindOfEnemy.Enemy);
        }
        else
        {
            tempEnemyCharacter.Data = new CharacterData(DataTowers[LevelTowerEnemyGameplan[Singleton<Gamemanager>.Instance.UserData.CurrentLevel].GSLevelTower].Health,
                                                      10f,
                                                      10f,
                                                     10f,
                                                     10f,
                                                     new List<string>() { GroundName, Flyname },
                                                     GroundName,
                                                     CharacterData.MovingDirection.Left, CharacterData.KindOfEnemy.Enemy);
        }

        EnemyDataPosition[GroundName].Add(towerEnemy.transform);

        // Fix Right Left
        if (TutorialController.Instance.Step == TutorialController.StepProgress.Battle && TutorialController.Instance.StateTutorial == EStateTutorials.INPROGRESS)
        {
            // The boss prefab is mirrored with x scale -1; the normal tower keeps scale 1.
            towerEnemy.transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else
        {
            towerEnemy.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        // Creat Tower Player
        towerPlayer = Instantiate(TowerPlayer, TowerPlayerStart, Quaternion.identity);
        Character tempPlayerCharacter = towerPlayer.GetComponent<Character>();
        // Player tower health comes from DataTowers keyed by the user's level, the same row
        // UpdateInfomationUser reads ExpUpgrade from.
        tempPlayerCharacter.Data = new CharacterData(DataTowers[UserData.LevelUserInfomation].Health,
                                                     10f,
                                                     10f,
                                                     10f,
                                                     10f,
                                                     new List<string>() { GroundName, Flyname },
                                                     GroundName,
                                                     CharacterData.MovingDirection.Left, CharacterData.KindOfEnemy.Player);
        PlayerDataPosition[GroundName].Add(towerPlayer.transform);
    }

    /// <summary>
    /// Tutorial variant of StartGame. It always spawns the normal enemy tower prefab flipped to x
    /// scale -1 and reads both tower healths from DataTowersTutorial. It leaves IdBattleEnemy and
    /// IdBattlePlayer as they are.
    /// </summary>
    public void StartTutorial()
    {
        // Tower Enemy
        towerEnemy = Instantiate(TowerEnemy, TowerEnemyStart, Quaternion.identity);
        Character tempEnemyCharacter = towerEnemy.GetComponent<Character>();
        tempEnemyCharacter.Data = new CharacterData(DataTowersTutorial[LevelTowerEnemyGameplan[Singleton<Gamemanager>.Instance.UserData.CurrentLevel].GSLevelTower].Health,
                                                    10f,
                                                    10f,
                                                    10f,
                                                    10f,
                                                    new List<string>() { GroundName, Flyname },
                                                    GroundName,
                                                    CharacterData.MovingDirection.Left, CharacterData.KindOfEnemy.Enemy);
        EnemyDataPosition[GroundName].Add(towerEnemy.transform);
        towerEnemy.transform.localScale = new Vector3(-1f, 1f, 1f);

        // Tower Player
        towerPlayer = Instantiate(TowerPlayer, TowerPlayerStart, Quaternion.identity);
        Character tempPlayerCharacter = towerPlayer.GetComponent<Character>();
        tempPlayerCharacter.Data = new CharacterData(DataTowersTutorial[UserData.LevelUserInfomation].Health,
                                                     10f,
                                                     10f,
                                                     10f,
                                                     10f,
                                                     new List<string>() { GroundName, Flyname },
                                                     GroundName,
                                                     CharacterData.MovingDirection.Left, CharacterData.KindOfEnemy.Player);
        PlayerDataPosition[GroundName].Add(towerPlayer.transform);
    }

    /// <summary>
    /// Load Data Level
    /// </summary>
    /// <param name="level"></param>
    public void LoadDataLevel(int level)
    {
        // If reading the plan throws, the exception is discarded and Gameplan keeps whatever it
        // held before the call.
        try
        {
            Gameplan = new List<GamePlan>(ReadCSVGamePlan.Read("LevelgamePlan/Gameplan" + level.ToString()));
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Load Game Plan For Introduction Inside Tutorial
    /// </summary>
    /// <param name="level"></param>
    public void LoadDataLevelIntro(int level = 1)
    {
        // Same as LoadDataLevel but reads from TutorialData, defaulting to plan 1; a failed read
        // likewise leaves Gameplan unchanged.
        try
        {
            Gameplan = new List<GamePlan>(ReadCSVGamePlan.Read("TutorialData/" + "Gameplan" + level.ToString()));
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Clear characters in map and game plan
    /// </summary>
    public void Clear()
    {
        // Only empties the lists; the GameObjects stay in the scene, and Gameplan must be
        // non-null.
        EnemyDataPosition[GroundName].Clear();
        EnemyDataPosition[Flyname].Clear();
        PlayerDataPosition[GroundName].Clear();
        PlayerDataPosition[Flyname].Clear();
        Gameplan.Clear();
        IsStartGPforTutorial = false;
    }

    /// <summary>
    /// Start spawning enemies follow game plan
    /// </summary>
    public void StartGamePlan()
    {
        // Begins at plan entry 0, so Gameplan needs at least one entry. The coroutine runs with
        // this object's instance id as layer and tag GP, and every later turn is started the same
        // way.
        IsStartGPforTutorial = true;
        Timing.RunCoroutine(PlayTurn(0, Gameplan[0].Time, Gameplan[0].IdEnemy, Gameplan[0].TimeScale, true), Singleton<Gamemanager>.Instance.gameObject.GetInstanceID(), "GP");
    }

    public void StopGamePlan()
    {
    }

    /// <summary>
    /// One plan step. It idles frame by frame while IsPauseGamePlan is set. A fresh turn then waits
    /// time / timeScale seconds, so 3 s at scale 1.5 waits 2 s; a retry waits one frame. It sets
    /// the global ScaleTime and, if EnergyEnemy covers the enemy's Mana, pays it, spawns the enemy
    /// at StartPointEnemy and starts the next entry. Otherwise it restarts itself with active
    /// false, checking again each frame without repeating the wait.
    /// </summary>
    private IEnumerator<float> PlayTurn(int turn, float time, int enemyId, float timeScale, bool active = true)
    {
        while (IsPauseGamePlan)
        {
            yield return 0f;
        }

        if (active)
        {
            yield return Timing.WaitForSeconds(time / timeScale);
        }
        else
        {
            yield return 0f;
        }

        StaticDatagame.ScaleTime = timeScale;

        // Mana is cast to int before both the comparison and the subtraction, so both use the same
        // whole amount.
        if (EnergyEnemy >= (int)Enemydata[enemyId].Mana)
        {
            EnergyEnemy -= (int)Enemydata[enemyId].Mana;
            CreatGameObject(StartPointEnemy, enemyId, CharacterData.MovingDirection.Right, CharacterData.KindOfEnemy.Enemy);
            // Wraps to the start, so the plan repeats: with 4 entries, turn 3 is followed by turn
            // 0.
            turn = (turn + 1) % Gameplan.Count;
            Timing.RunCoroutine(PlayTurn(turn, Gameplan[turn].Time, Gameplan[turn].IdEnemy, Gameplan[turn].TimeScale, true), Singleton<Gamemanager>.Instance.gameObject.GetInstanceID(), "GP");
        }
        else
        {
            Timing.RunCoroutine(PlayTurn(turn, time, enemyId, timeScale, false), Singleton<Gamemanager>.Instance.gameObject.GetInstanceID(), "GP");
        }
    }

    /// <summary>
    /// Build Character Data From Level Data And Enemy Data
    /// </summary>
    public CharacterData GetCharacterData(int enemyId, int level, CharacterData.MovingDirection direction = CharacterData.MovingDirection.Left, CharacterData.KindOfEnemy kinfofEnemy = CharacterData.KindOfEnemy.Player)
    {
        // level is 1-based: level 1 reads entry 0 of DatalevelEnemy[enemyId]. Health and damage
        // come from the level row, everything else from Enemydata.
        EnemyLevelData levelData = DatalevelEnemy[enemyId][level - 1];
        Enemydata infomation = Enemydata[enemyId];
        return new CharacterData(level, levelData.health, infomation.TimeBetweenAttack, levelData.damage, infomation.MoveSpeed, infomation.AttackRange, infomation.Target, infomation.KindOfEnemy, infomation.TypeHero, infomation.Type, infomation.IsAttackRange, enemyId, direction, kinfofEnemy);
    }

    /// <summary>
    /// Build Character Data With Given Damage And Health
    /// </summary>
    public CharacterData GetCharacterData2(int enemyId, int level, int currentDamage, int currentHealth, CharacterData.MovingDirection direction = CharacterData.MovingDirection.Left, CharacterData.KindOfEnemy kinfofEnemy = CharacterData.KindOfEnemy.Player)
    {
        // Same lookups as GetCharacterData, but the caller's damage and health replace the level
        // row's values; the row is still read, so that level must exist.
        EnemyLevelData levelData = DatalevelEnemy[enemyId][level - 1];
        Enemydata infomation = Enemydata[enemyId];
        return new CharacterData(level, currentHealth, infomation.TimeBetweenAttack, currentDamage, infomation.MoveSpeed, infomation.AttackRange, infomation.Target, infomation.KindOfEnemy, infomation.TypeHero, infomation.Type, infomation.IsAttackRange, enemyId, direction, kinfofEnemy);
    }

    public void RefreshEnemyCard(UpgradeValue coinUpgrade)
    {
    }

    public void ShowVideoAds()
    {
        AdmobController.instance.ShowInterstitial();
    }

    /// <summary>
    /// Load Data Towers
    /// </summary>
    public void LoadTowerData()
    {
        // DataTowers supplies both tower Health and ExpUpgrade per user level; the tutorial table
        // only supplies tower health.
        DataTowers = CSVReaderTowerData.Read("Data/DataExp");

        DataTowersTutorial = CSVReaderTowerData.Read("TutorialData/TowerHealthTutorial");

        LevelTowerEnemyGameplan = CSVReaderTowerEnemyData.Read("LevelgamePlan/LevelMapTowerEnemy");

        // The start points sit beside the towers: the player point is TowerPlayerStart plus its
        // offset with z 0, and the enemy point is TowerEnemyStart minus its offset with z 5. With
        // the default player tower and an offset of (5.2, 1.5), the player point is (-25.8, -3.5,
        // 0).
        StartPointPlayer = new Vector3(TowerPlayerStart.x + OffsetPositionPlayerFollowTower.x, TowerPlayerStart.y + OffsetPositionPlayerFollowTower.y, 0f);
        StartPointEnemy = new Vector3(TowerEnemyStart.x - OffsetPositionEnemyFollowTower.x, TowerEnemyStart.y - OffsetPositionEnemyFollowTower.y, 5f);
    }

    public void UpdateInfomationUser()
    {
        // ExpNeedUpgrade is taken from DataTowers for the current user level and mirrored to
        // PlayerPrefs.
        Singleton<Gamemanager>.Instance.UserData.ExpNeedUpgrade = DataTowers[Singleton<Gamemanager>.Instance.UserData.LevelUserInfomation].ExpUpgrade;
        PlayerPrefs.SetInt(StaticDatagame.UserExpNeedUpgrade, Singleton<Gamemanager>.Instance.UserData.ExpNeedUpgrade);
    }

    /// <summary>
    /// Load data coin reward for every level in Dictionary
    /// </summary>
    public void LoadCoinRewardLevel()
    {
        DataCoinRewards = ReadCSVCoinExpRewardChest.Read("ChestData/CoinChest");
    }

    public void LoadCardRewardLevel()
    {
        // The drop-rate table goes to ChestData, which ReturnIDKindOfChest draws from.
        ChestData.ChestData = CSVReaderChestInfomation.Read("ChestData/ChestDropRate");
    }

    /// <summary>
    /// Load data exp reward for every level in Dictionary
    /// </summary>
    public void LoadExpRewardLevel()
    {
        DataExpRewards = ReadCSVCoinExpRewardChest.Read("ChestData/ExpChest");
    }

    /// <summary>
    /// Init List for data class Initial
    /// </summary>
    public void SetupDataChest()
    {
        // Creates one chest entry per level from 1 to DataCoinRewards.Count, so the coin reward
        // table must be loaded first.
        InitialData.ListDataChestReward = new List<InitialDataCreate.DataChestReward>();
        InitialDataCreate.DataChestReward tempChest;
        int sumLevel = DataCoinRewards.Count;
        List<int> tempIdBanCard = new List<int>();
        List<int> tempId = new List<int>();
        List<int> tempCount = new List<int>();
        for (int i = 1; i <= sumLevel; i++)
        {
            // The card count uses int Random.Range, whose upper bound is exclusive. Level 25 with
            // BottomSumCardReward 3 and TopSumCardReward 6 picks a count from 5 to 7.
            tempChest = new InitialDataCreate.DataChestReward(i, tempIdBanCard, UnityEngine.Random.Range((i / 10 + BottomSumCardReward), (i / 10 + TopSumCardReward)), tempId, tempCount, 0);
            InitialData.ListDataChestReward.Add(tempChest);
        }
    }

    /// <summary>
    /// Load Card Reward Tmp Data
    /// </summary>
    /// <param name="_level"></param>
    public void LoadCardRewardData(int _level, RewardChest.KindOfChest kindOfChestNormal, RewardChest.KindOfChest kindOfChestSpecal, int rangeLevelOpenSpecalChest = 5)
    {
        List<int> tempCardReward = new List<int>();

        // Levels that are multiples of rangeLevelOpenSpecalChest draw from the special chest, the
        // rest from the normal one. With the default 5, level 10 is special and level 12 is
        // normal; the value must not be 0.
        if ((_level % rangeLevelOpenSpecalChest) != 0)
        {
            for (int i = 0; i < CountCardInChest; i++)
            {
                // An id already drawn triggers one more draw with the previous id passed along,
                // and that second result is added as it comes.
                int tempId = ReturnIDKindOfChest(kindOfChestNormal);
                if (UltiGenerics.ExistIdInList(tempId, tempCardReward))
                {
                    tempCardReward.Add(ReturnIDKindOfChest(kindOfChestNormal, tempId));
                }
                else
                {
                    tempCardReward.Add(tempId);
                }
            }
        }
        else
        {
            for (int i = 0; i < CountCardInChest; i++)
            {
                int tempId = ReturnIDKindOfChest(kindOfChestSpecal);
                if (UltiGenerics.ExistIdInList(tempId, tempCardReward))
                {
                    tempCardReward.Add(ReturnIDKindOfChest(kindOfChestSpecal, tempId));
                }
                else
                {
                    tempCardReward.Add(tempId);
                }
            }
        }

        // The drawn list is stored on every chest entry whose Level matches; if no entry matches,
        // nothing is stored.
        foreach (var chestdata in InitialData.ListDataChestReward)
        {
            if (chestdata.Level == _level)
            {
                chestdata.EnemyIds = tempCardReward;
            }
        }
    }

    private int ReturnIDKindOfChest(RewardChest.KindOfChest kindOfChest)
    {
        // Maps a chest kind to a draw from ChestData; a kind outside the five cases returns 0.
        int result = 0;
        switch (kindOfChest)
        {
            case RewardChest.KindOfChest.Wood:
                result = Singleton<Gamemanager>.Instance.ChestData.WoodChest(false, -1);
                break;

            case RewardChest.KindOfChest.Silver:
                result = Singleton<Gamemanager>.Instance.ChestData.SilverChest(false, -1);
                break;

            case RewardChest.KindOfChest.Gold:
                result = Singleton<Gamemanager>.Instance.ChestData.GoldChest();
                break;

            case RewardChest.KindOfChest.Magic:
                result = Singleton<Gamemanager>.Instance.ChestData.MagicChest();
                break;
            case RewardChest.KindOfChest.SuperMagic:
                result = Singleton<Gamemanager>.Instance.ChestData.SuperMagicChest();
                break;
        }
        return result;
    }

    private int ReturnIDKindOfChest(RewardChest.KindOfChest kindOfChest, int previousId)
    {
        // Like the single-argument overload, but Wood and Silver pass true and previousId to the
        // draw; Gold, Magic and SuperMagic draw exactly as before.
        int result = 0;
        switch (kindOfChest)
        {
            case RewardChest.KindOfChest.Wood:
                result = Singleton<Gamemanager>.Instance.ChestData.WoodChest(true, previousId);
                break;

            case RewardChest.KindOfChest.Silver:
                result = Singleton<Gamemanager>.Instance.ChestData.SilverChest(true, previousId);
                break;

            case RewardChest.KindOfChest.Gold:
                result = Singleton<Gamemanager>.Instance.ChestData.GoldChest();
                break;

            case RewardChest.KindOfChest.Magic:
                result = Singleton<Gamemanager>.Instance.ChestData.MagicChest();
                break;
            case RewardChest.KindOfChest.SuperMagic:
                result = Singleton<Gamemanager>.Instance.ChestData.SuperMagicChest();
                break;
        }
        return result;
    }

    /// <summary>
    /// Load Card Reward Shop Data
    /// </summary>
    /// <param name="kindOfChestShop"></param>
    public void LoadCardRewardDataShop(RewardChest.KindOfChest kindOfChestShop)
    {
        // Rebuilds the shop chest contents from scratch: a list of distinct enemy ids and, for
        // each, a card count from GetCountForEnemyChestInShop.
        IdEnemyForChestInShop = new List<int>();
        CountEnemyForChestInShop = new Dictionary<int, int>();

        int maxCardInchest;

        switch (kindOfChestShop)
        {
            case RewardChest.KindOfChest.Wood:
                maxCardInchest = MaxCardInchestFree;
                break;

            case RewardChest.KindOfChest.Silver:
                maxCardInchest = MaxCardInchestRare;
                break;

            case RewardChest.KindOfChest.Gold:
                maxCardInchest = MaxCardInchestEpic;
                break;

            case RewardChest.KindOfChest.Magic:
                maxCardInchest = MaxCardInchestLegend;
                break;
            case RewardChest.KindOfChest.SuperMagic:
                maxCardInchest = MaxCardInchestLegend;
                break;

            default:
                maxCardInchest = MaxCardInchestFree;
                break;
        }
        // Draws until an unused id appears, so the chest's pool must offer at least maxCardInchest
        // distinct ids, or the loop keeps drawing.
        for (int i = 0; i < maxCardInchest; i++)
        {
            int tempId = ReturnIDKindOfChestShop(kindOfChestShop);
            if (UltiGenerics.ExistIdInList(tempId, IdEnemyForChestInShop))
            {
                int tempId2;
                do
                {
                    tempId2 = ReturnIDKindOfChestShop(kindOfChestShop);
                } while (UltiGenerics.ExistIdInList(tempId2, IdEnemyForChestInShop));
                tempId = tempId2;
                IdEnemyForChestInShop.Add(tempId2);
            }
            else
            {
                IdEnemyForChestInShop.Add(tempId);
            }

            // The ids are distinct by construction, so each one gets exactly one count entry.
            if (!CountEnemyForChestInShop.ContainsKey(tempId))
            {
                CountEnemyForChestInShop.Add(tempId, GetCountForEnemyChestInShop(tempId, kindOfChestShop));
            }
        }
    }

    private int GetCountForEnemyChestInShop(int _idEnemy, RewardChest.KindOfChest _kindChest)
    {
        // The tier is (CurrentLevel - 1) / 10 + 1, so levels 1 to 10 use row 1 and level 11 uses
        // row 2. The id is looked up in the common, rare, epic and legend lists in that order, and
        // the first value of that rarity's count list for the chest kind is returned. Magic and
        // SuperMagic share the Legend chest counts, and an id in no list gives 0.
        var _chestControllerInShop = DataChestInShop[(Singleton<Gamemanager>.Instance.UserData.CurrentLevel - 1) / 10 + 1];
        List<int> _cardCommon = _chestControllerInShop.CommonCards;
        List<int> _cardRare = _chestControllerInShop.RareCards;
        List<int> _cardEpic = _chestControllerInShop.EpicCards;
        List<int> _cardLegend = _chestControllerInShop.LegendCards;

        switch (_kindChest)
        {
            case RewardChest.KindOfChest.Wood:
                foreach (var idEnemy in _cardCommon)
                {
                    if (idEnemy == _idEnemy)
                    {
                        return _chestControllerInShop.NumberCardCommon[0];
                    }
                }
                foreach (var idEnemy in _cardRare)
                {
                    if (idEnemy == _idEnemy)
                    {
                        return _chestControllerInShop.NumberCardRare[0];
                    }
                }
                foreach (var idEnemy in _cardEpic)
                {
                    if (idEnemy == _idEnemy)
                    {
                        return _chestControllerInShop.NumberCardEpic[0];
                    }
                }
                foreach (var idEnemy in _cardLegend)
                {
                    if (idEnemy == _idEnemy)
                    {
                        return _chestControllerInShop.NumberCardLegend[0];
                    }
                }
                break;

            case RewardChest.KindOfChest.Silver:
                foreach (var idEnemy in _cardCommon)
                {
                    if (idEnemy == _idEnemy)
                    {
                        return _chestControllerInShop.NumberCardCommonChestRare[0];
                    }
                }
                foreach (var idEnemy in _cardRare)
                {
                    if (idEnemy == _idEnemy)
                    {
                        return _chestControllerInShop.NumberCardRareChestRare[0];
                    }
                }
                foreach (var idEnemy in _cardEpic)
                {
                    if (idEnemy == _idEnemy)
                    {
                        return _chestControllerInShop.NumberCardEpicChestRare[0];
                    }
                }
                foreach (var idEnemy in _cardLegend)
                {
                    if (idEnemy == _idEnemy)
                    {
                        return _chestControllerInShop.NumberCardLegendChestRare[0];
                    }
                }
                break;

            case RewardChest.KindOfChest.Gold:
                foreach (var idEnemy in _cardCommon)
                {
                    if (idEnemy == _idEnemy)
                    {
                        return _chestControllerInShop.NumberCardCommonChestEpic[0];
                    }
                }
                foreach (var idEnemy in _cardRare)
                {
                    if (idEnemy == _idEnemy)
                    {
                        return _chestControllerInShop.NumberCardRareChestEpic[0];
                    }
                }
                foreach (var idEnemy in _cardEpic)
                {
                    if (idEnemy == _idEnemy)
                    {
                        return _chestControllerInShop.NumberCardEpicChestEpic[0];
                    }
                }
                foreach (var idEnemy in _cardLegend)
                {
                    if (idEnemy == _idEnemy)
                    {
                        return _chestControllerInShop.NumberCardLegendChestEpic[0];
                    }
                }
                break;

            case RewardChest.KindOfChest.Magic:
                foreach (var idEnemy in _cardCommon)
                {
                    if (idEnemy == _idEnemy)
                    {
                        return _chestControllerInShop.NumberCardCommonChestLegend[0];
                    }
                }
                foreach (var idEnemy in _cardRare)
                {
                    if (idEnemy == _idEnemy)
                    {
                        return _chestControllerInShop.NumberCardRareChestLegend[0];
                    }
                }
                foreach (var idEnemy in _cardEpic)
                {
                    if (idEnemy == _idEnemy)
                    {
                        return _chestControllerInShop.NumberCardEpicChestLegend[0];
                    }
                }
                foreach (var idEnemy in _cardLegend)
                {
                    if (idEnemy == _idEnemy)
                    {
                        return _chestControllerInShop.NumberCardLegendChestLegend[0];
                    }
                }
                break;

            case RewardChest.KindOfChest.SuperMagic:
                foreach (var idEnemy in _cardCommon)
                {
                    if (idEnemy == _idEnemy)
                    {
                        return _chestControllerInShop.NumberCardCommonChestLegend[0];
                    }
                }
                foreach (var idEnemy in _cardRare)
                {
                    if (idEnemy == _idEnemy)
                    {
                        return _chestControllerInShop.NumberCardRareChestLegend[0];
                    }
                }
                foreach (var idEnemy in _cardEpic)
                {
                    if (idEnemy == _idEnemy)
                    {
                        return _chestControllerInShop.NumberCardEpicChestLegend[0];
                    }
                }
                foreach (var idEnemy in _cardLegend)
                {
                    if (idEnemy == _idEnemy)
                    {
                        return _chestControllerInShop.NumberCardLegendChestLegend[0];
                    }
                }
                break;

            default: break;
        }
        return 0;
    }

    public void LoadCoinWithChestInShop(RewardChest.KindOfChest kindOfChestShop)
    {
        // Holds one coin value for the chosen chest, taken from the tier of the saved MaxLevelMap.
        // C# integer division truncates toward zero, so an unset MaxLevelMap of 0 gives (0 - 1) /
        // 10 + 1 = 1, and level 21 gives 3.
        CoinForChestShop = new List<int>();
        int levelMaxMap = PlayerPrefs.GetInt(StaticDatagame.MaxLevelMap);
        switch (kindOfChestShop)
        {
            case RewardChest.KindOfChest.Wood:
                CoinForChestShop.Clear();
                CoinForChestShop.Add(Singleton<Gamemanager>.Instance.DataCoinGemInChestShop[(levelMaxMap - 1) / 10 + 1].FreeChestCoin);
                break;

            case RewardChest.KindOfChest.Silver:
                CoinForChestShop.Clear();
                CoinForChestShop.Add(Singleton<Gamemanager>.Instance.DataCoinGemInChestShop[(levelMaxMap - 1) / 10 + 1].RareChestCoin);
                break;

            case RewardChest.KindOfChest.Gold:
                CoinForChestShop.Clear();
                CoinForChestShop.Add(Singleton<Gamemanager>.Instance.DataCoinGemInChestShop[(levelMaxMap - 1) / 10 + 1].EpicChestCoin);
                break;

            case RewardChest.KindOfChest.Magic:
                CoinForChestShop.Clear();
                CoinForChestShop.Add(Singleton<Gamemanager>.Instance.DataCoinGemInChestShop[(levelMaxMap - 1) / 10 + 1].LegendaryChestCoin);
                break;

            case RewardChest.KindOfChest.SuperMagic:
                CoinForChestShop.Clear();
                CoinForChestShop.Add(Singleton<Gamemanager>.Instance.DataCoinGemInChestShop[(levelMaxMap - 1) / 10 + 1].LegendaryChestCoin);
                break;

            default:
                CoinForChestShop.Clear();
                CoinForChestShop.Add(Singleton<Gamemanager>.Instance.DataCoinGemInChestShop[(levelMaxMap - 1) / 10 + 1].FreeChestCoin);
                break;
        }
    }

    public void LoadGemWithChestInShop(RewardChest.KindOfChest kindOfChestShop)
    {
        // Gem counterpart of LoadCoinWithChestInShop with the same tiering. Magic and SuperMagic
        // both take the legendary gem value, and unknown kinds take the free one.
        GemsForChestShop = new List<int>();
        int levelMaxMap = PlayerPrefs.GetInt(StaticDatagame.MaxLevelMap);
        switch (kindOfChestShop)
        {
            case RewardChest.KindOfChest.Wood:
                GemsForChestShop.Clear();
                GemsForChestShop.Add(Singleton<Gamemanager>.Instance.DataCoinGemInChestShop[(levelMaxMap - 1) / 10 + 1].FreeChestGem);
                break;

            case RewardChest.KindOfChest.Silver:
                GemsForChestShop.Clear();
                GemsForChestShop.Add(Singleton<Gamemanager>.Instance.DataCoinGemInChestShop[(levelMaxMap - 1) / 10 + 1].RareChestGem);
                break;

            case RewardChest.KindOfChest.Gold:
                GemsForChestShop.Clear();
                GemsForChestShop.Add(Singleton<Gamemanager>.Instance.DataCoinGemInChestShop[(levelMaxMap - 1) / 10 + 1].EpicChestGem);
                break;

            case RewardChest.KindOfChest.Magic:
                GemsForChestShop.Clear();
                GemsForChestShop.Add(Singleton<Gamemanager>.Instance.DataCoinGemInChestShop[(levelMaxMap - 1) / 10 + 1].LegendaryChestGem);
                break;

            case RewardChest.KindOfChest.SuperMagic:
                GemsForChestShop.Clear();
                GemsForChestShop.Add(Singleton<Gamemanager>.Instance.DataCoinGemInChestShop[(levelMaxMap - 1) / 10 + 1].LegendaryChestGem);
                break;

            default:
                GemsForChestShop.Clear();
                GemsForChestShop.Add(Singleton<Gamemanager>.Instance.DataCoinGemInChestShop[(levelMaxMap - 1) / 10 + 1].FreeChestGem);
                break;
        }
    }

    private int ReturnIDKindOfChestShop(RewardChest.KindOfChest kindOfChest)
    {
        // Shop draws go to ChestShopData rather than ChestData, and every kind passes false and
        // -1; a kind outside the switch yields 0.
        int result = 0;
        switch (kindOfChest)
        {
            case RewardChest.KindOfChest.Wood:
                result = Singleton<Gamemanager>.Instance.ChestShopData.WoodChest(false, -1);
                break;

            case RewardChest.KindOfChest.Silver:
                result = Singleton<Gamemanager>.Instance.ChestShopData.SilverChest(false, -1);
                break;

            case RewardChest.KindOfChest.Gold:
                result = Singleton<Gamemanager>.Instance.ChestShopData.GoldChest(false, -1);
                break;

            case RewardChest.KindOfChest.Magic:
                result = Singleton<Gamemanager>.Instance.ChestShopData.MagicChest(false, -1);
                break;
            case RewardChest.KindOfChest.SuperMagic:
                result = Singleton<Gamemanager>.Instance.ChestShopData.SuperMagicChest(false, -1);
                break;
        }
        return result;
    }

    private int ReturnIDKindOfChestShop(RewardChest.KindOfChest kindOfChest, int previousId)
    {
        // Only Wood and Silver forward previousId; the other kinds draw exactly as in the
        // single-argument overload.
        int result = 0;
        switch (kindOfChest)
        {
            case RewardChest.KindOfChest.Wood:
                result = Singleton<Gamemanager>.Instance.ChestShopData.WoodChest(true, previousId);
                break;

            case RewardChest.KindOfChest.Silver:
                result = Singleton<Gamemanager>.Instance.ChestShopData.SilverChest(true, previousId);
                break;

            case RewardChest.KindOfChest.Gold:
                result = Singleton<Gamemanager>.Instance.ChestShopData.GoldChest(false, -1);
                break;

            case RewardChest.KindOfChest.Magic:
                result = Singleton<Gamemanager>.Instance.ChestShopData.MagicChest(false, -1);
                break;

            case RewardChest.KindOfChest.SuperMagic:
                result = Singleton<Gamemanager>.Instance.ChestShopData.SuperMagicChest(false, -1);
                break;
        }
        return result;
    }

    /// <summary>
    /// Load Coin and Exp Reward Tmp Data
    /// </summary>
    /// <param name="_level"></param>
    public void LoadCoinAndExpRewardData(int _level)
    {
        // Both tables are keyed by level and must contain _level. Each value is wrapped in a
        // one-element list and set on every chest entry whose Level matches.
        List<int> tempCoinReward = new List<int>();
        tempCoinReward.Add(DataCoinRewards[_level].Value);

        List<int> tempExpReward = new List<int>();
        tempExpReward.Add(DataExpRewards[_level].Value);
        foreach (var chestdata in InitialData.ListDataChestReward)
        {
            if (chestdata.Level == _level)
            {
                chestdata.Coins = tempCoinReward;
                chestdata.Exps = tempExpReward;
            }
        }
    }

    /// <summary>
    /// Setup Data Enemy in Chest Shop
    /// </summary>
    public void LoadDataEnemyInChestShop(int level)
    {
        // Converts the level to a tier of ten levels (1 to 10 gives 1, 25 gives 3) and reads that
        // tier's rate file before calling InitData on the controller.
        int _level = (level - 1) / 10 + 1;
        EnemyChestShopController.DataEnemyInChestShop = CSVReaderEnemyInChestShopData.Read("ChestData/ChestShop/RateCardInChestShop/" +
                                    _level.ToString());
        EnemyChestShopController.InitData();
    }

    public void LoadDataCoinGemInChestShop()
    {
        DataCoinGemInChestShop = CSVReaderCoinGemInChestShopData.Read("ChestData/ChestShop/CoinAndGemChest/CoinAndGemShop");
    }

    public void LoadDataChestInShop()
    {
        // The table is also handed to ChestShopData, whose draws ReturnIDKindOfChestShop uses.
        DataChestInShop = CSVReaderChestInShopData.Read("ChestData/ChestShop/ChestShop");
        ChestShopData.ChestData = Singleton<Gamemanager>.Instance.DataChestInShop;
    }

    public void LoadDataCardInShop()
    {
        // Sets up the card shop for the tier of UserData.MaxLevelMap with check false;
        // LoadDataCardInShop2 does the same for an explicit index and flag.
        DataCardInShop = CSVReaderCardInShopData.Read("CardData/CardInShop");
        CardShopData.CardData = Singleton<Gamemanager>.Instance.DataCardInShop;
        CardShopData.InitDataCardInShop((Singleton<Gamemanager>.Instance.UserData.MaxLevelMap - 1) / 10 + 1, false);
    }

    public void LoadDataCardInShop2(int index, bool check = true)
    {
        DataCardInShop = CSVReaderCardInShopData.Read("CardData/CardInShop");
        CardShopData.CardData = Singleton<Gamemanager>.Instance.DataCardInShop;
        CardShopData.InitDataCardInShop(index, check);
    }

    public void LoadDataSkillInfo()
    {
        DataSkillInfos = CSVReaderSkillInfoData.Read("Language/Skill");
    }

    public void LoadSceneByName(string nameScene)
    {
        // After the scene loads, OnSceneLoaded starts background music from SoundManager's
        // AudioResources.
        SceneManager.LoadScene(nameScene);
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        SoundManager.Instance.PlayBackgroundMusic(SoundManager.Instance.AudioResources);
    }

    /// <summary>
    /// Get Number Card Of Enemy By ID
    /// </summary>
    /// <param name="enemyId"></param>
    /// <returns></returns>
    public int GetCard(int enemyId)
    {
        // Total cards ever collected for an enemy: the cardUpgrade cost of every level below the
        // current one plus the cards held now. At level 3, with costs 2 and 4 and 5 cards held,
        // the result is 2 + 4 + 5 = 11.
        int SumCardForLevelUp = 0;
        int _currentCard = Singleton<Gamemanager>.Instance.UserData.EnemyUserData[enemyId].EnemyCard;

        int currentLevel = Singleton<Gamemanager>.Instance.UserData.EnemyUserData[enemyId].EnemyLevel;

        for (int i = 0; i < currentLevel - 1; i++)
        {
            SumCardForLevelUp += (int)Singleton<Gamemanager>.Instance.DatalevelEnemy[enemyId][i].cardUpgrade;
        }

        SumCardForLevelUp += _currentCard;

        return SumCardForLevelUp;
    }

    /// <summary>
    /// Get Coin To Upgrade Base On Enemy Id And Level Card Of It
    /// </summary>
    /// <param name="enemyId"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public int GetCoinTarget(int enemyId, int level)
    {
        // Indexes by the enemy's Type, which must be one of the four rarity keys, and then by
        // level as a zero-based list index.
        return CoinUpgradeData[Enemydata[enemyId].Type][level].CoinUpgade;
    }

    /// <summary>
    /// Apply New Card Infomation From PlayerPref To UserData
    /// </summary>
    public void UpdateCardInfo()
    {
        // Rebuilds card ownership from PlayerPrefs for ids 1 to MaxEnemyCount - 1. A stored level
        // other than 0 means the card is owned, with that level, its card count and its Type. A 0,
        // including an unset pref, puts the id in CardNotBeFound.
        var tempEnemyUserData = new Dictionary<int, EnemyUserData>();
        var cardNotbeFoundData = new List<int>();
        for (int i = 1; i < StaticDatagame.MaxEnemyCount; i++)
        {
            if (PlayerPrefs.GetInt(StaticDatagame.EnemyLevel + i.ToString()) != 0)
            {
                EnemyUserData tempEnemy = new EnemyUserData(i,
                                                            PlayerPrefs.GetInt(StaticDatagame.EnemyLevel + i.ToString()),
                                                            PlayerPrefs.GetInt(StaticDatagame.Enemycard + i.ToString()),
                                                            Enemydata[i].Type);
                tempEnemyUserData.Add(i, tempEnemy);
            }
            else
            {
                cardNotbeFoundData.Add(i);
            }
        }
        UserData.EnemyUserData = tempEnemyUserData;
        UserData.CardNotBeFound = cardNotbeFoundData;
    }

    #endregion

    #region Logic Load Scene

    public void CheckTutorial(bl_SceneLoader loader, string NextSceneNameBattle, string NextSceneName)
    {
        // Skipping marks Tutorials DONE and goes to Menu; an in-progress tutorial resumes at its
        // saved step; any other state goes to Menu.
        if (Singleton<Gamemanager>.Instance.InitialData.IsSkipTutorial)
        {
            PlayerPrefs.SetString("Tutorials", "DONE");
            loader.LoadLevel("Menu");
            return;
        }
        else if (PlayerPrefs.GetString(StaticDatagame.Tutorials).Equals("INPROGRESS"))
        {
            TutorialController.Instance.StateTutorial = EStateTutorials.INPROGRESS;
            // Battle steps load a game plan, copy its first entry's TimeScale to ScaleTime and
            // flag the loader for battle before loading the tutorial battle scene. The other
            // listed steps only set Step and load the tutorial scene. An unknown step ends the
            // tutorial and loads NextSceneName.
            switch (UltiGenerics.ConvertToStepProgress(PlayerPrefs.GetString("TutorialsStep")))
            {
                case TutorialController.StepProgress.Battle:
                case TutorialController.StepProgress.Battle1:
                    TutorialController.Instance.Step = UltiGenerics.ConvertToStepProgress(PlayerPrefs.GetString("TutorialsStep"));
                    Singleton<Gamemanager>.Instance.LoadDataLevelIntro(1);
                    StaticDatagame.ScaleTime = Singleton<Gamemanager>.Instance.Gameplan[0].TimeScale;
                    loader.IsLoadBattle = true;
                    loader.LoadLevel(NextSceneNameBattle + StaticDatagame.Tutorial);
                    break;

                case TutorialController.StepProgress.Card:
                    TutorialController.Instance.Step = TutorialController.StepProgress.Card;
                    loader.LoadLevel(NextSceneName + StaticDatagame.Tutorial);
                    break;

                case TutorialController.StepProgress.Card2:
                    TutorialController.Instance.Step = TutorialController.StepProgress.Card2;
                    loader.LoadLevel(NextSceneName + StaticDatagame.Tutorial);
                    break;

                case TutorialController.StepProgress.Shop:
                    TutorialController.Instance.Step = TutorialController.StepProgress.Shop;
                    loader.LoadLevel(NextSceneName + StaticDatagame.Tutorial);
                    break;

                case TutorialController.StepProgress.Map1:
                    TutorialController.Instance.Step = TutorialController.StepProgress.Map1;
                    loader.LoadLevel(NextSceneName + StaticDatagame.Tutorial);
                    break;

                case TutorialController.StepProgress.Map2:
                    TutorialController.Instance.Step = TutorialController.StepProgress.Map2;
                    loader.LoadLevel(NextSceneName + StaticDatagame.Tutorial);
                    break;

                case TutorialController.StepProgress.Battle2:
                    TutorialController.Instance.Step = TutorialController.StepProgress.Battle2;
                    Singleton<Gamemanager>.Instance.LoadDataLevel(1);
                    // Battle2 and Battle3 replay normal plans 1 and 2 and set CurrentLevel to
                    // match; StartGame later reads CurrentLevel for the enemy tower's health.
                    Singleton<Gamemanager>.Instance.UserData.CurrentLevel = 1;
                    StaticDatagame.ScaleTime = Singleton<Gamemanager>.Instance.Gameplan[0].TimeScale;
                    loader.IsLoadBattle = true;
                    loader.LoadLevel(NextSceneNameBattle + StaticDatagame.Tutorial);
                    break;

                case TutorialController.StepProgress.Battle3:
                    TutorialController.Instance.Step = TutorialController.StepProgress.Battle3;
                    Singleton<Gamemanager>.Instance.LoadDataLevel(2);
                    Singleton<Gamemanager>.Instance.UserData.CurrentLevel = 2;
                    StaticDatagame.ScaleTime = Singleton<Gamemanager>.Instance.Gameplan[0].TimeScale;
                    loader.IsLoadBattle = true;
                    loader.LoadLevel(NextSceneNameBattle + StaticDatagame.Tutorial);
                    break;

                default:
                    TutorialController.Instance.StateTutorial = EStateTutorials.DONE;
                    loader.LoadLevel(NextSceneName);
                    break;
            }
        }
        else
        {
            loader.LoadLevel("Menu");
        }
    }

    /// <summary>
    /// Variant with reordered arguments. It writes the step name back under the step key and sets
    /// clipTutorial as the music clip for battle steps, but sets neither ScaleTime nor
    /// IsLoadBattle. A step outside the listed cases loads no scene.
    /// </summary>
    public void CheckTutorial(string NextSceneNameBattle, string NextSceneName, bl_SceneLoader loader)
    {
        if (Singleton<Gamemanager>.Instance.InitialData.IsSkipTutorial)
        {
            PlayerPrefs.SetString("Tutorials", "DONE");
            loader.LoadLevel("Menu");
            return;
        }
        else if (PlayerPrefs.GetString("Tutorials").Equals("INPROGRESS"))
        {
            TutorialController.Instance.StateTutorial = EStateTutorials.INPROGRESS;
            switch (UltiGenerics.ConvertToStepProgress(PlayerPrefs.GetString(StaticDatagame.Tutorials + "Step")))
            {
                case TutorialController.StepProgress.Battle:
                    TutorialController.Instance.Step = TutorialController.StepProgress.Battle;
                    PlayerPrefs.SetString(StaticDatagame.Tutorials + "Step", "Battle");
                    Singleton<Gamemanager>.Instance.LoadDataLevelIntro(1);
                    // Turn on music
                    Singleton<SoundManager>.Instance.AudioResources.clip = clipTutorial;
                    loader.LoadLevel(NextSceneNameBattle + StaticDatagame.Tutorial);
                    break;

                case TutorialController.StepProgress.Card:
                    TutorialController.Instance.Step = TutorialController.StepProgress.Card;
                    PlayerPrefs.SetString(StaticDatagame.Tutorials + "Step", "Card");
                    loader.LoadLevel(NextSceneName + StaticDatagame.Tutorial);
                    break;

                case TutorialController.StepProgress.Card2:
                    TutorialController.Instance.Step = TutorialController.StepProgress.Card2;
                    PlayerPrefs.SetString(StaticDatagame.Tutorials + "Step", "Card2");
                    loader.LoadLevel(NextSceneName + StaticDatagame.Tutorial);
                    break;

                case TutorialController.StepProgress.Shop:
                    TutorialController.Instance.Step = TutorialController.StepProgress.Shop;
                    PlayerPrefs.SetString(StaticDatagame.Tutorials + "Step", "Shop");
                    loader.LoadLevel(NextSceneName + StaticDatagame.Tutorial);
                    break;

                case TutorialController.StepProgress.Map1:
                    TutorialController.Instance.Step = TutorialController.StepProgress.Map1;
                    PlayerPrefs.SetString(StaticDatagame.Tutorials + "Step", "Map1");
                    loader.LoadLevel(NextSceneName + StaticDatagame.Tutorial);
                    break;

                case TutorialController.StepProgress.Map2:
                    TutorialController.Instance.Step = TutorialController.StepProgress.Map2;
                    PlayerPrefs.SetString(StaticDatagame.Tutorials + "Step", "Map2");
                    loader.LoadLevel(NextSceneName + StaticDatagame.Tutorial);
                    break;

                case TutorialController.StepProgress.Battle2:
                    TutorialController.Instance.Step = TutorialController.StepProgress.Battle2;
                    PlayerPrefs.SetString(StaticDatagame.Tutorials + "Step", "Battle2");
                    Singleton<Gamemanager>.Instance.LoadDataLevel(1);
                    // Turn on music
                    Singleton<SoundManager>.Instance.AudioResources.clip = clipTutorial;
                    loader.LoadLevel(NextSceneNameBattle + StaticDatagame.Tutorial);
                    break;

                case TutorialController.StepProgress.Battle3:
                    TutorialController.Instance.Step = TutorialController.StepProgress.Battle3;
                    PlayerPrefs.SetString(StaticDatagame.Tutorials + "Step", "Battle3");
                    Singleton<Gamemanager>.Instance.LoadDataLevel(2);
                    // Turn on music
                    Singleton<SoundManager>.Instance.AudioResources.clip = clipTutorial;
                    loader.LoadLevel(NextSceneNameBattle + StaticDatagame.Tutorial);
                    break;
            }
        }
        else
        {
            loader.LoadLevel("Menu");
        }
    }

    /// <summary>
    /// Move To Another Scene After Load Done
    /// </summary>
    /// <param name="nameScene"></param>
    /// <param name="loader"></param>
    public void LoaderSceneByNameEvent(string nameScene, bl_SceneLoader loader, bool onLoadDone = false)
    {
        // With onLoadDone, OnSceneLoaded2 is hooked so it runs after the next scene load.
        if (onLoadDone)
        {
            loader.LoadLevel(nameScene);
            SceneManager.sceneLoaded += OnSceneLoaded2;
        }
        else
        {
            loader.LoadLevel(nameScene);
        }
    }

    private void OnSceneLoaded2(Scene scene, LoadSceneMode mode)
    {
        // Unsubscribes first so it runs for one load only, then initialises the menu buttons and
        // invokes the upgrade button's onClick.
        SceneManager.sceneLoaded -= OnSceneLoaded2;
        Singleton<GuiMenuController>.Instance.IsChangeFormBattleScene = true;
        Singleton<GuiMenuController>.Instance.Map_Button.Init();
        Singleton<GuiMenuController>.Instance.Shop_Button.Init();
        Singleton<GuiMenuController>.Instance.Arena_Button.Init();
        Singleton<GuiMenuController>.Instance.Upgrade_Button.Init();
        Singleton<GuiMenuController>.Instance.Setting_Button.Init();
        Singleton<GuiMenuController>.Instance.Upgrade_Button.Btn.onClick.Invoke();
    }

    [ContextMenu("Reset")]
    public void ResetDB()
    {
        // Only when an SIS DBManager instance exists: clears its stored data, then initialises it
        // again.
        if (SIS.DBManager.GetInstance())
        {
            SIS.DBManager.ClearAll();
            SIS.DBManager.GetInstance().Init();
        }
    }

    #endregion

    #region Manage Card In Battle

    /// <summary>
    /// Picks a unit category for a spell: 1 tank, 2 range, 3 fly, 0 none. The rates form cumulative
    /// thresholds, and d is drawn below their sum. With rates 40, 30 and 30, d = 55 fails the tank
    /// test and passes the range test, giving 2 if a range unit exists. A failed or empty pick
    /// falls through to fly, tank, then range, so the result always names a category with at least
    /// one unit, or 0.
    /// </summary>
    private int AiActiveSpellForEnemy(int tankcount, int rangecount, int flycount)
    {
        float a = RateSelectTank;
        float b = a + RateSelectRange;
        float c = b + RateSelectFly;

        // float Random.Range includes both ends; if every rate is 0, d is 0, both threshold tests
        // fail, and the fallback order decides.
        float d = UnityEngine.Random.Range(0f, c);

        if (a > d && tankcount > 0)
        {
            return 1;
        }
        else if (b > d && rangecount > 0)
        {
            return 2;
        }
        else if (flycount > 0)
        {
            return 3;
        }
        else if (tankcount > 0)
        {
            return 1;
        }
        else if (rangecount > 0)
        {
            return 2;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Get Targets For Update Spell In Map
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    private Transform GetTargetForSpell(List<string> target, CharacterData.KindOfEnemy _kindOfEnemy)
    {
        // Distances below are measured from this manager's own transform.
        Transform _tranform = transform;
        List<Transform> listMapsTranform = new List<Transform>();
        List<Transform> listFinalTranform = new List<Transform>();
        // A Player caster targets enemy units and an Enemy caster targets player units, only in
        // the lists named by target, with towers excluded.
        if (_kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (var t in target)
            {
                foreach (var tranform_enemy in EnemyDataPosition[t])
                {
                    if (tranform_enemy.gameObject.tag != StaticDatagame.TowerTag)
                    {
                        listMapsTranform.Add(tranform_enemy);
                    }
                }
            }
        }
        else if (_kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (var t in target)
            {
                foreach (var tranform_enemy in PlayerDataPosition[t])
                {
                    if (tranform_enemy.gameObject.tag != StaticDatagame.TowerTag)
                    {
                        listMapsTranform.Add(tranform_enemy);
                    }
                }
            }
        }

        // No candidates means no target; CreatGameObject and CreatGameObjectSpell then return null
        // without spawning anything.
        if (listMapsTranform.Count == 0) return null;

        int count_tank = 0;
        int count_range = 0;
        int count_fly = 0;

        foreach (var c in listMapsTranform)
        {
            if (c.GetComponent<Character>().Data.CharacterType == "Tank")
            {
                count_tank++;
            }
            else if (c.GetComponent<Character>().Data.CharacterType == "Range")
            {
                count_range++;
            }
            else if (c.GetComponent<Character>().Data.CharacterType == "Fly")
            {
                count_fly++;
            }
        }

        // The chosen category always has at least one unit, so the filter below never empties the
        // list; result 0 keeps every candidate.
        int result = AiActiveSpellForEnemy(count_tank, count_range, count_fly);
        switch (result)
        {
            case 1:
                foreach (var c in listMapsTranform.ToArray())
                {
                    if (c.GetComponent<Character>().Data.CharacterType != "Tank")
                    {
                        listMapsTranform.Remove(c);
                    }
                }
                break;

            case 2:
                foreach (var c in listMapsTranform.ToArray())
                {
                    if (c.GetComponent<Character>().Data.CharacterType != "Range")
                    {
                        listMapsTranform.Remove(c);
                    }
                }
                break;

            case 3:
                foreach (var c in listMapsTranform.ToArray())
                {
                    if (c.GetComponent<Character>().Data.CharacterType != "Fly")
                    {
                        listMapsTranform.Remove(c);
                    }
                }
                break;

            default: break;
        }

        // Sorting farthest first and taking the last element returns the nearest candidate;
        // converting Vector3 to Vector2 drops z from the distance.
        listFinalTranform = listMapsTranform.OrderByDescending(unit => DistanceBetween(unit.localPosition, _tranform.localPosition)).ToList();
        return listFinalTranform.LastOrDefault();
    }

    /// <summary>
    /// Get Position Max
    /// </summary>
    /// <param name="target"></param>
    /// <param name="position"></param>
    /// <returns></returns>
    private float DistanceBetween(Vector2 target, Vector2 position)
    {
        return (target - position).magnitude;
    }
    #endregion

    public void ExitEventHorizonSceneWhenDoneLoad()
    {
        // Needs an active GameObject named Root carrying EventHorizonController in the current
        // scene.
        GameObject.Find("Root").GetComponent<EventHorizonController>().StartChangeScene();
    }

    #region Spawn An Enemy Or Player
    /// <summary>
    /// Initializes a map with the given starting point, enemy ID, move direction, and king of the enemy/player.
    /// </summary>
    /// <param name="startPoint"></param>
    /// <param name="enemyId"></param>
    /// <param name="direction"></param>
    /// <param name="kinfofEnemy"></param>
    /// <returns></returns>
    public Transform CreatGameObject(Vector3 startPoint, int enemyId, CharacterData.MovingDirection direction = CharacterData.MovingDirection.Left, CharacterData.KindOfEnemy kinfofEnemy = CharacterData.KindOfEnemy.Player)
    {
        // Spawns a unit, registers it for its side, and sets up its data and skills, returning its
        // transform or null when an id 17 enemy finds no target.
        Vector3 spawnPoint = startPoint;

        // An enemy with id 17 needs a target; the target's x replaces the start point and y
        // becomes -5. The prefab is instantiated at the original point and then moved there
        // through localPosition.
        if (enemyId == 17 && kinfofEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            Transform target = GetTargetForSpell(StaticDatagame.Target, kinfofEnemy);
            if (target == null)
            {
                return null;
            }

            startPoint = new Vector3(target.position.x, -5f, 0);
        }

        // Yoffset is added to y and z alike; for example, 0.5 at (10, -3, 0) gives (10, -2.5,
        // 0.5).
        GameObject gameObject = Instantiate(CharacterPrefabs[enemyId - 1], spawnPoint + new Vector3(0f, Yoffset[enemyId - 1], Yoffset[enemyId - 1]), Quaternion.identity);
        gameObject.transform.localPosition = startPoint + new Vector3(0f, Yoffset[enemyId - 1], Yoffset[enemyId - 1]);
        Character _character = gameObject.GetComponent<Character>();

        if (kinfofEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            // A repeat of an id already on the field is nudged down by a random amount between
            // newPosisitonBottom and newPositionTop. Its sortingOrder rises by the number already
            // present: 1 for the second copy, 2 for the third.
            if (CheckExistInBattle(kinfofEnemy, enemyId))
            {
                gameObject.transform.localPosition += new Vector3(0, -UltiGenerics.RandomMaxSpecal(newPosisitonBottom, newPositionTop), 0);
                var count = GetCountIdExistInBattle(kinfofEnemy, enemyId);
                if (gameObject.transform.GetComponent<MeshRenderer>())
                {
                    MeshRenderer _meshRenderer = gameObject.transform.GetComponent<MeshRenderer>();
                    _meshRenderer.sortingOrder += count;
                }
                gameObject.GetComponent<Character>().Data.AttackRange += (UltiGenerics.RandomMaxSpecal(newRangeBottom, newRangeTop) * (count));
            }
            // Recorded only after the repeat check, so the count above excludes this unit.
            IdBattleEnemy.Add(enemyId);

            // During the first tutorial battle, unless skipped, the tower plays an endless attack
            // after IncreaseTimeScale(2f). Otherwise the tower's fourth child runs its
            // MagicRotation, so the tower needs at least four children.
            if (TutorialController.Instance.StateTutorial == EStateTutorials.INPROGRESS && TutorialController.Instance.Step == TutorialController.StepProgress.Battle && !Singleton<Gamemanager>.Instance.InitialData.IsSkipTutorial)
            {
                towerEnemy.transform.GetComponent<ActiveEffectReference>().SetActive();
                towerEnemy.GetComponent<AnimationController>().Attack();
                towerEnemy.GetComponent<TowerAnimationController>().IncreaseTimeScale(2f);
                towerEnemy.GetComponent<TowerAnimationController>().EndlessAttack();
            }
            else
            {
                towerEnemy.transform.GetChild(3).GetComponent<MagicArsenal.MagicRotation>().Play();
            }

            // The level is the LevelEnemy of the first Gameplan entry with this id.
            int level = 0;
            foreach (var game in Gameplan)
            {
                if (game.IdEnemy == enemyId)
                {
                    level = game.LevelEnemy;
                    break;
                }
            }
            _character.Data = GetCharacterData(enemyId, level, CharacterData.MovingDirection.Right, CharacterData.KindOfEnemy.Enemy);

            // Enemies face the other way: x scale 1 becomes -1, and any other value becomes 1.
            if (gameObject.transform.localScale.x == 1f)
            {
                gameObject.transform.localScale = new Vector3(-1f, 1f, 1f);
            }
            else
            {
                gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            }

            // Units whose CharacterLand is Spell join no list. Any other value must be GroundName
            // or Flyname, or the dictionary lookup throws.
            if (_character.Data.CharacterLand.Trim() != "Spell")
            {
                EnemyDataPosition[_character.Data.CharacterLand].Add(gameObject.transform);
            }

            // Take Consider SpellIdle
            if (enemyId == 11)
            {
                // Ids 11 and 17 are started through their WindSpell and MetoerSpell components
                // with a zero vector.
                gameObject.GetComponent<WindSpell>().Active(new Vector2(0, 0), kinfofEnemy);
            }
            else if (enemyId == 17)
            {
                gameObject.GetComponent<MetoerSpell>().Active(new Vector2(0, 0), kinfofEnemy);
            }

            //Fix Flip Sign Damage
            if (gameObject.GetComponent<DamageFloatingController>())
            {
                // Keeps the floating damage root's x scale sign equal to the unit's: positive for
                // scale 1, negative otherwise.
                var _damageFline = gameObject.GetComponent<DamageFloatingController>().Root.transform;
                if (gameObject.transform.localScale.x == 1f)
                {
                    _damageFline.localScale = new Vector3(Mathf.Abs(_damageFline.localScale.x), _damageFline.localScale.y, _damageFline.localScale.z);
                }
                else
                {
                    _damageFline.localScale = new Vector3(-Mathf.Abs(_damageFline.localScale.x), _damageFline.localScale.y, _damageFline.localScale.z);
                }
            }
        }
        else
        {
            // Player spawns get the same repeat nudge but take their level from Level[enemyId - 1]
            // and keep their prefab's facing.
            if (CheckExistInBattle(kinfofEnemy, enemyId))
            {
                gameObject.transform.localPosition += new Vector3(0, -UltiGenerics.RandomMaxSpecal(newPosisitonBottom, newPositionTop), 0);
                var count = GetCountIdExistInBattle(kinfofEnemy, enemyId);
                if (gameObject.transform.GetComponent<MeshRenderer>())
                {
                    MeshRenderer _meshRenderer = gameObject.transform.GetComponent<MeshRenderer>();
                    _meshRenderer.sortingOrder += count;
                }
                gameObject.GetComponent<Character>().Data.AttackRange += (UltiGenerics.RandomMaxSpecal(newRangeBottom, newRangeTop) * (count));
            }

            IdBattlePlayer.Add(enemyId);
            towerPlayer.transform.GetChild(3).GetComponent<MagicArsenal.MagicRotation>().Play();

            _character.Data = GetCharacterData(enemyId, Level[enemyId - 1], CharacterData.MovingDirection.Left, CharacterData.KindOfEnemy.Player);

            //Fix Flip Sign Damage
            if (gameObject.GetComponent<DamageFloatingController>())
            {
                var _damageFline = gameObject.GetComponent<DamageFloatingController>().Root.transform;

                if (gameObject.transform.localScale.x == 1f)
                {
                    _damageFline.localScale = new Vector3(Mathf.Abs(_damageFline.localScale.x), _damageFline.localScale.y, _damageFline.localScale.z);
                }
                else
                {
                    _damageFline.localScale = new Vector3(-Mathf.Abs(_damageFline.localScale.x), _damageFline.localScale.y, _damageFline.localScale.z);
                }
            }

            if (_character.Data.CharacterLand.Trim() != "Spell")
            {
                PlayerDataPosition[_character.Data.CharacterLand].Add(gameObject.transform);
            }
        }

        Enemydata infomation = Singleton<Gamemanager>.Instance.Enemydata[enemyId];

        if (_character.Data.CharacterLand.Trim() != "Spell")
        {
            // Skills come from the enemy table and are set for the unit's level; spells skip this
            // step.
            _character.SetUpSkill(infomation.Skill, infomation.LevelUpgradeSkill, _character.Data.EnemyLevel);
        }
        return gameObject.transform;
    }

    /// <summary>
    /// Clone For Character Wiht Special Skill Is KageBushin
    /// </summary>
    /// <param name="startPoint"></param>
    /// <param name="enemyId"></param>
    /// <param name="direction"></param>
    /// <param name="kinfofEnemy"></param>
    public Transform CreatGameObjectKageBushin(Vector3 startPoint, int enemyId, int _damage, int _health, CharacterData.MovingDirection direction = CharacterData.MovingDirection.Left, CharacterData.KindOfEnemy kinfofEnemy = CharacterData.KindOfEnemy.Player)
    {
        // Clone spawn: same placement and list registration as CreatGameObject, but with the
        // caller's damage and health. There is no repeat nudge, no tower effect, no id-list entry,
        // and the skill list is empty.
        Vector3 spawnPoint = startPoint;

        GameObject gameObject = Instantiate(CharacterPrefabs[enemyId - 1], spawnPoint + new Vector3(0f, Yoffset[enemyId - 1], Yoffset[enemyId - 1]), Quaternion.identity);
        gameObject.transform.localPosition = startPoint + new Vector3(0f, Yoffset[enemyId - 1], Yoffset[enemyId - 1]);
        Character _character = gameObject.GetComponent<Character>();

        if (kinfofEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            int level = 0;
            foreach (var game in Gameplan)
            {
                if (game.IdEnemy == enemyId)
                {
                    level = game.LevelEnemy;
                    break;
                }
            }

            _character.Data = GetCharacterData2(enemyId, level, _damage, _health, CharacterData.MovingDirection.Right, CharacterData.KindOfEnemy.Enemy);

            if (gameObject.transform.localScale.x == 1f)
            {
                gameObject.transform.localScale = new Vector3(-1f, 1f, 1f);
            }
            else
            {
                gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            if (_character.Data.CharacterLand.Trim() != "Spell")
            {
                EnemyDataPosition[_character.Data.CharacterLand].Add(gameObject.transform);
            }
        }
        else
        {
            _character.Data = GetCharacterData2(enemyId, Level[enemyId - 1], _damage, _health, CharacterData.MovingDirection.Left, CharacterData.KindOfEnemy.Player);
            if (_character.Data.CharacterLand.Trim() != "Spell")
            {
                PlayerDataPosition[_character.Data.CharacterLand].Add(gameObject.transform);
            }
        }

        Enemydata infomation = Singleton<Gamemanager>.Instance.Enemydata[enemyId];

        if (_character.Data.CharacterLand.Trim() != "Spell")
        {
            _character.SetUpSkill(new List<int> { }, infomation.LevelUpgradeSkill, _character.Data.EnemyLevel);
        }
        return gameObject.transform;
    }

    /// <summary>
    /// Spawn A Spell That Enemy Active Skill
    /// </summary>
    /// <param name="startPoint"></param>
    /// <param name="enemyId"></param>
    /// <param name="direction"></param>
    /// <param name="kinfofEnemy"></param>
    /// <returns></returns>
    public Transform CreatGameObjectSpell(Vector3 startPoint, int enemyId, CharacterData.MovingDirection direction = CharacterData.MovingDirection.Left, CharacterData.KindOfEnemy kinfofEnemy = CharacterData.KindOfEnemy.Player)
    {
        // Spawns a spell without adding it to any position list or id list. For id 17 the target's
        // full position becomes the spawn point, and null is returned when there is no target.
        Vector3 spawnPoint = startPoint;

        if (enemyId == 17)
        {
            Transform target = GetTargetForSpell(StaticDatagame.Target, kinfofEnemy);
            if (target == null)
            {
                return null;
            }

            spawnPoint = target.position;
        }

        GameObject gameObject = Instantiate(CharacterPrefabs[enemyId - 1], spawnPoint + new Vector3(0f, Yoffset[enemyId - 1], Yoffset[enemyId - 1]), Quaternion.identity);

        Character _character = gameObject.GetComponent<Character>();

        if (kinfofEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            // Enemy casts trigger the tower's effect, its attack animation and its EndAttack
            // coroutine, then take data at the plan level and flip like CreatGameObject. Player
            // casts get no Data assigned here.
            towerEnemy.transform.GetChild(3).GetComponent<MagicArsenal.MagicRotation>().Play();
            towerEnemy.GetComponent<AnimationController>().Attack();
            Timing.RunCoroutine(towerEnemy.GetComponent<TowerAnimationController>().EndAttack());

            int level = 0;
            foreach (var game in Gameplan)
            {
                if (game.IdEnemy == enemyId)
                {
                    level = game.LevelEnemy;
                    break;
                }
            }

            _character.Data = GetCharacterData(enemyId, level, CharacterData.MovingDirection.Right, CharacterData.KindOfEnemy.Enemy);
            if (gameObject.transform.localScale.x == 1f)
            {
                gameObject.transform.localScale = new Vector3(-1f, 1f, 1f);
            }
            else
            {
                gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            }

            // Take Consider SpellIdle
            if (enemyId == 11)
            {
                gameObject.GetComponent<WindSpell>().Active(new Vector2(0, 0), kinfofEnemy);
            }
        }

        return gameObject.transform;
    }
    #endregion
}
