/*
 * Opens the player profile panel filled from user data, then adjusts the menu behind it according
 * to GuiMenuController.CurrentIndex.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewUserButton : MonoBehaviour
{
    private Button Btn;

    [HideInInspector]
    void Start()
    {
        Btn = GetComponent<Button>();
        Btn.onClick.AddListener(() => { TaskOnClick();  });
    }
    public void TaskOnClick()
    {
        // Tower health is read from DataTowers at the player's level. The cards-found figure is
        // the prefab count minus the not-found list, so 30 prefabs with 4 not found shows 26.
        Singleton<GuiMenuController>.Instance.ViewUserController.SetupView(Singleton<GuiMenuController>.Instance.ViewUserController.DefaultImageProfile[0],"Hero", Singleton<Gamemanager>.Instance.UserData.LevelUserInfomation, Singleton<Gamemanager>.Instance.UserData.CurrentExp, Singleton<Gamemanager>.Instance.UserData.ExpNeedUpgrade, Singleton<Gamemanager>.Instance.DataTowers[Singleton<Gamemanager>.Instance.UserData.LevelUserInfomation].Health, Singleton<Gamemanager>.Instance.UserData.Coin, Singleton<Gamemanager>.Instance.UserData.Gem, Singleton<Gamemanager>.Instance.CharacterPrefabs.Length - Singleton<Gamemanager>.Instance.UserData.CardNotBeFound.Count);
        Singleton<GuiMenuController>.Instance.ViewUserController.gameObject.SetActive(true);
        // On index 3, the level and region views are hidden and the scene is flagged as
        // pre-battle. On index 1, the enemy preview hides only while a card view is open. Any
        // other index clears the flag.
        if(Singleton<GuiMenuController>.Instance.CurrentIndex == 3)
        {
            Singleton<GuiMenuController>.Instance.IsPrebattleScene = true;
            Singleton<GuiMenuController>.Instance.Level.gameObject.SetActive(false);
            Singleton<GuiMenuController>.Instance.RegionControllers.gameObject.SetActive(false);
        }
        else if(Singleton<GuiMenuController>.Instance.CurrentIndex == 1)
        {
            if (Singleton<GuiMenuController>.Instance.ViewCardController.gameObject.activeSelf)
            {
                Singleton<GuiMenuController>.Instance.EnemyPreview.gameObject.SetActive(false);
            }
        }
        else
        {
            Singleton<GuiMenuController>.Instance.IsPrebattleScene = false;
        }
    }
}
