/*
 * Plays clip at this button's position through Gamemanager on click. When IsRemoveListener is set,
 * no listener is added and TaskOnClick has to be called from elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;

public class SfxButtonController : MonoBehaviour
{
    public AudioClip clip;
    [Range(0f, 1f)]
    public float volume;
    public bool IsRemoveListener;

    private void Start()
    {
        if (!IsRemoveListener)
        {
            GetComponent<Button>().onClick.AddListener(() => { TaskOnClick(); });
        }
    }
    public void TaskOnClick()
    {
        Singleton<Gamemanager>.Instance.PlayAudio(clip,volume, transform.position);
    }

}
