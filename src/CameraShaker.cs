/*
 * Shakes this object for a set time by jittering it inside a sphere around the position recorded
 * in Start. VibrateForTime arms the timer and leaves the canvas in WorldSpace. Update jitters the
 * object while time remains, then puts the object back and sets the canvas to ScreenSpaceCamera.
 */
using UnityEngine;

public class CameraShaker : MonoBehaviour
{
    public Canvas canvas;
    public float shakeAmount = .7f;          

    private float shakeTime;
    private Vector3 initialPosition;


    public void VibrateForTime(float time)
    {
        shakeTime = time;

        // The two assignments run in a row, so the canvas ends up in WorldSpace for the length of
        // the shake.
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        canvas.renderMode = RenderMode.WorldSpace;
         
    }

    void Start()
    {
        initialPosition = transform.position;
    }

    void Update()
    {
        if (shakeTime > 0)
        {
            // Each frame picks a fresh random offset of at most shakeAmount from the rest
            // position.
            transform.position = Random.insideUnitSphere * shakeAmount + initialPosition;

            shakeTime -= Time.deltaTime;
        }
        else
        {
            // This branch runs on every idle frame, so the position and render mode are reapplied
            // each time.
            shakeTime = 0.0f;
            transform.position = initialPosition;
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
        }
       
    }
}
