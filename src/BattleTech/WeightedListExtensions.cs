using System.Collections.Generic;

namespace BattleTech
{
    /// <summary>
    /// GetNext&lt;T&gt; as the event tracker calls it: on a weighted list it draws by the list's
    /// rules; on a plain list it draws one element at random.
    /// </summary>
    public static class WeightedListExtensions
    {
        public static T GetNext<T>(this WeightedList<T> list, bool resetIfEmpty)
        {
            return list.GetNext(resetIfEmpty);
        }

        public static T GetNext<T>(this List<T> list, bool resetIfEmpty)
        {
            return list.Count == 0 ? default(T) : list[UnityEngine.Random.Range(0, list.Count)];
        }
    }
}
