using System;

/// <summary>
/// Carries the element that FixedSizedQueue dropped to make room.
/// </summary>
public class ElementDequeuedArgs<T> : EventArgs
{
    public T Element { get; private set; }

    public ElementDequeuedArgs(T element)
    {
        Element = element;
    }
}
