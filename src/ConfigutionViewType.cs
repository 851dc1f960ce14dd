/*
 * Shows a card's rarity: the label always gets the given string, and the icon takes a sprite from
 * listViewSpritesType chosen by rarity name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ConfigutionViewType : MonoBehaviour
{
    public Image TypeImage;
    public Text Type;


    public List<Sprite> listViewSpritesType = new List<Sprite>();
    public void SetUpView(string typeCard)
    {
        Type.text = typeCard;
        // Common, Rare, Epic and Legendary map to indices 0 to 3, so the list needs at least four
        // sprites; any other string keeps the previous icon.
        switch (typeCard)
        {
            case "Common":
                TypeImage.sprite = listViewSpritesType[0];
                break;
            case "Rare":
                TypeImage.sprite = listViewSpritesType[1];
                break;
            case "Epic":
                TypeImage.sprite = listViewSpritesType[2];
                break;
            case "Legendary":
                TypeImage.sprite = listViewSpritesType[3];
                break;
            default: break;

        }
    }
}
