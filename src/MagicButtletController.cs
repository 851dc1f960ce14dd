/*
 * Throws a physics-driven shot: Fire sets its lifetime from range and force, lets the base start
 * the destroy timer and cache the body, then applies one force mirrored for the facing. When the
 * shot's trigger meets a Character of the other side, it spawns a hit effect above the contact and
 * removes that effect after an animation-length delay. The shot itself keeps flying until its
 * timer ends.
 */
using MEC;

using Spine.Unity;

using System.Collections;

using UnityEngine;

using static CharacterData;

using static StaticDatagame;

using static UnityEngine.AnimationCurve;

using static UnityEngine.GameObject;

using static UnityEngine.Object;

using static UnityEngine.Vector2;

using static UnityEngine.Vector3;

public class MagicButtletController : BulletController
{
    public Vector2 Force;

    public float RangeAttack;

    public GameObject EffectAttack;

    public float SpeedMove;

    public AnimationCurve Easing;

    private Vector3 EndPoint;

    private Vector3 StartPoint;

    #region Public methods

    public override void Fire(MovingDirection direction, KindOfEnemy kindofEnemy, Transform root, Vector3 target, bool isFlyFire = false)
    {
        // Lifetime scales with range over horizontal force: RangeAttack 9 and Force.x 4 give
        // 9/4·2.25 ≈ 5.06 s; Force.x must be positive for a usable delay.
        _time = (RangeAttack / Force.x) * 2.25f;
        base.Fire(direction, kindofEnemy, root, target, isFlyFire);
        if (direction == MovingDirection.Right)
        {
            _rid.AddForce(Force);
        }
        else
        {
            _rid.AddForce(new Vector2(-Force.x, Force.y));
        }
    }
    #endregion

    #region Utilities methods

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == BoxAttackTag)
            return;

        if (collision.GetComponent<DamageOnTouch>())
            return;

        if (!collision.GetComponent<Character>())
            return;

        if (collision.GetComponent<Character>().Data.KindofEnemy == KindOfEnemy)
            return;

        var go = Instantiate(EffectAttack, new Vector3(transform.position.x, transform.position.y + 2, 0f), Quaternion.identity);
        go.GetComponent<SkeletonAnimation>().AnimationName = "animation";
        
        // The delay is read from this projectile's own SkeletonAnimation: its first animation's
        // duration divided by its timeScale, so 1.2 s at timeScale 2 removes the effect after 0.6
        // s.
        MEC.Timing.CallDelayed(GetComponent<SkeletonAnimation>().skeletonDataAsset.GetSkeletonData(true).animations.Items[0].duration / GetComponent<SkeletonAnimation>().timeScale, () =>
        {
            Destroy(go);
        });
    }

    private IEnumerator MoveWithCurve(Vector3 pos1, Vector3 pos2, AnimationCurve ac, float time)
    {
        float timer = 0;
        while (timer <= time)
        {
            transform.position = Vector3.Lerp(pos1, pos2, ac.Evaluate(timer / time));
            timer += Time.deltaTime;
            yield return null;
        }
    }

    #endregion
}
