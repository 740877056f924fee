////SerializableReferenceContainer.cs

using System;
using System.Collections.Generic;
using BattleTech;
using BattleTech.Data;
using BattleTech.Serialization;
using fastJSON;
using ZENVORIA;
using ZENVORIA.Logging;
using ZENVORIA.Util;

namespace BattleTech.Save.Test
{
    using Serialization = ZENVORIA.Util.Serialization;

    /// <summary>
    /// A SerializableReferenceContainer manages the serialization of arbitray references within a BT Save Game. In the save file
    /// this data is preceded by a guid so that it can be found as a reference from other serialized objects.
    /// 
    /// When serializing a SerializableReferenceContainer, only the references as stored. You must use Begin/End methods to let the container itself
    /// serialize its data into a common, virtual file system, which is then added to the save. When deserializing a SerializableReferenceContainer, Load
    /// will deserialize all of its references.
    ///
    /// Reference data is serialized by Begin/End methods built on top of the generic Save/Load Serialization and storing the source data in a byte array.
    /// 
    /// References currently supported include: SerializedReference[]. See below for reference support.
    ///
    /// Every Item Keeps track of serializedData/serializedType/sourceObject.
    /// 
    /// On the Load/LoadComplete buildout methods a sourceObject will be constructed.
    /// 
    /// LoadComplete will go through each SerializedReference and invoke Deserialize, which sets sourceObject to a deserialized instance of serializedData/serializedType
    /// 
    /// Dependencies will be then loaded before letting the combat proceed
    ///
    /// A note on generation of GUIDs: Currently, because you are passing an ZENVORIA.Util.IGuid object to the container, it is assumed that you would like to generate
    /// GUIDs when you AddItem otherwise you have to use AddSourceObject in order to mark an object as serializable by-hand.
    /// </summary>
    public class SerializableReferenceContainer: ISaveable, IGuid
    {
        [NonSerialized]
        [JsonIgnore]
        private static readonly ILog logger = Logger.GetLogger("SerializableReferenceContainer");


        ////////////////////////////////////////
        // Static Guid tracking preservation
        ////////////////////////////////////////
        private static uint nextID = 0;

        /// <summary>
        /// Post-increment: returns the current value, then advances the counter shared by every
        /// container. Example: with nextID at 5, reading NextID yields 5 and leaves nextID at 6.
        /// </summary>
        private static uint NextID
        {
            get
            {
                return nextID++;
            }
        }

        /// <summary>
        /// Returns the value the next generated GUID will use, without advancing the counter.
        /// </summary>
        public static uint GetCurrentRefID()
        {
            return nextID;
        }

        /// <summary>
        /// Only ever moves the shared counter forward, so IDs already handed out in this session
        /// are not reused. Example: with nextID at 10, a loaded value of 7 leaves it at 10 and a
        /// loaded value of 12 sets it to 12.
        /// </summary>
        public static void SetCurrentRefID(uint LoadedRefID)
        {
            if (SerializableReferenceContainer.nextID > LoadedRefID)
            {
                return;
            }
            SerializableReferenceContainer.nextID = LoadedRefID;
        }


        ////////////////////////////////////////
        // SRC-Level Serialization
        ////////////////////////////////////////
        private string NextGeneratedGUID
        {
            get
            {
                string owningGuid = this.GUID;
                if (string.IsNullOrEmpty(owningGuid))
                {
                    owningGuid = GUID_UNINITIALIZED;
                }

                // Example: a container whose GUID is "abc" with nextID at 5 produces
                // "SRC<abc>_AG_5". An unset container GUID gives "SRC<GUID-UNINITIALIZED>_AG_5".
                return string.Format("SRC<{0}>_AG_{1}", owningGuid, NextID);
            }
        }

        private SerializedReference[] serializedReferences;

        private string guid;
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

        public SerializableReferenceContainer()
        {
        }

        public SerializableReferenceContainer(string guid)
        {
            this.guid = guid;
        }

        ////////////////////////////////////////
        // Item Serialization
        ////////////////////////////////////////
        private Dictionary<string, object> sourceObjects = new Dictionary<string, object>();                    // Stores all interfaces that are to be
                                                                                                                // serialized into pool/containers
        private Dictionary<string, string> singleObjectReferences = new Dictionary<string, string>();           // Stores itemName -> IGuidKey reference combos
        private Dictionary<string, List<string>> listReferences = new Dictionary<string, List<string>>();       // Stores ListName -> GuidKeys reference combon0o3

        /// <summary>
        /// The members are written as their byte values (0, 1, 2), so their order is part of the
        /// save format; reordering them changes how existing saves are read.
        /// </summary>
        private enum DictionaryKey : byte { EMPTY_CANT_DEDUCE_KEY, INT, STRING} // We add a random enum so it's easier to read the save file. EMPTY_CANT_DEDUCE_KEY shouldn't/can't be possible otherwise.
        private Dictionary<string, Dictionary<object, string>> dictionaryReferences = new Dictionary<string, Dictionary<object, string>>();    // Stores DictionaryName -> <Key, GuidKey) reference combos

        /// <summary>
        /// Adde a single item of generic type T to the reference container. This can also generate a GUID. This function internally calls AddSourceObject to manage locally-JSON tracked variables
        /// </summary>
        /// <typeparam name="T">Type of IGuid object to add to serialize</typeparam>
        /// <param name="itemName">A name to reference the item by, so we can deserialize it later without knowing the GUID</param>
        /// <param name="item">The IGUid object to add</param>
        public void AddItem<T>(string itemName, T item) where T: IGuid
        {
            // If this name has already been stored, we have a problem since it's likely that we'll get/set the same item
            if (this.singleObjectReferences.ContainsKey(itemName))
            {
                throw new InvalidOperationException($"Item name '{itemName}' is already tracked.");
            }

            // If the item is null
            //  Add the reference as null
            if (item == null)
            {
                // A null item is stored as a null GUID, and GetItem then returns default(T) for
                // this name.
                this.singleObjectReferences.Add(itemName, null);
                return;
            }
            
            // Add the item to the serialized items collection
            this.AddSourceObject(item, true);

            // Save the named reference to the item
            this.singleObjectReferences.Add(itemName, item.GUID);
        }

        public void AddItem<T>(IGuid owner, string itemName, T item) where T: IGuid
        {
            this.AddItem(this.GetOwnerItemName(owner, itemName, true), item);
        }

        public bool HasItem(string itemName)
        {
            return this.singleObjectReferences.ContainsKey(itemName);
        }

        public bool HasItem(IGuid owner, string itemName)
        {
            return this.singleObjectReferences.ContainsKey(this.GetOwnerItemName(owner, itemName, false));
        }


        /// <summary>
        /// Adds a list of items of generic type T to the reference container. These items may or may not have GUID values and this function handles generation if they are blank. This function internally calls AddSourceObject to manage locally-JSON tracked variables.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="itemListName">The named tracker for the current list, such that we can access it later without knowing GUID</param>
        /// <param name="items"></param>
        public void AddItemList<T>(string itemListName, List<T> items) where T: IGuid
        {
            // If this list already exists, we have a problem since we'll get/set the same context
            if (this.listReferences.ContainsKey(itemListName))
            {
                throw new InvalidOperationException($"Item list name '{itemListName}' is already tracked");
            }

            // If this item is null
            if (items == null)
            {
                // Store the name as a reference tracker but mark its value as - NULL
                this.listReferences[itemListName] = null;
                return;
            }

            // Add each value to the tracker to serialize and create a placeholder with the item GUID
            var listRef = new List<string>(items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                // Get the next item and the name to track by
                var item = items[i];
                
                // If this item is null, tag it as
                if (item == null)
                {
                    // Null entries keep their position as null GUIDs and come back as default(T)
                    // from GetItemList.
                    listRef.Add(null);
                }
                else
                {
                    this.AddSourceObject(item, true);
                    listRef.Add(item.GUID);
                }
            }

            // Save the reference with the reference tag
            this.listReferences[itemListName] = listRef;
        }

        public void AddItemList<T>(IGuid owner, string itemListName, List<T> items) where T: IGuid
        {
            this.AddItemList<T>(this.GetOwnerItemName(owner, itemListName, true), items);
        }

        public bool HasItemList(string itemListName)
        {
            return this.listReferences.ContainsKey(itemListName);
        }

        public bool HasItemList(IGuid owner, string itemListName)
        {
            return this.listReferences.ContainsKey(this.GetOwnerItemName(owner, itemListName, false));
        }

        public void AddItemDictionary<U, V>(string itemDictionaryName, Dictionary<U, V> items) where V: IGuid
        {
            Type keyT = typeof(U);
            // These checks look at the exact type of U, so only int and string keys get through.
            // These are the only key types Save and Load can write.
            if (keyT == typeof(IGuid)) throw new ArgumentException("Key Type of IGuid is not supported!");
            if (keyT != typeof(string) && keyT != typeof(int)) throw new NotImplementedException("Right now, only INT and STRING (serialization stream supported types) have been added!");
            if (this.dictionaryReferences.ContainsKey(itemDictionaryName))
            {
                throw new InvalidOperationException($"Item dictionary name '{itemDictionaryName}' is already tracked");
            }

            if (items == null)
            {
                // Store the name as a reference tracker but mark its value as - NULL
                this.dictionaryReferences.Add(itemDictionaryName, null);
                return;
            }

            // Add each value to the tracker to serialize and create a placeholder with the item GUID
            var itemReferences = new Dictionary<object, string>(items.Count);
            foreach (var kvPair in items)
            {
                var itemKey = kvPair.Key;
                var itemValue = kvPair.Value;

                if (itemValue == null)
                {
                    itemReferences.Add(itemKey, null);
                } else
                {
                    this.AddSourceObject(itemValue, true);
                    itemReferences.Add(itemKey, itemValue.GUID);
                }
            }

            // Save the reference with the reference tag
            this.dictionaryReferences[itemDictionaryName] = itemReferences;
        }

        public void AddItemDictionary<U, V>(IGuid owner, string itemDictionaryName, Dictionary<U, V> items) where V: IGuid
        {
            this.AddItemDictionary<U, V>(this.GetOwnerItemName(owner, itemDictionaryName, true), items);
        }

        public T GetItem<T>(string itemName)
        {
            // Get the reference and make sure it exists
            string guid = null;
            // Throws for a name that was never added, while a name added with a null item returns
            // default(T). The cast below throws InvalidCastException if the stored object is not a
            // T.
            if (!this.singleObjectReferences.TryGetValue(itemName, out guid))
            {
                throw new InvalidOperationException($"Item name '{itemName}' is not tracked.");
            }

            if (string.IsNullOrEmpty(guid))
            {
                return default(T);
            }

            // Get the object and return it
            return (T)this.GetSourceObject(guid);
        }

        public T GetItem<T>(IGuid owner, string itemName)
        {
            return this.GetItem<T>(this.GetOwnerItemName(owner, itemName, false));
        }

        public List<T> GetItemList<T>(string itemListName)
        {
            // Get the list and make sure it exists
            List<string> guidList = null;
            if (!this.listReferences.TryGetValue(itemListName, out guidList))
            {
                throw new InvalidOperationException($"Item list name '{itemListName}' is not tracked.");
            }

            // If no content, return
            if (guidList == null)
            {
                return null;
            }

            // Otherwise, go through each entry and return whatever is found
            var list = new List<T>(guidList.Count);
            foreach (var guid in guidList)
            {
                if (string.IsNullOrEmpty(guid))
                {
                    list.Add(default(T));
                    continue;
                }

                var item = (T)this.GetSourceObject(guid);
                list.Add(item);
            }

            return list;
        }

        public List<T> GetItemList<T>(IGuid owner, string itemListName)
        {
            return this.GetItemList<T>(this.GetOwnerItemName(owner, itemListName, false));
        }

        public Dictionary<U, V> GetItemDictionary<U, V>(string itemDictionaryName)
        {
            if (typeof(U) == typeof(IGuid)) throw new ArgumentException("Key Type of IGuid is not supported!");

            // Get the dictionary and make sure it exists
            Dictionary<object, string> guidDictionary = null;
            if (!this.dictionaryReferences.TryGetValue(itemDictionaryName, out guidDictionary))
            {
                throw new InvalidOperationException($"Item dictionary name '{itemDictionaryName}' is not tracked");
            }

            // If no content, return
            if (guidDictionary == null)
            {
                return null;
            }

            // Otherwise, go through each entry and return whatever is found
            var dict = new Dictionary<U, V>(guidDictionary.Count);
            foreach (var kvp in guidDictionary)
            {
                var guid = kvp.Value;

        
                U newKey;
                if (kvp.Key is U)
                {
                    newKey = (U)kvp.Key;
                }
                else
                {
                    // Keys whose stored type differs from U are converted. For example, a stored
                    // int 3 requested with U of string becomes "3". A conversion that does not
                    // apply throws.
                    newKey = (U)Convert.ChangeType(kvp.Key, typeof(U));

                }

                if (string.IsNullOrEmpty(guid))
                {
                    dict.Add(newKey, default(V));
                    continue;
                }

                var item = (V)this.GetSourceObject(guid);
                dict.Add(newKey, item);
            }

            return dict;
        }

        public Dictionary<U, V> GetItemDictionary<U, V>(IGuid owner, string itemDictionaryName)
        {
            return this.GetItemDictionary<U, V>(this.GetOwnerItemName(owner, itemDictionaryName, false));
        }


        ////////////////////////////////////////
        // Generalized Operation
        ////////////////////////////////////////
        /// <summary>
        /// Reset all operation keys off of this 
        /// </summary>
        /// <param name="type"></param>
        public void ResetOperateOnAllForType(Type type)
        {
            // Keeps only processed keys whose object is not of the given type, so objects of that
            // type are operated on again by the next OperateOnAllSourceObjects call. Keys with no
            // source object are dropped as well.
            HashSet<string> revisedSet = new HashSet<string>();

            // Iterate over the processed keys
            foreach (var key in this.globalProcessedKeys)
            {
                // Get the object for the specified type
                object sourceObject = null;
                this.sourceObjects.TryGetValue(key, out sourceObject);

                // See if there's a type match
                if (sourceObject != null)
                {
                    Type objType = sourceObject.GetType();

                    // If the object types match...
                    if (!type.IsAssignableFrom(objType))
                    {
                        revisedSet.Add(key);
                    }
                }
            }

            this.globalProcessedKeys = revisedSet;
        }
        
        /// <summary>
        /// Reset ALL operations
        /// </summary>
        public void ResetOperateOnAllForAll()
        {
            this.globalProcessedKeys.Clear();
        }

        /// <summary>
        /// Do a single pass over the data manager dependencies
        /// </summary>
        /// <param name="dataManager">The data manager we need to load dependencies for</param>
        /// <param name="loadWeight">The load weight, 0 - don't load anything</param>
        public void RequestDependencies(DataManager dataManager, uint loadWeight)
        {
            // One loader collects every object's requests and is injected once after the loop, so
            // all dependencies go in as a single request at the given load weight.
            DataManager.InjectedDependencyLoadRequest dependencyLoader = new DataManager.InjectedDependencyLoadRequest(dataManager);

            // Do loading things here...
            foreach (var kvp in this.sourceObjects)
            {
                // Visits every source object that implements ILoadDependencies, regardless of
                // globalProcessedKeys.
                this.OperateOnKey<DataManager.ILoadDependencies>(kvp.Key, (iLoadDependencies) =>
                {
                    iLoadDependencies.GatherDependencies(dataManager, dependencyLoader, loadWeight);
                });
            }

            // Inject the dependency loader once it's been populated
            dataManager.InjectDependencyLoader(dependencyLoader, loadWeight);
        }

        public void OperateOnAllSourceObjects<T>(Action<T> operationFunction)
        {
            // Starts from the keys earlier calls already operated on, so those objects are skipped
            // until ResetOperateOnAllForType or ResetOperateOnAllForAll clears them.
            HashSet<string> processedKeys = new HashSet<string>(this.globalProcessedKeys);

            // Make a copy to iterate over since modifying things while we iterate can cause exceptions
            List<string> sourceObjectKeys = new List<string>(this.sourceObjects.Keys.Count);
            // Passes repeat until every source object has been visited, re-reading the keys each
            // pass, so objects the operation itself adds to this container are also reached. Every
            // visited key enters the local set, but only keys whose object matched T enter
            // globalProcessedKeys, so a later call with another type still reaches the rest.
            while (processedKeys.Count != this.sourceObjects.Count)
            {
                sourceObjectKeys.Clear();
                sourceObjectKeys.AddRange(this.sourceObjects.Keys);

                // NOTE: This code removes pre-processed objects so that we don't hit every key -> value for our operateOn tests
                foreach (var key in sourceObjectKeys)
                {
                    if (!processedKeys.Contains(key))
                    {
                        processedKeys.Add(key);
                        if (this.OperateOnKey<T>(key, operationFunction))
                        {
                            // If we did find a match for the specified op type, mark it as processed as we don't want to operate on its keys again
                            this.globalProcessedKeys.Add(key);
                        }
                    }
                }
            }
        }

        private void LogMatchingAlreadyOperatedOn<T>()
        {
            foreach (var key in this.globalProcessedKeys)
            {
                object sourceObject = this.sourceObjects[key];
                Type t = typeof(T);
                Type objType = sourceObject.GetType();
                if (t.IsAssignableFrom(objType))
                {
                    if (this.globalProcessedKeys.Contains(key))
                    {
                        logger.LogWarning($"Key {key} already operated on with type {t.Name}");
                    }
                }
            }
        }

        /// <summary>
        /// Returns false without calling the operation when the object is not assignable to T. The
        /// key must exist in sourceObjects, or the indexer throws KeyNotFoundException.
        /// </summary>
        private bool OperateOnKey<T>(string key,  Action<T> operationFunction)
        {
            object sourceObject = this.sourceObjects[key];
            Type t = typeof(T);
            Type objType = sourceObject.GetType();
            if (!t.IsAssignableFrom(objType))
            {
                return false;
            }

            // NOTE: This should never throw an exception since we do a TYPE_OF check above. If it does, something really weird is going on.
            operationFunction((T)sourceObject);
            return true;
            
        }


        ////////////////////////////////////////
        // General Normalization
        ////////////////////////////////////////
        // Check to see if this reference is already in the set. If it is not, add it as a source object.
        private void AddSourceObject<T>(T item, bool genGuids) where T: IGuid
        {
            var hadGuid = !string.IsNullOrEmpty(item.GUID);
            var guidString = this.GetGUID(item, genGuids);

            object existingObj = null;
            // Adding the same instance a second time is ignored. A different object with the same
            // GUID is logged and dropped, so the first object stays the one every reference
            // resolves to.
            if (this.sourceObjects.TryGetValue(guidString, out existingObj))
            {
                // If the objects are the same instance, that's fine
                if (existingObj == (object)item)
                {
                    return;
                }
                logger.LogError($"Duplicate GUID found in Reference Container: ID = {item.GUID} GenNewGUID = {genGuids} HadGUID = {hadGuid} NewObjType = {item.GetType().ToString()} OldObjType = {existingObj.GetType().ToString()}");
                return;
            }
            // Keyed by item.GUID, which GetGUID has filled in if it was empty.
            this.sourceObjects.Add(item.GUID, item);
        }

        // Look in the object  tracker by the given guid and return the object or fail if none is found
        private object GetSourceObject(string guid)
        {
            object item;
            if (!this.sourceObjects.TryGetValue(guid, out item))
            {
                throw new InvalidOperationException($"Source object with GUID {guid} not found.");
            }
            return item;
        }

        /// <summary>
        /// Builds "ownerGuid.itemName". For example, owner "unit-1" and name "weapons" give
        /// "unit-1.weapons". The Add overloads pass true so the owner gets a GUID. Has and Get pass
        /// false, so an owner without one throws instead of being given a fresh ID that would match
        /// nothing.
        /// </summary>
        private string GetOwnerItemName(IGuid owner, string itemName, bool genGuids)
        {
            return string.Format("{0}.{1}", GetGUID(owner, genGuids), itemName);
        }

        /// <summary>
        /// With genGuids false an empty GUID throws. With true, a GUID is taken from the shared
        /// counter and written onto the item itself.
        /// </summary>
        private string GetGUID(IGuid item, bool genGuids)
        {
            if(string.IsNullOrEmpty(item.GUID))
            {
                if (genGuids) item.SetGuid(this.NextGeneratedGUID);
                else throw new System.InvalidOperationException("GUID on serialized item failed IsNullOrEmpty check. Did you forget mark it for serialization? " + item.GetType().ToString());
            }
            return item.GUID;
        }

        // The processed keys is a way of skipping over already processed source objects. Since source objects might not be of the right type but also could
        // reside in another dictionary, we need to specifically track these things. Without, we might accidentally do extra work.
        // 
        // Example:
        // Consider we have a deduced set of source objects that deserialize to T, COMPONENT_DEF_TYPE, SHIP_MODULE_DEF_TYPE, ...
        // If we iterate over the set as T we can find a set of objects of COMPONENT_DEF_TYPE which isn't necessarily everything but
        // we may still wish to modify them to make sure they are all good to use (for example).
        private HashSet<string> globalProcessedKeys = new HashSet<string>();

        private const string GUID_UNINITIALIZED = "GUID-UNINITIALIZED";


        ////////////////////////////////////////
        // ISaveable functionality
        ////////////////////////////////////////
        // Invoke BeginSave on each serialized reference to serialize both types, BT objects, and JSON object data
        public void BeginSave()
        {
            int i = 0;
            // Must run before Size and Save. Each reference serializes its object here, and the
            // array follows the enumeration order of sourceObjects.
            this.serializedReferences = new SerializedReference[sourceObjects.Count];
            foreach (var kvp in this.sourceObjects)
            {
                var serializedRef = new SerializedReference(kvp.Value);
                serializedRef.BeginSave();
                this.serializedReferences[i] = serializedRef;
                i += 1;
            }
        }

        /// <summary>
        /// Must count exactly the bytes Save writes, in the same structure. It reads
        /// serializedReferences, so BeginSave has to run first. Example: one dictionary named
        /// "apples" with three int keys costs its name string, a count int, one type byte, three
        /// key ints and three value strings.
        /// </summary>
        public int Size()
        {
            int size = Serialization.StorageSpaceString(guid) + Serialization.StorageSpaceArrayNew(this.serializedReferences, false);

            // Serialize single item references
            size += Serialization.STORAGE_SPACE_INT; // SingleObjectReferences.Count
            foreach (var kvp in this.singleObjectReferences)
            {
                size += Serialization.StorageSpaceString(kvp.Key);
                size += Serialization.StorageSpaceString(kvp.Value);
            }

            // Serialize Set Object References
            size += Serialization.STORAGE_SPACE_INT; // List.Count
            // One count int per list, which Save writes before that list's entries.
            size += Serialization.STORAGE_SPACE_INT * this.listReferences.Count; // we need to write an int for the size of each list in this.listReferences
            foreach (var kvp in this.listReferences)
            {
                size += Serialization.StorageSpaceString(kvp.Key);
                foreach (var item in kvp.Value ?? new List<string>())
                {
                    size += Serialization.StorageSpaceString(item);
                }
            }

            // Serialize Dictionaries (key, value) nested structures
            size += Serialization.STORAGE_SPACE_INT; // dictionaryReference.Count
            size += Serialization.STORAGE_SPACE_INT * this.dictionaryReferences.Count;  // for each of the entries, we store a dictionary of KeyValuePaires we need to keep List.Count for each
            // Matches Save writing exactly one type byte per dictionary: up front when it is
            // empty, or before its first entry otherwise.
            size += Serialization.STORAGE_SPACE_BYTE * this.dictionaryReferences.Count; // we need to store only 1 key type BYTE for each set of <Key,Value> pairs
            foreach (var kvp in this.dictionaryReferences)
            {
                size += Serialization.StorageSpaceString(kvp.Key); // Write the key for the dictionary (e.g. "apples")
                var dict = kvp.Value ?? new Dictionary<object, string>();

                // The entry count Save writes for this dictionary.
                size += Serialization.STORAGE_SPACE_INT; // StorageSpaceDictionary(dict) for each entry in the dictionaryReferences
                
                // We begin by tracking the EMPTY type
                var dictKeyType = DictionaryKey.EMPTY_CANT_DEDUCE_KEY;
                // For each <key, value> pair, i.e. (1, 'Guid-1')
                foreach (var innerKvp in dict)
                {
                    var key = innerKvp.Key;
                    // Do a single check on the key type
                    if (dictKeyType == DictionaryKey.EMPTY_CANT_DEDUCE_KEY)
                    {
                        // If we reach this, field keys are uninitalized

                        // Get the type for this kvp. Inside this set, we don't support changing key types
                        var type = key.GetType();
                        if (type.Equals(typeof(int)))
                        {
                            dictKeyType = DictionaryKey.INT;
                            // we only need size once per dictionary, so we can move it out of the loop
                            size += Serialization.STORAGE_SPACE_INT * dict.Count;
                        }
                        else if (type.Equals(typeof(string)))
                        {
                            dictKeyType = DictionaryKey.STRING;
                        }

                        // if we couldn't deduce the key type, we don't know what to do with the json/fastBin hybrid format
                        else
                        {
                            throw new InvalidOperationException("An unsupported key type was added");
                        }
                    }

                    // Strings require serializing a string length + the string every time since their size may vary since ints are all the same bit-size (32 bits)
                    if (dictKeyType == DictionaryKey.STRING)
                    {
                        string stringKey = (string)key;
                        size += Serialization.StorageSpaceString(stringKey);
                    }

                    // String we've already guaranteed visit an int/string
                    // value always stays uniform as string for our dictionaries
                    size += Serialization.StorageSpaceString(innerKvp.Value); 
                }
            }

            return size;
        }

        public bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// Writes, in order, the container GUID, the serialized references, then the single, list
        /// and dictionary references. Load reads them back in exactly this order.
        /// serializedReferences is cleared after writing, so BeginSave must run again before the
        /// next Size or Save.
        /// </summary>
        public void Save(SerializationStream stream)
        {
            // Write our guid first since it's our top level identifier for this container
            stream.PutString(GUID);
            
            // Since serializedReferences contains both type data and byte encoded payload, we serialize it all in this batch
            // serializedReferences should never be NULL since we unconditionally apply BeginSave to all source objects
            stream.PutArrayNew(this.serializedReferences, false);


            //
            // Null out the data passed to the actual stream to save memory afterwards
            //
            serializedReferences = null;

            // Serialize single item references
            stream.PutInt(this.singleObjectReferences.Count);
            foreach (var kvp in this.singleObjectReferences)
            {
                stream.PutString(kvp.Key);
                stream.PutString(kvp.Value);
            }

            // Serialize Set Object References
            stream.PutInt(this.listReferences.Count);
            foreach (var kvp in this.listReferences)
            {
                var reference = kvp.Value ?? new List<string>();

                // Write the list name
                stream.PutString(kvp.Key);

                // Write the number of elements in the list to follow
                stream.PutInt(reference.Count);

                // For each of the entries in the list
                foreach (var item in reference)
                {
                    // Serialize the reference by GUID
                    stream.PutString(item);
                }
            }

            // Serialize Dictionaries (key, value) nested structures
            stream.PutInt(this.dictionaryReferences.Count);
            // Each dictionary is written as its name, its entry count, one key-type byte, then a
            // key and a GUID string per entry.
            foreach (var kvp in this.dictionaryReferences)
            {
                var dict = kvp.Value ?? new Dictionary<object, string>();
                var dictType = DictionaryKey.EMPTY_CANT_DEDUCE_KEY;

                stream.PutString(kvp.Key);
                stream.PutInt(dict.Count);

                // We're going to manually serialize each type individually since it allows us to track more info about it and optimize the
                // space it uses as well as provide a user-readable format that works reasonably with the existing serialization things
                if (dict.Count < 1)
                {
                    stream.PutByte((byte)dictType);
                } 

                // Serialize the entry
                foreach (var innerKvp in dict)
                {
                    var key = innerKvp.Key;
                    // Do a single check on the key type
                    if (dictType == DictionaryKey.EMPTY_CANT_DEDUCE_KEY)
                    {
                        // If we reach this, field keys are uninitalized

                        // Get the type for this kvp. Inside this set, we don't support changing key types
                        var type = key.GetType();
                        // The first key fixes the key type for the whole dictionary, and later
                        // keys are cast to it.
                        if (type.Equals(typeof(int)))
                        {
                            dictType = DictionaryKey.INT;
                        }
                        else if (type.Equals(typeof(string)))
                        {
                            dictType = DictionaryKey.STRING;
                        }

                        // if we couldn't deduce the key type, we don't know what to do with the json/fastBin hybrid format
                        else
                        {
                            throw new InvalidOperationException("An unsupported key type was added");
                        }

                        // We only really need to serialize the key type a single time
                        // The 1st indexing cost should add records of strlen(dict.Key) + Serialiation.STORAGE_SPACE_INT (32-bits) + 1...now
                        // the 2nd indexing cost should add records of strlen(newDict.Key) + 1
                        stream.PutByte((byte)dictType);
                    }

                    if (dictType == DictionaryKey.STRING)
                    {
                        string stringKey = (string)key;
                        stream.PutString(stringKey);
                    } else if (dictType == DictionaryKey.INT)
                    {
                        // ZENVORIA Caters this method specifically for ints...so we can enforce casting it
                        int intKey = (int)key;
                        stream.PutInt(intKey);
                    } else
                    {
                        throw new InvalidOperationException("An unsupported key type was added");
                    }

                    // We know that the value will be serialized as a string since our values are all type IGUID
                    // which can just store a regular string.
                    stream.PutString(innerKvp.Value);
                }
            }
        }

        /// <summary>
        /// Each collection is cleared before it is refilled from the stream, so anything added
        /// before loading is discarded. Every reference is rebuilt into its object here, so
        /// LoadComplete has nothing left to do.
        /// </summary>
        public void Load(SerializationStream stream)
        {
            this.SetGuid(stream.GetString());

            // The reference array is read back as an int count followed by each reference.
            var numSerializedReferences = stream.GetInt();
            this.sourceObjects.Clear();
            for (int i = 0; i < numSerializedReferences; i++)
            {
                var serializedRef = new SerializedReference();
                serializedRef.Load(stream);

                // Completing serialization will attempt to invoke BT Serializer on the serialized reference and produce an object
                serializedRef.LoadComplete();

                // Add the source object since we know at this point it should have been created. DestroyedReferences can effect this, however
                IGuid item = (IGuid)serializedRef.SourceObject;
                // Loaded objects must already carry a GUID from their serialized data. Passing
                // false makes a missing one throw rather than generating a new ID that no stored
                // reference would match.
                this.AddSourceObject(item, false);
            }


            var numSingleObjectReferences = stream.GetInt();
            this.singleObjectReferences.Clear();
            for (int i = 0; i < numSingleObjectReferences; i++)
            {
                var itemName = stream.GetString();
                var referenceGuid = stream.GetString();
                this.singleObjectReferences.Add(itemName, referenceGuid);
            }

            var numListReferences = stream.GetInt();
            this.listReferences.Clear();
            for (int i = 0; i < numListReferences; i++)
            {
                // Read in the name and removence count for this list type
                var itemListName = stream.GetString();
                var sizeOfList = stream.GetInt();

                List<string> items = new List<string>(sizeOfList);
                for (int j = 0; j < sizeOfList; j++)
                {
                    // Read in each entry and add to the list pool
                    string item = stream.GetString();
                    items.Add(item);
                }

                // Add the list pool to the lists
                this.listReferences.Add(itemListName, items);
            }

            var numDictionaryReferences = stream.GetInt();
            this.dictionaryReferences.Clear();

            for (int i = 0; i < numDictionaryReferences; i++)
            {
                // Read in the name and removence count for this list type
                var itemDictionaryName = stream.GetString();
                var numEntries = stream.GetInt();

                // We read back a type flag that tells us what keys we're expecting to get back from the dictionary object
                DictionaryKey dictType = (DictionaryKey)stream.GetByte();

                Dictionary<object, string> members = new Dictionary<object, string>(numEntries);
                for (int j = 0; j < numEntries; j++)
                {
                    object key;
                    // Read in the object key using some indeterminate method, inferring the type written
                    if (dictType == DictionaryKey.INT)
                    {
                        // Int keys are stored boxed as int, so GetItemDictionary with U of int
                        // takes the direct cast branch.
                        key = stream.GetInt();
                    } else if(dictType == DictionaryKey.STRING)
                    {
                        key = stream.GetString();
                    } else
                    {
                        throw new InvalidOperationException("loading an unsupported dictionary key type");
                    }
                    // Read the value back as the string name GUID
                    string value = stream.GetString();
                    // Add the dict entry
                    members.Add(key, value);
                }


                // Add the list pool to the lists
                this.dictionaryReferences.Add(itemDictionaryName, members);
            }
        }

        /// <summary>
        /// Empty because Load has already rebuilt every object through each reference's
        /// LoadComplete.
        /// </summary>
        public void LoadComplete()
        {
            // Empty on purpose
        }

        private class SerializedReference : ISaveable
        {
            private object sourceObject;
            public object SourceObject
            {
                get
                {
                    return this.sourceObject;
                }
            }

            public SerializedReference(object sourceObject)
            {
                this.sourceObject = sourceObject;
            }

            public SerializedReference()
            {
            }

            // Serialize the source object into a JSON string (utf8 encoded byte array) and write the type name
            private void Serialize()
            {
                if (this.SourceObject == null)
                {
                    throw new InvalidOperationException($"SourceObject is null");
                }

                var type = this.sourceObject.GetType();
                // Only types with a serializer contract are written. For other types
                // serializedData and serializedType stay null, and a reference loaded with neither
                // data nor an object throws in Deserialize.
                if (!Serializer.HasContract(type))
                {
                    this.serializedData = null;
                    return;
                }

                if (type.IsAbstract)
                {
                    throw new InvalidOperationException($"Type of {type.Name} is abstract.");
                }
                // Save the fully qualified object name of the source object since generic methods (T) have no knowledge of type
                this.serializedType = type.AssemblyQualifiedName;
                // The type name is stored first so Deserialize can rebuild the concrete type
                // without knowing T.
                this.serializedData = Serializer.Serialize(this.sourceObject, type, SerializationTarget.SaveGame, TargetMaskOperation.HAS_ANY);
                
                if (this.serializedData == null)
                {
                    throw new Exception($"serializedData is null. no data was serialized for: {type.Name}");
                }

                // NOTE: Don't combine contentless IGuid subclasses. Doing so causes references to be merged and it's very hard to
                // track down when that happens.

                // Null out sourceObject here to avoid serializing it in multiple places
                this.sourceObject = null;
            }

            // Invoke the BT Serializer to Deserialize the input data stream to the an IGuid source object
            private void Deserialize()
            {
                // If we have no serialized data set, we can just pass back the null data source
                if (this.serializedData == null)
                {
                    if (this.sourceObject == null)
                    {
                        throw new InvalidOperationException($"sourceObject is null after FromJSON");
                    }
                    return;
                }


                // If we have serialized data
                if (this.serializedType == null)
                {
                    throw new Exception($"data is missing zenvoriaSerializedType");
                }
                // Resolves the assembly-qualified name written in Serialize, so the type must
                // still exist under that name.
                var objType = Type.GetType(this.serializedType);

                if (!Serializer.HasContract(objType))
                {
                    throw new InvalidOperationException($"Previously serialized type {objType.Name} no longer has contract");
                }

                var serializedObject = Serializer.Deserialize(this.serializedData, objType, SerializationTarget.SaveGame, TargetMaskOperation.HAS_ANY);
                if (serializedObject == null)
                {
                    throw new InvalidOperationException($"Deserialized data is NULL.");
                }

                // Data and type name are cleared once the object is built, so only the object
                // remains.
                this.sourceObject = serializedObject;
                this.serializedData = null;
                this.serializedType = null;
            }

            // The two objects we serialize are the byte-array source data and the type name of the object encoded within them.
            private byte[] serializedData;
            private string serializedType;


            ////////////////////////////////////////
            // ISaveable functionality
            ////////////////////////////////////////
            // Invoke BT Serializer to serialize the data passed in this constructor since we can't add stream to ISaveable
            public void BeginSave()
            {
                // Serialize the byte[] data + it's type in a separate methodd
                this.Serialize();
            }

            public int Size()
            {
                return Serialization.StorageSpaceByteArray(this.serializedData) + Serialization.StorageSpaceString(this.serializedType);
            }

            /// <summary>
            /// Always true, so the container's save method writes every reference.
            /// </summary>
            public bool ShouldSave()
            {
                return true;
            }

            public void Save(SerializationStream stream)
            {
                // Writes the type, then the data; Load reads them back in this order.
                stream.PutString(serializedType);
                stream.PutByteArray(serializedData);
            }

            public void Load(SerializationStream stream)
            {
                serializedType = stream.GetString();
                serializedData = stream.GetByteArray();
            }

            /// <summary>
            /// Must follow Load, since it turns the bytes read there into the object.
            /// </summary>
            public void LoadComplete()
            {
                // Invoke deserialize to create a sourceObject
                this.Deserialize();
            }
        }

    }
}
