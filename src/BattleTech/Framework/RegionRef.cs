/*
 * Typed reference to a RegionGameLogic, saved under the RegionRef contract. It only has a
 * parameterless constructor.
 */
namespace BattleTech.Framework
{
    using System;
    using BattleTech.Serialization;

    [Serializable]
    [SerializableContract("RegionRef")]
    public class RegionRef : BattleTech.EncounterObjectRef<RegionGameLogic>
    {
        public RegionRef()
        {
        }
    }
}
