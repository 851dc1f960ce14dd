/*
 * Runs the same reveal-then-summary flow for a chest bought in the shop, using shop data and no
 * experience phase. OnEnable fills DataChest from Gamemanager's shop lists. NextPlay grants each
 * card with its own count from CountEnemyForChestInShop and then grants coins, and each revealed
 * card is a new instance under this object. When the summary ends, CompleteOpenChest rearms btn so
 * that one more click runs TaskOnClick. TaskOnClick clears the summary, hides the shop chest
 * screens, prepares the save data and saves it to the cloud.
 */
using System;
using System.Collections.Generic;
using MEC;
using SIS;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using DG.Tweening;
using Firebase.Analytics;
using UnityEngine.SceneManagement;

public class RewardChestInShop : RewardChest
{
    [Header("Setting")]
    private int MaxCardInchest;
   
    public ConfirmController ConfirmController1;
    public ConfirmController ConfirmController2;
    public ConfirmController ConfirmController3;
    [HideInInspector]
    public DataChestShop dataChestShop;
   
    
    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Card turns use each enemy's count from CountEnemyForChestInShop instead of splitting
    /// CountCardInChest. With no experience branch, only cards and coins are granted.
    /// </summary>
    public override void NextPlay()
    {
        if (_checkDataChest)
        {
            if (index < MaxTurnGetcard)
            {
                int id = ReturnEnemyId(index);
                int count = Gamemanager.Instance.CountEnemyForChestInShop[id];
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
            
        }
        else
        {
            if (index < MaxTurnGetcard)
            {
                int id = ReturnEnemyId(index);
                int count = Gamemanager.Instance.CountEnemyForChestInShop[id];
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

           
        }
    }

    /// <summary>
    /// Each card is a new instance, spawned at the chest's anchoredPosition and parented here with
    /// worldPositionStays false. This lets any number of cards be shown, unlike the two fixed
    /// objects in the base class.
    /// </summary>
    protected override void CreateCard(int enemyId, int countCard = 2, bool isNew = false)
    {
        GameObject card = Instantiate(CardPrefab, chest.GetComponent<RectTransform>().anchoredPosition,
            Quaternion.identity);
        card.GetComponent<ChestCardata>().SetUp(enemyId, Gamemanager.Instance.Enemydata[enemyId].Type, Gamemanager.Instance.UserData.EnemyUserData[enemyId].EnemyLevel, countCard, Gamemanager.Instance.UserData.EnemyUserData[enemyId].EnemyCard, (int)Gamemanager.Instance.DatalevelEnemy[enemyId][Gamemanager.Instance.UserData.EnemyUserData[enemyId].EnemyLevel].cardUpgrade, isNew);
        card.transform.SetParent(transform, false);
        PreviousCardShow = card;
        _cardCollectionData.Add(new Data(enemyId, countCard, Gamemanager.Instance.Enemydata[enemyId].Type, isNew));
        index++;
    }

    /// <summary>
    /// Overwrites DataChest's lists with the shop's and does not call the base OnEnable, so no
    /// chest look, level state or per-level card count is applied. Experience turns are set to
    /// zero.
    /// </summary>
    protected override void OnEnable()
    {
        DataChest.EnemyIds = Gamemanager.Instance.IdEnemyForChestInShop;
        DataChest.CountCardReward = DataChest.EnemyIds.Count;
        
        DataChest.Coins = Gamemanager.Instance.CoinForChestShop;
        DataChest.Exps = new List<int>();
        
        if (DataChest != null)
        {
            MaxTurnGetcard = DataChest.EnemyIds.Count;

            MaxTurnGetCoin = DataChest.Coins.Count;
            MaxTurnGetExp = 0;

            // This class's NextPlay does not read CountCardInChest.
            CountCardInChest = 10;

            _checkDataChest = true;
        }

        // Replays the Scale001 animation on the first grandchild each time the shop chest is
        // enabled.
        transform.GetChild(0).GetChild(0).GetComponent<DotweenController>().RestartAnimation("Scale001");
    }
    /// <summary>
    /// Coins are credited immediately, as in the base class.
    /// </summary>
    protected override void CreatCoinCard(int value)
    {
        GameObject card = Instantiate(CoinCardprefab, chest.GetComponent<RectTransform>().anchoredPosition,
            Quaternion.identity);
        card.GetComponent<CoinCardData>().SetData(value);
        card.transform.SetParent(transform, false);
        _coinCardCollectionData.Add(value);
        DBManager.IncreaseFunds(StaticDatagame.Coin, value, false);
        index++;
        PreviousCardShow = card;
    }
    protected override void CreatExpCard(int value)
    {
        GameObject card = Instantiate(ExPCardPreFab, chest.GetComponent<RectTransform>().anchoredPosition,
            Quaternion.identity);
        card.GetComponent<ExpCardData>().SetData(value);
        card.transform.SetParent(transform, false);
        _expCardCollectionData.Add(value);
        
        index++;
        PreviousCardShow = card;
    }
    /// <summary>
    /// The total excludes experience. Unlike the base version, there is no x2 coin button and no
    /// level change.
    /// </summary>
    public override bool CheckDoneOpenChest()
    {   
        
        if(index== MaxTurnGetcard + MaxTurnGetCoin)
        {
            index = 0;
            if (!Content.activeInHierarchy)
            {
                ChestAnimation.onClick.RemoveAllListeners();
                btn.onClick.RemoveAllListeners();
                Content.SetActive(true);
                LastShow();
                
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Ends with this class's CompleteOpenChest instead of WinController.
    /// </summary>
    public override void NextPlay2()
    {
        
        if (index == MaxTurnGetcard + MaxTurnGetCoin)
        {
            index = 0;
            CompleteOpenChest();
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
    }
    /// <summary>
    /// New lists make the next shop opening start empty, since the base Start creates them only
    /// once.
    /// </summary>
    public void CompleteOpenChest()
    {
        btn.onClick.RemoveAllListeners();
        ChestAnimation.onClick.RemoveAllListeners();

        
        btn.interactable = true;
            btn.onClick.AddListener(delegate
            {
                TaskOnClick();
                
            });
        
        _cardCollectionData = new List<Data>();
        _coinCardCollectionData = new List<int>();
        _expCardCollectionData = new List<int>();
    }

    /// <summary>
    /// Removes every summary card and resets and hides the chest. It closes all three confirm
    /// dialogs and the shop chest screen, refreshes user info, then saves. The listener is removed
    /// last, so the click acts once.
    /// </summary>
    private void TaskOnClick()
    {
        int childrenCount = contentTransform.childCount;
        for (int i = childrenCount - 1; i >= 0; i--)
        {
            Destroy(contentTransform.GetChild(i).gameObject);
        }

        Content.SetActive(false);
        // The two-argument Vector3 keeps x, sets y to 681 and sets z to 0.
        ChestAnimation.transform.localPosition = new Vector3(ChestAnimation.transform.localPosition.x, 681);
        ChestAnimation.gameObject.SetActive(false);
        ConfirmController3.gameObject.SetActive(false);
        ConfirmController1.gameObject.SetActive(false);
        ConfirmController2.gameObject.SetActive(false);
        GuiMenuController.Instance.ShopBuyChestObject.gameObject.SetActive(false);
        GuiMenuController.Instance.InfomationUserController.SetData();
        Gamemanager.Instance.InitDataBundleToSave();
        GPG_CloudSaveSystem.Instance.SaveToCloud();
        btn.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Holds per-key lists of card ids, rates and counts, plus coin and gem amounts. The second
    /// constructor keeps the dictionaries it is given rather than copying them.
    /// </summary>
    public class DataChestShop
    {
        public int indexLines;

        public Dictionary<string, List<int>> IdCards = new Dictionary<string, List<int>>();
        public Dictionary<string, List<int>> RateCards = new Dictionary<string, List<int>>();
        public Dictionary<string, List<int>> CountCards = new Dictionary<string, List<int>>();
        public int coins;
        public int gems;



        public DataChestShop()
        {
            
        }
        public DataChestShop(int index,Dictionary<string, List<int>> IdCards, Dictionary<string, List<int>> RateCards, Dictionary<string, List<int>> CountCards,
            int coin, int gem)
        {
            indexLines = index;
            this.IdCards = IdCards;
            this.RateCards = RateCards;
            this.CountCards = CountCards;
            coins = coin;
            gems = gem;
        }
    }
}
