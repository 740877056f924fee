/*
 * Holds weighted-list state with no methods of its own; every field is marked for save-game
 * serialization under the contract name WeightedListCore, so all of it persists with a save.
 */
using Harmony;
using System.Collections.Generic;
using BattleTech.Serialization;
using UnityEngine;

namespace BattleTech
{
    [SerializableContract("WeightedListCore")]
    public class WeightedListCore
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool isReverse = false;

        [SerializableMember(SerializationTarget.SaveGame)]
        public int maxUses = 0;

        [SerializableMember(SerializationTarget.SaveGame)]
        public WeightedListType underscoreType = WeightedListType.Default;

        /// <summary>
        /// The three lists start empty, and nothing here keeps their lengths equal.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public List<int> rootWeights = new List<int>();

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<int> activeWeights = new List<int>();

        [SerializableMember(SerializationTarget.SaveGame)]
        public List<int> uses = new List<int>();
    }
}
