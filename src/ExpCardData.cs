/*
 * Writes an experience amount into its text field.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpCardData : MonoBehaviour
{
    public Text ExText;

    public void SetData(int data)
    {
        ExText.text = string.Empty + data;
    }
}
