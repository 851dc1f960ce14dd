/*
 * Fills the user profile panel and wires its buttons. SetupView uses either the Facebook data held
 * by FBManager or the passed-in profile and name, depending on FB.IsLoggedIn. It sets the Login,
 * Logout and Invite buttons to match, writes the level, currency and card counts, and sets the
 * experience bar through SetUpExpBar. CloseView hides the panel either in the menu or during
 * gameplay and restores the views the menu needs.
 */
using System.Collections.Generic;
using Facebook.Unity;
using FeatureFB;
using MEC;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;

public class ViewUserInfoController : MonoBehaviour
{

    public Image ImageProfileUser;
    public List<Sprite> DefaultImageProfile;
    public Text NameUser, LevelUser, CurrentExp, Healths, Coins, Gems, CardObtaineds;

    public Button Login, Logout, Invite, GiftCode;
    public RectTransform ExpBar;
    public void SetupView(Sprite profile, string name, int level, int currentExp, int expNeed, int health, int coin, int gem, int countCardObtianed)
    {
        if (FB.IsLoggedIn)
        {
            Logout.gameObject.SetActive(true);
            Login.gameObject.SetActive(false);
            Invite.gameObject.SetActive(true);

            // The requests are sent with FBManager callbacks, and the panel then shows the profile
            // picture and name that FBManager already holds, keeping the current ones when those
            // are null.
            FB.API(FBManager.Instance.listQuery[1], HttpMethod.GET, FBManager.Instance.GetImage, null);
            if (FBManager.Instance.profiles != null)
            {
                ImageProfileUser.sprite = FBManager.Instance.profiles;
            }

            FB.API(FBManager.Instance.listQuery[0], HttpMethod.GET, FBManager.Instance.GetUserName, null);
            if (FBManager.Instance.userName != null)
            {
                NameUser.text = FBManager.Instance.userName; ;
            }
        }
        else
        {
            ImageProfileUser.sprite = profile;
            NameUser.text = name;
            Logout.gameObject.SetActive(false);
            Login.gameObject.SetActive(true);
            Invite.gameObject.SetActive(false);
        }
        LevelUser.text = level + string.Empty;
        SetUpExpBar(currentExp, expNeed);
        Healths.text = health + string.Empty;
        Coins.text = coin + string.Empty;
        Gems.text = gem + string.Empty;
        CardObtaineds.text = countCardObtianed + string.Empty;

        // Old listeners are removed before new ones are added, so repeated SetupView calls leave
        // one handler per button; Logout is not wired here.
        Login.onClick.RemoveAllListeners();
        Invite.onClick.RemoveAllListeners();
        GiftCode.onClick.RemoveAllListeners();
        Login.onClick.AddListener(() =>
        {
            SetupLogin();
        });
        Invite.onClick.AddListener(() =>
        {
            SetupInvite();
        });

        GiftCode.onClick.AddListener(() =>
        {
            SetupGiftCode();
        });
    }
    public void SetupLogin()
    {
        // After Login is called, the panel copies FBManager's current profile picture and name.
        FBManager.Instance.Login();
        ImageProfileUser.sprite = FBManager.Instance.profiles;
        NameUser.text = FBManager.Instance.userName;
    }

    public void SetupInvite()
    {
        FBManager.Instance.FacebookInvite();
    }
    public void SetupGiftCode()
    {

    }
    private void SetUpExpBar(int _currentExp, int _expNeedUpgrade)
    {
        // Remap gives currentExp divided by expNeed on a 0..1 range, so 30 of 120 experience
        // scales the bar to 0.25 on x.
        var ratio = MoreMountains.Tools.MMMaths.Remap(_currentExp, 0, _expNeedUpgrade, 0, 1);

        ExpBar.localScale = new Vector3(ratio, 1, 1);
        CurrentExp.text = _currentExp + "/" + _expNeedUpgrade;


    }

    public void CloseView(bool isInGameplay = false)
    {
        // Outside gameplay, the menu panel is hidden, the enemy preview returns if the card view
        // is open on menu index 1, and a pending prebattle state is cleared with the level and
        // region views shown again. In gameplay, the level controller's panel is hidden and
        // BackMenu(0) is called.
        if (!isInGameplay)
        {
            Singleton<GuiMenuController>.Instance.ViewUserController.gameObject.SetActive(false);
            if (Singleton<GuiMenuController>.Instance.CurrentIndex == 1 && (Singleton<GuiMenuController>.Instance.ViewCardController.gameObject.activeSelf))
            {
                Singleton<GuiMenuController>.Instance.EnemyPreview.gameObject.SetActive(true);
            }
            if (Singleton<GuiMenuController>.Instance.IsPrebattleScene)
            {
                Singleton<GuiMenuController>.Instance.IsPrebattleScene = false;
                Singleton<GuiMenuController>.Instance.Level.gameObject.SetActive(true);
                Singleton<GuiMenuController>.Instance.RegionControllers.gameObject.SetActive(true);
            }
        }
        else
        {
            if (Singleton<GuiLevelController>.Instance.ViewUserController != null)
            {
                Singleton<GuiLevelController>.Instance.ViewUserController.gameObject.SetActive(false);
            }
            Singleton<GuiLevelController>.Instance.BackMenu(0);
        }

    }
}
