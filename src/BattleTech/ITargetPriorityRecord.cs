/*
 * Three kinds of priority rule share one contract: each reports whether it applies to a target and
 * returns its stored priority through the out parameter. A unit rule matches by GUID equality, a
 * region rule by the target's current position lying in a region, and a tagged rule by its tag set
 * and match-all flag. Every field and the GUID are saved with the game. The GUID is not set by any
 * constructor and is assigned afterwards through SetGuid.
 */
using BattleTech.Serialization;
using ZENVORIA.Collections;

namespace BattleTech
{
    /// <summary>
    /// A rule that gives some targets a priority (or, in an ignore list, marks them ignored).
    /// </summary>
    [SerializableContract("ITargetPriorityRecord")]
    public interface ITargetPriorityRecord : IGuid
    {
        /// <summary>True when the record applies to the target; priority is then its priority.</summary>
        bool GetTargetPriorityForUnit(ICombatant target, out int priority);
    }

    /// <summary>Applies to one combatant, by GUID.</summary>
    [SerializableContract("UnitTargetPriorityRecord")]
    public class UnitTargetPriorityRecord : ITargetPriorityRecord
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        public string TargetGUID;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int Priority;
        [SerializableMember(SerializationTarget.SaveGame)]
        public string GUID { get; private set; }

        public UnitTargetPriorityRecord(string targetGUID, int priority)
        {
            TargetGUID = targetGUID;
            Priority = priority;
        }

        private UnitTargetPriorityRecord()
        {
        }

        public void SetGuid(string guid)
        {
            GUID = guid;
        }

        public bool GetTargetPriorityForUnit(ICombatant target, out int priority)
        {
            // Priority is written before the match test, so callers receive the record's value
            // even when the method returns false; only the return value says whether the rule
            // applies.
            priority = Priority;
            // A null target never matches, and string == is an ordinal, case-sensitive comparison,
            // so GUIDs that differ only in case do not match.
            return target != null && target.GUID == TargetGUID;
        }
    }

    /// <summary>Applies to every combatant standing in a region.</summary>
    [SerializableContract("RegionTargetPriorityRecord")]
    public class RegionTargetPriorityRecord : ITargetPriorityRecord
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        public string RegionGUID;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int Priority;
        [SerializableMember(SerializationTarget.SaveGame)]
        public string GUID { get; private set; }

        public RegionTargetPriorityRecord(string regionGUID, int priority)
        {
            RegionGUID = regionGUID;
            Priority = priority;
        }

        private RegionTargetPriorityRecord()
        {
        }

        public void SetGuid(string guid)
        {
            GUID = guid;
        }

        public bool GetTargetPriorityForUnit(ICombatant target, out int priority)
        {
            priority = Priority;
            // The position is read at call time, so a unit that leaves the region stops matching
            // without any change to the record.
            return target != null && RegionUtil.PointInRegion(target.Combat, target.CurrentPosition, RegionGUID);
        }
    }

    /// <summary>Applies to combatants carrying all (or any) of a set of encounter tags.</summary>
    [SerializableContract("TaggedUnitTargetPriorityRecord")]
    public class TaggedUnitTargetPriorityRecord : ITargetPriorityRecord
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        public TagSet TargetTagSet;
        [SerializableMember(SerializationTarget.SaveGame)]
        public int Priority;
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool MustMatchAll;
        [SerializableMember(SerializationTarget.SaveGame)]
        public string GUID { get; private set; }

        public TaggedUnitTargetPriorityRecord(TagSet targetTagSet, int priority, bool mustMatchAll)
        {
            TargetTagSet = targetTagSet;
            Priority = priority;
            MustMatchAll = mustMatchAll;
        }

        private TaggedUnitTargetPriorityRecord()
        {
        }

        public void SetGuid(string guid)
        {
            GUID = guid;
        }

        public bool GetTargetPriorityForUnit(ICombatant target, out int priority)
        {
            priority = Priority;
            // A new matcher is built on every call from the current TargetTagSet and MustMatchAll,
            // so changes to either field take effect on the next query.
            return target != null && new TagSetAndMatchAllFlag(TargetTagSet, MustMatchAll).MatchesUnit(target);
        }
    }
}
