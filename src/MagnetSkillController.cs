/*
 * Per-unit receiver for the magnet pull. Active stores the motion settings and freezes the unit.
 * Update then moves it by the speed-scaled direction each frame until it reaches the stop point or
 * the active time runs out. On reaching the stop point it waits delayTimePush, and a per-frame
 * routine moves it back the opposite way to the position recorded in Active.
 */
using UnityEngine;

public class MagnetSkillController : MonoBehaviour {
    
    private bool _isRunning;
    private float _activeTime;
    private float _speed;
    private Vector2 _direction;
    private float t;

    private Transform _transform;
   
    private Vector3 _startPosition;
    public float _distance;
    public float _desirePosX;
    public float delayTimePush;
    private bool isBack;
    // Use this for initialization
    void Start () {
        _transform = transform;
    }
	
	// Update is called once per frame
	void Update () {
        if (_isRunning)
        {
            if (t < _activeTime)
            {
                t += Time.deltaTime;
                _transform.position += (Vector3)_direction * Time.deltaTime;
                // Stops once x minus _distance reaches _desirePosX and snaps there: with
                // _desirePosX 2 and _distance 1.5 the unit ends at x 3.5.
                if(_transform.position.x - _distance <= _desirePosX)
                {
                    _transform.position = new Vector3(_desirePosX+ _distance, _transform.position.y, _transform.position.z);
                    _isRunning = false;
                    t = 0;
                    if(_transform != null)
                        MEC.Timing.CallDelayed(delayTimePush, () => { isBack = true; Run back = null; back = Run.EachFrame(()=>
                        {
                            try
                            {
                                if (isBack)
                                {
                                    _transform.position -= (Vector3)_direction * Time.deltaTime;
                                    // Enemy-side units were pulled left, so they return rightward
                                    // until x reaches the start; all other units return leftward
                                    // until x falls to it.
                                    if(gameObject.GetComponent<Character>().Data.KindofEnemy == CharacterData.KindOfEnemy.Enemy)
                                    {
                                        if (_transform.position.x >= _startPosition.x)
                                        {
                                            _transform.position = _startPosition;
                                            isBack = false;
                                        }
                                    }    
                                    else if (_transform.position.x <= _startPosition.x)
                                    {
                                        _transform.position = _startPosition;
                                        isBack = false;
                                    }    
                                }
                                else
                                {
                                    back.Abort();
                                }
                                   
                            }
                            catch(MissingReferenceException)
                            {
                                back.Abort();
                            }
                        }); });
                }
            }
            else
            {
                _isRunning = false;
                t = 0;
            }
        }
    }
    public void Active(float activeTime, float speed, Vector2 direction, float distance,float desirePosX, float delayTime, Vector3 pos)
    {
        

        _isRunning = true;
        t = 0;
        _direction = speed * direction;
        _activeTime = activeTime;
        _distance = distance;
        _desirePosX = desirePosX;
        delayTimePush = delayTime;
        _startPosition = pos;
        // Requires a FrozenControllerCharacter on the same object; the unit stays frozen for the
        // whole activeTime.
        this.GetComponent<FrozenControllerCharacter>().Active(activeTime);
    }
}
