/*
 * The menu's GUI hub, which belongs to the menu scene and is built anew with it: the tab buttons (map, shop, arena, upgrade, setting)
 * and the panels they open, the views opened over them (card, user, preparation before a battle)
 * and what they share. CurrentIndex is the open tab: 0 shop, 1 cards, 2 arena, 3 map, 4 setting.
 */
using UnityEngine;
using UnityEngine.UI;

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

    public int CurrentIndex;

    // The bar that holds the tab buttons.
    public GameObject ButtonControllerArea;

    public InfomationUserController InfomationUserController;

    public ShopController Shop;
    public GameObject ShopBG;

    public CardViewManager Card;
    public GameObject CardBG;
    // The collection's scroll, held still while a card is dragged; CardToMove is the dragged copy.
    public ScrollRect CardScroll;
    public Transform CardToMove;

    public GameObject Arena;
    public GameObject ArenaBG;

    // The map: the levels panel, the regions and one background per region.
    public GameObject Level;
    public RegionController RegionControllers;
    public GameObject[] MapBGs;

    public SettingController Setting;
    public GameObject SettingBG;

    public PreparationPlaySceneController PreparationPlaySceneController;
    public GameObject PrepareBG;

    public ViewCardController ViewCardController;
    public EnemyPreview EnemyPreview;
    public ViewUserInfoController ViewUserController;

    // Skill icons by skill id - 1, unlocked and locked.
    public Sprite[] IconSkills;
    public Sprite[] IconSkillLocks;

    [HideInInspector]
    public EnemyCardInfomation LastSelectedCard;

    // The user view was opened from the map, which it hid.
    [HideInInspector]
    public bool IsPrebattleScene;

    // The hub belongs to its scene: Singleton's Awake would keep the first one and destroy the next scene's.
    protected override void Awake()
    {
    }

    /// <summary>
    /// Hides the panel of tab index, as the tab's button showed it.
    /// </summary>
    public void DisableCanvas(int index)
    {
        switch (index)
        {
            case 0:
                ShopBG.SetActive(false);
                Shop.gameObject.SetActive(false);
                break;
            case 1:
                CardBG.SetActive(false);
                Card.gameObject.SetActive(false);
                break;
            case 2:
                ArenaBG.SetActive(false);
                Arena.SetActive(false);
                break;
            case 3:
                Level.SetActive(false);
                RegionControllers.gameObject.SetActive(false);
                break;
            case 4:
                SettingBG.SetActive(false);
                Setting.gameObject.SetActive(false);
                break;
        }
    }

    public void InteracableAll(bool interacable)
    {
        Map_Button.SetInteracable(interacable);
        Shop_Button.SetInteracable(interacable);
        Arena_Button.SetInteracable(interacable && !Arena_Button.GetComponent<LockButton>().isLock);
        Upgrade_Button.SetInteracable(interacable);
        Setting_Button.SetInteracable(interacable);
    }

    /// <summary>
    /// Fills the shop chest (ShopBuyChestObject) with the cards and coins of a chest of this kind.
    /// </summary>
    public void InitChestInShop(RewardChest.KindOfChest kind)
    {
        Singleton<Gamemanager>.Instance.LoadCardRewardDataShop(kind);
        Singleton<Gamemanager>.Instance.LoadCoinWithChestInShop(kind);
    }
}
