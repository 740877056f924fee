/*
 * Builds changed copies of arrays and leaves the caller's array untouched. Clone, Insert and
 * RemoveAt each allocate a new array of the resulting length and copy around the changed slot.
 */
using System;

namespace ZENVORIA
{
    /// <summary>
    /// Copy-on-change helpers for plain arrays: each returns a new array.
    /// </summary>
    public static class ArrayUtil
    {
        public static T[] Clone<T>(T[] array)
        {
            return array == null ? null : (T[])array.Clone();
        }

        public static T[] Insert<T>(T[] array, int index, T item)
        {
            // A null array counts as empty, so Insert(null, 0, x) gives [x]. index must lie
            // between 0 and Length.
            array = array ?? new T[0];
            T[] result = new T[array.Length + 1];
            Array.Copy(array, 0, result, 0, index);
            result[index] = item;
            Array.Copy(array, index, result, index + 1, array.Length - index);
            return result;
        }

        /// <summary>
        /// Without keepOrder the last item takes the removed one's place.
        /// </summary>
        public static T[] RemoveAt<T>(T[] array, int index, bool keepOrder)
        {
            T[] result = new T[array.Length - 1];
            // Removing the last slot moves nothing, so that case takes the ordered path. Removing
            // index 1 from [a,b,c,d] without keepOrder gives [a,d,c].
            if (keepOrder || index == array.Length - 1)
            {
                Array.Copy(array, 0, result, 0, index);
                Array.Copy(array, index + 1, result, index, array.Length - index - 1);
            }
            else
            {
                Array.Copy(array, 0, result, 0, array.Length - 1);
                result[index] = array[array.Length - 1];
            }
            return result;
        }
    }
}
