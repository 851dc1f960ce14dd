/*
 * Wraps a legacy Animation component for the full-energy floating effect: Play activates the
 * object and starts the clip if idle, Stop halts it and hides the object, while Play2 and Stop2
 * toggle the clip without changing activity.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class FloatingImage : MonoBehaviour
{
    Animation Animators;

	// Use this for initialization
	void Start ()
    {
        Animators = GetComponent<Animation>();

	}

    public void Hide() { }
    public void Show() { }

    public void Play()
    {
        if(!gameObject.activeSelf)
            gameObject.SetActive(true);

        if (!Animators.isPlaying)
        {
            Animators.Play();
        }
        
            
    }
    [ContextMenu("play")]
    public void Play2()
    {
        if (!Animators.isPlaying)
        {
            Animators.Play();
        }
    }

    public void Stop2()
    {
        if (Animators.isPlaying)
        {
            Animators.Stop();
        }
    }
	public void Stop ()
    {
        Animators.Stop();
        gameObject.SetActive(false);
    }
}
