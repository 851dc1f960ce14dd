using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SkillBaseController : MonoBehaviour
{
    public float ActiveSkillPercent;
    public Vector3 OffSetVectorOnTarget;
    public Vector3 OffSetVector;
    public GameObject SkillEffectOnTarget;
    public GameObject SkillEffect;
    public AudioClip audioClip;
    public float GetTargetListRange;
    protected int TimetoActiveSkill, t;
    protected List<string> Target = new List<string> {"Fly", "Ground"};
    public virtual void Active(CharacterData.KindOfEnemy kindOfEnemy){}

    protected virtual Transform GetTarget(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Transform _tranform = transform;
        List<Transform> listTarget = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (string s in target)
            {
                listTarget.AddRange(Singleton<Gamemanager>.Instance.EnemyDataPosition[s]);
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (string s in target)
            {
                listTarget.AddRange(Singleton<Gamemanager>.Instance.PlayerDataPosition[s]);
            }
        }
        
        listTarget = listTarget.
            OrderByDescending(foo => Value(foo.position, _tranform.position))
            .ToList();
        
        return listTarget.LastOrDefault();
    }
    
    
    protected virtual List<Transform> GetListTarGet(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Transform transform1 = transform;
        List<Transform> listTarget = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (string s in target)
            {
                foreach (Transform transform in Singleton<Gamemanager>.Instance.EnemyDataPosition[s])
                {
                    if (Value(transform.position, transform1.position)<GetTargetListRange )
                    {
                        if (transform.position.x >
                            transform1.position.x + OffSetVectorOnTarget.x)
                        {
                            listTarget.Add(transform);
                        }
                    }
                }
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (string s in target)
            {
                foreach (Transform transform in Singleton<Gamemanager>.Instance.PlayerDataPosition[s])
                {
                    if (Value(transform.position, transform1.position)<GetTargetListRange )
                    {
                        if (transform.position.x <
                            transform1.position.x + OffSetVectorOnTarget.x)
                        {
                            listTarget.Add(transform);
                        }
                    }
                }
            }
        }
        
        return listTarget;
    }

    public float Value(Vector2 target, Vector2 position)
    {
        Vector2 _vec =
            target -
            position;
        return _vec.magnitude;
    }
}
