/*
 * Queue that keeps at most Size items: each Enqueue drops the oldest items past the limit and
 * raises ElementDequeued for each one.
 */
using System;
using System.Collections.Generic;

public class FixedSizedQueue<T> : Queue<T>
{
    public int Size { get; private set; }
    public event EventHandler<ElementDequeuedArgs<T>> ElementDequeued;
    private readonly object syncObject = new object();

    public FixedSizedQueue(int size)
    {
        Size = size;
    }

    /// <summary>
    /// This hides the base method rather than overriding it, so the cap applies only when called
    /// through a FixedSizedQueue reference.
    /// </summary>
    public new void Enqueue(T obj)
    {
        lock (syncObject)
        {
            base.Enqueue(obj);
            while (base.Count > Size)
            {
                var element = base.Dequeue();
                if (ElementDequeued != null)
                    ElementDequeued(this, new ElementDequeuedArgs<T>(element));
            }
        }
    }
}
