/*
 * Reveals a chest's rewards one item per click, then lays them all out again as a summary. Each
 * click runs GetRewardInChest, which clears the previous card or calls NextPlay. NextPlay moves
 * the static index through three phases in order (enemy cards, then coins, then experience),
 * granting each item and recording it in the collection lists. When CheckDoneOpenChest finds that
 * the index has reached the total, it resets the index to zero and shows Content. LastShow and
 * NextPlay2 then walk the same index again to build summary cards from those lists, and experience
 * is applied at that stage. Completion also advances the player's level and offers a rewarded
 * video that pays the coins a second time.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using MEC;
using SIS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Firebase.Analytics;
using DG.Tweening;

/// <summary>
/// Subclasses override the virtual steps. The base version reuses the fixed objects CardNumber1,
/// CardNumber2, CoinNumber1 and ExpNumber1 instead of instantiating new cards.
/// </summary>
public class RewardChest : MonoBehaviour
{
    #region Public property
    public GameObject chest;
    public GameObject CardPrefab;
    public GameObject CardPrefabShow;
    public GameObject CoinCardprefab;
    public GameObject CoinCardPrefabShow;
    public GameObject ExPCardPreFab;
    public GameObject ExPCardPrefabShow;
    public GameObject CardNumber1;
    public GameObject CardNumber2;
    public GameObject CoinNumber1;
    public GameObject ExpNumber1;
    public GameObject Content;
    public Transform contentTransform;
    public Button ChestAnimation;
    public GameObject ChestWoodMap;
    public GameObject ChestGoldMap;
    public GameObject PreviousCardShow;
    /// <summary>
    /// Only read and cleared here, in LastShow, before the last revealed card is destroyed.
    /// </summary>
    [HideInInspector]
    public bool IsDoneShow;
    [HideInInspector]
    public bool IsShowing;
    public KindOfChest KindOfChests;

    public Dictionary<string, List<Sprite>> ChestStateSprite = new Dictionary<string, List<Sprite>>();
    /// <summary>
    /// Turn counts for each phase. OnEnable overwrites all three from DataChest, and their running
    /// sums mark where each phase starts and ends for index.
    /// </summary>
    public int MaxTurnGetcard = 2;
    public int MaxTurnGetCoin = 1;
    public int MaxTurnGetExp = 1;
    /// <summary>
    /// Total enemy cards to split across the card turns. NextPlay subtracts from it on each turn,
    /// so it holds only the remainder until OnEnable sets it again.
    /// </summary>
    public int CountCardInChest = 10;
    public KindOfChest KindOfChestSpecal = KindOfChest.Silver;
    [Range(5,15)]
    public int rangeGetSpecalChest = 5;
    public Button BtnX2Coins;
    public Button BtnNextMenu;
    public bool HasUsingButtonX2Coin = false;
    [Range(0, 1)]
    public float VolumeClipDoubleCoin = 0.6f;
    public AudioClip ClipGetDoubleCoin;

    [SerializeField]
    protected int CoinAmount;
    
    /// <summary>
    /// Static, so one position is shared by every RewardChest and RewardChestInShop instance. It
    /// counts reveal turns in the first pass and summary cards in the second, and is reset to zero
    /// between the two passes.
    /// </summary>
    protected static int index = 0;
    #endregion


    /// <summary>
    /// Filled with one entry per turn by the Creat methods and read back by the summary methods,
    /// offset by the counts of the earlier phases.
    /// </summary>
    protected List<Data> _cardCollectionData;
    protected List<int> _coinCardCollectionData;
    protected List<int> _expCardCollectionData; 
    #region Protected override
    /// <summary>
    /// Set in OnEnable when DataChest is present. NextPlay runs the same steps whether it is set or
    /// not.
    /// </summary>
    protected bool _checkDataChest;
    #endregion

    private bool previousDOT;
    [HideInInspector]
    public InitialDataCreate.DataChestReward DataChest;

    public ChestImageAnimationController ChestImage;

    private Sequence sequence;
    public Button btn;

    #region Protected override

    /// <summary>
    /// Sizes the phases from DataChest for the current level. When DataChest is null nothing
    /// changes, and earlier values stay in place.
    /// </summary>
    protected virtual void OnEnable()
    {
        if (DataChest != null)
        {
            // Activechestcontroller
            if (Gamemanager.Instance.UserData.CurrentLevel %5==0)
            {
                // Every fifth level (5, 10, 15 and so on) gets the second chest look, and all
                // other levels get the first.
                ChestImage.ActiveChest(1);
            }
            else
            {
                ChestImage.ActiveChest(0);
            }
            //end
            if (Gamemanager.Instance.StateMaps[Gamemanager.Instance.UserData.CurrentLevel-1]!=1)
            {
                // A StateMaps entry of 1 marks a level already cleared, which CheckDoneOpenChest
                // sets. Replaying that level skips the card phase and grants only coins and
                // experience.
                MaxTurnGetcard = DataChest.EnemyIds.Count;
            }
            else
            {
                MaxTurnGetcard = 0;
            }
            
            MaxTurnGetCoin = DataChest.Coins.Count;
            MaxTurnGetExp = DataChest.Exps.Count;
            if (SceneManager.GetActiveScene().name == "GameplayTutorial")
            {
                // The tutorial scene splits just 2 cards. Other levels take the count from that
                // level's reward data, indexed by CurrentLevel - 1.
                CountCardInChest = 2;
            }
            else
            {
                CountCardInChest = Gamemanager.Instance.InitialData.ListDataChestReward[Gamemanager.Instance.UserData.CurrentLevel - 1]
                    .CountCardReward;
            }
            _checkDataChest = true;
        }
    }

    protected virtual void Start()
    {
        // The lists are created once here, before any turn is recorded.
        _cardCollectionData = new List<Data>();
        _coinCardCollectionData = new List<int>();
        _expCardCollectionData = new List<int>();
    }
    #endregion
    #region Public
    /// <summary>
    /// Reveals the first item right away, then lets either the chest or btn reveal each next one;
    /// btn also plays the chest button's click sound. CheckDoneOpenChest removes these listeners
    /// when the chest is empty.
    /// </summary>
    public virtual void LoadDataRewards()
    {
        GetRewardInChest();
        ChestAnimation.onClick.AddListener(delegate {
            GetRewardInChest();
        });
        btn.onClick.AddListener(delegate {
            GetRewardInChest();
        });
     
        btn.onClick.AddListener(delegate { ChestAnimation.GetComponent<SfxButtonController>().TaskOnClick(); });
    }

    #endregion
    #region Protected
    /// <summary>
    /// When a card is still on screen, its DotweenController destroys it and NextPlay is not called
    /// here. Only when there is no previous card does the next item appear directly. Both buttons
    /// stay disabled until they are re-enabled elsewhere.
    /// </summary>
    protected virtual void GetRewardInChest()
    {
        ChestImage.OpenChest();

        if (sequence != null) sequence.Kill();//Kill all Dotween
        
        if(PreviousCardShow!=null)
         GetComponent<DotweenController>().DestroyObject(PreviousCardShow.gameObject);
         else
         {
             NextPlay();
         }
      previousDOT = true;
        ChestAnimation.interactable = false;
        btn.interactable = false;
    }

    /// <summary>
    /// Only the first two card turns, index 0 and 1, have display objects. Later card turns still
    /// record their Data and advance index without showing anything. SetUp also receives the
    /// player's current card count and the cards needed to upgrade at the enemy's current level.
    /// </summary>
    protected virtual void CreateCard(int enemyId, int countCard = 2, bool isNew = false)
    {
        if (index == 0)
        {
            // In the tutorial scene, the first card is always flagged as new.
            if (SceneManager.GetActiveScene().name == "GameplayTutorial")
            {
                isNew = true;
            }
            CardNumber1.GetComponent<ChestCardata>().SetUp(enemyId, Gamemanager.Instance.Enemydata[enemyId].Type, Gamemanager.Instance.UserData.EnemyUserData[enemyId].EnemyLevel, countCard, Gamemanager.Instance.UserData.EnemyUserData[enemyId].EnemyCard, (int)Gamemanager.Instance.DatalevelEnemy[enemyId][Gamemanager.Instance.UserData.EnemyUserData[enemyId].EnemyLevel].cardUpgrade, isNew);
            CardNumber1.SetActive(true);
            PreviousCardShow = CardNumber1;

        }
        else if (index == 1)
            {CardNumber2.GetComponent<ChestCardata>().SetUp(enemyId, Gamemanager.Instance.Enemydata[enemyId].Type, Gamemanager.Instance.UserData.EnemyUserData[enemyId].EnemyLevel, countCard, Gamemanager.Instance.UserData.EnemyUserData[enemyId].EnemyCard, (int)Gamemanager.Instance.DatalevelEnemy[enemyId][Gamemanager.Instance.UserData.EnemyUserData[enemyId].EnemyLevel].cardUpgrade, isNew);
             CardNumber2.SetActive(true);
             PreviousCardShow = CardNumber2;
            }
        // Recorded for every card turn, shown or not, so the summary can rebuild each one.
        _cardCollectionData.Add(new Data(enemyId, countCard, Gamemanager.Instance.Enemydata[enemyId].Type, isNew));
        index++;
    }

    /// <summary>
    /// Coins are credited at reveal time. HandleRewardBasedVideoRewarded2 credits the same amounts
    /// again.
    /// </summary>
    protected virtual void CreatCoinCard(int value)
    {
        CoinNumber1.GetComponent<CoinCardData>().SetData(value);
        CoinNumber1.SetActive(true);
        _coinCardCollectionData.Add(value);
        DBManager.IncreaseFunds(StaticDatagame.Coin, value, false);
        index++;
        PreviousCardShow = CoinNumber1;
    }
    /// <summary>
    /// Only records the amount. The experience is applied later, in CreateExpCard2 during the
    /// summary pass.
    /// </summary>
    protected virtual void CreatExpCard(int value)
    {
        ExpNumber1.GetComponent<ExpCardData>().SetData(value);
        ExpNumber1.SetActive(true);
        _expCardCollectionData.Add(value);
        
        index++;
        PreviousCardShow = ExpNumber1;
    }
    #endregion
    #region Public
    /// <summary>
    /// Grants one item per call and chooses the phase from index: cards below MaxTurnGetcard, coins
    /// below cards plus coins, and experience below the full total. Past the total it does nothing.
    /// </summary>
    public virtual void NextPlay()
    {
        if (_checkDataChest)
        {

            if (index < MaxTurnGetcard)
            {
                
                int id = ReturnEnemyId(index);
                // Integer division spreads the remainder onto later cards. With 10 cards over 3
                // turns, index 0 gets 10/3 = 3 (7 left), index 1 gets 7/2 = 3 (4 left), and index
                // 2 gets 4/1 = 4, for a total of 10.
                int count = CountCardInChest / (MaxTurnGetcard-index);
                CountCardInChest = CountCardInChest - count;
                
               
                // Player data is updated before CreateCard reads EnemyUserData for display.
                if (Gamemanager.Instance.UserData.IsNewcard(id))
                {
                    Gamemanager.Instance.UserData.AddNewCard(id, count);
                    CreateCard(id, count, true);
                }
                else
                {
                    Gamemanager.Instance.UserData.UpdateData(id, count);
                    CreateCard(id, count);
                }
                return;
            }
            
            if (index  < MaxTurnGetcard + MaxTurnGetCoin)
            {
                CreatCoinCard(ReturnCoinReward());
                return;
            }

            if (index < MaxTurnGetcard + MaxTurnGetCoin + MaxTurnGetExp)
            {
                CreatExpCard(ReturnExP());
                return;
            }

        }
        else
        {
            if (index < MaxTurnGetcard)
            {
                int id = ReturnEnemyId(index);
                int count = CountCardInChest / (MaxTurnGetcard-index);
                CountCardInChest = CountCardInChest - count;
                if (Gamemanager.Instance.UserData.IsNewcard(id))
                {
                    Gamemanager.Instance.UserData.AddNewCard(id, count);
                    CreateCard(id, count, true);
                }
                else
                {
                    Gamemanager.Instance.UserData.UpdateData(id, count);
                    CreateCard(id, count);
                }
                return;
            }

            if (index  < MaxTurnGetcard + MaxTurnGetCoin)
            {
                CreatCoinCard(ReturnCoinReward());
                return;
            }

            if (index < MaxTurnGetcard + MaxTurnGetCoin + MaxTurnGetExp)
            {
                CreatExpCard(ReturnExP());
                return;
            }
        }
    }
    /// <summary>
    /// Delegates to DataChest, passing the card turn number.
    /// </summary>
    protected virtual int ReturnEnemyId(int _index)
    {
        return DataChest.GetIdEnemy(_index);
    }

    protected virtual void GetCard(int enemyId)
    {
       
    }

    /// <summary>
    /// Returns true once index equals the sum of all three phases. It resets index to zero so that
    /// LastShow and NextPlay2 can walk the summary from the first card. The Content check lets the
    /// summary, the coin button and the level advance run only while Content is not yet shown.
    /// </summary>
    public virtual bool CheckDoneOpenChest()
    {
        
        if(index== MaxTurnGetcard + MaxTurnGetCoin + MaxTurnGetExp)
        {
            index = 0;
            if (!Content.activeInHierarchy)
            {
                ChestAnimation.onClick.RemoveAllListeners();
                btn.onClick.RemoveAllListeners();
                Content.SetActive(true);
                LastShow();
                if (BtnX2Coins != null)
                {
                    if (HasUsingButtonX2Coin)
                    {
                        BtnX2Coins.gameObject.SetActive(true);
                        //Đưa thông tin của x2 vào 1 btn
                        int sum = 0;
                        // The label shows the total coins from this chest, which the video would
                        // pay again.
                        foreach (var coin in _coinCardCollectionData)
                        {
                            sum += coin;
                        }
                        BtnX2Coins.transform.GetChild(0).GetComponent<Text>().text = "+ " + sum.ToString();
                        // The button hides itself on click, and ShowRewardedVideo shows it again
                        // when no ad is ready.
                        BtnX2Coins.onClick.AddListener(delegate
                        {
                            //firebase
                            
                            FirebaseAnalytics.LogEvent("click_x2coin_gameplay");
                            BtnX2Coins.gameObject.SetActive(false);
                            ShowRewardedVideo();
                        });
                    }
                    else
                    {
                        BtnX2Coins.gameObject.SetActive(false);
                        BtnX2Coins.onClick.RemoveAllListeners();
                    }
                }
                // During the tutorial's battle step, the level stays at 1 and both saved level
                // keys are set to 1, so the tutorial does not advance the map.
                if (TutorialController.Instance.Step == TutorialController.StepProgress.Battle && !Gamemanager.Instance.InitialData.IsSkipTutorial && TutorialController.Instance.StateTutorial == EStateTutorials.INPROGRESS)
                {
                    Gamemanager.Instance.UserData.CurrentLevel = 1;
                    PlayerPrefs.SetInt(StaticDatagame.CurrentLevel, Gamemanager.Instance.UserData.CurrentLevel);
                    PlayerPrefs.SetInt(StaticDatagame.MaxLevelMap, Gamemanager.Instance.UserData.CurrentLevel);
                }
                else
                {
                    // Marks the cleared level in two places. The first is a key made by appending
                    // the level's zero-based number to the CurrentLevel key. The second is
                    // StateMaps, which OnEnable reads to drop cards on replays.
                    PlayerPrefs.SetInt(StaticDatagame.CurrentLevel + (Gamemanager.Instance.UserData.CurrentLevel - 1), 1);
                    Gamemanager.Instance.StateMaps[Gamemanager.Instance.UserData.CurrentLevel-1] = 1;
                    Gamemanager.Instance.UserData.CurrentLevel += 1;
                    PlayerPrefs.SetInt(StaticDatagame.CurrentLevel,Gamemanager.Instance.UserData.CurrentLevel);
                    // MaxLevelMap only moves forward: it is raised when the saved value is at or
                    // below the new current level. A missing key reads as 0, so the first clear
                    // stores it.
                    if (PlayerPrefs.GetInt(StaticDatagame.MaxLevelMap)<= Gamemanager.Instance.UserData.CurrentLevel)
                    {
                        PlayerPrefs.SetInt(StaticDatagame.MaxLevelMap,Gamemanager.Instance.UserData.CurrentLevel);
                        Gamemanager.Instance.UserData.MaxLevelMap = Gamemanager.Instance.UserData.CurrentLevel;
                    }
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Starts the summary pass by clearing the last revealed card when IsDoneShow is set, then
    /// building the first summary card. With no card turns it goes to NextPlay2 instead, which
    /// starts at the coin phase, or completes at once when all counts are zero.
    /// </summary>
    public void LastShow()
    {
        if (PreviousCardShow != null && IsDoneShow)
        {
            PreviousCardShow.GetComponent<DotweenController>().DestroyObject(PreviousCardShow.gameObject);
            PreviousCardShow = null;
            IsDoneShow = false;
        }

        if (MaxTurnGetcard != 0)
        {
            CreateCard2();
        }
        else
        {
            NextPlay2();
        }
    }

    protected virtual void CreateCard2()
    {
        GameObject card = Instantiate(CardPrefabShow, chest.transform.position, Quaternion.identity);
        // index matches the card list position directly, because card turns come first.
        card.GetComponent<LastCardata>().SetUp(_cardCollectionData[index].EnemyId, _cardCollectionData[index].Type, _cardCollectionData[index].Count,_cardCollectionData[index].isNewCard);
        card.transform.SetParent(contentTransform, false);
        index++;
    }

    protected virtual void CreateCoinCard2()
    {
        GameObject card = Instantiate(CoinCardPrefabShow, chest.transform.position, Quaternion.identity);
        // Coin entries start after the cards: with 2 cards, index 2 reads coin entry 0.
        card.GetComponent<CoinCardData>().SetData(_coinCardCollectionData[index - MaxTurnGetcard]);
        card.transform.SetParent(contentTransform, false);
        index++;
    }

    protected virtual void CreateExpCard2()
    {
        GameObject card = Instantiate(ExPCardPrefabShow, chest.transform.position, Quaternion.identity);

        // Experience entries start after cards and coins: with 2 cards and 1 coin, index 3 reads
        // experience entry 0.
        card.GetComponent<ExpCardData>().SetData(_expCardCollectionData[index - MaxTurnGetcard - MaxTurnGetCoin]);
        card.transform.SetParent(contentTransform, false);

        // Comparing the level before and after applying experience detects a level-up. A level-up
        // is logged and opens the upgrade screen after half a second.
        int levelBefore = Gamemanager.Instance.UserData.LevelUserInfomation;
        Gamemanager.Instance.UserData.UpdateExp(_expCardCollectionData[index - MaxTurnGetcard - MaxTurnGetCoin]);
        int nowLevel = Gamemanager.Instance.UserData.LevelUserInfomation;
        if (nowLevel > levelBefore)
        {
            // analytic
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLevelUp, FirebaseAnalytics.ParameterLevel, Gamemanager.Instance.UserData.LevelUserInfomation);
            DelayShowUpgradeUser(0.5f);
        }
        index++;
    }

    /// <summary>
    /// Adds one summary card per call, using the same phase ranges as NextPlay. When index reaches
    /// the total, it resets to zero and hands over to WinController.CompleteOpenChest.
    /// </summary>
    public virtual void NextPlay2()
    {
        if (index == MaxTurnGetcard + MaxTurnGetCoin + MaxTurnGetExp)
        {
            index = 0;
            GetComponent<WinController>().CompleteOpenChest();
        }
        
        else if (index < MaxTurnGetcard)
        {
            CreateCard2();
            return;
        }
        else if (index < MaxTurnGetcard + MaxTurnGetCoin)
        {
            CreateCoinCard2();
            return;
        }
        else if (index < MaxTurnGetcard + MaxTurnGetCoin + MaxTurnGetExp)
        {
            CreateExpCard2();
            return;
        }
    }

    /// <summary>
    /// Only advances the shared index; no card is created or recorded.
    /// </summary>
    public void GetCoinCard(int coin)
    {
        index++;
    }
    /// <summary>
    /// Every coin turn pays the first Coins entry.
    /// </summary>
    protected virtual int ReturnCoinReward()
    {
        return DataChest.Coins[0];
    }
    protected virtual void GetExpCard(int exp)
    {
        index++;
    }
    /// <summary>
    /// Every experience turn uses the first Exps entry.
    /// </summary>
    protected virtual int ReturnExP()
    {
        return DataChest.Exps[0];
    }
    #endregion

    /// <summary>
    /// btn stays disabled during the delay, so the summary cannot move on before the chest is
    /// hidden and the upgrade screen opens.
    /// </summary>
    public void DelayShowUpgradeUser(float _delay)
    {
        btn.interactable = false;
        Timing.CallDelayed(_delay, delegate
        {
            ChestImage.DeActiveChest();
            GuiLevelController.Instance.UpgradeRequitment();
            btn.interactable = true;
        });
    }  
    /// <summary>
    /// Pays each recorded coin amount a second time. It then animates the coin label, on the child
    /// at childCount - 2 under contentTransform, from its parsed value to the raised value, so the
    /// label must hold a plain integer for int.Parse. Both handlers are then detached so that a
    /// later ad does not pay again.
    /// </summary>
    public void HandleRewardBasedVideoRewarded2(object sender,Reward args)
    {
        foreach (var coin in _coinCardCollectionData)
        {
            DBManager.IncreaseFunds(StaticDatagame.Coin, coin, false);
            Text coinText = contentTransform.GetChild(contentTransform.childCount - 2).transform.GetChild(2)
                .GetComponent<Text>();
            int lastCoin = int.Parse(coinText.text);
            coinText.GetComponent<SlidingNumber>().SetNum(lastCoin + coin, lastCoin);
        }
        if (BtnX2Coins != null)
        {
            BtnX2Coins.gameObject.SetActive(false);
        }
        AdmobController.instance.rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded2;
        AdmobController.instance.rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed2;
    }
    /// <summary>
    /// Shows the x2 button again and detaches both handlers.
    /// </summary>
    public void HandleRewardBasedVideoClosed2(object sender,EventArgs args)
    {
        if (BtnX2Coins != null)
        {
            BtnX2Coins.gameObject.SetActive(true);
        }
        AdmobController.instance.rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed2;
        AdmobController.instance.rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded2;
    }


    #region ShowAds private
    /// <summary>
    /// Handlers are attached just before showing, so they cover only this ad. Without an ad ready,
    /// a new one is requested and the button comes back for another try.
    /// </summary>
    public void ShowRewardedVideo()
    {
        if (AdmobController.instance.IsAdAvailable())
        {
            AdmobController.instance.rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded2;
            AdmobController.instance.rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed2;
            AdmobController.instance.ShowRewardBasedVideo();
        }
        else
        {
            AdmobController.instance.RequestRewardBasedVideo();
            BtnX2Coins.gameObject.SetActive(true);
            ShowMessage("Video ad is not available now!");
        }
    }


    public void ShowMessage(string text)
    {
        GuiLevelController.Instance.ShowMessage(text);
    }

    public enum KindOfChest
    {
        Wood,
        Silver,
        Gold,
        Magic,
        SuperMagic,
    }

    #endregion
    
    #region Data
    /// <summary>
    /// One revealed card turn, kept so that CreateCard2 can rebuild it in the summary.
    /// </summary>
    protected class Data
    {
        public int EnemyId;
        public int Count;
        public string Type;
        public bool isNewCard;

        public Data(int enemyId, int count, string type, bool isNew)
        {
            EnemyId = enemyId;
            Count = count;
            Type = type;
            isNewCard = isNew;
        }
    }

    #endregion
}
