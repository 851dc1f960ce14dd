/*
 * Pans the camera along x between 0 and MaxMapIndex*40 and drags three cloud layers the opposite
 * way for parallax. SetupTarGet picks a target from CurrentMapIndex, and SetupDistance splits the
 * gap into a per-frame step. Update applies that step for RunningTime frames and then raises
 * StaticDatagame.IsFinishTouch. Move applies one step at once. Cloud and Speed need at least three
 * entries each.
 */
using UnityEngine;

public class CameraMoveController : MonoBehaviour
{
    public Transform[] Cloud;

    public float[] Speed;

    public float RunningTime;

    private bool _isRunning;

    /// <summary>
    /// Serialized but zeroed in Start; holds the current step, whose x is set by Move or
    /// SetupDistance.
    /// </summary>
    [SerializeField]
    private Vector3 _distance;

    private Transform _transform;

    /// <summary>
    /// Counts the frames stepped in the current glide; it is compared against RunningTime, so a
    /// glide lasts that many Update calls, not seconds.
    /// </summary>
    private int t;

    private void Start()
    {
        _transform = transform;

        _distance = Vector3.zero;
    }

    private void Update()
    {
        if (!_isRunning)
        {
            return;
        }
        if(t >= RunningTime)
        {
            _isRunning = false;
            
            StaticDatagame.IsFinishTouch = true;
            t = 0;
            return;
        }

        this.t++;

        Run(1f);
    }

    public void Move(float speed)
    {
        _distance.x = speed;

        Run(2f);
    }

    private void Run(float ratio)
    {
        // Shrinks the step so the camera stops exactly at 0 or at MaxMapIndex*40; the shortened
        // step stays in _distance for the frames that follow.
        if (_transform.position.x + _distance.x < 0f)
        {
            _distance.x = -_transform.position.x;
        }else if(_transform.position.x + _distance.x > StaticDatagame.MaxMapIndex*40f)
        {
            _distance.x = StaticDatagame.MaxMapIndex * 40f - _transform.position.x;
        }

        _transform.Translate(_distance);

        // Each layer moves against the camera by Speed[i] times the step; Move passes ratio 2,
        // which halves the layer motion compared with the glide in Update.
        Cloud[0].Translate(-Speed[0] * _distance / ratio);

        Cloud[1].Translate(-Speed[1] * _distance / ratio);

        Cloud[2].Translate(-Speed[2] * _distance / ratio);
    }

    private void SetupDistance(float targetX)
    {
        // Example: a camera at x 80 with target 120 and RunningTime 20 moves 2 units per frame and
        // reaches 120 after 20 frames.
        _distance.x = (targetX - _transform.position.x) / RunningTime;

        _isRunning = true;
    }

    public void SetupPosition(bool isLeft)
    {
        if (isLeft)
        {
            // Clouds are placed 40, 44 and 48 units to one side of the camera at z -1, to the
            // right when isLeft is true.
            Cloud[0].position = new Vector3(_transform.position.x + 40f, 0f, -1f);

            Cloud[1].position = new Vector3(_transform.position.x + 44f, 0f, -1f);

            Cloud[2].position = new Vector3(_transform.position.x + 48f, 0f, -1f);

        }
        else
        {
            Cloud[0].position = new Vector3(_transform.position.x - 40f, 0f, -1f);

            Cloud[1].position = new Vector3(_transform.position.x - 44f, 0f, -1f);

            Cloud[2].position = new Vector3(_transform.position.x - 48f, 0f, -1f);
        }
    }

    public void SetupTarGet(bool isFirstLeft, bool isNextLeft)
    {
        if (isFirstLeft)
        {
            if (isNextLeft)
            {
                // With both flags left, the target is the next slot 40 units further on, and
                // CurrentMapIndex advances. Mixed flags return to the current slot's x, and both
                // right goes one slot back.
                SetupDistance(StaticDatagame.CurrentMapIndex * 40 + 40);

                StaticDatagame.CurrentMapIndex++;
            }
            else
            {
                SetupDistance(StaticDatagame.CurrentMapIndex * 40);
            }
        }
        else
        {
            if (isNextLeft)
            {
                SetupDistance(StaticDatagame.CurrentMapIndex * 40);
            }
            else
            {
                SetupDistance(StaticDatagame.CurrentMapIndex * 40 - 40);

                StaticDatagame.CurrentMapIndex--;
            }
        }
    }
}
