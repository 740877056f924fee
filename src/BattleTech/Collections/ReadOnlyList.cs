using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BattleTech.Collections
{
    /// <summary>A read-only view over a list; changes to the list show through.</summary>
    public class ReadOnlyList<T> : ReadOnlyCollection<T>
    {
        public ReadOnlyList(IList<T> list) : base(list)
        {
        }
    }
}
