/*
 * Fills and drives the detail panel for one enemy card. SetUpView is the entry point: it stores
 * Level, EnemyId and the card counts, writes the stat labels (animated with SlidingNumber on
 * upgrade), then calls SetUpCardBar, SetUpStar and the skill setup. SetUpCardBar in turn calls
 * ClearBonus and, once the card count reaches the target, SetupBonusPreUpgrade; both read the
 * stored Level and EnemyId. Stats and costs come from Gamemanager's DatalevelEnemy, Enemydata and
 * GetCoinTarget. Enabling the panel also gates the close button on tutorial progress.
 */
using System;
using MEC;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;

public class ViewCardController : MonoBehaviour
{
    public GameObject[] StarIcon;
    public GameObject[] Skill;
    public Image UpgradeButtonLock;
    public Text DamageText, HealthText, TargetText, SpeedText, AttackSpeedText, AttackRangeText, HeroNameText;
    public Text CardInfomationText, CoinUpgrade, LevelText, InfoMaxLevel;
    public RectTransform CardBar;

    /// <summary>
    /// SetUpView sets Level and EnemyId, and the bonus, skill and card-bar helpers read them later,
    /// so both must be current before those helpers run.
    /// </summary>
    [HideInInspector] public int CurrentCard, EnemyId, Level, TargetCard;
    private float _minX;
    public GameObject Floating;
    public GameObject NormalArrow;
    public GameObject FullArrow;

    public GameObject ViewObject;

    public Button XButton;
    public Sprite DisabaleXButtonSprite;

    public Sprite XButtonSprite;

    [Header("")]
    public GameObject Bottom;
    public GameObject Upgrade_Button;

    /// <summary>
    /// The setup runs only when ViewObject is inactive. The close button is disabled at once and
    /// re-enabled after 0.6 seconds only if the tutorial is done or skipped; otherwise it stays
    /// disabled here. On menu index 1 the coin and gem buttons follow the same off-then-on pattern.
    /// </summary>
    private void OnEnable()
    {

        if (!ViewObject.activeSelf)
        {
            ViewObject.SetActive(true);
            DisableXButton();
            if(Singleton<GuiMenuController>.Instance.CurrentIndex == 1)
            {
                Singleton<GuiMenuController>.Instance.InfomationUserController.DeActiveButtonCoinGem();
            }


            Timing.CallDelayed(0.6f, () =>
            {
                if (TutorialController.Instance.StateTutorial == EStateTutorials.DONE || Singleton<Gamemanager>.Instance.InitialData.IsSkipTutorial )
                {
                    TurnOnXButton();
                    if (Singleton<GuiMenuController>.Instance.CurrentIndex == 1)
                    {
                        Singleton<GuiMenuController>.Instance.InfomationUserController.ActiveButtonCoinGem();
                    }
                }

            });
        }
    }
    public void SetupBonusPreUpgrade()
    {
        // Shows the gain of the next upgrade as the difference between the DatalevelEnemy entries
        // at Level and Level - 1, so Level must be at least 1; for example, damage 120 at Level
        // and 100 at Level - 1 shows +20 on the child label.
        var damageMore = (int)Singleton<Gamemanager>.Instance.DatalevelEnemy[EnemyId][Level].damage - (int)Singleton<Gamemanager>.Instance.DatalevelEnemy[EnemyId][Level - 1].damage;
        var healthMore = (int)Singleton<Gamemanager>.Instance.DatalevelEnemy[EnemyId][Level].health - (int)Singleton<Gamemanager>.Instance.DatalevelEnemy[EnemyId][Level - 1].health;
        DamageText.transform.GetChild(0).GetComponent<Text>().text = "+" + damageMore;
        HealthText.transform.GetChild(0).GetComponent<Text>().text = "+" + healthMore;
    }
    public void ClearBonus(int enemyId, int level)
    {
        // Blanks the bonus labels, then tints the upgrade icon according to whether the user's
        // coins fall short of GetCoinTarget for the given enemy and level.
        DamageText.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
        HealthText.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
        if (Singleton<Gamemanager>.Instance.UserData.Coin < Singleton<Gamemanager>.Instance.GetCoinTarget(enemyId, level))
        {
            Upgrade_Button.GetComponent<UpgradeEnemyButton>().SetColorIcon(true);
        }
        else
        {
            Upgrade_Button.GetComponent<UpgradeEnemyButton>().SetColorIcon(false);
        }
    }
    public void SetUpStar(int level)
    {
        // Stars light up every four levels starting from zero: level 9 lights stars 0, 1 and 2,
        // and level 16 or more lights all five, so StarIcon needs five entries.
        StarIcon[0].SetActive(level >= 0);
        StarIcon[1].SetActive(level >= 4);
        StarIcon[2].SetActive(level >= 8);
        StarIcon[3].SetActive(level >= 12);
        StarIcon[4].SetActive(level >= 16);

    }
    public void SetUpView(int enemyId, int level, int damage, int health, string target, float speed, float attackSpeed, float attackRange, int currentCard, int targetCard, string heroName = "heroName", bool isUpgrade = false)
    {
        // Level is stored first because SetUpCardBar reads it later through ClearBonus and
        // SetupBonusPreUpgrade.
        Level = level;
        if (isUpgrade)
        {
            // On upgrade, each label's current text is parsed as the start value and SlidingNumber
            // animates to the new value, so these labels must already hold plain integers from an
            // earlier call.
            var coin = Singleton<Gamemanager>.Instance.GetCoinTarget(enemyId, level);
            var lvl = int.Parse(LevelText.text);
            var c = int.Parse(CoinUpgrade.text);
            var dmg = int.Parse(DamageText.text);
            var hp = int.Parse(HealthText.text);
            LevelText.GetComponent<SlidingNumber>().SetNum(level, lvl);
            CoinUpgrade.GetComponent<SlidingNumber>().SetNum(coin, c);
            DamageText.GetComponent<SlidingNumber>().SetNum(damage, dmg);
            HealthText.GetComponent<SlidingNumber>().SetNum(health, hp);
        }
        else
        {
            LevelText.text = string.Empty + level;
            DamageText.text = string.Empty + damage;
            HealthText.text = string.Empty + health;
            CoinUpgrade.text = string.Empty + Singleton<Gamemanager>.Instance.GetCoinTarget(enemyId, level);
        }


        // EnemyId is assigned here, before the card-bar and skill steps that index Gamemanager
        // data with it.
        EnemyId = enemyId;
        TargetText.text = string.Empty + target;
        SpeedText.text = string.Empty + speed;
        AttackSpeedText.text = string.Empty + attackSpeed;
        AttackRangeText.text = string.Empty + attackRange;
        HeroNameText.text = string.Empty + heroName;
        CurrentCard = currentCard;
        TargetCard = targetCard;
        // Fewer cards than the target locks the upgrade; otherwise the upgrade is allowed, and
        // isShowGuideGetMoreCoin is set when coins fall short of the upgrade cost.
        if (currentCard < targetCard)
        {
            Upgrade_Button.GetComponent<UpgradeEnemyButton>().isCanUpgrade = false;
            UpgradeButtonLock.gameObject.SetActive(true);
        }
        else
        {
            UpgradeButtonLock.gameObject.SetActive(false);
            Upgrade_Button.GetComponent<UpgradeEnemyButton>().isCanUpgrade = true;
            if (Singleton<Gamemanager>.Instance.UserData.Coin < Singleton<Gamemanager>.Instance.GetCoinTarget(enemyId, level))
            {
                Upgrade_Button.GetComponent<UpgradeEnemyButton>().isShowGuideGetMoreCoin = true;
            }
            else
            {
                Upgrade_Button.GetComponent<UpgradeEnemyButton>().isShowGuideGetMoreCoin = false;
            }
        }
        // Must follow the lock toggling above, since interactability is taken from the lock's
        // active state.
        Upgrade_Button.GetComponent<Button>().interactable = !UpgradeButtonLock.gameObject.activeSelf;
        SetUpCardBar(currentCard, targetCard);
        SetUpStar(level);

        //Skills
        for (int i = 0; i < Skill.Length; i++)
        {
            // Slots past the enemy's skill count are hidden. Within that count, a skill id of 0
            // hides the slot, and any other id selects icons at index id - 1, so ids start at 1.
            if (i < Singleton<Gamemanager>.Instance.Enemydata[EnemyId].Skill.Count)
            {
                if (Singleton<Gamemanager>.Instance.Enemydata[EnemyId].Skill[i] == 0)
                {
                    Skill[i].transform.parent.gameObject.SetActive(false);
                }
                else
                {
                    Skill[i].transform.parent.gameObject.SetActive(true);
                    var spriteId = Singleton<Gamemanager>.Instance.Enemydata[EnemyId].Skill[i];
                    Skill[i].transform.parent.GetComponent<ViewInformationSkill>().idSkill = spriteId;
                    Skill[i].transform.parent.GetComponent<Image>().sprite = Singleton<GuiMenuController>.Instance.IconSkills[spriteId - 1];
                    Skill[i].GetComponent<Image>().sprite = Singleton<GuiMenuController>.Instance.IconSkillLocks[spriteId - 1];
                    // The label shows the level at which this skill unlocks.
                    Skill[i].GetComponentInChildren<Text>(true).text = "LEVEL " + Singleton<Gamemanager>.Instance.Enemydata[EnemyId].LevelUpgradeSkill[i];
                }
            }
            else
            {
                Skill[i].transform.parent.gameObject.SetActive(false);
            }
        }
        // Runs after the slot setup and uses the enemy's skill count, so it touches only the slots
        // whose icons were just set.
        UnLockSkill(level, Singleton<Gamemanager>.Instance.Enemydata[EnemyId].Skill.Count);

        // Reads LevelText's current text; the denominator is the number of level entries stored
        // for this enemy.
        InfoMaxLevel.text = string.Empty + LevelText.text + "/" + Singleton<Gamemanager>.Instance.DatalevelEnemy[enemyId].Count;

        // Writes 0 to the per-enemy EnemyCardStatus key before the notification controller
        // refreshes its card-upgrade state.
        PlayerPrefs.SetInt(StaticDatagame.EnemyCardStatus + EnemyId, 0);
        Singleton<GuiMenuController>.Instance.GetComponent<NotifficationController>().RefreshNotificationCardUpgrade();
    }
    public void UpdateViewCard(int level)
    {
        LevelText.text = string.Empty + level;
        Level = level;
    }
    //Level up skill
    public void UnLockSkill(int level, int countSkill)
    {
        for (int i = 0; i < countSkill; i++)
        {
            // The Skill object carries the lock image, so it is shown while level is below the
            // skill's unlock level: with unlock level 5, level 4 shows it and level 5 hides it.
            // Skill must have at least countSkill entries.
            Skill[i].SetActive(!(level >= Singleton<Gamemanager>.Instance.Enemydata[EnemyId].LevelUpgradeSkill[i]));
        }
    }
    //Card
    private void SetUpCardBar(int currentCard, int targetCard)
    {
        // Remap scales currentCard from 0..targetCard into 0..1, so 15 of 20 cards gives 0.75,
        // which becomes the bar's x scale.
        var ratio = MoreMountains.Tools.MMMaths.Remap(currentCard, 0, targetCard, 0, 1);
        // ClearBonus runs first so the bonus labels stay empty unless the full branch below
        // refills them.
        ClearBonus(EnemyId, Level);
        if (ratio >= 1)
        {
            CardBar.gameObject.SetActive(false);
            Floating.SetActive(true);
            NormalArrow.SetActive(false);
            FullArrow.SetActive(true);
            // The ratio is capped at 1 so a card count above the target does not stretch the bar.
            ratio = 1;
            SetupBonusPreUpgrade();
        }
        else
        {
            Floating.SetActive(false);
            CardBar.gameObject.SetActive(true);
            NormalArrow.SetActive(true);
            FullArrow.SetActive(false);
        }
        CardBar.localScale = new Vector3(ratio, 1, 1);
        CardInfomationText.text = currentCard + "/" + targetCard;

    }
    private Vector2 ReturnPosition(int currentCard, int targetCard)
    {
        // Maps the card count to an x position from minus the bar width (no cards) up to 0 (full);
        // for example, width 200 with 50 of 100 cards gives -100.
        _minX = -CardBar.rect.width;
        if (currentCard < targetCard)
            return new Vector2((float)currentCard / targetCard * CardBar.rect.width + _minX, CardBar.localPosition.y);
        else
            return new Vector2(CardBar.rect.width + _minX, CardBar.localPosition.y);
    }

    public void DiableEnemyPreview()
    {
        Singleton<GuiMenuController>.Instance.EnemyPreview.DisActive();

    }

    public void DisableXButton()
    {
        XButton.interactable = false;
        // The sprite changes together with interactability so the disabled state is visible.
        XButton.GetComponent<Image>().sprite = DisabaleXButtonSprite;
    }

    public void TurnOnXButton()
    {
        XButton.interactable = true;
        XButton.GetComponent<Image>().sprite = XButtonSprite;
    }
}
