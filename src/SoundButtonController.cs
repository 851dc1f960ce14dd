/*
 * On click, replaces the clip on SoundManager's AudioResources source with this button's clip. A
 * null clip leaves the current one in place.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButtonController : MonoBehaviour
{
    public AudioClip clip;

    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(()=> { TaskOnClick(); });
    }
    public void TaskOnClick()
    {
        if (clip != null)
        {
            Singleton<SoundManager>.Instance.AudioResources.clip = clip;
        }
    }
}
