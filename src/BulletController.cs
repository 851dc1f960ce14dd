/*
 * Base for all projectiles: Fire caches the Rigidbody2D, records which side fired and starts an
 * MEC coroutine that destroys the object after _time seconds. Subclasses set _time before calling
 * base.Fire so the timer uses their value, and the coroutine is tied to the object so it stops
 * with it.
 */
using MEC;

using Spine.Unity;

using System.Collections.Generic;

using UnityEngine;

using static CharacterData;

using static MECExtensionMethods;

using static StaticDatagame;

using static UnityEngine.GameObject;

using static UnityEngine.Vector2;

using static UnityEngine.Vector3;

public class BulletController : MonoBehaviour
{
    protected Rigidbody2D _rid;

    public KindOfEnemy KindOfEnemy;

    [HideInInspector]
    public float _time = 5f;

    #region Public methods

    public virtual void Fire(MovingDirection direction, KindOfEnemy kindofEnemy, Transform root, Vector3 target, bool isFlyFire = false)
    {
        _rid = GetComponent<Rigidbody2D>();
        KindOfEnemy = kindofEnemy;
        Timing.RunCoroutine(AutoDestroy().CancelWith(gameObject).CancelWith(gameObject));
    }

    #endregion

    #region Private methods

    private IEnumerator<float> AutoDestroy()
    {
        yield return Timing.WaitForSeconds(_time);
        Destroy(gameObject);
    }

    #endregion
}
