/*
 * Typed reference to a PlayerLanceSpawnerGameLogic, saved under its own contract name. It only has
 * a parameterless constructor.
 */
namespace BattleTech.Framework
{
    using System;
    using BattleTech.Serialization;

    [Serializable]
    [SerializableContract("PlayerLanceSpawnerRef")]
    public class PlayerLanceSpawnerRef : BattleTech.EncounterObjectRef<PlayerLanceSpawnerGameLogic>
    {
        public PlayerLanceSpawnerRef()
        {
        }
    }
}
