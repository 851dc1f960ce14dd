/*
 * Freezes a character for a set time. Active records the duration, adds the FROZEN status through
 * Gamemanager, switches the state to Frozen and stops the Spine animation. Update counts the time
 * up. It ends the freeze early if the status is removed elsewhere, and otherwise removes the
 * status itself when time runs out. Either way it restores the previous state and normal animation
 * speed.
 */
using UnityEngine;


public class FrozenControllerCharacter : MonoBehaviour
{
    public Vector3 OffsetFrozenSkill;
    private float _frozenTime;

    public float T
    {
        get
        {
            return t;
        }

        set
        {
            t = value;
        }
    }

    private bool _isRunning;
    private float t;

    public bool IsRunning
    {
        get
        {
            return _isRunning;
        }

        set
        {
            _isRunning = value;
        }
    }

    private void Update()
    {
        if (IsRunning)
        {
            if (T < _frozenTime)
            {
                T += Time.deltaTime;
                // Health is checked while frozen, so a frozen unit still dies when its health
                // reaches 0 or below.
                if (GetComponent<Character>().Data.CurrentHealth <= 0)
                {
                    GetComponent<DeathControllerCharacter>().Death();
                }
                // If another system removes FROZEN first, the freeze ends early and the "Frozen"
                // child object is destroyed.
                if (!Gamemanager.Instance.CheckStatus(EnemyStates.CharacterStatus.FROZEN, GetComponent<Character>()))
                {
                    IsRunning = false;
                    T = 0;
                    GetComponent<Character>().Data.State.RestorePreviousState();
                    GetComponent<Spine.Unity.SkeletonAnimation>().timeScale = 1f;
                    Transform _transform = transform.Find("Frozen");
                    if (_transform != null)
                        Destroy(_transform.gameObject);
                }
            }
            else
            {
                // When the time expires, the status is removed here before the previous state is
                // restored.
                IsRunning = false;
                T = 0;
                Gamemanager.Instance.RemoveStatus(EnemyStates.CharacterStatus.FROZEN, GetComponent<Character>());
                GetComponent<Character>().Data.State.RestorePreviousState();
                GetComponent<Spine.Unity.SkeletonAnimation>().timeScale = 1f;
            }
        }

    }

    public void Active(float frozenTime)
    {
        IsRunning = true;
        T = 0;
        _frozenTime = frozenTime;
        Gamemanager.Instance.AddStatus(EnemyStates.CharacterStatus.FROZEN, GetComponent<Character>());
        // The state is switched only if the unit is not already frozen. A second freeze therefore
        // restarts the timer without recording Frozen as the state to restore.
        if (GetComponent<Character>().Data.State.CurrentState != EnemyStates.CharacterConditions.Frozen)
        {
            GetComponent<Character>().Data.State.ChangeState(EnemyStates.CharacterConditions.Frozen);
        }
        // Setting timeScale to 0 pauses the Spine skeleton until the freeze ends.
        GetComponent<Spine.Unity.SkeletonAnimation>().timeScale = 0;
    }
}
