// Stand-in for the EnhancedScroller plugin's SmallList (EnhancedUI.SmallList); not that library. A
// growing list of the scroller's data.
using System.Collections.Generic;

namespace EnhancedUI
{
    public class SmallList<T>
    {
        readonly List<T> data = new List<T>();

        public int Count
        {
            get { return data.Count; }
        }

        public T this[int i]
        {
            get { return data[i]; }
        }

        public void Add(T item)
        {
            data.Add(item);
        }

        public void Clear()
        {
            data.Clear();
        }
    }
}
