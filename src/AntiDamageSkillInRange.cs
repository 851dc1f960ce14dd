/*
 * Holds inspector settings for a range-based anti-damage skill and can gather opposing units
 * within GetTargetListRange. Its Active override has an empty body, so activating it does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using MEC;

public class AntiDamageSkillInRange : SkillBaseController
{
    [Header("Setting")]
    public float MinLengthtoActive;
    public Vector3 OffsetNotActive;

    [Range(0, 100f)]
    public float AntiRateActive;
    [Tooltip("% dame anti")]
    [Range(0, 100f)]
    public float DamageReduction;

    public float ActiveTime;
    public float DelayTimeActiveEffect;

    public Character root;

    public Color _colorDamage = Color.red;

    float damage;


    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
    }


    protected override List<Transform> GetListTarGet(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Transform ourPosition = transform;
        List<Transform> listLookFor = new List<Transform>();
        // A Player caster searches EnemyDataPosition and an Enemy caster searches
        // PlayerDataPosition, one list per key in target. The range test is inclusive.
        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (string item in target)
            {
                foreach (Transform tran in Gamemanager.Instance.EnemyDataPosition[item])
                {
                    if (DistanceBetween(tran.position, ourPosition.position) <= GetTargetListRange)
                    {
                        listLookFor.Add(tran);
                    }
                }
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (string item in target)
            {
                foreach (Transform tran in Gamemanager.Instance.PlayerDataPosition[item])
                {
                    if (DistanceBetween(tran.position, ourPosition.position) <= GetTargetListRange)
                    {
                        listLookFor.Add(tran);
                    }
                }
            }
        }

        return listLookFor;

    }

    /// <summary>
    /// Returns attack scaled by the share left after DamageReduction, truncated. Attack 80 with
    /// reduction 25 gives (int)(80 * 0.75) = 60.
    /// </summary>
    int CaculateDamageAnti()
    {
        return (int)(root.Data.AttackDamge * (1 - (DamageReduction / 100)));
    }
}
