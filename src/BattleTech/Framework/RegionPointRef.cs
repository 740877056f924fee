/*
 * Typed reference to a RegionPointGameLogic, saved under the RegionPointRef contract. It only has
 * a parameterless constructor.
 */
namespace BattleTech.Framework
{
    using System;
    using BattleTech.Serialization;

    [Serializable]
    [SerializableContract("RegionPointRef")]
    public class RegionPointRef : BattleTech.EncounterObjectRef<RegionPointGameLogic>
    {
        public RegionPointRef()
        {
        }
    }
}
