using fastJSON;
using ZENVORIA.Util;
using System;

namespace BattleTech {
    // This class exists because serializing the generic variant class causes issues with serializations.
    // Specifically, the type parameter is serialized as a class instead of a string
    // Instead this class is used to allow the serialization of variants.
    public class SerializableVariant : ISaveable, IJsonTemplated {
        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGame)]
        public string statName; // corresponds to Variant.statName
        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGame)]
        public string statValue; // corresponds to the type specified by the Variant
        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGame)]
        public string statType; // corresponds to the Type of the value specified by the Variant

        public SerializableVariant() { }
        public SerializableVariant(string statName, string modValue, string modType) {
            this.statName = statName;
            this.statValue = modValue;
            this.statType = modType;
        }

        /// <summary>
        /// statType must be a name Type.GetType can resolve, which means assembly-qualified unless
        /// the type lives in mscorlib or the calling assembly. statValue is handed over as text.
        /// </summary>
        public Variant ToVariant() {
            Variant newVariant = new Variant(Type.GetType(statType));
            newVariant.statName = statName;
            newVariant.SetValue(statValue);
            return newVariant;
        }

        #region Save/Load
        /// <summary>
        /// Must match Save: three strings in name, value, type order. All three fields must be
        /// non-null, since ToString is called on each.
        /// </summary>
        public int Size() {
            return ZENVORIA.Util.Serialization.StorageSpaceString(this.statName.ToString()) + ZENVORIA.Util.Serialization.StorageSpaceString(this.statValue.ToString()) + ZENVORIA.Util.Serialization.StorageSpaceString(this.statType.ToString());
        }

        public bool ShouldSave() {
            return true;
        }

        public void Save(SerializationStream stream) {
            stream.PutString(this.statName.ToString());
            stream.PutString(this.statValue.ToString());
            stream.PutString(this.statType.ToString());
        }

        public void Load(SerializationStream stream) {
            this.statName = stream.GetString();
            this.statValue = stream.GetString();
            this.statType = stream.GetString();
        }

        public void LoadComplete() {
        }
        #endregion

        #region Json
        public string ToJSON() {
            return JSONSerializationUtility.ToJSON(this);
        }

        public void FromJSON(string json) {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public string GenerateJSONTemplate() {
            // The template is built from an instance with all three fields set to empty strings,
            // so only the field layout matters.
            return JSONSerializationUtility.ToJSON(new BattleTech.SerializableVariant("", "", ""));
        }
        #endregion
    }
}
