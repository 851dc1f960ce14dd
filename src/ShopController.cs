/*
 * The shop panel (GuiMenuController.Shop). ViewTextShop scrolls the shop's list to a section by
 * its index among the list's children (2 the gems, 3 the coins). The panel's object also holds the
 * NotificationScheduleController of the shop's timed rewards. Each opening shows the card offers.
 */
using UnityEngine;

public class ShopController : MonoBehaviour
{
    public ViewTextController ViewTextShop;
    // The items of the shop's card offers, in the offers' order.
    public SIS.IAPItem[] CardOffers;

    void OnEnable()
    {
        for (int i = 0; i < CardOffers.Length; i++) Singleton<Gamemanager>.Instance.CardShopData.ShowOffer(i, CardOffers[i]);
    }
}
