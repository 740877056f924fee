/*
 * Saves a WeightedList<Pilot> by splitting it with Export into a root pilot list, an active
 * pick-from list and a byte array. Only the byte array, ListName and GUID are serialized here.
 * Both pilot lists are registered in Save.GlobalReferences under names built from this object's
 * GUID. GetList reads the two lists back and rebuilds the weighted list with Import. Save must be
 * assigned before SetList or GetList is called.
 */
using System.Collections.Generic;
using BattleTech.Serialization;

namespace BattleTech.Save
{
    [SerializableContract("WeightedPilotListSave")]
    public class WeightedPilotListSave : IGuid
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        private byte[] coreWeightedList;
        /// <summary>
        /// Not serialized, and GetList returns a rebuilt list without assigning it, so after a load
        /// this stays null.
        /// </summary>
        public WeightedList<Pilot> List { get; private set; }
        [SerializableMember(SerializationTarget.SaveGame)]
        public string ListName { get; private set; }

        // CUSTOM SERIALIZATION
        public SimGameSave Save { get; set; }

        public WeightedPilotListSave()
        {
        }

        public WeightedPilotListSave(string guid)
        {
            SetGuid(guid);
        }

        public void SetList(string listName, WeightedList<Pilot> list)
        {
            ListName = listName;
            List = list;
            List<Pilot> root;
            List<Pilot> pickFrom;
            // Fills coreWeightedList directly, so it must run before the pilot lists are
            // registered.
            List.Export(out root, out pickFrom, out coreWeightedList);
            
            // NOTE: The reason why the weightedList is saved this way is so we can run CleanUnitReferences on all the pilots and defs.
            Save.GlobalReferences.AddItemList(this, "rootList", root);
            // Registering a name a second time for the same GUID throws InvalidOperationException
            // in the shown AddItemList, so SetList should run only once per GUID.
            Save.GlobalReferences.AddItemList(this, "activeList", pickFrom);
        }

        /// <summary>
        /// The lookups are keyed by this object's GUID plus "rootList" or "activeList", so the GUID
        /// must match the one used in SetList.
        /// </summary>
        public WeightedList<Pilot> GetList(string listName)
        {
            var rootPilots = Save.GlobalReferences.GetItemList<Pilot>(this, "rootList");
            var activePilots = Save.GlobalReferences.GetItemList<Pilot>(this, "activeList");
            
            return WeightedList<Pilot>.Import(rootPilots, activePilots, coreWeightedList);
        }

        #region IGUID

        [SerializableMember(SerializationTarget.SaveGame)]
        public string GUID { get; private set; }

        public void SetGuid(string newGuid)
        {
            GUID = newGuid;
        }

        #endregion
    }
}
