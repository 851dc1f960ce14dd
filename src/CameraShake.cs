/*
 * The shake of the camera that a spell asks for with ShakeCamera: a CameraShaker shaking for
 * ShakeTime seconds.
 */
public class CameraShake : CameraShaker
{
    public float ShakeTime = 0.5f;

    public void ShakeCamera()
    {
        VibrateForTime(ShakeTime);
    }
}
