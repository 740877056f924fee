/*
 * Carries the GUIDs of the acting and affected encounter objects in a message, appending them
 * after the base message's serialized fields and reading them back in the same order.
 */
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
    /// <summary>
    /// A message about encounter objects: the one that acted and the one affected, by GUID. Both
    /// are saved after the base fields.
    /// </summary>
    public abstract class EncounterObjectMessage : MessageCenterMessage
    {
        [SerializableMember(SerializationTarget.Networking)]
        public string actingObjectGuid;

        [SerializableMember(SerializationTarget.Networking)]
        public string affectedObjectGuid;

        protected EncounterObjectMessage()
        {
        }

        public EncounterObjectMessage(string actingObjectGuid, string affectedObjectGuid)
        {
            this.actingObjectGuid = actingObjectGuid;
            this.affectedObjectGuid = affectedObjectGuid;
        }

        public bool HasActingObject
        {
            // Null and empty GUIDs both count as absent, which matters because Save turns a null
            // GUID into an empty string.
            get { return !string.IsNullOrEmpty(actingObjectGuid); }
        }

        public bool HasAffectedObject
        {
            get { return !string.IsNullOrEmpty(affectedObjectGuid); }
        }

        public override int Size()
        {
            // Null GUIDs are sized as empty strings to match what Save writes for them.
            return base.Size()
                + ZENVORIA.Util.Serialization.StorageSpaceString(actingObjectGuid ?? "")
                + ZENVORIA.Util.Serialization.StorageSpaceString(affectedObjectGuid ?? "");
        }

        public override void Save(SerializationStream stream)
        {
            // The base fields go first and Load reads them first too, so the GUIDs always sit
            // after them in the stream.
            base.Save(stream);
            stream.PutString(actingObjectGuid ?? "");
            stream.PutString(affectedObjectGuid ?? "");
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            actingObjectGuid = stream.GetString();
            affectedObjectGuid = stream.GetString();
        }
    }
}
