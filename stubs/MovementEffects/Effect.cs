// Stand-in for MovementEffects' Effect: describes an effect on an object of type T with values of
// type V (its duration and how its end value is read from the object).
using System;

namespace MovementEffects
{
    public class Effect<T, V>
    {
        public float Duration;
        public Func<T, V> RetrieveEnd;
    }
}
