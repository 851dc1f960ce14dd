// Stand-in for Spine's Animation: a named animation and its duration in seconds.
namespace Spine
{
    public class Animation
    {
        public string name;
        public float duration;
        public float Duration => duration;

        public Animation(string name, float duration) { this.name = name; this.duration = duration; }
    }
}
