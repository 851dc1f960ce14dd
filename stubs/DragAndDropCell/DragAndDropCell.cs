// Stand-in for the drag-and-drop package's DragAndDropCell: a cell that items are dropped into;
// its DropDescriptor tells a drop's source cell, destination cell and item.
using UnityEngine;

public class DragAndDropCell : MonoBehaviour
{
    public class DropDescriptor
    {
        public DragAndDropCell sourceCell;
        public DragAndDropCell destinationCell;
        public GameObject item;
    }
}
