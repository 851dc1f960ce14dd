// Stand-in for the Unity engine's MissingReferenceException (the use of a destroyed object); the
// stand-in engine does not throw it, but the game catches it.
using System;

namespace UnityEngine
{
    public class MissingReferenceException : Exception { }
}
