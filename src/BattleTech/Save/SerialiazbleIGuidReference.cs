using System;
using System.Collections.Generic;
using fastJSON;
using BattleTech.Serialization;
using ZENVORIA.Util;
using System.Linq;

namespace BattleTech.Save
{
    /// <summary>
    /// Tracks shared IGuid objects by GUID, so an object referenced under several names, lists or
    /// dictionaries is stored once and comes back as one instance. The name maps hold GUIDs, and
    /// sourceObjects maps each GUID to its object.
    /// </summary>
    public class SerialiazbleIGuidReference<T> : IJsonTemplated, IGuid where T : class, IGuid
    {
        /// <summary>
        /// Static in a generic class, so one counter is shared by all containers with the same T
        /// and keeps counting for the life of the process.
        /// </summary>
        private static uint nextID;

        [JsonSerialized]
        private List<SerializedReference> serializedRefernces;

        [JsonIgnore]
        private Dictionary<string, T> sourceObjects = new Dictionary<string, T>();

        [JsonSerialized]
        private string guid;

        // maps a name to a source object
        [JsonSerialized]
        private Dictionary<string, string> singleObjectReferences = new Dictionary<string, string>();

        [JsonSerialized]
        private Dictionary<string, List<string>> listReferences = new Dictionary<string, List<string>>();

        /// <summary>
        /// Keys are held as object, so a key read back from JSON may have another type;
        /// GetItemDictionary converts it back to U.
        /// </summary>
        [JsonSerialized]
        private Dictionary<string, Dictionary<object, string>> dictionaryReferences = new Dictionary<string, Dictionary<object, string>>();

        private static uint NextID
        {
            // Post-increment returns the current value and then advances it, so the first
            // generated id is 0.
            get { return nextID++; }
        }

        private string NextGeneratedGUID
        {
            get
            {
                string.IsNullOrEmpty(this.GUID);
                // Example: with GUID "C1" and the counter at 5, this yields "SGI<C1>_AG_5".
                string generated;
                do
                {
                    generated = string.Format("SGI<{0}>_AG_{1}", this.GUID, NextID);
                }
                while (this.sourceObjects.ContainsKey(generated));
                return generated;
            }
        }

        public string GUID
        {
            get
            {
                return this.guid;
            }
        }
 
        public void SetGuid(string guid)
        {
            this.guid = guid;
        }

        public SerialiazbleIGuidReference() { }

        public SerialiazbleIGuidReference(string guid)
        {
            this.guid = guid;
        }

        /// <summary>
        /// Adds a single item reference
        /// </summary>
        /// <param name="itemName">unique name for a given owner, how it gets identified</param>
        /// <param name="item">the referenced item</param>
        /// <exception cref="InvalidOperationException"> if item name is already tracked </exception>
        public void AddItem(string itemName, T item)
        {
            // A second add under the same name throws instead of overwriting.
            if ( singleObjectReferences.ContainsKey(itemName) )
            {
                throw new InvalidOperationException(string.Format("Item name '{0}' is already tracked.", itemName));
            }

            // A null item is kept as a null GUID, so GetItem returns null for this name instead of
            // throwing "not tracked".
            if (item == null)
            {
                singleObjectReferences.Add(itemName, null);
                return;
            }

            // Generates a GUID for the item if it has none, so the next line never reads an empty
            // GUID.
            AddSourceObject(item, true);
            singleObjectReferences.Add(itemName, item.GUID);
        }

        /// <summary>
        /// Creates a unique name for an item based on the owner, then adds it
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="itemName">unique name for a given owner, how it gets identified</param>
        /// <param name="item">the referenced item</param>
        public void AddItem(IGuid owner, string itemName, T item)
        {
            // Owner-scoped names have the form "ownerGUID.itemName", and an owner without a GUID
            // gets one generated. Example: owner "P7" and "rootList" give "P7.rootList".
            this.AddItem(this.GetOwnerItemName(owner, itemName, true), item);
        }

        /// <summary>
        /// Adds a reference list
        /// </summary>
        /// <param name="itemListName">unique list name for a given owner, how it gets identified</param>
        /// <param name="items">List of referenced items</param>
        /// <exception cref="InvalidOperationException"> if item list name is already tracked</exception>
        public void AddItemList(string itemListName, List<T> items)
        {
            if (listReferences.ContainsKey(itemListName))
            {
                throw new InvalidOperationException(string.Format("Item list name '{0}' is already tracked", itemListName));
            }

            // if it's null we want to hold on to it exactly as we got it
            if (items == null)
            {
                // A null list stays distinct from an empty one: GetItemList returns null here and
                // an empty list for an empty one.
                listReferences[itemListName] = null;
                return;
            }

            List<string> refItemList = new List<string>(items.Count);
            for (int i = 0; i < items.Count; ++i)
            {
                T item = items[i];

                // Null entries keep their slot, so indexes match after loading.
                if (item == null)
                {
                    refItemList.Add(null);
                    continue;
                }

                // An object that appears in several lists is stored once under its GUID.
                this.AddSourceObject(item, true);
                refItemList.Add(item.GUID);
            }

            listReferences[itemListName] = refItemList;
        }

        /// <summary>
        /// Creates a unique name for an item based on the owner, then adds it
        /// </summary>
        /// <param name="itemListName">unique name for a given owner, how it gets identified</param>
        /// <param name="items">List of referenced items</param>
        public void AddItemList(IGuid owner, string itemListName, List<T> items)
        {
            this.AddItemList(this.GetOwnerItemName(owner, itemListName, true), items);
        }

        public void AddItemDictionary<U, V>(string itemDictionaryName, Dictionary<U, V> items) where V : T
        {
            // Only the exact type IGuid is rejected; a key type that implements IGuid passes this
            // check.
            if (typeof(U) == typeof(IGuid))
            {
                throw new ArgumentException("Key Type of IGuid is not supported!");
            }

            if (dictionaryReferences.ContainsKey(itemDictionaryName))
            {
                throw new InvalidOperationException(string.Format("Item dictionary name '{0}' is already tracked", itemDictionaryName));
            }

            // if it's null we want to hold on to it exactly as we got it
            if (items == null)
            {
                dictionaryReferences.Add(itemDictionaryName, null);
                return;
            }

            Dictionary<object, string> refItems = new Dictionary<object, string>(items.Count);
            foreach (KeyValuePair<U, V> pair in items)
            {
                U key = pair.Key;
                V item = pair.Value;

                // Null values are kept as null GUIDs and come back as default(V).
                if (item == null)
                {
                    refItems.Add(key, null);
                    continue;
                }

                this.AddSourceObject(item, true);
                refItems.Add(key, item.GUID);
            }

            dictionaryReferences[itemDictionaryName] = refItems;
        }

        /// <summary>
        /// Creates a unique name for an item based on the owner, then adds it
        /// </summary>
        /// <param name="itemDictionaryName">unique name for a given owner, how it gets identified</param>
        /// <param name="items">Dictionary of referenced items</param>
        public void AddItemDictionary<U, V>(IGuid owner, string itemDictionaryName, Dictionary<U, V> items) where V : T
        {
            this.AddItemDictionary<U, V>(this.GetOwnerItemName(owner, itemDictionaryName, true), items);
        }


        /// <summary>
        /// Gets a tracked single item reference
        /// </summary>
        /// <param name="itemName">unique name for a given owner, how it gets identified</param>
        /// <exception cref="InvalidOperationException"> if item name is not tracked </exception>
        public T GetItem(string itemName)
        {
            string itemRef = null;
            if (!singleObjectReferences.TryGetValue(itemName, out itemRef))
            {
                throw new InvalidOperationException(string.Format("Item name '{0}' is not tracked.", itemName));
            }

            if (itemRef == null)
            {
                return null;
            }

            return GetSourceObject(itemRef);
        }

        /// <summary>
        /// Gets a tracked single item reference
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="itemName">unique name for a given owner, how it gets identified</param>
        public T GetItem(IGuid owner, string itemName)
        {
            // Getters use genGuids false, so an owner without a GUID throws instead of getting a
            // new GUID that no stored name could match.
            return this.GetItem(this.GetOwnerItemName(owner, itemName));
        }


        /// <summary>
        /// Gets a tracked reference list
        /// </summary>
        /// <param name="itemListName">unique list name for a given owner, how it gets identified</param>
        /// <exception cref="InvalidOperationException"> if item list name is not tracked </exception>
        public List<T> GetItemList(string itemListName)
        {
            List<string> refItems = null;
            if (!listReferences.TryGetValue(itemListName, out refItems))
            {
                throw new InvalidOperationException(string.Format("Item list name '{0}' is not tracked.", itemListName));
            }

            if (refItems == null)
            {
                return null;
            }

            List<T> items = new List<T>(refItems.Count);
            foreach (string itemRef in refItems)
            {
                if (itemRef == null)
                {
                    items.Add(null);
                    continue;
                }

                T item = this.GetSourceObject(itemRef);
                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// Gets a tracked reference list
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="itemListName">unique list name for a given owner, how it gets identified</param>
        public List<T> GetItemList(IGuid owner, string itemListName)
        {
            return this.GetItemList(this.GetOwnerItemName(owner, itemListName));
        }

        public Dictionary<U, V> GetItemDictionary<U, V>(string itemDictionaryName) where V : T
        {
            if (typeof(U) == typeof(IGuid))
            {
                throw new ArgumentException("Key Type of IGuid is not supported!");
            }

            Dictionary<object, string> refItems = null;
            if (!dictionaryReferences.TryGetValue(itemDictionaryName, out refItems))
            {
                throw new InvalidOperationException(string.Format("Item dictionary name '{0}' is not tracked", itemDictionaryName));
            }

            if (refItems == null)
            {
                return null;
            }

            Dictionary<U, V> items = new Dictionary<U, V>(refItems.Count);
            foreach (KeyValuePair<object, string> pair in refItems)
            {
                string itemRef = pair.Value;
                U key;
                // Keys read back as another type are converted with Convert.ChangeType, which
                // throws if no conversion to U exists.
                if (pair.Key is U)
                {
                    key = (U)pair.Key;
                }
                else
                {
                    key = (U)Convert.ChangeType(pair.Key, typeof(U));
                }

                if (itemRef == null)
                {
                    items.Add(key, default(V));
                    continue;
                }

                // Cast through object because T and V are both generic; the stored instance is
                // returned, not a copy.
                V item = (V)(object)this.GetSourceObject(itemRef);
                items.Add(key, item);
            }

            return items;
        }

        public Dictionary<U, V> GetItemDictionary<U, V>(IGuid owner, string itemDictionaryName) where V : T
        {
            return this.GetItemDictionary<U, V>(this.GetOwnerItemName(owner, itemDictionaryName));
        }

        public void OperateOnAllSourceObjects(Action<T> operationFunction)
        {
            // Copies the keys first because the operation may add source objects, and the
            // dictionary can't be enumerated while it changes.
            HashSet<string> keysHandled = new HashSet<string>(this.sourceObjects.Keys);

            foreach (string key in keysHandled)
            {
                this.OperateOnKey(key, operationFunction);
            }

            bool needsToProcessMoreObjects = true;
            List<string> existingKeys = new List<string>(this.sourceObjects.Keys.Count);
            // Repeats over fresh key snapshots until a pass finds no unhandled key, so objects
            // added during an operation are each visited once. The loop runs as long as every call
            // keeps adding new objects.
            while (needsToProcessMoreObjects)
            {
                needsToProcessMoreObjects = false;
                existingKeys.Clear();
                existingKeys.AddRange(this.sourceObjects.Keys);
                foreach (string key in existingKeys)
                {
                    if (keysHandled.Contains(key))
                    {
                        continue;
                    }

                    needsToProcessMoreObjects = true;
                    keysHandled.Add(key);
                    this.OperateOnKey(key, operationFunction);
                }
            }
        }

        private void OperateOnKey(string key, Action<T> operationFunction)
        {
            T item = this.sourceObjects[key];
            operationFunction(item);
        }

        private void AddSourceObject(T item, bool genGuids)
        {
            string itemGUID = this.GetGUID(item, genGuids);

            // If the GUID is already tracked, the first instance wins. A different object with the
            // same GUID is not stored and resolves to the first one.
            if (this.sourceObjects.ContainsKey(itemGUID))
            {
                return;
            }

            // item.GUID equals itemGUID here, because GetGUID has already set it when it was
            // empty.
            this.sourceObjects.Add(item.GUID, item);
        }

        private T GetSourceObject(string guid)
        {
            T sourceObject;
            if (!this.sourceObjects.TryGetValue(guid, out sourceObject))
            {
                throw new InvalidOperationException(string.Format("Source object with GUID {0} not found.", guid));
            }

            return sourceObject;
        }

        private string GetOwnerItemName(IGuid owner, string itemName, bool genGuids = false)
        {
            return string.Format("{0}.{1}", GetGUID(owner, genGuids), itemName);
        }

        private string GetGUID(IGuid item, bool genGuids)
        {
            // A null or empty GUID is generated while adding and is an error while reading or
            // loading.
            if (string.IsNullOrEmpty(item.GUID))
            {
                if (genGuids)
                {
                    item.SetGuid(NextGeneratedGUID);
                }
                else
                {
                    throw new InvalidOperationException("GUID on serialized item failed IsNullOrEmpty check. Did you forget mark it for serialization?");
                }
            }
            return item.GUID;
        }

        #region FromJSON ToJSON

        public string ToJSON()
        {
            try
            {
                // Builds a wrapper for each source object just before writing; the finally block
                // clears the list again even if serialization throws.
                this.serializedRefernces = new List<SerializedReference>(this.sourceObjects.Count);
                foreach (KeyValuePair<string, T> pair in this.sourceObjects)
                {
                    var r = new SerializedReference(pair.Value);
                    r.Serialize();
                    this.serializedRefernces.Add(r);
                }
                return JSONSerializationUtility.ToJSON(this);
            }
            finally
            {
                this.serializedRefernces = null;
            }
        }

        public void FromJSON(string json)
        {
            // Must run first, because it fills serializedRefernces and the name maps. Objects are
            // then re-registered with genGuids false, since they must already carry the GUIDs the
            // names point to.
            JSONSerializationUtility.FromJSON(this, json);

            try
            {
                this.sourceObjects.Clear();
                foreach (SerializedReference r in this.serializedRefernces)
                {
                    r.Deserialize();
                    T sourceObject = r.SourceObject;
                    this.AddSourceObject(sourceObject, false);
                }
            }
            finally
            {
                this.serializedRefernces = null;
            }
        }

        public static SerialiazbleIGuidReference<T> CreateFromJSON(string json)
        {
            SerialiazbleIGuidReference<T> r = new SerialiazbleIGuidReference<T>();
            r.FromJSON(json);
            return r;
        }

        #endregion

        #region IJsonTemplated

        public string GenerateJSONTemplate()
        {
            throw new NotSupportedException();
        }

        #endregion

        #region SerializedReference
        /// <summary>
        /// Wraps one source object. Types with an ZENVORIA contract are stored as base64 of their binary
        /// form plus the type name; other types stay in sourceObject for fastJSON.
        /// </summary>
        private class SerializedReference
        {
            [JsonSerialized]
            private T sourceObject;

            [JsonSerialized]
            private string zenvoriaSerializedDataString;

            [JsonSerialized]
            private string zenvoriaSerializedType;


            public T SourceObject
            {
                get { return this.sourceObject; }
            }

            public SerializedReference(T sourceObject)
            {
                this.sourceObject = sourceObject;
            }

            public SerializedReference() { }

            public void Serialize()
            {
                if (this.SourceObject == null)
                {
                    throw new InvalidOperationException(string.Format("SourceObject is null with type {0}", typeof(T).FullName));
                }

                Type contractType = this.sourceObject.GetType();
                // Without a contract, the data string stays null and sourceObject is kept, so
                // fastJSON writes the object and Deserialize takes its early return.
                if ( !Serializer.HasContract(contractType) )
                {
                    this.zenvoriaSerializedDataString = null;
                    return;
                }
                else if ( contractType.IsAbstract )
                {
                    throw new InvalidOperationException(string.Format("Type of {0} is abstract.", contractType.Name));
                }

                // FullName carries no assembly, so Type.GetType on load searches only the
                // executing assembly and mscorlib.
                this.zenvoriaSerializedType = contractType.FullName;
                //
                // NOTE: TargetMaskOperation.HAS_ANY is used here because serialization of a pointer
                // as required by dictionaries. If child objects are serialized with a mask that doesn't account for
                // the correct object, that serialization can be missed. It's theoretically possible to use a non existent 
                // target mask and have weird stuff happen. Another way to handle this is to ALWAYS serialized an object when it 
                // is referred to by an IGuidReference regardless of target
                //
                byte[] serializedData = Serializer.Serialize(this.sourceObject, contractType, SerializationTarget.SaveGame, TargetMaskOperation.HAS_ANY);
                this.zenvoriaSerializedDataString = System.Convert.ToBase64String(serializedData);
                if ( string.IsNullOrEmpty(this.zenvoriaSerializedDataString) )
                {
                    throw new Exception(string.Format("zenvoriaSerializedDataString is null or empty. no data was serialized for: {0}", contractType.Name));
                }

                // Cleared so fastJSON writes only the binary form and not the object a second
                // time.
                this.sourceObject = null;
            }

            public void Deserialize()
            {
                // check for a null source object, if there was no type stored, nothing will be deserialized
                if (string.IsNullOrEmpty(this.zenvoriaSerializedDataString))
                {
                    if (this.sourceObject == null)
                    {
                        throw new InvalidOperationException(string.Format("sourceObject is null after FromJSON for type {0}", typeof(T).Name));
                    }
                    else
                    {
                        return;
                    }
                }

                if (this.zenvoriaSerializedType == null)
                {
                    throw new Exception(string.Format("data is missing zenvoriaSerializedType for type {0}", typeof(T).Name));
                }

                Type contractType = Type.GetType(this.zenvoriaSerializedType);
                if (!Serializer.HasContract(contractType))
                {
                    throw new InvalidOperationException(string.Format("Previously serialized type {0} no longer has contract", contractType.Name));
                }

                byte[] serializeData = Convert.FromBase64String(this.zenvoriaSerializedDataString);

                // Uses the same target and HAS_ANY mask as Serialize; the two calls must match.
                var deserialized = Serializer.Deserialize(serializeData, contractType, SerializationTarget.SaveGame, TargetMaskOperation.HAS_ANY);
                if (deserialized == null)
                {
                    throw new InvalidOperationException(string.Format("Deserialized data is NULL. " +
                        "Recorded Type = {0}. " +
                        "Container Type = {1}",
                        this.zenvoriaSerializedType, typeof(T).FullName));
                }

                // Leaves only the live object; the binary fields are no longer needed once it is
                // rebuilt.
                this.sourceObject = (T) deserialized;
                this.zenvoriaSerializedDataString = null;
                this.zenvoriaSerializedType = null;
            }
        }
        #endregion
    }
}
