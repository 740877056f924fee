/*
 * Identifies an encounter layer by guid, type name, name and path, and lets it be written to a
 * binary stream or to JSON and read back. Size, Save and Load handle the four strings in the same
 * order, so the size estimate and the stream layout stay in step. The layer type is kept as a full
 * name string and is turned back into a Type only when it is asked for.
 */
using System;

namespace BattleTech
{
    public class EncounterLayerIdentifier : ZENVORIA.Util.ISaveable, ZENVORIA.Util.IJsonTemplated
	{
        public string encounterLayerGuid;

        public string typeName;

        public string name;

        public string path;

        /// <summary>
        /// Resolves the stored name with Type.GetType, which returns null when a name that is not
        /// assembly-qualified is not found in the calling assembly or mscorlib.
        /// </summary>
        public System.Type GetLayerType()
        {
            return System.Type.GetType(this.typeName);
        }

        public void SetLayerType(System.Type type)
        {
            this.typeName = type.FullName;
        }

        /// <summary>
        /// The result is the sum of the space taken by the four strings that Save writes.
        /// </summary>
        public int Size()
        {
            int size = 0;
            size += ZENVORIA.Util.Serialization.StorageSpaceString(this.encounterLayerGuid);
            size += ZENVORIA.Util.Serialization.StorageSpaceString(this.typeName);
            size += ZENVORIA.Util.Serialization.StorageSpaceString(this.name);
            return size + ZENVORIA.Util.Serialization.StorageSpaceString(this.path);
        }

        public bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// The write order must match Load and the Size sum, or the fields will be read back into
        /// the wrong members.
        /// </summary>
        public void Save(ZENVORIA.Util.SerializationStream stream)
        {
            stream.PutString(this.encounterLayerGuid);
            stream.PutString(this.typeName);
            stream.PutString(this.name);
            stream.PutString(this.path);
        }

        public void Load(ZENVORIA.Util.SerializationStream stream)
        {
            this.encounterLayerGuid = stream.GetString();
            this.typeName = stream.GetString();
            this.name = stream.GetString();
            this.path = stream.GetString();
        }

        public void LoadComplete()
        {
        }

        public string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<EncounterLayerIdentifier>(this);
        }

        public void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<EncounterLayerIdentifier>(this, json);
        }

        /// <summary>
        /// The template is the JSON of a new instance, so all four strings are unset.
        /// </summary>
        public string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<EncounterLayerIdentifier>(new EncounterLayerIdentifier());
        }
    }
}
