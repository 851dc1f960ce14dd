/*
 * Extra-arrow skill. On every Nth Active call it picks a random opposing unit in range, other than
 * the caster's current attack target, and works out an aim point from that unit's position and the
 * caster's attack time and speed. It then fires one Arrow prefab through CreateSoulArrow. Active
 * refreshes RealyTarget from root's AiEnemyController on every call so GetTarget can exclude it,
 * and it writes _vec before CreateSoulArrow reads it. IsRealyHasEffect keeps at most one caster
 * effect alive at a time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MultiArrowSkillInTarget : SkillBaseController
{
    [Header("Setting")]
    public GameObject Arrow;
    public float ActiveTime;

    public float DelayTimeActiveEffect;
    public Character root;
    public Transform BulletPosition;
    /// <summary>
    /// True from the moment an effect is scheduled until it is destroyed; while it is true, later
    /// triggers still fire arrows but add no effect.
    /// </summary>
    private bool IsRealyHasEffect;

    Transform RealyTarget;
    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (this.ActiveSkillPercent == 0)
        {
            return;
        }
        // Read on every call, not only on trigger, so the exclusion in GetTarget always uses the
        // current attack target; root needs an AiEnemyController.
        RealyTarget = this.root.GetComponent<AiEnemyController>()._target;
        this.TimetoActiveSkill = (int)(100 / this.ActiveSkillPercent);
        this.t++;

        if (t == TimetoActiveSkill)
        {
            this.t = 0;

            Transform target = this.GetTarget(this.Target, kindOfEnemy);
            if (target != null)
            {
                if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
                {
                    // Uses the target's localPosition and shifts x by (1 + AttackTime) times
                    // Speed. With target x 10, AttackTime 0.5 and Speed 2, this gives 7 for Player
                    // casters and 13 for Enemy casters, whose Speed is negated; z is set to zero.
                    _vec = new Vector3(target.localPosition.x - (1 + root.GetComponent<AttackControllerCharacter>().AttackTime) * -root.Data.Speed, target.localPosition.y, 0);
                }
                else
                {
                    _vec = new Vector3(target.localPosition.x - (1 + root.GetComponent<AttackControllerCharacter>().AttackTime) * root.Data.Speed, target.localPosition.y, 0);
                }
                CreateSoulArrow();
                if (this.audioClip != null)
                {
                    Singleton<SoundManager>.Instance.PlaySound(audioClip, transform.position);
                }
                if (this.SkillEffect != null)
                {
                    
                    if(IsRealyHasEffect == false)
                    {
                        IsRealyHasEffect = true;
                        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
                        {
                            try
                            {
                                // The effect is parented to root. The flag is cleared in the same
                                // delayed callback that destroys the effect ActiveTime minus 0.1 s
                                // later, so a new effect can only start after that.
                                MEC.Timing.CallDelayed(this.DelayTimeActiveEffect, () => {
                                    GameObject go = Instantiate(SkillEffect, transform.position + this.OffSetVector, Quaternion.identity);
                                    go.transform.SetParent(this.root.transform, true);
                                    MEC.Timing.CallDelayed(this.ActiveTime - 0.1f, () => {
                                        IsRealyHasEffect = false;
                                        Destroy(go);
                                        });
                                });
                            }
                            catch (System.Exception)
                            {

                            }
                            
                        }
                        else
                        {
                            try
                            {
                                MEC.Timing.CallDelayed(this.DelayTimeActiveEffect, () => {
                                    GameObject go = Instantiate(SkillEffect, transform.position + this.OffSetVector, Quaternion.Euler(0, 0, 0));
                                    go.transform.SetParent(this.root.transform, true);
                                    MEC.Timing.CallDelayed(this.ActiveTime - 0.1f, () => {
                                        IsRealyHasEffect = false;
                                        Destroy(go);
                                    });
                                });
                            }
                            catch (System.Exception)
                            {
                                
                            }
                        }    
                    }
                }
            }
        }
    }

    /// <summary>
    /// Aim point written by Active just before CreateSoulArrow; it keeps its last value between
    /// triggers.
    /// </summary>
    Vector3 _vec;
    /// <summary>
    /// Spawns one Arrow at BulletPosition, mirrored 180 degrees about Y unless root faces right,
    /// and fires it from root toward _vec.
    /// </summary>
    protected void CreateSoulArrow()
    {
        try
        {
            GameObject bullet;
            if (root.Data.Direction == CharacterData.MovingDirection.Right)
            {
                bullet = Instantiate(Arrow, this.BulletPosition.position, Quaternion.identity);
            }
            else
            {
                bullet = Instantiate(Arrow, this.BulletPosition.position, Quaternion.Euler(0, 180, 0));
            }

            // Prefabs tagged Arrow carry MutaneOnTouch and take root as their Character; other
            // prefabs need DamageOnTouch. Damage is AttackDamge scaled by the pending bonus: 100
            // with a 0.5 bonus gives 150, truncated to int.
            if (bullet.tag == "Arrow")
            {
                bullet.GetComponent<MutaneOnTouch>().Character = root;
                bullet.GetComponent<MutaneOnTouch>().DamageCaused = (int)(root.Data.AttackDamge * (1 + root.IncreaseAttackDamgePercent));
                bullet.GetComponent<BulletController>().Fire(root.Data.Direction, root.Data.KindofEnemy, root.transform, _vec, false);
            }
            else
            {

                bullet.GetComponent<DamageOnTouch>().DamageCaused = (int)(root.Data.AttackDamge * (1 + root.IncreaseAttackDamgePercent));
                bullet.GetComponent<BulletController>().Fire(root.Data.Direction, root.Data.KindofEnemy, root.transform, _vec, false);
            }

            // The bonus is used up by this shot. An exception above is caught and dropped, so a
            // failed spawn leaves the bonus in place and never reaches Active.
            root.IncreaseAttackDamgePercent = 0;
        }
        catch (System.Exception)
        {

        }
        finally
        {

        }

    }
    /// <summary>
    /// Collects opposing units from each named list that are strictly within GetTargetListRange,
    /// leaving out root itself and anything tagged StaticDatagame.TowerTag.
    /// </summary>
    protected override Transform GetTarget(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {

        Transform _tranform = transform;
        List<Transform> localEnemyTransList = new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (string targetTemp in target)
            {
                foreach (Transform item in Singleton<Gamemanager>.Instance.EnemyDataPosition[targetTemp])
                {
                    if (DistanceBetween(this.transform.position, item.position) < GetTargetListRange && item.gameObject != root.gameObject && item.gameObject.tag != StaticDatagame.TowerTag)
                        localEnemyTransList.Add(item);
                }

            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (string targetTemp in target)
            {
                foreach (Transform item in Singleton<Gamemanager>.Instance.PlayerDataPosition[targetTemp])
                {
                    if (DistanceBetween(this.transform.position, item.position) < GetTargetListRange && item.gameObject.tag != StaticDatagame.TowerTag && item.gameObject != root.gameObject)
                        localEnemyTransList.Add(item);
                }

            }
        }
        if (localEnemyTransList.Count == 0)
        {
            return null;
        }
        else
        {
            // The sort does not affect the pick below, which is uniform over the remaining units.
            localEnemyTransList = localEnemyTransList.OrderByDescending(unit => DistanceBetween(unit.position, _tranform.position)).ToList();
            var localList = new List<Transform>();
            foreach (var item in localEnemyTransList)
            {
                // RealyTarget is left out, so when it is the only candidate GetTarget returns null
                // and no arrow is fired.
                if(item != RealyTarget)
                {
                    localList.Add(item);
                }
            }
            if (localList.Count == 0)
                return null;

            // The int overload of Random.Range excludes the maximum, so the index always falls
            // within the list.
            return localList[UnityEngine.Random.Range(0,localList.Count)];
        }
    }

}
