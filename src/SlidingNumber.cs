/*
 * Counts a Text label up to a target value. SetNum picks a step size and starts SetupText, which
 * adds one step, writes the number, waits animationTime and starts itself again until the target
 * is reached.
 */
using MEC;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SlidingNumber : MonoBehaviour
{
    private Text numberText;
    private int currentNum;

    [Range(0.00f, 1f)]
    public float animationTime = 0.005f;

    public int valueRange = 20;

    private int minStep = 5;

    /// <summary>
    /// The step is the difference divided by valueRange, using integer division. From 0 to 500 with
    /// range 20 the step is 25. To 60 it is 3, which is raised to minStep 5 with a 0.04 s delay. To 10
    /// it is 0, which is raised to 1. A target below the current value also gets step 1, so the
    /// label jumps straight to the target.
    /// </summary>
    public void SetNum(int desire_value, int current = 0)
    {
        numberText = GetComponent<Text>();
        currentNum = current;

        int step = (desire_value - currentNum) / valueRange;
        if (step <= 0)
        {
            step = 1;
        }
        else if ((desire_value - currentNum) / valueRange <= minStep)
        {
            step = minStep;
            // This delay stays on the field and applies to all later calls.
            animationTime = 0.04f;
        }

        Timing.RunCoroutine(SetupText(desire_value, step).CancelWith(gameObject));
    }

    /// <summary>
    /// Each step runs as a new MEC coroutine tied to this GameObject rather than as a loop; a step
    /// that overshoots the target is clamped to it and ends the chain.
    /// </summary>
    private IEnumerator<float> SetupText(int des, int add)
    {
        if (currentNum == des)
        {
            yield return 0;
        }
        else
        {
            currentNum += add;

            if (add > 0)
            {
                if (currentNum > des)
                {
                    currentNum = des;

                    numberText.text = currentNum.ToString("0");
                    yield return 0;
                }
                else
                {
                    numberText.text = currentNum.ToString("0");
                    yield return Timing.WaitForSeconds(animationTime);
                    Timing.RunCoroutine(SetupText(des, add).CancelWith(gameObject));
                }
            }
            else
            {
                if (currentNum < des)
                {
                    currentNum = des;
                    numberText.text = currentNum.ToString("0");

                    yield return 0;
                }
                else
                {
                    numberText.text = currentNum.ToString("0");

                    yield return Timing.WaitForSeconds(animationTime);
                    Timing.RunCoroutine(SetupText(des, add).CancelWith(gameObject));
                }
            }
        }
    }
}
