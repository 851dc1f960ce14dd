/*
 * Raises the sibling MovingControllerCharacter's Speed by percent/100 when activated and, once
 * speedUpTime seconds have passed in Update, sets Speed to 1 instead of subtracting the boost.
 */
using UnityEngine;


public class ExtraSpeedController : MonoBehaviour
{
    private float _speedUpTime;
    private bool _isRunning;
    private float t;

    private void Update()
    {
        if (_isRunning)
        {
            t += Time.deltaTime;
            if (t > _speedUpTime)
            {
                GetComponent<MovingControllerCharacter>().Speed = 1;
                t = 0;
                _isRunning = false;
            }
        }
    }

    public void Active(float speedUpTime,float percent)
    {
        if (_isRunning)
        {
            // A boost that is already running is neither stacked nor extended.
            return;
        }
        _isRunning = true;
        _speedUpTime = speedUpTime;
        GetComponent<MovingControllerCharacter>().Speed += percent / 100;
    }
}
