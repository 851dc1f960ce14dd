/*
 * Opens the card detail view for a clicked card. It closes the previously selected card, schedules
 * the enemy preview after 0.6 seconds, joins the enemy's Target entries and fills
 * ViewCardController from the level and enemy tables. It also adjusts the screen behind it by
 * CurrentIndex and disables the user view's button. The bottom bar and upgrade button are shown
 * only for cards whose CardButtonController is not marked as enemy.
 */
using UnityEngine;
using UnityEngine.UI;
using MEC;
using DG.Tweening;

public class ViewButton : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    public void TaskOnClick(EnemyCardInfomation _enemyInfomation)
    {
        // ActionClick is called on LastSelectedCard before it is cleared, so a selected card must
        // exist when this runs.
        Singleton<GuiMenuController>.Instance.LastSelectedCard.ActionClick();
        Singleton<GuiMenuController>.Instance.LastSelectedCard = null;
        Timing.CallDelayed(0.6f, () =>
        {
            Singleton<GuiMenuController>.Instance.EnemyPreview.PreviewEnemy(_enemyInfomation.EnemyId);
        });

        string _targetText = string.Empty;
        // Entries are appended in order with no separator: two entries A and B give AB, and an
        // empty list leaves an empty string.
        for (int i = 0; i < Singleton<Gamemanager>.Instance.Enemydata[_enemyInfomation.EnemyId].Target.Count; i++)
        {
            _targetText += Singleton<Gamemanager>.Instance.Enemydata[_enemyInfomation.EnemyId].Target[i];
        }

        // Damage and health are read from row EnemyLevel - 1, so a card at level 1 reads row 0.
        Singleton<GuiMenuController>.Instance.ViewCardController.SetUpView(
          _enemyInfomation.EnemyId,
          _enemyInfomation.EnemyLevel,
          (int)Singleton<Gamemanager>.Instance.DatalevelEnemy[_enemyInfomation.EnemyId][_enemyInfomation.EnemyLevel - 1].damage,
          (int)Singleton<Gamemanager>.Instance.DatalevelEnemy[_enemyInfomation.EnemyId][_enemyInfomation.EnemyLevel - 1].health,
          _targetText,
          Singleton<Gamemanager>.Instance.Enemydata[_enemyInfomation.EnemyId].MoveSpeed,
          Singleton<Gamemanager>.Instance.Enemydata[_enemyInfomation.EnemyId].TimeBetweenAttack,
          Singleton<Gamemanager>.Instance.Enemydata[_enemyInfomation.EnemyId].AttackRange,
          _enemyInfomation.CurrentCard,
         _enemyInfomation.TargetCard,
          Singleton<Gamemanager>.Instance.NameEnemydata[_enemyInfomation.EnemyId].nameEnemy
          );

        // From index 1 the card screen stays in place but is made non-interactive. From index 3
        // the preparation screen and its background are hidden and the coin and gem display is
        // turned on. Any other index changes nothing here.
        switch (Singleton<GuiMenuController>.Instance.CurrentIndex)
        {
            case 1:
                Singleton<GuiMenuController>.Instance.InteracableAll(false);
                Singleton<GuiMenuController>.Instance.ButtonControllerArea.gameObject.SetActive(false);
                break;
            case 3:
                Singleton<GuiMenuController>.Instance.PreparationPlaySceneController.gameObject.SetActive(false);
                Singleton<GuiMenuController>.Instance.ButtonControllerArea.gameObject.SetActive(false);
                Singleton<GuiMenuController>.Instance.PrepareBG.gameObject.SetActive(false);
                Singleton<GuiMenuController>.Instance.InfomationUserController.gameObject.SetActive(true);
                Singleton<GuiMenuController>.Instance.InfomationUserController.TurnOnCoinGem();
                break;
        }
        // The Button lookup is checked first, so a ViewUserController without a Button is skipped.
        if (Singleton<GuiMenuController>.Instance.ViewUserController.GetComponent<Button>()) Singleton<GuiMenuController>.Instance.ViewUserController.GetComponent<Button>().interactable = false;
        Singleton<GuiMenuController>.Instance.ViewCardController.gameObject.SetActive(true);
        Singleton<GuiMenuController>.Instance.ViewCardController.GetComponent<ConfigutionViewType>().SetUpView(_enemyInfomation.Type);


        if (!_enemyInfomation.GetComponent<CardButtonController>().isEnemy)
        {
            Singleton<GuiMenuController>.Instance.ViewCardController.Bottom.SetActive(true);
            Singleton<GuiMenuController>.Instance.ViewCardController.Upgrade_Button.SetActive(true);
        }
        else
        {
            Singleton<GuiMenuController>.Instance.ViewCardController.Bottom.SetActive(false);
            Singleton<GuiMenuController>.Instance.ViewCardController.Upgrade_Button.SetActive(false);
        }

    }
}
