/*
 * Area spell: on activation it widens its box collider to the caster's attack range, sets the
 * Spine animation, and schedules both a camera shake and its own destruction from the animation
 * length. Update then waits TimeStartAttack seconds, enables the box and deals one round of damage
 * to opposing targets that are not towers. Awake must run before Active, which reads the cached
 * SkeletonAnimation, and Active must run before the threshold, since Update uses the collider
 * cached there.
 */
using System.Collections.Generic;
using MEC;
using Spine.Unity;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class MetoerSpell : BaseSpell {
    
    public float TimeStartAttack;
    public float BoxSizeOverload;
    public GameObject CircleMagicLockThunder;
    private BoxCollider2D Box;

    SkeletonAnimation _animation;

    private void Awake()
    {
        _animation = GetComponent<SkeletonAnimation>();
    }

    private Run runable;
    public override void Active(Vector2 vec, CharacterData.KindOfEnemy kindOfEnemy)
    {
        base.Active(vec,kindOfEnemy);
        var magicLockThunder = Instantiate(CircleMagicLockThunder, transform);
        magicLockThunder.name = "MagicThunder";
        Box = GetComponent<BoxCollider2D>();
        // Only the width is scaled; for example, AttackRange 4 with BoxSizeOverload 1.5 gives a
        // width of 6 while the height stays as authored.
        Box.size = new Vector2(GetComponent<Character>().Data.AttackRange*BoxSizeOverload,Box.size.y);
        Box.enabled = false;
        PlayAnimationWithName();
        // The shake fires DelayTimeShakeCamera seconds after activation, independent of the damage
        // timing.
        Timing.CallDelayed(DelayTimeShakeCamera,()=>{Camera.main.GetComponent<CameraShake>().ShakeCamera();});
        try
        {
            // Lifetime is the first animation's duration divided by timeScale, times
            // CoefficientTimeEndAttack; e.g. 2 s, timeScale 1 and coefficient 0.5 destroy the
            // spell after 1 s. If reading the skeleton data throws, the catch swallows it and no
            // destruction is scheduled.
            CoHandle = Timing.CallDelayed(
                _animation.skeletonDataAsset.GetSkeletonData(true).animations.Items[0].duration / _animation.timeScale *(CoefficientTimeEndAttack),
                () =>
                {
                    if (gameObject != null)
                    {
                        Destroy(this.gameObject);
                    }
                });
        }
        catch (System.Exception ){}
    }

    [Header("Shake")]
    public float DelayTimeShakeCamera;
    
    private MEC.CoroutineHandle CoHandle;

    [Header("")]
    public float CoefficientTimeEndAttack;

    public void PlayAnimationWithName(string _nameAnim = "Spells")
    {
        _animation.AnimationName = _nameAnim;
    }
    #region Internal

    List<Transform> attach = new List<Transform>();

    /// <summary>
    /// Records each opposing Character that enters the trigger once, ignoring tower, attack-box and
    /// spell objects.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == StaticDatagame.TowerTag || other.gameObject.tag == StaticDatagame.BoxAttackTag ||
            other.gameObject.tag == "Spell")
        {
            return;
        }

        if (!other.gameObject.GetComponent<Character>())
        {
            return;
        }

        if (_character.Data.KindofEnemy == other.gameObject.GetComponent<Character>().Data.KindofEnemy)
        {
            return;
        }

        if (!attach.Contains(other.gameObject.transform))
        {
            attach.Add(other.gameObject.transform);     
        }
    }

    private void Update()
    {
        if (_isRunning)
        {
            _time += Time.deltaTime;
            if (_time > TimeStartAttack)
            {
                // Clearing _isRunning here makes the damage round happen only once per activation.
                _isRunning = !_isRunning;
                Box.enabled = true;
                if (sound != null)
                {
                    SoundManager.Instance.PlaySound(sound, transform.position);   
                }
                var arr = this.GetListTarGet(_character.Data.KindofEnemy, Box.size);
                if (arr.Count == 0)
                    return;
                foreach (var target in arr)
                {
                    if (target.gameObject.tag != StaticDatagame.TowerTag)
                    {
                        target.gameObject.GetComponent<Health>()
                            .Damage((int) _character.Data.AttackDamge, _character.Data.KindofEnemy);    
                    }
                    
                }
            }
        }
    }

    #endregion

    
}
