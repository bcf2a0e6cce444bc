/*
 * A set that keeps its members in the order they were first added: the dictionary answers
 * membership checks, and the list gives the order, the count and access by index.
 */
using System.Collections.Generic;

namespace CBMSIT
{
    public class HashSet<T>
    {
        List<T> values = new List<T>();

        Dictionary<T, int> collection = new Dictionary<T, int>();

        public void Add(T value)
        {
            if (!collection.ContainsKey(value))
            {
                collection.Add(value, 0);
                values.Add(value);
            }
        }

        public bool Contains(T key)
        {
            return collection.ContainsKey(key);
        }

        /// <summary>
        /// Returns the internal list itself, so any change made through it bypasses the dictionary.
        /// </summary>
        public List<T> ToList()
        {
            return values;
        }

        public int Count
        {
            get { return values.Count; }
        }

        public T this[int index]
        {
            get
            {
                return values[index];
            }
        }
    }
}
