/*
 * Binary min-heap stored in a list: index i has children 2i+1 and 2i+2 and parent (i-1)>>1, and no
 * parent compares greater than its children. Push appends and bubbles up. PopMinimum moves the
 * last item to the root and bubbles down. Heapify rebuilds the heap from a copy of a list.
 */
using System;
using System.Collections.Generic;

public class HeapQueue<ElementType> where ElementType : IComparable
{
    private List<ElementType> heap;

    public HeapQueue()
    {
        heap = new List<ElementType>();
    }

    public void Push(ElementType element)
    {
        heap.Add(element);
        bubbleUp(heap.Count - 1);
    }

    /// <summary>
    /// Callers must check IsEmpty first, since heap[0] throws on an empty heap. With one item, the
    /// root is replaced by itself and removed, and bubbleDown returns at once.
    /// </summary>
    public ElementType PopMinimum()
    {
        ElementType min = heap[0];
        heap[0] = heap[heap.Count - 1];
        heap.RemoveAt(heap.Count - 1);
        bubbleDown(0);
        return min;
    }

    public ElementType PeekAtMinimum()
    {
        return heap[0];
    }

    public bool IsEmpty()
    {
        return heap.Count == 0;
    }

    private void bubbleUp(int index)
    {
        while (index > 0)
        {
            int parentIndex = this.parentIndex(index);
            if (heap[parentIndex].CompareTo(heap[index]) < 0)
            {
                return;
            }

            ElementType swap = heap[index];
            heap[index] = heap[parentIndex];
            heap[parentIndex] = swap;
            index = parentIndex;
        }
    }

    private void bubbleDown(int index)
    {
        while (true)
        {
            int leftChildIndex = this.leftChildIndex(index);
            int rightChildIndex = this.rightChildIndex(index);

            if (leftChildIndex >= heap.Count)
            {
                return;
            }

            int swapIndex = leftChildIndex;
            // Ties between children go to the left one, since the right child wins only when
            // strictly smaller.
            if (rightChildIndex < heap.Count)
            {
                if (heap[rightChildIndex].CompareTo(heap[leftChildIndex]) < 0)
                {
                    swapIndex = rightChildIndex;
                }
            }

            if (heap[index].CompareTo(heap[swapIndex]) <= 0)
            {
                return;
            }

            ElementType swap = heap[swapIndex];
            heap[swapIndex] = heap[index];
            heap[index] = swap;
            index = swapIndex;
        }
    }

    public void Heapify(List<ElementType> elements)
    {
        heap = new List<ElementType>(elements);
        // Sifts down every parent, from the last one back to the root. For 6 items the last index
        // is 5 and its parent is (5-1)>>1 = 2, so i runs 2, 1, 0. An empty list gives (-2)>>1 =
        // -1, and the loop is skipped.
        for (int i = this.parentIndex(heap.Count - 1); i >= 0; i--)
        {
            bubbleDown(i);
        }
    }

    private int leftChildIndex(int i)
    {
        return 2 * i + 1;
    }

    private int rightChildIndex(int i)
    {
        return 2 * i + 2;
    }

    private int parentIndex(int i)
    {
        return (i - 1) >> 1;
    }
}
