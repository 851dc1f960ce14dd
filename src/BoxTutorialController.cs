/*
 * During the Battle2 tutorial step in the GameplayTutorial scene, this 2D trigger watches for a
 * Character whose enemy id equals EnemyIdTrigger. On a match it calls BattleTutorialController and
 * copies LockChooseSpellArea's position and size onto SpellArea. Any exit disables the collider
 * and restores SpellArea from defautChooseArea.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BoxTutorialController : MonoBehaviour
{
    public int EnemyIdTrigger = 8;

    public RectTransform SpellArea;
    public RectTransform LockChooseSpellArea;
    public RectTransform defautChooseArea;

    BoxCollider2D box;
    bool IsActive ;
 
    void Start()
    {
        box = GetComponent<BoxCollider2D>();
    }

    void OnEnable()
    {
        if (TutorialController.Instance.Step == TutorialController.StepProgress.Battle2)
        {
            // The collider is fetched again here because Unity calls OnEnable before Start, so box
            // is still null on the first enable.
            box = GetComponent<BoxCollider2D>();
            box.enabled = true;
        }
    }

    public void TurnOnBox()
    {
        box.enabled = true;
    }

    public void TurnOffBox()
    {
        box.enabled = false;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (SceneManager.GetActiveScene().name == "GameplayTutorial" && TutorialController.Instance.Step == TutorialController.StepProgress.Battle2 && ! IsActive)
        {
            // Attack boxes and towers return early, so they never trigger the lock.
            if(collision.gameObject.tag == StaticDatagame.BoxAttackTag)
            {
                return;
            }

            if (collision.gameObject.tag == StaticDatagame.TowerTag)
            {
                return;
            }

            if (collision.GetComponent<Character>() && collision.GetComponent<Character>().Data.IdEnemy == EnemyIdTrigger)
            {
                IsActive = false;
                GameObject.Find("BattleTutorialController").GetComponent<BattleTutorialController>().ChangeStateCardBattleToObligatory(3);

                SpellArea.localPosition = LockChooseSpellArea.localPosition;
                SpellArea.sizeDelta = LockChooseSpellArea.sizeDelta;
              
            }

        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // This runs on every exit, whatever the step or collider, so the zone shuts as soon as the
        // first object leaves.
        TurnOffBox();
        SpellArea.localPosition = defautChooseArea.localPosition;
        SpellArea.sizeDelta = defautChooseArea.sizeDelta;

    }

}
