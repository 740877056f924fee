/*
 * Tracks IGuid objects for saving by storing each one once, keyed by its GUID, in sourceObjects,
 * and records named references to them as GUID strings: single items, lists and dictionaries,
 * optionally prefixed with an owner's GUID. Objects used under several names are therefore saved
 * once and come back as one shared instance. ToJSON wraps every source object in a
 * SerializedReference that either serializes it to Base64 bytes through the ZENVORIA serializer or
 * leaves it for fastJSON, and then writes the whole container. FromJSON reverses this and rebuilds
 * sourceObjects from the GUIDs the objects carry. The Get methods only resolve names recorded by
 * the Add methods or read back by FromJSON.
 */
using fastJSON;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BattleTech.Save.Test
{
    public class SerializableReferenceContainerJSON : ZENVORIA.Util.IJsonTemplated, IGuid
    {
        /// <summary>
        /// Static and shared by every container in the process, so generated GUIDs keep counting
        /// across containers; reading NextID returns the current value and then increments it.
        /// </summary>
        private static uint nextID;
        private static uint NextID => nextID++;
        /// <summary>
        /// For a container whose GUID is "X", the first two generated GUIDs are "SGI&lt;X&gt;_AG_0"
        /// and "SGI&lt;X&gt;_AG_1" when the counter starts at 0.
        /// </summary>
        private string NextGeneratedGUID => string.Format("SGI<{0}>_AG_{1}", GUID, NextID);

        /// <summary>
        /// Set only inside ToJSON and FromJSON and reset to null in their finally blocks, so it
        /// exists only while JSON is being written or read.
        /// </summary>
        [JsonSerialized]
        private List<SerializedReference> serializedRefernces;
        [JsonSerialized]
        private string guid;
        public string GUID => guid;
        public void SetGuid(string guid) => this.guid = guid;
        [JsonIgnore]
        private Dictionary<string, object> sourceObjects = new Dictionary<string, object>();
        [JsonSerialized]
        private Dictionary<string, string> singleObjectReferences = new Dictionary<string, string>();
        [JsonSerialized]
        private Dictionary<string, List<string>> listReferences = new Dictionary<string, List<string>>();
        [JsonSerialized]
        private Dictionary<string, Dictionary<object, string>> dictionaryReferences = new Dictionary<string, Dictionary<object, string>>();
        public SerializableReferenceContainerJSON()
        { }
        public SerializableReferenceContainerJSON(string guid)
        {
            this.guid = guid;
        }
        /// <summary>
        /// Adds an individual object to be tracked for serialization
        /// </summary>
        public void AddItem<T>(string itemName, T item) where T : IGuid
        {
            // Names must be unique among single items; adding the same name again throws instead
            // of replacing the entry.
            if (singleObjectReferences.ContainsKey(itemName))
            {
                throw new InvalidOperationException($"Item name '{itemName}' is already tracked.");
            }

            if (item == null)
            {
                // A null item is recorded so that GetItem later returns default(T) instead of
                // throwing as untracked.
                singleObjectReferences.Add(itemName, null);
            }
            else
            {
                // Gives the item a generated GUID if it has none, and stores it unless an object
                // with that GUID is already tracked.
                AddSourceObject(item, true);
                singleObjectReferences.Add(itemName, item.GUID);
            }
        }
        /// <summary>
        /// Adds an individual object with an owner index to be tracked for serialization
        /// </summary>
        public void AddItem<T>(IGuid owner, string itemName, T item) where T : IGuid
        {
            // The key becomes "ownerGUID.itemName", and an owner without a GUID is given a
            // generated one, so items with the same name under different owners do not collide.
            string fullString = GetOwnerItemName(owner, itemName, true);
            AddItem(fullString, item);
        }
        /// <summary>
        /// Adds a list of objects to be tracked for serialization
        /// </summary>
        public void AddItemList<T>(string itemListName, List<T> items) where T : IGuid
        {
            if (listReferences.ContainsKey(itemListName))
            {
                throw new InvalidOperationException($"Item list name '{itemListName}' is already tracked");
            }

            if (items == null)
            {
                // A null list is kept as null and read back as null; this differs from an empty
                // list, which reads back as empty.
                listReferences[itemListName] = null;
            }
            else
            {
                List<string> guids = new List<string>(items.Count);
                for (int i = 0; i < items.Count; i++)
                {
                    T item = items[i];
                    if (item == null)
                    {
                        // Null elements keep their position, so the list reads back with the same
                        // length and order.
                        guids.Add(null);
                    }
                    else
                    {
                        AddSourceObject(item, true);
                        guids.Add(item.GUID);
                    }
                }
                listReferences[itemListName] = guids;
            }
        }
        /// <summary>
        /// Adds a list of objects with an owner index to be tracked for serialization
        /// </summary>
        public void AddItemList<T>(IGuid owner, string itemListName, List<T> items) where T : IGuid
        {
            string fullString = GetOwnerItemName(owner, itemListName, true);
            AddItemList(fullString, items);
        }
        /// <summary>
        /// Adds a dictionary of objects to be tracked for serialization
        /// </summary>
        public void AddItemDictionary<U, V>(string itemDictionaryName, Dictionary<U, V> items) where V : IGuid
        {
            // Only an exact key type of IGuid is rejected; other key types are stored as they are,
            // as objects.
            if (typeof(U) == typeof(IGuid))
            {
                throw new ArgumentException("Key Type of IGuid is not supported!");
            }
            if (dictionaryReferences.ContainsKey(itemDictionaryName))
            {
                throw new InvalidOperationException($"Item dictionary name '{itemDictionaryName}' is already tracked");
            }

            if (items == null)
            {
                dictionaryReferences.Add(itemDictionaryName, null);
            }
            else
            {
                Dictionary<object, string> newDictionary = new Dictionary<object, string>(items.Count);
                foreach (KeyValuePair<U, V> kvp in items)
                {
                    U key = kvp.Key;
                    V value = kvp.Value;
                    if (value == null)
                    {
                        // A null value keeps its key and reads back as default(V).
                        newDictionary.Add(key, null);
                    }
                    else
                    {
                        AddSourceObject(value, true);
                        newDictionary.Add(key, value.GUID);
                    }
                }
                dictionaryReferences[itemDictionaryName] = newDictionary;
            }
        }
        /// <summary>
        /// Adds a dictionary of objects with an owner index to be tracked for serialization
        /// </summary>
        public void AddItemDictionary<U, V>(IGuid owner, string itemDictionaryName, Dictionary<U, V> items) where V : IGuid
        {
            string fullString = GetOwnerItemName(owner, itemDictionaryName, true);
            AddItemDictionary(fullString, items);
        }
        /// <summary>
        /// Gets a tracked single object from the collection
        /// </summary>
        public T GetItem<T>(string itemName)
        {
            string guid;
            // An untracked name throws, while a name tracked with a null item returns default(T);
            // the cast to T throws if the stored object is of another type.
            if (singleObjectReferences.TryGetValue(itemName, out guid) == false)
            {
                throw new InvalidOperationException($"Item name '{itemName}' is not tracked.");
            }
            else if (guid == null)
            {
                return default(T);
            }
            else
            {
                return (T)GetSourceObject(guid);
            }
        }
        /// <summary>
        /// Gets a tracked single object from the collection with Owner
        /// </summary>
        public T GetItem<T>(IGuid owner, string itemName)
        {
            // Unlike the Add overloads, this does not generate a GUID: an owner without one
            // throws, and the owner's GUID must equal the one used when the item was added.
            string fullString = GetOwnerItemName(owner, itemName);
            return GetItem<T>(fullString);
        }
        /// <summary>
        /// Gets a tracked list from the collection
        /// </summary>
        public List<T> GetItemList<T>(string itemListName)
        {
            List<string> guids;
            if (listReferences.TryGetValue(itemListName, out guids) == false)
            {
                throw new InvalidOperationException($"Item list name '{itemListName}' is not tracked.");
            }
            else if (guids == null)
            {
                return null;
            }
            else
            {
                // Each GUID is looked up in sourceObjects, so an element shared with other
                // references comes back as the same instance.
                List<T> newList = new List<T>(guids.Count);
                foreach (string guid in guids)
                {
                    if (guid == null)
                    {
                        newList.Add(default(T));
                    }
                    else
                    {
                        T item = (T)GetSourceObject(guid);
                        newList.Add(item);
                    }
                }
                return newList;
            }
        }
        /// <summary>
        /// Gets a tracked list from the collection with an owner index
        /// </summary>
        public List<T> GetItemList<T>(IGuid owner, string itemListName)
        {
            string fullString = GetOwnerItemName(owner, itemListName);
            return GetItemList<T>(fullString);
        }
        /// <summary>
        /// Gets a tracked dictionary from the collection
        /// </summary>
        public Dictionary<U, V> GetItemDictionary<U, V>(string itemDictionaryName)
        {
            if (typeof(U) == typeof(IGuid))
            {
                throw new ArgumentException("Key Type of IGuid is not supported!");
            }
            Dictionary<object, string> mapping;
            if (dictionaryReferences.TryGetValue(itemDictionaryName, out mapping) == false)
            {
                throw new InvalidOperationException($"Item dictionary name '{itemDictionaryName}' is not tracked");
            }
            else if (mapping == null)
            {
                return null;
            }
            else
            {
                Dictionary<U, V> newDict = new Dictionary<U, V>(mapping.Count);
                foreach (KeyValuePair<object, string> kvp in mapping)
                {
                    string guid = kvp.Value;
                    // A key whose stored object is not a U, such as a long where U is int, goes
                    // through Convert.ChangeType, which throws if no conversion exists.
                    U key = kvp.Key is U ? (U)kvp.Key : (U)Convert.ChangeType(kvp.Key, typeof(U));
                    if (guid == null)
                    {
                        newDict.Add(key, default(V));
                    }
                    else
                    {
                        V value = (V)GetSourceObject(guid);
                        newDict.Add(key, value);
                    }
                }
                return newDict;
            }
        }
        /// <summary>
        /// Gets a tracked dictionary from the collection with an owner index
        /// </summary>
        public Dictionary<U, V> GetItemDictionary<U, V>(IGuid owner, string itemDictionaryName)
        {
            string fullString = GetOwnerItemName(owner, itemDictionaryName);
            return GetItemDictionary<U, V>(fullString);
        }
        /// <summary>
        /// Performs a provided function on all source objects tracked by this container
        /// </summary>
        public void OperateOnAllSourceObjects<T>(Action<T> operationFunction)
        {
            // Keys that have already been visited. A key is recorded whether or not its object
            // is a T.
            HashSet<string> operatedObjects = new HashSet<string>();
            // Keys are added to sourceObjects only by AddSourceObject, so the loop below catches
            // objects that the operation itself causes to be tracked.
            foreach (string key in operatedObjects)
            {
                if (OperateOnKey(key, operationFunction))
                {
                    operatedObjects.Add(key);
                }
            }
            // Each pass walks a copy of the keys, so the operation can add source objects without
            // breaking enumeration. Passes repeat until one finds no unvisited key, so every key
            // is handled exactly once.
            bool loopAgain = true;
            List<string> keyList = new List<string>(sourceObjects.Keys.Count);
            while (loopAgain == true)
            {
                loopAgain = false;
                keyList.Clear();
                keyList.AddRange(sourceObjects.Keys);
                foreach (string key in keyList)
                {
                    if (operatedObjects.Contains(key) == false)
                    {
                        loopAgain = true;
                        operatedObjects.Add(key);
                        OperateOnKey(key, operationFunction);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the operation only when the stored object is a T and reports whether it ran.
        /// </summary>
        private bool OperateOnKey<T>(string key, Action<T> operationFunction)
        {
            if (sourceObjects[key] is T typedObject)
            {
                operationFunction.Invoke(typedObject);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The first object tracked with a given GUID stays; a later, different object with the
        /// same GUID is not stored, and references to that GUID resolve to the first object.
        /// </summary>
        private void AddSourceObject<T>(T item, bool genGuids) where T : IGuid
        {
            string guid = GetGUID(item, genGuids);
            if (sourceObjects.ContainsKey(guid))
            {
                return;
            }
            sourceObjects.Add(item.GUID, item);
        }
        /// <summary>
        /// Throws when no tracked object has the GUID, for example when JSON names a GUID that was
        /// not among the saved objects.
        /// </summary>
        private object GetSourceObject(string guid)
        {
            object item;
            if (sourceObjects.TryGetValue(guid, out item) == false)
            {
                throw new InvalidOperationException($"Source object with GUID {guid} not found.");
            }
            return item;
        }
        private string GetOwnerItemName(IGuid owner, string itemName, bool genGuids = false)
        {
            return $"{GetGUID(owner, genGuids)}.{itemName}";
        }

        /// <summary>
        /// With genGuids an empty GUID is replaced with a generated one, which changes the item
        /// itself; without it, an empty GUID throws.
        /// </summary>
        private string GetGUID(IGuid item, bool genGuids)
        {
            if (string.IsNullOrEmpty(item.GUID))
            {
                if (genGuids)
                {
                    item.SetGuid(NextGeneratedGUID);
                }
                else
                {
                    throw new InvalidOperationException($"GUID on serialized item failed IsNullOrEmpty check. Did you forget mark it for serialization?");
                }
            }
            return item.GUID;
        }
        #region Save/Load

        /// <summary>
        /// Serializable wrapper around an object, containing serialization/deserialization functions
        /// </summary>
        private class SerializedReference
        {
            [JsonSerialized]
            private object sourceObject;
            public object SourceObject => sourceObject;
            [JsonSerialized]
            private string zenvoriaSerializedDataString;
            [JsonSerialized]
            private string zenvoriaSerializedType;
            public SerializedReference(object sourceObject)
            {
                this.sourceObject = sourceObject;
            }
            public SerializedReference()
            { }
            public void Serialize()
            {
                if (SourceObject == null)
                {
                    throw new InvalidOperationException($"SourceObject is null");
                }
                Type sourceType = sourceObject.GetType();
                // Types with an ZENVORIA contract are written as bytes. Any other type is left in
                // sourceObject for fastJSON to write as part of the JSON.
                if (Serialization.Serializer.HasContract(sourceType))
                {
                    // Only the concrete runtime type is serialized and later rebuilt from its
                    // stored name, so an abstract runtime type is rejected.
                    if (sourceType.IsAbstract)
                    {
                        throw new InvalidOperationException($"Type of {sourceType.Name} is abstract.");
                    }
                    zenvoriaSerializedType = sourceType.AssemblyQualifiedName;
                    byte[] data = Serialization.Serializer.Serialize(sourceObject, sourceType, Serialization.SerializationTarget.SaveGame, Serialization.TargetMaskOperation.HAS_ANY);
                    zenvoriaSerializedDataString = Convert.ToBase64String(data);
                    if (string.IsNullOrEmpty(zenvoriaSerializedDataString))
                    {
                        throw new Exception($"zenvoriaSerializedDataString is null or empty. no data was serialized for: {sourceType.Name}");
                    }
                    // Clearing the object keeps fastJSON from writing it a second time next to its
                    // bytes.
                    sourceObject = null;
                }
                else
                {
                    zenvoriaSerializedDataString = null;
                }
            }

            public void Deserialize()
            {
                // An empty data string means the object was written by fastJSON, so it must
                // already be in sourceObject after the container was read.
                if (string.IsNullOrEmpty(zenvoriaSerializedDataString))
                {
                    if (sourceObject == null)
                    {
                        throw new InvalidOperationException($"sourceObject is null after FromJSON");
                    }
                }
                else
                {
                    if (zenvoriaSerializedType == null)
                    {
                        throw new Exception($"data is missing zenvoriaSerializedType");
                    }
                    // Rebuilds the type from its assembly-qualified name. The type must still have
                    // a contract, and the decoded bytes must produce a non-null object.
                    Type sourceType = Type.GetType(zenvoriaSerializedType);
                    if (Serialization.Serializer.HasContract(sourceType) == false)
                    {
                        throw new InvalidOperationException($"Previously serialized type {sourceType.Name} no longer has contract");
                    }
                    sourceObject = Serialization.Serializer.Deserialize(Convert.FromBase64String(zenvoriaSerializedDataString), sourceType, Serialization.SerializationTarget.SaveGame, Serialization.TargetMaskOperation.HAS_ANY);
                    if (sourceObject == null)
                    {
                        throw new InvalidOperationException($"Deserialized data is NULL.");
                    }
                    // Clears the byte fields after a successful decode, so only the rebuilt object
                    // remains.
                    zenvoriaSerializedDataString = null;
                    zenvoriaSerializedType = null;
                }
            }
        }

        /// <summary>
        /// Wraps every tracked object and serializes it before the container is written. The
        /// finally block drops the wrappers even if one of them throws, so a failed save leaves no
        /// partial list behind.
        /// </summary>
        public string ToJSON()
        {
            try
            {
                serializedRefernces = new List<SerializedReference>(sourceObjects.Count);
                foreach (KeyValuePair<string, object> item in sourceObjects)
                {
                    var serializedItem = new SerializedReference(item.Value);
                    serializedItem.Serialize();
                    serializedRefernces.Add(serializedItem);
                }
                return ZENVORIA.Util.JSONSerializationUtility.ToJSON(this);
            }
            finally
            {
                serializedRefernces = null;
            }
        }

        /// <summary>
        /// Reads the container's fields, then rebuilds sourceObjects from the deserialized
        /// references. Because genGuids is false here, every object must carry its saved GUID, and
        /// each must implement IGuid or the cast throws.
        /// </summary>
        public void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON(this, json);
            try
            {
                sourceObjects.Clear();
                foreach (SerializedReference si in serializedRefernces)
                {
                    si.Deserialize();
                    IGuid sourceObject = (IGuid)si.SourceObject;
                    AddSourceObject(sourceObject, false);
                }
            }
            finally
            {
                serializedRefernces = null;
            }
        }
        /// <summary>
        /// Convenience method that creates an empty container and loads it from JSON in one call.
        /// </summary>
        public static SerializableReferenceContainerJSON CreateFromJSON(string json)
        {
            var item = new SerializableReferenceContainerJSON();
            item.FromJSON(json);
            return item;
        }

        #endregion


        public string GenerateJSONTemplate()
        {
            throw new NotImplementedException();
        }
    }
}
