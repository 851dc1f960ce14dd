/*
 * Switches between several chest animations: one is shown at a time, opened and then hidden.
 * ActiveChest shows the chest at one index. OpenChest plays the open animation on every visible
 * chest. DeActiveChest hides them all.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class ChestImageAnimationController : MonoBehaviour
{
    public List<ChestAnimationController> ListChestAnimations;
    public List<float> TimeScales;

    public void ActiveChest(int index)
    {
        // An index outside the list hides every chest.
        for (var i = 0; i < ListChestAnimations.Count; i++)
            if (i == index)
            {
                ListChestAnimations[index].gameObject.SetActive(true);
            }
            else
            {
                ListChestAnimations[i].gameObject.SetActive(false);
            }
    }

    /// <summary>
    /// ContextMenu lets the inspector run this method.
    /// </summary>
    [ContextMenu("Open")]
    public void OpenChest()
    {
        foreach (var chest in ListChestAnimations)
        {
            if (chest.gameObject.activeSelf)
            {
                // Uses the second time scale, so TimeScales needs at least two entries.
                chest.PlayOpen(false, TimeScales[1]);
            }
        }
    }

    public void DeActiveChest()
    {
        foreach (var chest in ListChestAnimations)
        {
            chest.gameObject.SetActive(false);
        }
    }
}
