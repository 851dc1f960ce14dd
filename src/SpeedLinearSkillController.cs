/*
 * Applies a stepwise speed buff to the character it sits on, then undoes it when the buff ends.
 * Active registers the SPEED status with Gamemanager and starts a repeating timer that compounds
 * the attack countdown and the Spine animation speed. Update counts elapsed time and ends the buff
 * either when the duration runs out or once something else has cleared the SPEED status. Ending
 * the buff cancels the timer, restores the values captured in Start, and returns the character to
 * idle.
 */
using Spine.Unity;
using UnityEngine;

public class SpeedLinearSkillController : MonoBehaviour
{
    private float _activeTime;
    private bool _isRunning = false;
    private float t;
    private float DefaultTimeBettweenAttack;
    private float DefaultTimeScaleAnimation;
    ///Distance caculated
    private float DistanceSpeedUp;
    private float DistanceScaleAnimation;
    private float DistanceTimeBettwenAttackBuff;
    ///Component
    private SkeletonAnimation skeleton;
    private Character character;
    /// <summary>
    /// The defaults are captured only once here, so every reset returns to these values, even if
    /// other code changed them later.
    /// </summary>
    void Start()
    {
        character = GetComponent<Character>();
        skeleton = GetComponent<SkeletonAnimation>();
        DefaultTimeBettweenAttack = character.Data.CountDowntime;
        DefaultTimeScaleAnimation = skeleton.timeScale;
    }

    // Update is called once per frame
    void Update()
    {
        if (_isRunning)
        {
            if (t < _activeTime)
            {
                t += Time.deltaTime;
                // Early stop: if the SPEED status was removed elsewhere before time ran out, the
                // buff is undone and the child named "speed" (the effect the skill scripts attach)
                // is destroyed. The status is not removed here because it is already gone.
                if (!Gamemanager.Instance.CheckStatus(EnemyStates.CharacterStatus.SPEED, GetComponent<Character>()))
                {
                    ///Set calculated
                    StopInvokeRepeating();
                    character.Data.CountDowntime = DefaultTimeBettweenAttack;
                    skeleton.timeScale = DefaultTimeScaleAnimation;
                    GetComponent<AnimationController>().Idle();
                    character.Data.State.ChangeState(EnemyStates.CharacterConditions.Idle);
                    _isRunning = false;
                    t = 0;
                    var effect = transform.Find("speed");
                    if(effect != null)
                    {
                        Destroy(effect.gameObject);
                    }
                }
            }
            else
            {
                // The duration is over: this does the same reset as above and also removes the
                // SPEED status this controller added. The effect child is left for the skill
                // scripts' own timed Destroy.
                StopInvokeRepeating();
                ///Set calculated
                character.Data.CountDowntime = DefaultTimeBettweenAttack;
                skeleton.timeScale = DefaultTimeScaleAnimation;
                GetComponent<AnimationController>().Idle();
                character.Data.State.ChangeState(EnemyStates.CharacterConditions.Idle);
                Gamemanager.Instance.RemoveStatus(EnemyStates.CharacterStatus.SPEED, GetComponent<Character>());
                _isRunning = false;
                t = 0;
            }
        }
    }
    public void Active(float _speedUpTime, float _distanceInscreaseSpeed, float _distanceInscreaseTimeScale,float _distanceTimeActiveBuff)
    {
        // A buff that is already running is neither extended nor stacked; the new call is simply
        // ignored.
        if (_isRunning)
        {
            return;
        } 
        Gamemanager.Instance.AddStatus(EnemyStates.CharacterStatus.SPEED, GetComponent<Character>());
        _isRunning = true;
        ///Set Active skill
        _activeTime = _speedUpTime;
        ///Set Speed
        DistanceSpeedUp = _distanceInscreaseSpeed;
        DistanceScaleAnimation = _distanceInscreaseTimeScale;
        DistanceTimeBettwenAttackBuff = _distanceTimeActiveBuff;
        ///Invole Set Speed
        StopInvokeRepeating();
        InvokeRepeating("StartInvokeRepeating", DistanceTimeBettwenAttackBuff, DistanceTimeBettwenAttackBuff);
    }
    public void StartInvokeRepeating()
    {
        // Each tick compounds: with CountDowntime 2 and a 10 percent step, ticks give 2/1.1 =
        // 1.82, then 1.65. timeScale grows by the same rule using its own percent.
        character.Data.CountDowntime = character.Data.CountDowntime / (1 + DistanceSpeedUp / 100);
        skeleton.timeScale = skeleton.timeScale * (1 + DistanceScaleAnimation / 100);
    }
    public void StopInvokeRepeating()
    {
        CancelInvoke("StartInvokeRepeating");
    }
}
