/*
 * A serializable record of mood settings: a name, a display name and a path, each a string marked
 * for every serialization target.
 */
using BattleTech.Serialization;
using System.Linq;
using UnityEngine;

namespace BattleTech.Rendering.Mood
{
    [SerializableContract("Mood Settings")]
    public class BattleMood
    {
        [SerializableMember(SerializationTarget.All)]
        public string Name { get; set; }
        [SerializableMember(SerializationTarget.All)]
        public string FriendlyName { get; set; }
        [SerializableMember(SerializationTarget.All)]
        public string Path { get; set; }
    }
}
