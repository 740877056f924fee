using System;
using BattleTech;
using BattleTech.Serialization;
using BattleTech.Data;
using BattleTech.Framework;

namespace BattleTech.Save
{
    /// <summary>
    /// This is a meatless serializable class that we are going to put in all save files.
    /// In the future this will be used to track versions of things we don't necessarily want to break saved games over
    /// We can also use this to do things pre/post save/exit for saved data upgrading if that makes sense in the future.
    /// For now it's just for versioning.
    /// </summary>
    [SerializableContract("CombatSaveVersion")]
    public class CombatSaveVersion
    {
        /// <summary>
        /// Version assumed for saves made without a version record. Any database version above 0
        /// marks such a save as out of date.
        /// </summary>
        const int PRE_1_2_VERSION = 0;

        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public string mapPath;
        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public int mapVersion;
        /// <summary>
        /// -1 means no ID was stored. PostDeserialization then falls back to contractType.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public int contractTypeID = -1;
        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        ContractType contractType;
        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public int contractTypeVersion;

        public void InitializeForSave(MetadataDatabase mdd, CombatGameState combat)
        {
            // mapPath must be set first because the map version is looked up by it.
            mapPath = MapMetaDataExporter.GetMapPath();
            mapVersion = mdd.GetMapVersionByMapPath(mapPath);
            contractTypeID = combat.EncounterLayerData.SupportedContractTypeValue.ID;
            contractTypeVersion = combat.EncounterLayerData.SupportedContractTypeValue.Version;
        }

        /// <summary>
        /// This checks the map and contract's versions and returns true if some future version of either is being required.
        /// It's simply a way to version lock save games.
        /// </summary>
        /// <param name="mdd"></param>
        /// <returns>True if the version file in the combat save has a version greater than the current version.  Aka "Your save is incompatible with previous versions."</returns>
        public bool CheckOutOfDate(MetadataDatabase mdd)
        {
            // The locals shadow the saved fields; "this." refers to the values recorded in the
            // save.
            int mapVersion = mdd.GetMapVersionByMapPath(mapPath);
            int contractTypeVersion = mdd.GetContractTypeVersion(contractTypeID);

            // True when the database now has a newer map or contract type than the save recorded.
            // Example: saved mapVersion 2 and database 3 gives true; equal or lower versions give
            // false.
            return mapVersion > this.mapVersion || contractTypeVersion > this.contractTypeVersion;
        }

        /// <summary>
        /// This checks the map and contract's versions and returns true if some future version of either is being required.
        /// It's simply a way to version lock save games.  This is for older save games that don't have a version file in them and
        /// simply checks what is in the mdd now and whether that mdd version is newer than what we were saved with.
        /// </summary>
        /// <param name="mdd"></param>
        /// <param name="contract"></param>
        /// <returns>True if the version file in the combat save has a version greater than the current version.  Aka "Your save is incompatible with previous versions."</returns>
        public bool CompatibiltyCheckOutOfDate(MetadataDatabase mdd, Contract contract)
        {
            // Overwrites this instance's fields with the contract's data, so afterwards it
            // describes that contract at version 0.
            mapVersion = PRE_1_2_VERSION; 
            contractTypeVersion = PRE_1_2_VERSION;
            mapPath = contract.mapPath;
            contractTypeID = contract.ContractTypeValue.ID;
            return CheckOutOfDate(mdd);
        }

        [PostDeserialization]
        void PostDeserialization()
        {
            // Saves that stored only the contractType enum get its integer value as the ID.
            if (contractTypeID == -1)
            {
                contractTypeID = (int)contractType;
            }
        }
    }
}
