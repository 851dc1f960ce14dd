/*
 * Moves an object along a ballistic arc from the world origin, with SetUp choosing the launch
 * angle for a given landing x, and rotates it along its path.
 */
using UnityEngine;

public class MovingTest : MonoBehaviour {

	float _alpha;
	float _x;
	float _y;
	float _time;
	public float Speed = 5;
	public readonly float G = 10;
	public readonly float Pi = 3.14f;
	private Vector3 _lastPosition;
	private Vector2 _vec;
	// Update is called once per frame
	void Update ()
	{
		// Simulated time runs at three times real time.
		_time += 3 * Time.deltaTime;
		
                _x = Speed * Mathf.Cos(_alpha) * _time;
                _y = Speed * Mathf.Sin(_alpha) * _time - (0.5f * G * _time * _time);

        transform.position = new Vector3(_x,_y, 0);
        _vec = transform.position - _lastPosition;
        transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(_vec.y,_vec.x) * Mathf.Rad2Deg);
         _lastPosition = transform.position;
     
       

    }

	public void SetUp(float length)
    {
        Speed = 17;
        float max = Speed * Speed / G;
        float angle = 0;
        if (length < max)
        {
            // With Speed 17 and G 10, max is 28.9; length 14.45 gives asin(0.5) ≈ 0.52, so alpha ≈
            // 1.31 rad, the steep arc. Longer shots use 45°, the farthest reach.
            angle = Pi - Mathf.Asin(length / max);
           _alpha = angle / 2;
        }
        else
        {
            _alpha = Pi / 4;
        }
        
        _lastPosition = transform.position;
        transform.rotation = Quaternion.Euler(0,0,Mathf.Rad2Deg * _alpha);
    }
}
