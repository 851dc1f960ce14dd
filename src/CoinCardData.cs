/*
 * Writes a coin amount into its text field.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinCardData : MonoBehaviour
{
    public Text CoinText;

    public void SetData(int data)
    {
        CoinText.text = string.Empty + data;
    }
}
