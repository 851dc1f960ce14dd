/*
 * Fills a panel with placeholder views for enemies the user has not found yet. Initialization
 * gives one view to each id in CardNotBeFound, in list order, and hides the views left over.
 * RemoveCard hides views by enemy id and lowers _shownCount to match. The list must not hold more
 * ids than there are views.
 */
using UnityEngine;

public class CardNotFoundController : MonoBehaviour
{
    EnemyNotFoundViewController[] _enemyNotFoundViewControllerArray;
    readonly string EnemyLevel = "EnemyLevel";
    readonly string Enemycard = "EnemyCard";
    readonly string EnemyMaxCount = "EnemyMaxCount";
    int _shownCount = 0;

    void Awake()
    {
        _enemyNotFoundViewControllerArray = GetComponentsInChildren<EnemyNotFoundViewController>();
    }

    public void Initialization()
    {
        _shownCount = 0;
        foreach (var enemy in Singleton<Gamemanager>.Instance.UserData.CardNotBeFound)
        {
            _enemyNotFoundViewControllerArray[_shownCount].SetUp(
                Singleton<Gamemanager>.Instance.Enemydata[enemy].Type, enemy);
            _shownCount++;
        }

        for (int i = _shownCount; i < _enemyNotFoundViewControllerArray.Length; i++)
        {
            _enemyNotFoundViewControllerArray[i].gameObject.SetActive(false);
        }
    }

    public void RemoveCard(int enemyId)
    {
        for (int i = 0; i < _enemyNotFoundViewControllerArray.Length; i++)
        {
            // Only active views count, so removing an id twice does not lower the count twice.
            // Duplicated ids each lower it.
            if (_enemyNotFoundViewControllerArray[i].EnemyId == enemyId && _enemyNotFoundViewControllerArray[i].gameObject.activeSelf)
            {
                _enemyNotFoundViewControllerArray[i].gameObject.SetActive(false);
                _shownCount--;
            }
        }
    }
}
