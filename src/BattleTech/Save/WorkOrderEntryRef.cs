/*
 * Wraps a WorkOrderEntry so it can be tracked by GUID. While an entry is present, the GUID
 * property reads and writes the entry's own GUID. The private guid field is used only when entry
 * is null. Both the field and the entry are save-game serialized.
 */
using fastJSON;
using BattleTech.Serialization;

namespace BattleTech.Save
{
    [SerializableContract("WorkOrderEntryRef")]
    public class WorkOrderEntryRef : IGuid
    {
        [SerializableMember(SerializationTarget.SaveGame)]
        private string guid;
        [SerializableMember(SerializationTarget.SaveGame)]
        public WorkOrderEntry entry;

        public string GUID
        {
            get
            {
                // The entry takes priority, so a value stored in guid is ignored once an entry is
                // present.
                if (this.entry != null)
                {
                    return this.entry.GUID;
                }
                return guid;
            }
            set
            {
                if (this.entry != null)
                {
                    this.entry.SetGuid(value);
                }
                else
                {
                    guid = value;
                }
            }
        }

        public void SetGuid(string newGuid)
        {
            this.GUID = newGuid;
        }

        public WorkOrderEntryRef(WorkOrderEntry newEntry)
        {
            if (newEntry == null)
            {
                this.entry = null;
                return;
            }
            else
            {
                this.entry = newEntry;
                // Because entry is already set, this writes the entry's GUID back into the entry
                // through SetGuid, and the guid field stays null.
                this.GUID = newEntry.GUID;
            }
        }

        private WorkOrderEntryRef() { }
    }
}
