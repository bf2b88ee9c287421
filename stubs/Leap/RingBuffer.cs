// Stand-in for the Leap Motion Unity modules' RingBuffer<T>: a double-ended queue on a circular
// array that doubles its capacity when full.
using System;

namespace Leap.Unity
{
    public class RingBuffer<T>
    {
        T[] items;
        int front;

        public RingBuffer(int capacity) { items = new T[Math.Max(1, capacity)]; }

        public int Count { get; private set; }
        public T Front { get { return items[Index(0)]; } }
        public T Back { get { return items[Index(Count - 1)]; } }

        public void PushFront(T item)
        {
            if (Count == items.Length)
            {
                var grown = new T[items.Length * 2];
                for (int i = 0; i < Count; i++) grown[i] = items[(front + i) % items.Length];
                items = grown;
                front = 0;
            }
            front = (front + items.Length - 1) % items.Length;
            items[front] = item;
            Count++;
        }

        public void PopFront()
        {
            items[Index(0)] = default(T);
            front = (front + 1) % items.Length;
            Count--;
        }

        public void PopBack()
        {
            items[Index(Count - 1)] = default(T);
            Count--;
        }

        int Index(int i)
        {
            if (Count == 0) throw new InvalidOperationException("The ring buffer is empty.");
            return (front + i) % items.Length;
        }
    }
}
