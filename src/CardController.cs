/*
 * Manages the row of CardButtonControllers for one deck or collection panel. Initialization lists
 * every enemy the user owns in enumeration order and hides the unused buttons, and _shownCount
 * records how many were filled. SetUp, SetData and UpdateData refresh a single slot by index.
 * GetButtonIdInBattleDeck and IsTrigger find which slots lie under a dragged position. Data comes
 * from Gamemanager's user data, level table and enemy table.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;


public class CardController : MonoBehaviour
{
    public CardButtonController[] _cardButtonControllerArray;
    readonly string EnemyLevel = "EnemyLevel";
    readonly string Enemycard = "EnemyCard";
    readonly string EnemyMaxCount = "EnemyMaxCount";
    int _shownCount = 0;

    void Awake()
    {
        // Child order sets slot indices for every method below.
        _cardButtonControllerArray = GetComponentsInChildren<CardButtonController>();
    }

    public void Initialization()
    {
        _shownCount = 0;
            // The user must not own more enemies than there are buttons, or the index runs past
            // the array.
            foreach (var enemy in Singleton<Gamemanager>.Instance.UserData.EnemyUserData)
            {
                _cardButtonControllerArray[_shownCount].SetUpDataCardInfomation(enemy.Value.EnemyLevel, enemy.Value.EnemyId,
                enemy.Value.EnemyCard, (int)Singleton<Gamemanager>.Instance.DatalevelEnemy[enemy.Value.EnemyId][enemy.Value.EnemyLevel].cardUpgrade,
                (int)Singleton<Gamemanager>.Instance.Enemydata[enemy.Value.EnemyId].Mana, enemy.Value.Type);
                // Marks the card dark if it is already placed in a battle deck.
                _cardButtonControllerArray[_shownCount].ActiveBlackBG();
                _cardButtonControllerArray[_shownCount].gameObject.SetActive(true);
                _shownCount++;
            }

            for (int i = _shownCount; i < _cardButtonControllerArray.Length; i++)
            {
                _cardButtonControllerArray[i].gameObject.SetActive(false);
            }
    }

    public void SetUp(int index, int enemyId, bool active = true)
    {
        // When active is false nothing is looked up, so a placeholder id such as 0 is safe to
        // pass.
        if(active)
            _cardButtonControllerArray[index].SetUpDataCardInfomation(Singleton<Gamemanager>.Instance.UserData.EnemyUserData[enemyId].EnemyLevel, Singleton<Gamemanager>.Instance.UserData.EnemyUserData[enemyId].EnemyId,
                Singleton<Gamemanager>.Instance.UserData.EnemyUserData[enemyId].EnemyCard, (int)Singleton<Gamemanager>.Instance.DatalevelEnemy[enemyId][Singleton<Gamemanager>.Instance.UserData.EnemyUserData[enemyId].EnemyLevel].cardUpgrade,
                (int)Singleton<Gamemanager>.Instance.Enemydata[enemyId].Mana, Singleton<Gamemanager>.Instance.UserData.EnemyUserData[enemyId].Type);
        _cardButtonControllerArray[index].gameObject.SetActive(active);
    }

    public void AddCard(int enemyId)
    {
    }

    public void UpdateData(int enemyId)
    {
    }

    public void UpdateData(int index, int enemyId, int currentCard, int enemyLevel, int targetCard)
    {
        _cardButtonControllerArray[index].SetUpDataCardInfomation(
            enemyLevel,
            enemyId,
            currentCard,
            targetCard, (int)Singleton<Gamemanager>.Instance.Enemydata[enemyId].Mana,
            Singleton<Gamemanager>.Instance.UserData.EnemyUserData[enemyId].Type);
    }

    public void UpdateBlackBg(int enemyId, bool active)
    {
        // Searches only the filled buttons and stops at the first match.
        for (int i = 0; i < _shownCount; i++)
        {
            if (_cardButtonControllerArray[i].Infomation.EnemyId == enemyId)
            {
                _cardButtonControllerArray[i].ActiveBlackBG(active);
                break;
            }
        }
    }

    public List<int> GetButtonIdInBattleDeck(int enemyId, float width, float height, float x, float y)
    {
        int length = _cardButtonControllerArray.Length;
        List<int> vs = new List<int>();
        for (int i = 0; i < length; ++i)
        {
            // Skips the button that shows the dragged enemy itself.
            if (enemyId == _cardButtonControllerArray[i].Infomation.EnemyId)
                continue;
            // Tests against each button's parent, so the parent's local position must share the
            // space of x and y. Several slots may match, or none.
            if (IsTrigger(x, y,
                _cardButtonControllerArray[i].transform.parent.GetComponent<RectTransform>().localPosition, width, height))
            {
                vs.Add(i);
            }
        }

        return vs;
    }

    public bool IsTrigger(float x, float y, Vector2 targetPosition, float width, float height)
    {
        // The hit box is a fixed 45 units on each side, inclusive. x 100 against target 140 gives
        // 40, which is a hit.
        if (Mathf.Abs(x - targetPosition.x) <= 45f && Mathf.Abs(y - targetPosition.y) <= 45f)
        {
            return true;
        }

        return false;
    }

    public void SetData(int enemyId, int index)
    {
        // Reads the card's level and count from the user's collection, not from the caller.
        var enemy = Singleton<Gamemanager>.Instance.UserData.EnemyUserData[enemyId];
        _cardButtonControllerArray[index].SetUpDataCardInfomation(enemy.EnemyLevel, enemy.EnemyId,
            enemy.EnemyCard, (int)Singleton<Gamemanager>.Instance.DatalevelEnemy[enemy.EnemyId][enemy.EnemyLevel].cardUpgrade,
            (int)Singleton<Gamemanager>.Instance.Enemydata[enemy.EnemyId].Mana, enemy.Type);
        _cardButtonControllerArray[index].gameObject.SetActive(true);
    }
}
