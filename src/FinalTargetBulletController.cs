/*
 * A bullet that, on Fire, picks a "Ground"-tagged unit of the opposing side within RangeAttack. It
 * takes the only one when there is a single unit, otherwise the second farthest. If the shooter's
 * CriticalSkillController reports a critical hit, the bullet marks that unit's floating damage as
 * critical. Afterwards it moves along its local x axis every frame. When its trigger touches that
 * chosen unit, it spawns EffectAttack two units above itself and destroys the effect after one
 * animation length.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using MEC;
using Spine.Unity;

public class FinalTargetBulletController : BulletController
{
    /// <summary>
    /// Scales the _time computed in Fire.
    /// </summary>
    public float CofiectNumber = 2.25f;
    public Vector2 Force;
    public float RangeAttack;
    public GameObject EffectAttack;
    public AnimationCurve Esing;

    private Vector3 EndPoint;
    private Vector3 StartPoint;
    [HideInInspector]
    public Transform targetAttack;

    private bool IsFire=false;

    public override void Fire(CharacterData.MovingDirection direction,
        CharacterData.KindOfEnemy kindofEnemy, Transform root, Vector3 target, bool isFlyFire =false)
    {
         IsFire = true;

        base.Fire(direction, kindofEnemy, root, target,isFlyFire);

        targetAttack = GetTarget(new List<string>() { "Ground" }, kindofEnemy);
        // The shooter root must carry a CriticalSkillController whenever a target is found.
        if (targetAttack != null && root.GetComponent<CriticalSkillController>().IsCritical)
        {
            targetAttack.GetComponent<DamageFloatingController>().State = DamageFloatingController.StateDamage.CRITICAL;
        }

        // Example: RangeAttack 10, Force.x 5 and CofiectNumber 2.25 give 10 / 5 * 2.25 = 4.5.
        _time = RangeAttack / Force.x* CofiectNumber;
        
    }

    // Update is called once per frame
    void Update()
    {

        if (IsFire)
        {
            if (KindOfEnemy == CharacterData.KindOfEnemy.Player)
            {

                transform.Translate(Vector3.right * Force.x * Time.deltaTime);

            }
            else
            {
                // -Vector3.left equals Vector3.right, and Translate works in local space by
                // default, so both sides move along local +x. The world direction comes from the
                // object's rotation.
                transform.Translate(-Vector3.left * Force.x * Time.deltaTime);
               
            }
          
        }
        
    }
    /// <summary>
    /// The filters run in order: attack boxes, DamageOnTouch objects, non-characters, same-side
    /// characters, and finally anything other than the chosen target.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == StaticDatagame.BoxAttackTag)
        {
            return;
        }
        if (collision.GetComponent<DamageOnTouch>() != null)
        {
            return;
        }
        if (!collision.GetComponent<Character>())
        {
            return;
        }
        if (collision.GetComponent<Character>().Data.KindofEnemy == KindOfEnemy)
        {
            return;
        }
        if (targetAttack == null || collision.gameObject!=targetAttack.gameObject)
        {
            return;
        }
        var go = Instantiate(EffectAttack, new Vector3 (transform.position.x,transform.position.y+2,0), Quaternion.identity);
        go.GetComponent<SkeletonAnimation>().AnimationName = "animation";
        // The delay uses this bullet's own first Spine animation, not the effect's. Example: a
        // duration of 1.2 s at timeScale 2 gives 0.6 s. The bullet itself is not destroyed here.
        Timing.CallDelayed(GetComponent<SkeletonAnimation>().skeletonDataAsset.GetSkeletonData(true).animations.Items[0].duration/GetComponent<SkeletonAnimation>().timeScale, () =>
        {
            Destroy(go);
        });
    }
    /// <summary>
    /// Moves from pos1 to pos2 over time seconds, with the curve mapping elapsed fraction to
    /// interpolation fraction.
    /// </summary>
    private IEnumerator MoveWithCurve(Vector3 pos1, Vector3 pos2, AnimationCurve ac, float time)
    {
        float timer = 0.0f;
        while (timer <= time)
        {
            transform.position = Vector3.Lerp(pos1, pos2, ac.Evaluate(timer / time));
            timer += Time.deltaTime;
            yield return null;
        }
    }
    /// <summary>
    /// Picks from the opposing side, so a Player bullet reads EnemyDataPosition. The range check is
    /// inclusive.
    /// </summary>
    protected Transform GetTarget(List<string> target, CharacterData.KindOfEnemy kindOfEnemy)
    {
        Transform _tranform = transform;
        List<Transform> list =new List<Transform>();
        if (kindOfEnemy == CharacterData.KindOfEnemy.Player)
        {
            foreach (string tag in target)
            {
                foreach (var c in Gamemanager.Instance.EnemyDataPosition[tag])
                {
                    if (DistanceBetween(c.position, _tranform.position)<= RangeAttack)
                    {
                        list.Add(c);
                    }
                }
            }
        }
        else if (kindOfEnemy == CharacterData.KindOfEnemy.Enemy)
        {
            foreach (string tag in target)
            {
                foreach (var s in Gamemanager.Instance.PlayerDataPosition[tag])
                {
                    
                    if (DistanceBetween(s.position, _tranform.position) <= RangeAttack)
                    {
                        list.Add(s);
                    }
                }
            }
        }
        if (list.Count==0)
        {
            return null;
        }
        if (list.Count == 1)
        {
            return list[0];
        }
        // Sorting puts the farthest unit first. Removing it and taking the new first gives the
        // second farthest. Example: distances 9, 4, 1 return the unit at 4; with exactly two units
        // the nearer one is returned.
        list = list.OrderByDescending(unit => DistanceBetween(unit.localPosition, _tranform.localPosition)).ToList();
        list.Remove(list.First());
        return list.First();
    }

    /// <summary>
    /// Converting to Vector2 drops z, so distances are measured in the x-y plane only.
    /// </summary>
    private float DistanceBetween(Vector2 target, Vector2 position)
    {
        return (target - position).magnitude;
    }
}
