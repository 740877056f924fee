using System;
using System.Collections.Generic;
using ZENVORIA.Util;

namespace BattleTech
{
    /// <summary>
    /// A reference to an encounter object of type T, kept as the object's guid. The object itself
    /// is found through the item registry, or bound by ReattachReference after a load.
    /// </summary>
    [Serializable]
    public class EncounterObjectRef<T> where T : EncounterObjectGameLogic
    {
        public string encounterObjectGuid;

        [NonSerialized]
        public T encounterObject;

        public EncounterObjectRef()
        {
        }

        public EncounterObjectRef(T encounterObject)
        {
            this.encounterObject = encounterObject;
            this.encounterObjectGuid = encounterObject == null ? null : encounterObject.encounterObjectGuid;
        }

        public EncounterObjectRef(EncounterObjectRef<T> other)
        {
            this.encounterObject = other.encounterObject;
            this.encounterObjectGuid = other.encounterObjectGuid;
        }

        public string EncounterObjectGuid
        {
            get { return encounterObjectGuid; }
            set { encounterObjectGuid = value; }
        }

        public bool HasGuid
        {
            get { return !string.IsNullOrEmpty(encounterObjectGuid); }
        }

        /// <summary>
        /// Looks the object up by guid; the bound object is the fallback when the registry lacks it.
        /// </summary>
        public T GetEncounterObject(ItemRegistry itemRegistry)
        {
            T found = (itemRegistry == null || !HasGuid) ? null : itemRegistry.GetItemByGUID<T>(encounterObjectGuid);
            if (found != null)
            {
                encounterObject = found;
            }
            return encounterObject;
        }

        /// <summary>
        /// The guid must be set and name an object of type T in the encounter.
        /// </summary>
        public List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName, string fieldName)
        {
            List<EncounterObjectValidationEntry> result = new List<EncounterObjectValidationEntry>();
            EncounterObjectGameLogic target;
            if (!HasGuid)
            {
                result.Add(EncounterObjectValidationEntry.MissingRequiredField(containingObject, containingObjectName, fieldName));
            }
            else if (encounterObjectDict == null || !encounterObjectDict.TryGetValue(encounterObjectGuid, out target))
            {
                result.Add(EncounterObjectValidationEntry.GenericGameLogicError(containingObject, containingObjectName, $"field {fieldName} names unknown object {encounterObjectGuid}"));
            }
            else if (!(target is T))
            {
                result.Add(EncounterObjectValidationEntry.GenericGameLogicError(containingObject, containingObjectName, $"field {fieldName} must name a {typeof(T).Name}"));
            }
            return result;
        }

        public void ReattachReference(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            EncounterObjectGameLogic target;
            encounterObject = (HasGuid && encounterObjectDictionary != null && encounterObjectDictionary.TryGetValue(encounterObjectGuid, out target)) ? target as T : null;
        }

        /// <summary>
        /// Only the guid is saved; Size, Save and Load must agree.
        /// </summary>
        public int Size()
        {
            return ZENVORIA.Util.Serialization.StorageSpaceString(encounterObjectGuid);
        }

        public void Save(SerializationStream stream)
        {
            stream.PutString(encounterObjectGuid);
        }

        public void Load(SerializationStream stream)
        {
            encounterObjectGuid = stream.GetString();
        }
    }
}
