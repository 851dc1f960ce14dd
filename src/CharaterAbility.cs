/*
 * Base for ability components on a Character: Start calls the overridable Initialization, which
 * caches the Character and AnimationController, and PlayAbilityStartSfx plays the ability sound
 * after a delay.
 */
using UnityEngine;
using MEC;

[RequireComponent(typeof(Character))]
public class CharaterAbility : MonoBehaviour
{
    private Character _character;
    public AudioClip AbilitySoundSfx;
    [Range(0f,4f)]
    public float TimeDelayPlaySfx;

    protected AnimationController _animation;
    
    /// <summary>
    /// Set while the ability sound plays so repeat calls skip it; it is raised only when the
    /// delayed callback runs, so calls made during TimeDelayPlaySfx still pass the check.
    /// </summary>
    protected bool IsPlayFx;

    public Character Character
    {
        get { return _character; }
        set { _character = value; }
    }
    
    protected virtual void Start()
    {
        Initialization();
    }

    protected virtual void Initialization()
    {
        _character = GetComponent<Character>();
        _animation = GetComponent<AnimationController>();
    }
    protected virtual void PlayAbilityStartSfx() {
        if ((AbilitySoundSfx != null)&& (!IsPlayFx))
        {
            Timing.CallDelayed(TimeDelayPlaySfx,()=>
            {
                try
                {
                    IsPlayFx = true;
                    Singleton<SoundManager>.Instance.PlaySound(AbilitySoundSfx, transform.position, false);
                    // Clears the flag after the clip's own length, so the sound can play again.
                    Timing.CallDelayed(AbilitySoundSfx.length, () =>
                    {
                        try
                        {
                            IsPlayFx = false;
                        }
                        catch (System.Exception)
                        {
                        }
                    });
                }
                catch (System.Exception)
                {
                }
            });
        }
    }
}
