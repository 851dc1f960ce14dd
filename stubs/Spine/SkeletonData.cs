// Stand-in for Spine's SkeletonData: the list of a skeleton's animations.
namespace Spine
{
    public class SkeletonData
    {
        public ExposedList<Animation> animations = new ExposedList<Animation>();
        public ExposedList<Animation> Animations => animations;
    }
}
