/*
 * A spell that travels horizontally toward the opponent's side, catching opposing characters it
 * touches, freezing them and dragging them along. Active sets the direction and Target; Update
 * waits the caster's countdown before enabling the trigger box and moving each frame. On reaching
 * or passing Target, EndlessWindSpell damages every caught character and sets it moving or dead,
 * and the spell destroys itself. The attach list links the trigger, the per-frame drag and the
 * final release.
 */
using System.Collections.Generic;
using UnityEngine;

public class WindSpell : BaseSpell {
    [HideInInspector]
    public Vector2 Target;
    public Vector3 _direction;
    private bool _isActive = false;
    private Transform _transform;
    private BoxCollider2D _box;

    public float OffsetX = 10;
     
    public float TimeBettwenTwiceAttack;
    private float _t = 0;
    private Run Runable;
    List<Transform> attach = new List<Transform>();

    protected void Update () {
        if (_isRunning)
        {
            _t += Time.deltaTime;
            if (!_isActive)
            {
                _time += Time.deltaTime;
                // The box stays disabled during the countdown, so nothing is caught before the
                // spell starts moving.
                if (_time > _character.Data.CountDowntime)
                {
                    _isActive = true;
                    _box.enabled = true;
                }
            }
            else
            {
                // Step for this frame; _direction is plus or minus x, so movement is horizontal at
                // the caster's Speed.
                var distPositon = _character.Data.Speed * Time.deltaTime * _direction;
                    // If the remaining distance is shorter than one step, the spell lands on
                    // Target and ends instead of overshooting.
                    if ((Target - (Vector2) _transform.position).magnitude <
                        distPositon.magnitude)
                    {
                        _transform.position = Target;
                        EndlessWindSpell();
                        Destroy(gameObject);
                    }

                    // Second end check: once the spell has passed Target.x in its direction of
                    // travel, it releases its catch.
                    if (this._direction.x == 1f)
                    {
                        if (_transform.position.x > Target.x)
                        {
                            EndlessWindSpell();
                            Destroy(gameObject);
                        }
                    }
                    else if (this._direction.x == -1f)
                    {
                        if (_transform.position.x < Target.x)
                        {
                            EndlessWindSpell();
                            Destroy(gameObject);
                        }
                    }


                    // Destroy only takes effect at the end of the frame, so this move still runs
                    // in a frame where the spell ended.
                    _transform.position += distPositon;
                    RunEffect(distPositon);
            }
        }
    }

    private void EndlessWindSpell()
    {
       
        // Iterates over a copy so entries can be removed from attach inside the loop; each pass
        // also restores the spell object's own Character state.
        foreach (var target in attach.ToArray())
        {
            try
            {
                transform.gameObject.GetComponent<Character>().Data.State.RestorePreviousState();
                if (target != null)
                {
                    target.GetComponent<Health>().Damage((int)GetComponent<Character>().Data.AttackDamge,GetComponent<Character>().Data.KindofEnemy);
                    // Survivors go back to running; anything at zero health or below is marked
                    // dead with its death animation.
                    if (target.GetComponent<Character>().Data.CurrentHealth>0)
                    {
                        target.gameObject.GetComponent<Character>().Data.State.ChangeState(EnemyStates.CharacterConditions.Moving);
                        target.gameObject.GetComponent<AnimationController>().PlayRun();
                    }
                    else
                    {
                        target.gameObject.GetComponent<Character>().Data.State.ChangeState(EnemyStates.CharacterConditions.Dead);
                        target.gameObject.GetComponent<AnimationController>().PlayDeath(true);

                    }
                }
                else
                {
                    // Unity's null check also treats destroyed targets as null, so they are
                    // dropped here.
                    attach.Remove(target);
                }
            }
            catch (System.Exception)
            {
                attach.Remove(target);
            }
        }
    }
    

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == StaticDatagame.TowerTag || other.gameObject.tag == StaticDatagame.BoxAttackTag ||
            other.gameObject.tag == "Spell")
        {
            return;
        }
        if (_character.Data.KindofEnemy == other.gameObject.GetComponent<Character>().Data.KindofEnemy)
        {
            return;
        }
        if (other.gameObject.GetComponent<Character>().Data.State.CurrentState == EnemyStates.CharacterConditions.Dead)
        {
            return;
        }
        // Each character is caught once and stays frozen until EndlessWindSpell releases it.
        if (!attach.Contains(other.gameObject.transform))
        {
            attach.Add(other.gameObject.transform);
            other.gameObject.GetComponent<Character>().Data.State.ChangeState(EnemyStates.CharacterConditions.Frozen);
        }
    }

    public override void Active(Vector2 vec,CharacterData.KindOfEnemy kindOfEnemy) {
        base.Active(vec,kindOfEnemy);
        _box = GetComponent<BoxCollider2D>();
        _box.enabled = false;
        
        
        if (kindOfEnemy==CharacterData.KindOfEnemy.Player)
        {
            _direction = Vector3.right;
        }
        else if(kindOfEnemy==CharacterData.KindOfEnemy.Enemy)
        {
            _direction = Vector3.left;
        }
        
        _transform = transform;
        if (kindOfEnemy==CharacterData.KindOfEnemy.Enemy)
        {
            // Target sits OffsetX inside the opponent's start point, minus vec; e.g.
            // StartPointPlayer.x -20, OffsetX 10, y 2 and vec (1, 0.5) give (-11, 1.5).
            Target = new Vector2(Gamemanager.Instance.StartPointPlayer.x+OffsetX, _transform.position.y) - vec;
        }
        else if(kindOfEnemy==CharacterData.KindOfEnemy.Player)
        {
            Target = new Vector2(Gamemanager.Instance.StartPointEnemy.x-OffsetX, _transform.position.y) - vec;
        }
        _isRunning = true;
        if (sound != null)
        {
            SoundManager.Instance.PlaySound(sound, _transform.position);   
        }
    }

    void RunEffect(Vector3 vec)
    {
        // Moves each caught target by the same step as the spell, skipping destroyed ones and
        // ignoring errors.
        foreach (var target in attach)
        {
            try
            {
                if (target != null)
                {
                    target.position += vec;
                }
            }
            catch (System.Exception)
            {}
        }
        
    }

    
}
