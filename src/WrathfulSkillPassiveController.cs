/*
 * Passive rage that, on a successful roll, raises the unit's speed and attack for TimeWrathful
 * seconds and keeps it moving. Start caches the base speed and damage. Active applies scaled
 * values and switches the state to Wrathful. Update counts the time and keeps the unit moving
 * while it is in that state. It then restores the cached values, returns to Idle and re-arms the
 * child DamageOnTouch.
 */
using MEC;
using UnityEngine;

public class WrathfulSkillPassiveController : SkillPassiveBaseController
{
    private bool _isRunning;
    private float _t;
    /// <summary>
    /// True from activation until the rage time runs out.
    /// </summary>
    public bool IsWrathful;
    /// <summary>
    /// Cleared by Active; while it is false and the state is Wrathful, Update keeps pushing the
    /// unit to move.
    /// </summary>
    public bool IsActived = true;
    [Range(100, 200)]
    public float DamageWrathful;
    [Range(100, 400)]
    public float SpeedWrathful;
    public float TimeWrathful;
    public AudioClip ClipWrathful;
    [Range(0, 5)]
    public float DelaySfxClipWrathful;

    private float DistanceToTarget;

    /// <summary>
    /// Base values read once in Start; every boost scales from these, so repeated activations do
    /// not stack.
    /// </summary>
    private float defaultSpeed;
    private float defaultDamage;

    private void Start()
    {
        defaultDamage = GetComponent<Character>().Data.AttackDamge;
        defaultSpeed = GetComponent<Character>().Data.Speed;
    }


    private void Update()
    {
        if (_isRunning)
        {
            if (_t < TimeWrathful)
            {
                _t += Time.deltaTime;
                // On each frame of rage the unit is told to move and IsFirstAttack is cleared.
                if (!IsActived && GetComponent<AttackControllerCharacter>().Character.Data.State.CurrentState
                    == EnemyStates.CharacterConditions.Wrathful)
                {
                    GetComponent<MovingControllerCharacter>().Move();
                    GetComponent<AiEnemyController>().IsFirstAttack = false;
                }
            }
            else
            {
                try
                {
                    if (gameObject != null)
                    {
                        gameObject.GetComponent<Character>().Data.Speed = defaultSpeed;
                        gameObject.GetComponent<Character>().Data.AttackDamge = defaultDamage;
                        GetComponent<AttackControllerCharacter>().Character.Data.State.ChangeState(EnemyStates.CharacterConditions.Idle);
                        // Re-arms the child hitbox so it can strike again after the rage.
                        GetComponentInChildren<DamageOnTouch>().ResetIsAttackedValue();
                    }
                }
                catch (System.Exception)
                {
                    
                } 
                // Resetting _t lets a later activation run for the full TimeWrathful again.
                _isRunning = false;
                IsWrathful = false;
                _t = 0;
            }
        }
    }

    public override void Active(CharacterData.KindOfEnemy kindOfEnemy)
    {
        if (UltiGenerics.RandomMinTwice(RateSkillPassive))
        {
            KindOfEnemy = kindOfEnemy;
            IsWrathful = true;
            IsActived = false;
            _isRunning = true;
            // Example: defaultSpeed 2 and SpeedWrathful 150 give 3, and a second activation still
            // gives 3 rather than 4.5.
            GetComponent<Character>().Data.Speed = defaultSpeed* (SpeedWrathful / 100);
            GetComponent<Character>().Data.AttackDamge = defaultDamage * (DamageWrathful / 100);
            GetComponent<AttackControllerCharacter>().Character.Data.State.ChangeState(EnemyStates.CharacterConditions.Wrathful);
            PlayAnimPassive();
            if (audioClip != null)
            {
                Singleton<SoundManager>.Instance.PlaySound(audioClip, transform.position, false);
            }
            if(ClipWrathful!=null)
            {
                // The rage clip plays after DelaySfxClipWrathful seconds, offset by Vector3.one
                // from the unit.
                Timing.CallDelayed(DelaySfxClipWrathful, () =>
                 {
                     try
                     {
                         Singleton<SoundManager>.Instance.PlaySound(ClipWrathful, transform.position +Vector3.one, false);
                     }
                     catch (System.Exception)
                     {

                     }
                     
                 });
            }
        }
    }
}
