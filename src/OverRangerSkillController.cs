/*
 * Passive aura that marks nearby opposing ranged units with the OVERRANGE status. Start runs
 * FasterUpdate through UltiGenerics._EmulateUpdate, cancelled with this object. Each FasterUpdate
 * call advances t and, whenever no check is in progress, runs CheckTarget. CheckTarget refreshes
 * targets, adds the status and a one-time marker, then waits timeCheckOverRanger seconds before
 * the next check is allowed. Once t reaches _activeTime, the status is removed from the units in
 * the latest targets list and the loop stops checking.
 */
using MEC;
using System.Collections.Generic;
using UnityEngine;

public class OverRangerSkillController : MonoBehaviour
{
    private bool _isRunning = false;
    [Range(0, 100)]
    public float RateActiveSkill;
    public float RangeActiveSkill;
    [Range(0, 1)]
    public float timeCheckOverRanger;

    public GameObject EffectSkill;
    public float TimeDelayShowEffectSkill;
    public Vector3 OffsetShowEffect;

    /// <summary>
    /// Run length of the aura in seconds; starts at 1000 and is not changed here.
    /// </summary>
    private float _activeTime = 1000;
    [HideInInspector]
    public List<Transform> targets = new List<Transform>();

    private void FasterUpdate()
    {
        if (_isRunning)
        {
            if (t < _activeTime)
            {
                t += Time.deltaTime;
                // IsDoneCheck stays true through the wait in CheckTarget, so only one check runs
                // at a time; with timeCheckOverRanger 0.2 a new scan happens about every 0.2
                // seconds.
                if (!IsDoneCheck)
                {
                    Timing.RunCoroutine(CheckTarget(timeCheckOverRanger), "OR");
                }
            }
            else
            {
                _isRunning = false;
                // Only the units from the last scan lose the status here.
                foreach (var item in targets)
                {
                    Singleton<Gamemanager>.Instance.RemoveStatus(EnemyStates.CharacterStatus.OVERRANGE, item.GetComponent<Character>());
                }
                t = 0;
            }
        }
    }
    float t = 0;

    private bool IsDoneCheck;
    IEnumerator<float> CheckTarget(float timeDelay)
    {
        IsDoneCheck = true;
        targets = GetListTarGet(StaticDatagame.Target, GetComponent<Character>().Data.KindofEnemy);
        if (targets.Count > 0)
        {
            foreach (var item in targets)
            {
                if (item)
                {
                    Singleton<Gamemanager>.Instance.AddStatus(EnemyStates.CharacterStatus.OVERRANGE, item.GetComponent<Character>());
                    // A child named OverRanger shows the marker is already present, so a marker is
                    // spawned at most once for a unit that already has one.
                    var effect = item.Find("OverRanger");
                    if (!effect)
                    {
                        Timing.CallDelayed(TimeDelayShowEffectSkill, () =>
                        {
                            // Placed at the unit plus its HealthBarOffset and OffsetShowEffect and
                            // kept there when parented; this code never destroys it.
                            var go = Instantiate(EffectSkill, item.GetComponent<HealthBar>().HealthBarOffset + item.position + OffsetShowEffect, Quaternion.identity);
                            go.transform.SetParent(item, true);
                            go.name = "OverRanger";
                        });
                    }
                }
            }
        }
        yield return Timing.WaitForSeconds(timeDelay);
        IsDoneCheck = false;
    }

    protected List<Transform> GetListTarGet(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        var _tranform = transform;

        List<Transform> targets = new List<Transform>();
        // A Player owner scans EnemyDataPosition and an Enemy owner scans PlayerDataPosition, so
        // only the opposite side is collected.
        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (var item in target)
            {
                var targetsByPosition = Singleton<Gamemanager>.Instance.EnemyDataPosition[item];
                foreach (var unit in targetsByPosition)
                {
                    // Kept only when within RangeActiveSkill inclusive, not tagged as a tower, and
                    // holding an AttackControllerCharacter whose Bullet is set.
                    if (DistanceBetween(unit.position, _tranform.position) <= RangeActiveSkill && unit.gameObject.tag != StaticDatagame.TowerTag
                        && unit.GetComponent<AttackControllerCharacter>().Bullet != null)
                    {
                        targets.Add(unit);
                    }
                }
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (var item in target)
            {
                var targetsByPosition = Singleton<Gamemanager>.Instance.PlayerDataPosition[item];
                foreach (var unit in targetsByPosition)
                {
                    if (DistanceBetween(unit.position, _tranform.position) <= RangeActiveSkill && unit.gameObject.tag != StaticDatagame.TowerTag
                        && unit.GetComponent<AttackControllerCharacter>().Bullet != null)
                    {
                        targets.Add(unit);
                    }
                }
            }
        }
        return targets;
    }

    /// <summary>
    /// Converting to Vector2 drops z, so only the x and y distance counts.
    /// </summary>
    private float DistanceBetween(Vector2 target, Vector2 position)
    {
        return (target - position).magnitude;
    }

    private void Start()
    {
        _isRunning = true;
        t = 0;
        Timing.RunCoroutine(UltiGenerics._EmulateUpdate(FasterUpdate, this).CancelWith(gameObject));
    }
}
