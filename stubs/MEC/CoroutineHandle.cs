// Stand-in for MEC's CoroutineHandle: names one coroutine that Timing runs (the default names none).
namespace MEC
{
    public struct CoroutineHandle
    {
        internal readonly int id;
        internal CoroutineHandle(int id) { this.id = id; }
    }
}
