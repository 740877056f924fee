/*
 * Wraps a list of ints as a serializable contract whose data field is serialized for all targets.
 */
using BattleTech.Serialization.Models;
using System.Collections.Generic;

namespace BattleTech.Serialization
{
    [SerializableContract("sList")]
    public class sList
    {
        [SerializableMember(SerializationTarget.All)]
        public List<int> data = new List<int>();

        public sList() { }

        /// <summary>
        /// Stores the caller's list itself, not a copy.
        /// </summary>
        public sList(List<int> newData)
        {
            data = newData;
        }
    }
}
