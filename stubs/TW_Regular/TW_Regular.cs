// Stand-in for the TW_Regular typewriter effect: _SetUp types the text that its object's Text
// holds out again, one letter every LetterInterval seconds of game time.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TW_Regular : MonoBehaviour
{
    public float LetterInterval = 0.03f;

    public void _SetUp()
    {
        var text = GetComponent<Text>();
        StopAllCoroutines();
        StartCoroutine(Type(text, text.text));
    }

    IEnumerator Type(Text text, string full)
    {
        for (int i = 0; i <= full.Length; i++)
        {
            text.text = full.Substring(0, i);
            yield return new WaitForSeconds(LetterInterval);
        }
    }
}
