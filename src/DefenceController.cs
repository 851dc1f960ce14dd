/*
 * Keeps a Character in a timed defence state. Active sets Health.IsDefenceSkillActive and
 * registers the DEFENCE status with Gamemanager. Update ends the state when the time runs out, or
 * earlier if the status has been removed elsewhere.
 */
using UnityEngine;

public class DefenceController : MonoBehaviour
{
    private bool _isRunning;
    private float _defenceTime;
    private float t = 0;
    void Update()
    {
        if (_isRunning)
        {
            t += Time.deltaTime;
            // If the status was removed elsewhere, the defence ends early and the child named
            // "defence" (the on-target effect) is destroyed.
            if (!Gamemanager.Instance.CheckStatus(EnemyStates.CharacterStatus.DEFENCE, GetComponent<Character>()))
            {
                t =0;
                _isRunning = false;
                GetComponent<Health>().IsDefenceSkillActive = false;
                var effect = transform.Find("defence");
                if (effect != null)
                {
                    Destroy(effect.gameObject);
                }
            }
            // On a normal timeout the status is removed here, and the effect is left to its own
            // destroy timer.
            if (t>_defenceTime)
            {
                t = 0;
                _isRunning = false;
                GetComponent<Health>().IsDefenceSkillActive = false;
                Gamemanager.Instance.RemoveStatus(EnemyStates.CharacterStatus.DEFENCE, GetComponent<Character>());
            }
        }
    }
    /// <summary>
    /// Calling again while active restarts the timer from zero with the new duration.
    /// </summary>
    public void Active(float defenceTime)
    {
        _isRunning = true;
        t = 0;
        _defenceTime=defenceTime;
        GetComponent<Health>().IsDefenceSkillActive = true;
        Gamemanager.Instance.AddStatus(EnemyStates.CharacterStatus.DEFENCE, GetComponent<Character>());
    }
}
