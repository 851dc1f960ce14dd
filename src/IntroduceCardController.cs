/*
 * Fills a card info popup: it sets the card and background sprites and passes the name and
 * description term keys to I2 Localize components, which show the translated texts.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class IntroduceCardController : MonoBehaviour
{
    public Image imageInfoCard;
    public Image imageInfoBgCard;

    public Localize nameInfoCard;
    public Localize descriptionInfoCard;
    
    public void SetUp(Sprite imageCard, string keyTermNameCard, string keyTermDescriptionCard, Sprite bg)
    {
        imageInfoCard.sprite = imageCard;
        imageInfoBgCard.sprite = bg;
        nameInfoCard.SetTerm(keyTermNameCard, null);
        descriptionInfoCard.SetTerm(keyTermDescriptionCard, null);
    }
}
