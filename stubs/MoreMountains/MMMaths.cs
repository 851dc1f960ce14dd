// Stand-in for MoreMountains.Tools' MMMaths: Remap maps x from the range A..B onto C..D (linearly,
// not clamped).
namespace MoreMountains.Tools
{
    public static class MMMaths
    {
        public static float Remap(float x, float A, float B, float C, float D) => C + (x - A) / (B - A) * (D - C);
    }
}
