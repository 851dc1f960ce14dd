/*
 * Throws a physics-driven tomato: Fire sets its lifetime from range and force, lets the base start
 * the destroy timer and cache the body, then pushes once, mirrored for the facing. Touching an
 * opposing Character spawns a splat effect 2 units up, removed after an animation-length delay,
 * while the tomato flies on.
 */
using MEC;

using Spine.Unity;

using UnityEngine;

using static CharacterData;

using static StaticDatagame;

public class TomatoBulletController : BulletController
{
    public float RangeAttack;

    public Vector2 Force;

    public GameObject BangTomato;

    #region Public methods

    public override void Fire(MovingDirection direction, KindOfEnemy kindOfEnemy, Transform root, Vector3 target, bool isFlyFire = false)
    {
        // RangeAttack 10 and Force.x 5 give a 4 s lifetime; Force.x must be positive.
        _time = (RangeAttack / Force.x) * 2f;
        base.Fire(direction, kindOfEnemy, root, target);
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

    #region Private methods

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == BoxAttackTag)
            return;

        // Besides other damaging objects, arrow-tagged colliders are ignored too.
        if (collision.GetComponent<DamageOnTouch>() || collision.gameObject.tag == "Arrow")
            return;

        if (collision.GetComponent<DamageOnTouch>())
            return;

        if (!collision.GetComponent<Character>())
            return;

        if (collision.GetComponent<Character>().Data.KindofEnemy == KindOfEnemy)
            return;
        
        var go = Instantiate(BangTomato, new Vector3(transform.position.x, transform.position.y + 2, 0f), Quaternion.identity);
        go.GetComponent<SkeletonAnimation>().AnimationName = "animation";
        // Delay equals this tomato's first Spine animation duration divided by its timeScale.
        Timing.CallDelayed(GetComponent<SkeletonAnimation>().skeletonDataAsset.GetSkeletonData(true).animations.Items[0].duration / GetComponent<SkeletonAnimation>().timeScale, () =>
        {
            Destroy(go);
        });
    }

    #endregion
}
