/*
 * Holds references to a popup's icon and cost text, with no behaviour of its own.
 */
using UnityEngine;

public class PopupController : MonoBehaviour
{
    public UnityEngine.UI.Image Icon;
    public UnityEngine.UI.Text Cost;
    
}
