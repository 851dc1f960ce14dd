/*
 * Plays Clip through SoundManager at this object's position each time it is enabled, if a clip is
 * set.
 */
using UnityEngine;


public class SfxEnablePlay : MonoBehaviour
{
    public AudioClip Clip;
    public bool Loop;
    public float Volume = 0.6f;

    private void OnEnable()
    {
        if (Clip != null)
        {
            SoundManager.Instance.PlaySound(Clip, transform.position, Loop);
        }
    }
}
