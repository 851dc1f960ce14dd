/*
 * Restarts the DOTween animations with the configured id every time this object is enabled.
 * PlayAnimation also restarts them from the beginning instead of resuming them.
 */
using DG.Tweening;
using UnityEngine;

public class ReStartTweenOnEnable : MonoBehaviour
{
    public string IdAnimation;
    private void OnEnable()
    {
        RestartTween(IdAnimation);
    }

    public void RestartTween(string _IdAnimation)
    {
        DOTween.Restart(_IdAnimation);
    }

    public void PlayAnimation(string _IdAnimation)
    {
        DOTween.Restart(_IdAnimation);
    }
}
