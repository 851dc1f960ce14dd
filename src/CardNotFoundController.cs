using UnityEngine;

public class CardNotFoundController : MonoBehaviour
{
    EnemyNotFoundViewController[] _enemyNotFoundViewControllerArray;
    readonly string EnemyLevel = "EnemyLevel";
    readonly string Enemycard = "EnemyCard";
    readonly string EnemyMaxCount = "EnemyMaxCount";
    int t = 0;

    void Awake()
    {
        _enemyNotFoundViewControllerArray = GetComponentsInChildren<EnemyNotFoundViewController>();
    }

    public void Initialization()
    {
        t = 0;
        foreach (var enemy in Singleton<Gamemanager>.Instance.UserData.CardNotBeFound)
        {
            _enemyNotFoundViewControllerArray[t].SetUp(
                Singleton<Gamemanager>.Instance.Enemydata[enemy].Type, enemy);
            t++;
        }

        for (int i = t; i < _enemyNotFoundViewControllerArray.Length; i++)
        {
            _enemyNotFoundViewControllerArray[i].gameObject.SetActive(false);
        }
    }

    public void RemoveCard(int enemyId)
    {
        for (int i = 0; i < _enemyNotFoundViewControllerArray.Length; i++)
        {
            if (_enemyNotFoundViewControllerArray[i].EnemyId == enemyId && _enemyNotFoundViewControllerArray[i].gameObject.activeSelf)
            {
                _enemyNotFoundViewControllerArray[i].gameObject.SetActive(false);
                t--;
            }
        }
    }
}
