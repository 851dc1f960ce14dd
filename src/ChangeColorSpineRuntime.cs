/*
 * Tints the whole Spine skeleton on this object with color when Change is picked from the
 * component's context menu.
 */
using UnityEngine;

using Spine.Unity;

public class ChangeColorSpineRuntime : MonoBehaviour
{
    public Color color;

    [ContextMenu("Change")]
    public void ChangeColor()
    {
        var skeletonComponent = GetComponent<SkeletonAnimation>();
        skeletonComponent.skeleton.SetColor(color);
    }
    
}
