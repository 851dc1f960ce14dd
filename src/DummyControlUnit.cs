/*
 * Handles the drop message and logs an item's move only when the source and destination cells sit
 * under different DummyControlUnit parents.
 */
using UnityEngine;

public class DummyControlUnit : MonoBehaviour
{
    void OnItemPlace(DragAndDropCell.DropDescriptor desc)
    {
        DummyControlUnit src = desc.sourceCell.GetComponentInParent<DummyControlUnit>();
        DummyControlUnit dst = desc.destinationCell.GetComponentInParent<DummyControlUnit>();
        if (dst != src)
        {
            Debug.Log(desc.item.name + " is dropped from " + src.name + " to " + dst.name);
        }
    }
}
