/*
 * Typed reference to a LanceSpawnerGameLogic that also resolves live objects during combat. Both
 * lookups go through the combat state's ItemRegistry and key off the stored EncounterObjectGuid.
 */
namespace BattleTech.Framework
{
    using System;
    using BattleTech.Serialization;

    [Serializable]
    [SerializableContract("LanceSpawnerRef")]
    public class LanceSpawnerRef : BattleTech.EncounterObjectRef<LanceSpawnerGameLogic>
    {
        public LanceSpawnerRef()
        {
        }

        public LanceSpawnerRef(LanceSpawnerGameLogic lsgl) : base(lsgl)
        {
        }

        public LanceSpawnerGameLogic GetLanceSpawner(CombatGameState combat)
        {
            return combat.ItemRegistry.GetItemByGUID<LanceSpawnerGameLogic>(EncounterObjectGuid);
        }

        /// <summary>
        /// Turns the spawner's GUID into its lance's GUID with LanceSpawnerGameLogic.GetLanceGuid,
        /// then looks up a Lance under that GUID.
        /// </summary>
        public Lance GetLance(CombatGameState combat)
        {
            string lanceGUID = LanceSpawnerGameLogic.GetLanceGuid(this.EncounterObjectGuid);
            return combat.ItemRegistry.GetItemByGUID<Lance>(lanceGUID);
        }
    }
}
