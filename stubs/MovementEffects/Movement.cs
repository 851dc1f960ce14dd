// Stand-in for MovementEffects' Movement: runs a movement over time on the MEC scheduler, so the
// player loop advances it; the movement returned is the handle on which Loop is set.
using MEC;

namespace MovementEffects
{
    public static class Movement
    {
        public static MovementOverTime Run(MovementOverTime movement)
        {
            Timing.RunCoroutine(movement.Play());
            return movement;
        }
    }
}
