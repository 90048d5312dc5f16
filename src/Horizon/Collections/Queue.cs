using System.Collections;
using System.Collections.Generic;

namespace Horizon.Collections
{
    /// <summary>
    /// A first-in first-out queue that can be enumerated from head to tail.
    /// </summary>
    public class Queue<T> : IEnumerable<T>
    {
        private LinkedList<T> _items = new LinkedList<T>();

        public int Count
        {
            get { return _items.Count; }
        }

        public void Enqueue(T item)
        {
            _items.AddLast(item);
        }

        /// <summary>
        /// Throws when the queue is empty.
        /// </summary>
        public T Dequeue()
        {
            T item = Peek();
            _items.RemoveFirst();
            return item;
        }

        public T Peek()
        {
            if (_items.Count == 0)
            {
                throw new System.InvalidOperationException("queue is empty");
            }
            return _items.First.Value;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
