/*
 * The upgrade button on the card detail view. Clicks are ignored unless isCanUpgrade is set, and
 * when isShowGuideGetMoreCoin is set a click opens the coin trade prompt with a sound instead.
 * Otherwise it charges the cost for the current level, raises the level, spends TargetCard cards
 * and rebuilds the parent ViewCardController from the data tables. It then saves level and cards
 * to PlayerPrefs and the cloud and refreshes notifications.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Firebase.Analytics;
using MEC;

public class UpgradeEnemyButton : MonoBehaviour
{
    private Button btn;

    public Image BG;

    public Text CoinUpgrade;
    public Text title;

    [Header("Icon")]
    public Image Icon;

    [Header("ActiveEffect")]
    public GameObject Effectupgrade;

    [Header("")]
    public bool IsAttackWhenUpgrade;

    /// <summary>
    /// Hidden from the Inspector and false by default, so every click is ignored until code sets
    /// it.
    /// </summary>
    [HideInInspector]
    public bool isCanUpgrade;

    [Header("Color")]
    public Color ColorUnableUpgrade = Color.red;

    public Color ColorAbleUpgrade = Color.white;

    public Color ColorUnableUpgradeIcon = Color.red;

    [Header("Not enough coin")]
    public bool isShowGuideGetMoreCoin;

    public GameObject CoinTrade;

    public AudioClip clipNotEnoughCoin;

    public float volumeClipNnoteoughCoin = 0.5f;
    
    // Use this for initialization
    void Start()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(TaskOnClick);
    }

    public void TaskOnClick()
    {
        if (!isCanUpgrade)
            return;
        if (isShowGuideGetMoreCoin)
        {
            CoinTrade.SetActive(true);
            Singleton<Gamemanager>.Instance.PlayAudio(clipNotEnoughCoin, volumeClipNnoteoughCoin, transform.position, false);
            return;
        }

        if (Effectupgrade != null)
        {
            Effectupgrade.SetActive(true);
            Singleton<GuiMenuController>.Instance.ViewCardController.DisableXButton();
        }

        GetComponent<SfxButtonController>().TaskOnClick();
        ViewCardController _view = GetComponentInParent<ViewCardController>();
        // The cost is read for the level as it stands, before the increment below.
        var coinNeeded = Singleton<Gamemanager>.Instance.GetCoinTarget(_view.EnemyId, _view.Level);
        // Funds are lowered by passing the negated cost. UserData and PlayerPrefs then copy the
        // resulting balance back from SIS.
        SIS.DBManager.IncreaseFunds(StaticDatagame.Coin, -coinNeeded);
        Singleton<Gamemanager>.Instance.UserData.Coin = SIS.DBManager.GetFunds("coins");
        PlayerPrefs.SetInt(StaticDatagame.Coin, Singleton<Gamemanager>.Instance.UserData.Coin);
        Singleton<GuiMenuController>.Instance.InfomationUserController.UpdateInfo(2);
        FirebaseAnalytics.LogEvent("UpgradeCard", "upgradecard", _view.EnemyId);

        _view.Level++;
        // Spending removes TargetCard cards and clamps a negative remainder to 0. For example, 12
        // held against a target of 10 leaves 2, and 8 held against a target of 10 leaves 0.
        _view.CurrentCard = _view.CurrentCard - _view.TargetCard;
        if (_view.CurrentCard <= 0)
        {
            _view.CurrentCard = 0;
        }

        Singleton<Gamemanager>.Instance.UserData.UpdateData(_view.EnemyId, _view.Level, _view.CurrentCard);

        // Damage and health come from row Level - 1, the new level's stats, while the next card
        // target comes from row Level. The table therefore needs an entry beyond the new level.
        _view.SetUpView(
            _view.EnemyId,
            _view.Level,
         (int)Singleton<Gamemanager>.Instance.DatalevelEnemy[_view.EnemyId][_view.Level - 1].damage,
          (int)Singleton<Gamemanager>.Instance.DatalevelEnemy[_view.EnemyId][_view.Level - 1].health,
          _view.TargetText.text,
          Singleton<Gamemanager>.Instance.Enemydata[_view.EnemyId].MoveSpeed,
          Singleton<Gamemanager>.Instance.Enemydata[_view.EnemyId].TimeBetweenAttack,
          Singleton<Gamemanager>.Instance.Enemydata[_view.EnemyId].AttackRange,
          _view.CurrentCard,
            (int)Singleton<Gamemanager>.Instance.DatalevelEnemy[_view.EnemyId][_view.Level].cardUpgrade,
          Singleton<Gamemanager>.Instance.NameEnemydata[_view.EnemyId].nameEnemy
          );

        // Gamemanager.Level is indexed by EnemyId - 1, whereas the data tables above use EnemyId
        // directly.
        Singleton<Gamemanager>.Instance.Level[_view.EnemyId - 1] = _view.Level;
        PlayerPrefs.SetInt(StaticDatagame.EnemyLevel + _view.EnemyId, _view.Level);
        PlayerPrefs.SetInt(StaticDatagame.Enemycard + _view.EnemyId, _view.CurrentCard);
        DoPLayAnimUpgrade(_view);
        Singleton<Gamemanager>.Instance.InitDataBundleToSave();
        GPG_CloudSaveSystem.Instance.SaveToCloud();

        if (IsAttackWhenUpgrade)
        {
            Singleton<GuiMenuController>.Instance.EnemyPreview.FirtViewAttack(_view.EnemyId, "Attack");
        }

        // Notifications are refreshed only when the upgraded card is in a battle deck and index 1,
        // the card screen, is current.
        if (Singleton<Gamemanager>.Instance.ExistInBattleCard(_view.EnemyId) && Singleton<GuiMenuController>.Instance.CurrentIndex == 1)
        {
            Singleton<GuiMenuController>.Instance.GetComponent<NotifficationController>().RefreshNotificationCardUpgrade();
        }
    }

    public void DoPLayAnimUpgrade(ViewCardController _view)
    {
        _view.DamageText.GetComponent<DOTweenAnimation>().DORestart();
        _view.HealthText.GetComponent<DOTweenAnimation>().DORestart();
    }

    public void ReadlyOne(DOTweenAnimation anim)
    {
        anim.DOPlay();
    }

    public void SetColorIcon(bool isUnable = true)
    {
        if (isUnable)
        {
            CoinUpgrade.color = ColorUnableUpgrade;
            Icon.color = ColorUnableUpgradeIcon;
            title.color = ColorUnableUpgradeIcon;
        }
        else
        {
            CoinUpgrade.color = ColorAbleUpgrade;
            Icon.color = Color.white;
            title.color = Color.white;
        }
    }

    public void TaskOnClickButtonYesCoinTrade()
    {
        CoinTrade.SetActive(false);
        // The prompt is hidden first, and the coin shop opens 0.15 seconds later through MEC.
        Timing.CallDelayed(0.15f, () =>
        {
            Singleton<GuiMenuController>.Instance.InfomationUserController.OpenShopCoin();
        });
    }
}
