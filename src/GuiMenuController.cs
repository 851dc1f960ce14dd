/*
 * The menu's GUI hub, kept across scenes: the tab buttons (map, shop, arena, upgrade, setting)
 * and the panels they open.
 */
using UnityEngine;

public class GuiMenuController : Singleton<GuiMenuController>
{
    public MapButton Map_Button;

    public ShopButton Shop_Button;

    public AreaButton Arena_Button;

    public UpgradeButton Upgrade_Button;

    public SettingButton Setting_Button;

    public GameObject ShopBuyChestObject;

    [HideInInspector]
    public bool IsChangeFormBattleScene;
}
