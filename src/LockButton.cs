/*
 * Shows the lock sprite and disables the Button on this same object while isLock is true.
 * Otherwise it hides the sprite and enables the button.
 */
using UnityEngine;

public class LockButton : MonoBehaviour
{
    public GameObject SpriteImageLock;
    public bool isLock = true;
    
    void Start()
    {
    }

    [ContextMenu("unlock")]
    public void CheckLock()
    {
        if (isLock)
        {
            SpriteImageLock.SetActive(true);
            GetComponent<UnityEngine.UI.Button>().interactable = false;
        }
        else
        {
            SpriteImageLock.SetActive(false);
            GetComponent<UnityEngine.UI.Button>().interactable = true;
        }
    }
}
