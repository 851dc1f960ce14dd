/*
 * A suicide attack fired every Nth call to Active, with N as 100 divided by ActiveSkillPercent and
 * truncated. It acts when opposing Ground units are in range. It plays a sound, shows a short
 * caster effect, and after TimeDelayCreateBom spawns a Boom prefab at OffsetBom and configures its
 * BoommController. After half a second it takes the caster out of Gamemanager's position list and
 * deactivates it. All damage is left to the spawned bomb.
 */
using UnityEngine;
using System.Collections.Generic;
using MEC;
public class SuicideBombingSkillInRange : SkillBaseController
{
    public Character _character;

    public float MinLengthtoActive;
    public float ActiveTime;
    public float TimeDelayCreateBom;
    public float TimeDelayActiveDamage;
    public Vector3 OffsetNotActive;

    public int DamageCaused;
    public bool IsCauseDamage;

    public GameObject Boom;

    [Range(0, 2)]
    public int TimeBettweenTwoCaused;

    public Transform OffsetBom;

    public float RangeAttack;

    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (ActiveSkillPercent == 0)
        {
            return;
        }
        TimetoActiveSkill = (int)(100 / ActiveSkillPercent);

        t++;
        if (t == TimetoActiveSkill)
        {
            // The counter resets before the search, so a firing with no target in range is used
            // up.
            t = 0;
            List<Transform> targetList = new List<Transform>(GetListTarGet(Target, kindOfEnemy));
                if (targetList.Count > 0)
                {
                    if (audioClip != null)
                    {
                        Singleton<SoundManager>.Instance.PlaySound(audioClip, transform.position,false);
                    }
                    if (SkillEffect != null)
                    {
                        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                        {
                            // The caster effect appears after 0.5 seconds and is destroyed one
                            // second later.
                            Timing.CallDelayed(0.5f, () =>
                            {
                                GameObject go = Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.identity);
                                Timing.CallDelayed(1f, () =>
                                {
                                    Destroy(go);
                                });
                            });
                        }
                        else
                        {
                            Timing.CallDelayed(0.5f, () =>
                            {
                                GameObject go = Instantiate(SkillEffect, transform.position + OffSetVector, Quaternion.Euler(0, 180, 0));
                                Timing.CallDelayed(1f, () =>
                                {
                                    Destroy(go);
                                });
                            });
                        }
                    }



                    if (Boom != null)
                    {

                        Timing.CallDelayed(TimeDelayCreateBom, () =>
                        {
                            GameObject go = Instantiate(Boom, OffsetBom.position, Quaternion.identity);
                            // Passes the caster's target lists, side and attack damage.
                            // targetList[0] is read when the delay ends, so the blast effect goes
                            // where that first unit stands at that moment. RangeAttack sets how
                            // much the collider widens on impact.
                            go.GetComponent<BoommController>().setup(_character.Data.TargetLand, _character.Data.KindofEnemy, _character.Data.AttackDamge, targetList[0].position, RangeAttack, ActiveTime);
                        });

                    }

                try
                {
                    Timing.CallDelayed(0.5f, () =>
                    {
                        if (_character.Data.KindofEnemy == CharacterData.KindOfEnemy.Enemy)
                        {
                            // Removing the transform from its side's GroundName list keeps later
                            // position scans from finding the caster before it is deactivated.
                            Gamemanager.Instance.EnemyDataPosition[Gamemanager.Instance.GroundName].Remove(_character.transform);
                        }
                        else
                        {
                            Gamemanager.Instance.PlayerDataPosition[Gamemanager.Instance.GroundName].Remove(_character.transform);

                        }
                        _character.gameObject.SetActive(false);
                    });
                }
                catch (System.Exception)
                {

                }
                }



        }

    }

    protected override List<Transform> GetListTarGet(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Transform ourPosition = transform;
        List<Transform> listLookFor = new List<Transform>();

        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            // Ignores the target argument and reads only the Ground key of the opposing side's
            // list, with a strict range test.
            foreach (Transform item in Gamemanager.Instance.EnemyDataPosition["Ground"])
            {
                if (DistanceBetween(item.position, ourPosition.position) < GetTargetListRange)
                {
                    listLookFor.Add(item);

                }
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (Transform item in Gamemanager.Instance.PlayerDataPosition["Ground"])
            {
                if (DistanceBetween(item.position, ourPosition.position) < GetTargetListRange)
                {
                    listLookFor.Add(item);
                }
            }
        }

        return listLookFor;

    }
    void Update()
    {

    }



}
