/*
 * The shop panel (GuiMenuController.Shop). ViewTextShop scrolls the shop's list to a section by
 * its index among the list's children (2 the gems, 3 the coins). The panel's object also holds the
 * NotificationScheduleController of the shop's timed rewards.
 */
using UnityEngine;

public class ShopController : MonoBehaviour
{
    public ViewTextController ViewTextShop;
}
