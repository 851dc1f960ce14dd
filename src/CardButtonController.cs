/*
 * Shows one enemy card: its rarity frame, icon, level, mana and upgrade progress. It also manages
 * the dark overlay that marks a card as already placed in a battle deck. SetUpDataCardInfomation
 * fills everything in one pass. UpdateInfomationCard and the shop variant move the progress bar.
 * The ActiveBlackBG overloads set the overlay, clear the PlayerPrefs new-card flag and turn
 * dragging on or off through ButtonMoveController. isEnemy switches the card to a display-only
 * mode with fixed progress values.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardButtonController : MonoBehaviour
{
    public Text EnemyLevelText;
    public Text EnergyEnenyText;
    public Text CardInfomationText;

    public Image EnemyIcon;
    public Image CardBg;
    public Image BlackBG;

    public RectTransform CardInfomationBg;
    public RectTransform CardInfomation;
    public EnemyCardInfomation Infomation;
    public Image FullCardUpgrade;
    public GameObject NormalArrow;
    public GameObject UpgradeArrow;
    public Image Status;

    public Vector2 vec;

    public float _minX;

    public bool isEnemy;

    void Awake()
    {
        // Keeps the card's starting local position from Awake.
        vec = GetComponent<RectTransform>().localPosition;
    }

    public void SetUpDataCardInfomation(int enemyLevel, int enemyId, int currentCard, int targetCard, int energy,
        string type,
        bool isGameplan = true)
    {
        // The "current/target" text is written only for collection cards. Callers that show a game
        // plan pass false and keep the old text.
        if (isGameplan)
        {
            CardInfomationText.text = string.Empty + currentCard + "/" +
                                      targetCard;
        }

        EnergyEnenyText.text = string.Empty + energy;

        // The rarity string is trimmed and mapped to TypeCardBG indices 0 to 3. Any other value
        // keeps the previous sprite.
        switch (type.Trim())
        {
            case "Common":
                CardBg.sprite = Singleton<Gamemanager>.Instance.TypeCardBG[0];
                break;
            case "Rare":
                CardBg.sprite = Singleton<Gamemanager>.Instance.TypeCardBG[1];
                break;
            case "Epic":
                CardBg.sprite = Singleton<Gamemanager>.Instance.TypeCardBG[2];
                break;
            case "Legendary":
                CardBg.sprite = Singleton<Gamemanager>.Instance.TypeCardBG[3];
                break;
        }


        try
        {
            // Enemy ids are 1-based, so id 1 uses icon 0. An exception here is swallowed, so the
            // steps after the try block still run.
            EnemyIcon.sprite = Singleton<Gamemanager>.Instance.IconEnemy[enemyId - 1];
            if (EnemyLevelText != null)
                EnemyLevelText.text = "LEVEL " + enemyLevel;
            if (!isEnemy)
                UpdateInfomationCard(currentCard, targetCard);
        }
        catch (System.Exception)
        {
        }

        if (!isEnemy)
        {
            Infomation.SetupData(enemyLevel, enemyId, currentCard, targetCard, type);
        }
        else
        {
            // Enemy cards get fixed progress values of 1 and 5 instead of real counts.
            Infomation.SetupData(enemyLevel, enemyId, 1, 5, type);
        }

        // A stored value of 1 shows the status badge. Any other value, including a key that was
        // never set, hides it.
        if (PlayerPrefs.GetInt(StaticDatagame.EnemyCardStatus + enemyId) == 1)
        {
            if (Status != null)
                Status.gameObject.SetActive(true);
        }
        else
        {
            if (Status != null)
                Status.gameObject.SetActive(false);
        }
    }


    public void UpdateInfomationCard(int currentCard, int targetCard)
    {
        // Target 0 with a non-negative count also takes this branch, so the division below never
        // runs with a zero target.
        if (currentCard >= targetCard)
        {
            FullCardUpgrade.gameObject.SetActive(true);
            SwitchArrow(false);
            CardInfomation.gameObject.SetActive(false);
        }
        else
        {
            CardInfomation.gameObject.SetActive(true);
            FullCardUpgrade.gameObject.SetActive(false);
            SwitchArrow(true);
            // Slides the fill from fully hidden at -width to flush at 0. Width 100 with 3 of 5
            // cards gives -100 + 60 = -40.
            CardInfomation.localPosition = new Vector3(
                -CardInfomationBg.rect.width + (float) currentCard / targetCard * CardInfomationBg.rect.width,
                CardInfomation.localPosition.y, CardInfomation.localPosition.z);
        }
    }

    /// <summary>
    /// True shows the normal arrow; false shows the upgrade arrow.
    /// </summary>
    public void SwitchArrow(bool _check)
    {
        NormalArrow.SetActive(_check);
        UpgradeArrow.SetActive(!_check);
    }

    public void ActiveBlackBG()
    {
        // Darkens the card when its enemy is already in a battle deck. Darkening also clears the
        // new-card status flag to 0.
        BlackBG.gameObject.SetActive(Singleton<Gamemanager>.Instance.UserData.IsInBattleDeck(Infomation.EnemyId));
        if (BlackBG.gameObject.activeSelf && Status != null)
        {
            Status.gameObject.SetActive(false);
            PlayerPrefs.SetInt(StaticDatagame.EnemyCardStatus + Infomation.EnemyId, 0);
        }

        try
        {
            // Enables ButtonMoveController to match the overlay. Any exception, such as a missing
            // component, is ignored.
            this.GetComponent<ButtonMoveController>().SetActive(BlackBG.gameObject.activeSelf);
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Same as the overload above, but the caller decides the overlay state instead of the deck
    /// lookup.
    /// </summary>
    public void ActiveBlackBG(bool active)
    {
        BlackBG.gameObject.SetActive(active);
        if (active && Status != null)
        {
            Status.gameObject.SetActive(false);
            PlayerPrefs.SetInt(StaticDatagame.EnemyCardStatus + Infomation.EnemyId, 0);
        }

        try
        {
            this.GetComponent<ButtonMoveController>().SetActive(BlackBG.gameObject.activeSelf);
        }
        catch (System.Exception)
        {
        }
    }

    public void UpdateInfomationCardInShop(int currentCard, int targetCard)
    {
        // Unlike UpdateInfomationCard, this variant always rewrites the count text.
        CardInfomationText.text = string.Empty + currentCard + "/" +
                                  targetCard;
        if (currentCard >= targetCard)
        {
            FullCardUpgrade.gameObject.SetActive(true);
            SwitchArrow(false);
            CardInfomation.gameObject.SetActive(false);
        }
        else
        {
            CardInfomation.gameObject.SetActive(true);
            FullCardUpgrade.gameObject.SetActive(false);
            SwitchArrow(true);
            CardInfomation.localPosition = new Vector3(
                -CardInfomationBg.rect.width + (float) currentCard / targetCard * CardInfomationBg.rect.width,
                CardInfomation.localPosition.y, CardInfomation.localPosition.z);
        }
    }
}
