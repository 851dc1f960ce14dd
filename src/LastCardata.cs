/*
 * Shows one card won at the end of a reward sequence: icon, rarity frame, count and new-card
 * marker. Enemy ids are 1-based for the icon. Rarity strings outside the four known names keep the
 * old frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class LastCardata : MonoBehaviour
{
    public Image ImageIcon;
    public Image Boder;
    public Text CountCard;
    public GameObject EffectPrefab;
    public Image NewCardImg;


    public void SetUp(int enemyId, string type, int amount, bool isNewCard = false)
    {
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

        CountCard.text = "X" + amount;
        // The new-card effects are only switched on here. Callers reusing a view must reset them.
        if (isNewCard)
        {
            EffectPrefab.SetActive(true);
            NewCardImg.gameObject.SetActive(true);
        }
    }

}
