// Stand-in for Spine's ExposedList: a list whose array (Items) holds exactly its elements.
using System;

namespace Spine
{
    public class ExposedList<T>
    {
        public T[] Items = new T[0];

        public void Add(T item)
        {
            Array.Resize(ref Items, Items.Length + 1);
            Items[Items.Length - 1] = item;
        }
    }
}
