using System;
using System.Collections.Generic;

namespace BattleTech.UI.TMProWrapper
{
    /// <summary>
    /// Reuses objects instead of allocating new ones: Get hands out a released one (or a new one),
    /// Release takes it back. The optional callbacks run on each hand-out and each return.
    /// </summary>
    public class ZENVORIA_ObjectPool<T> where T : new()
    {
        private readonly Stack<T> m_Stack = new Stack<T>();
        private readonly Action<T> m_ActionOnGet;
        private readonly Action<T> m_ActionOnRelease;

        public ZENVORIA_ObjectPool(Action<T> actionOnGet, Action<T> actionOnRelease)
        {
            m_ActionOnGet = actionOnGet;
            m_ActionOnRelease = actionOnRelease;
        }

        public T Get()
        {
            T element;
            if (m_Stack.Count == 0)
            {
                element = new T();
            }
            else
            {
                element = m_Stack.Pop();
            }
            m_ActionOnGet?.Invoke(element);
            return element;
        }

        /// <summary>Releasing the same object twice in a row is refused, so it can't be handed out twice.</summary>
        public void Release(T element)
        {
            if (m_Stack.Count > 0 && ReferenceEquals(m_Stack.Peek(), element))
            {
                throw new InvalidOperationException("Trying to release an object that is already in the pool.");
            }
            m_ActionOnRelease?.Invoke(element);
            m_Stack.Push(element);
        }
    }
}
