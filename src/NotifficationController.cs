/*
 * The badges of the menu's tab buttons, on the GuiMenuController's object. Setup counts the shop's
 * timed rewards that are ready (DailyReward keeps KeyTimer + 1 empty until the reward is claimed);
 * RefreshNotificationCardUpgrade counts the cards of the battle deck in use that have the cards for
 * their next level. Each count is saved and shown on its tab button, whose badge hides at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotifficationController : MonoBehaviour
{
    public void Setup()
    {
        StaticDatagame.CountNotiInShop = 0;
        foreach (DailyReward reward in Singleton<GuiMenuController>.Instance.Shop.GetComponentsInChildren<DailyReward>(true))
        {
            if (PlayerPrefs.GetString(reward.KeyTimer + 1) == string.Empty)
                StaticDatagame.CountNotiInShop++;
        }
        PlayerPrefs.SetInt(StaticDatagame.NotiInShop, StaticDatagame.CountNotiInShop);
        ShowCount(Singleton<GuiMenuController>.Instance.Shop_Button.AmountNotification, StaticDatagame.CountNotiInShop);
    }

    public void RefreshNotificationCardUpgrade()
    {
        UserData user = Singleton<Gamemanager>.Instance.UserData;
        StaticDatagame.CountNotiInUpgrade = 0;
        foreach (int enemyId in user.BattleDeck[user.CurrentBattleDeck])
        {
            if (enemyId == 0)
                continue;
            EnemyUserData card = user.EnemyUserData[enemyId];
            var levels = Singleton<Gamemanager>.Instance.DatalevelEnemy[enemyId];
            if (card.EnemyLevel < levels.Count && card.EnemyCard >= levels[card.EnemyLevel].cardUpgrade)
                StaticDatagame.CountNotiInUpgrade++;
        }
        PlayerPrefs.SetInt(StaticDatagame.NotiInUpgarde, StaticDatagame.CountNotiInUpgrade);
        ShowCount(Singleton<GuiMenuController>.Instance.Upgrade_Button.AmountNotification, StaticDatagame.CountNotiInUpgrade);
    }

    private void ShowCount(Text amount, int count)
    {
        amount.text = string.Empty + count;
        amount.transform.parent.gameObject.SetActive(count > 0);
    }
}
