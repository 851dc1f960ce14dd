/*
 * Fills the card view shown when a chest is opened: icon, rarity frame, name, level, bonus
 * multiplier and a collection bar. SetUp writes every field and hands the bar to SetUpCardBar,
 * which chooses between the normal and full visuals through Setup.
 */
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;

public class ChestCardata : MonoBehaviour
{
    public Image ImageIcon;
    public Text Name;
    public Text InfomationCardCollection;
    public Text Level;
    public Text Type;
    public Image Boder;
    public Text BonusText;
    public GameObject EffectNew;
    public Image NewCard;
    public GameObject FullArrow;
    public Transform FullImage;
    public GameObject NormalArrow;
    public Transform NormalImage;

    public void SetUp(int enemyId, string type, int level, int bonus, int currentcard, int cardUpgrade, bool isNewCard = false)
    {
        // Enemy ids are 1-based for icons but index NameEnemydata directly.
        ImageIcon.sprite = Singleton<Gamemanager>.Instance.IconEnemy[enemyId - 1];
        switch (type.Trim())
        {
            case "Common":
                Boder.sprite = Singleton<Gamemanager>.Instance.TypeCardBG[0];
                break;
            case "Rare":
                Boder.sprite = Singleton<Gamemanager>.Instance.TypeCardBG[1];
                break;
            case "Epic":
                Boder.sprite = Singleton<Gamemanager>.Instance.TypeCardBG[2];
                break;
            case "Legendary":
                Boder.sprite = Singleton<Gamemanager>.Instance.TypeCardBG[3];
                break;
        }

        Level.text = "Level :" + level;
        Name.text = Singleton<Gamemanager>.Instance.NameEnemydata[enemyId].nameEnemy;
        SetUpCardBar(currentcard, cardUpgrade);
        Type.text = string.Empty + type;
        BonusText.text = "X" + bonus;

        // Only turns the new-card effects on. A false value leaves them as they were.
        if (isNewCard)
        {
            EffectNew.SetActive(true);
            NewCard.gameObject.SetActive(true);
        }
    }


    void SetUpCardBar(int currentCard, int targetCard)
    {
        // MMMaths.Remap maps the count from the range 0 to target onto 0 to 1. For example, 3 of
        // 10 gives 0.3.
        var percent = MMMaths.Remap(currentCard, 0, targetCard, 0, 1f);
        // A full or overfilled bar is clamped to 1 and switches to the full images and arrow.
        if (percent >= 1f)
        {
            Setup(false);
            percent = 1f;
        }
        else
            Setup(true);

        NormalImage.localScale = new Vector3(percent, 1, 1);
        InfomationCardCollection.text = currentCard + "/" + targetCard;
    }

    /// <summary>
    /// True shows the normal bar and arrow; false shows the full ones.
    /// </summary>
    public void Setup(bool _check)
    {
        NormalImage.gameObject.SetActive(_check);
        FullImage.gameObject.SetActive(!_check);
        NormalArrow.SetActive(_check);
        FullArrow.SetActive(!_check);
    }
}
