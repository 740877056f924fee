/*
 * Base behaviour for an encounter chunk, a container that forwards validation, registry building,
 * initialization, start, sizing, saving and loading to its direct child encounter objects after
 * doing the base class's own work. startingStatus decides how a chunk begins. ControlledByContract
 * chunks finish themselves and their children at EncounterStart and ignore child objectives, while
 * other statuses start the children normally. A contract override can switch a chunk to Active or,
 * when disabling, ignore its child objectives. startingStatus is copied into serialized fields in
 * BeforeSave, restored in EncounterResume, and also written by Save ahead of the children.
 */
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.Serialization;
using fastJSON;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
    [SerializableContract("EncounterChunkGameLogic")]
    public abstract class EncounterChunkGameLogic : EncounterObjectGameLogic
    {
        /// <summary>
        /// True once BeforeSave has copied startingStatus. EncounterResume restores
        /// serializedStartingStatus only when this is set.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private bool didSerializeStartingStatus;

        [SerializableMember(SerializationTarget.SaveGame)]
        private EncounterObjectStatus serializedStartingStatus = EncounterObjectStatus.Nothing;
        public EncounterObjectStatus startingStatus;
        [HideInInspector] public bool needsToLoadPrefabData;

        [HideInInspector]
        [ContractTemplateExport]
        [SerializableMember(SerializationTarget.All)]
        [ArraySerializationOptions(ArraySerializationOptions.DoNotInstantiate |
                                   ArraySerializationOptions.MatchElements)]
        public EncounterObjectGameLogic[] childEncounterObjectGameLogicList
        {
            // Built anew from the direct children on every read, so methods copy it into a local
            // before looping over it.
            get { return GetDirectChildArray<EncounterObjectGameLogic>(this, false); }
        }

        public override TaggedObjectType Type
        {
            get { return TaggedObjectType.Chunk; }
        }

        public override EncounterObjectStatus? StartingStatus
        {
            get { return startingStatus; }
        }

        [ReadOnly]
        [SerializableMember(SerializationTarget.All)]
        public int version;

        [ReadOnly]
        [SerializableMember(SerializationTarget.All)]
        public int lastVersionApplied;

        [SerializableMember(SerializationTarget.All)]
        public List<string> controlledByContractChunkGroupList = new List<string>();

        [HideInInspector]
        [JsonIgnore]
        public static bool IgnoreReattachReferenceMessage;

        #region Notes

        public string notes;

        #endregion

        /// <summary>
        /// Enabling only sets startingStatus to Active. Disabling leaves startingStatus unchanged
        /// and calls IgnoreObjective on each direct child that is an ObjectiveGameLogic. Deeper
        /// descendants are not visited here.
        /// </summary>
        public void ContractOverrideChunk(bool enableChunk)
        {
            if (enableChunk)
            {
                startingStatus = EncounterObjectStatus.Active;
                return;
            }

            foreach (var childEncounterObject in childEncounterObjectGameLogicList)
            {
                var objective = childEncounterObject as ObjectiveGameLogic;
                if (objective != null)
                {
                    objective.IgnoreObjective();
                }
            }
        }

        protected void UpdateFromPrefabIfNeeded()
        {
        }

        public override List<EncounterObjectValidationEntry> Validate(
            Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            UpdateFromPrefabIfNeeded();

            var result = base.Validate(encounterObjectDict);

            // Only Active, Inactive and ControlledByContract pass this check. Any other value
            // adds one entry for this chunk.
            if (startingStatus != EncounterObjectStatus.Active &&
                startingStatus != EncounterObjectStatus.Inactive &&
                startingStatus != EncounterObjectStatus.ControlledByContract)
            {
                var entry = new EncounterObjectValidationEntry();
                entry.encounterObject = this;
                entry.validationError = string.Format(
                    "Chunk [{0}] has an invalid startingStatus. You must select either Active, Inactive, or ControlledByContract.",
                    name);
                result.Add(entry);
            }

            var childChunkArray = childEncounterObjectGameLogicList;

            // Child entries are appended after this chunk's own entries, so the list reads parent
            // first and then depth first through nested chunks.
            foreach (var childChunk in childChunkArray)
            {
                result.AddRange(childChunk.Validate(encounterObjectDict));
            }

            return result;
        }

        public override void BuildItemRegistry(CombatGameState combat)
        {
            base.BuildItemRegistry(combat);

            foreach (var child in childEncounterObjectGameLogicList)
            {
                child.BuildItemRegistry(combat);
            }
        }


        public override void ContractInitialize()
        {
            LogMessage("ContractInitialize()");
            base.ContractInitialize();

            foreach (var child in childEncounterObjectGameLogicList)
            {
                child.ContractInitialize();
            }
        }


        public override bool ShouldLogUnitData()
        {
            return true;
        }


        public override void EncounterStart()
        {
            base.EncounterStart();

            var childEncounterObjectGameLogicArray = childEncounterObjectGameLogicList;

            // Both Active and Inactive take the else branch. Only ControlledByContract skips
            // starting the children.
            if (startingStatus == EncounterObjectStatus.ControlledByContract)
            {
                // Contract initialized chunks are finished by default
                SetState(EncounterObjectStatus.Finished);

                for (var i = 0; i < childEncounterObjectGameLogicArray.Length; i++)
                {
                    childEncounterObjectGameLogicArray[i].SetState(EncounterObjectStatus.Finished);

                    // Get any objectives in this chunk
                    var objective = childEncounterObjectGameLogicArray[i].GetComponent<ObjectiveGameLogic>();
                    // GetComponent looks at each child's game object, so an objective component is
                    // found even when the child entry itself is another encounter object type.
                    if (objective != null)
                    {
                        objective.IgnoreObjective();
                    }
                }
            }
            else
            {
                // Children start only through this call, after the chunk's own base start.
                for (var i = 0; i < childEncounterObjectGameLogicArray.Length; i++)
                {
                    childEncounterObjectGameLogicArray[i].EncounterStart();
                }
            }
        }


        public override void OnStarting()
        {
            base.OnStarting();
        }

        public override void BeforeSave()
        {
            base.BeforeSave();

            // Records the current value so that a later EncounterResume can put it back.
            didSerializeStartingStatus = true;
            serializedStartingStatus = startingStatus;
        }

        public override void EncounterResume(LoadRequest loadRequest)
        {
            base.EncounterResume(loadRequest);

            // Without a recorded snapshot, startingStatus keeps whatever value it already holds.
            if (!didSerializeStartingStatus)
            {
                return;
            }

            startingStatus = serializedStartingStatus;
        }


        public override void BuildEncounterObjectDictionary(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.BuildEncounterObjectDictionary(encounterObjectDictionary);

            foreach (var child in childEncounterObjectGameLogicList)
            {
                child.BuildEncounterObjectDictionary(encounterObjectDictionary);
            }
        }

        /// <summary>
        /// The dictionary is not read. Only enableChunkFromContract is applied.
        /// </summary>
        public void ApplyContractOverride(ChunkOverride chunkOverride, Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            ContractOverrideChunk(chunkOverride.enableChunkFromContract);
        }

        #region Serialization

        /// <summary>
        /// Must match Save exactly: the base size, the enum, one int for the child count, then each
        /// child's type name string and its own size. For example, two children add one int, two
        /// strings and two child sizes.
        /// </summary>
        public override int Size()
        {
            var numBytes = base.Size();

            numBytes += ZENVORIA.Util.Serialization.StorageSpaceEnum(startingStatus);

            numBytes += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;

            var childEncounterObjectGameLogicArray = childEncounterObjectGameLogicList;

            for (var i = 0; i < childEncounterObjectGameLogicArray.Length; i++)
            {
                numBytes += ZENVORIA.Util.Serialization.StorageSpaceString(childEncounterObjectGameLogicArray[i].typeName);
                numBytes += childEncounterObjectGameLogicArray[i].Size();
            }

            return numBytes;
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            // Inactive chunks stop inheriting state from their parent. The flag changes before
            // base.Save runs.
            if (startingStatus == EncounterObjectStatus.Inactive)
            {
                inheritStateFromParent = false;
            }

            base.Save(stream);

            stream.PutEnum(startingStatus);

            var childEncounterObjectGameLogicArray = childEncounterObjectGameLogicList;

            // The count is written before the children so that Load knows how many entries follow.
            stream.PutInt(childEncounterObjectGameLogicArray.Length);

            for (var i = 0; i < childEncounterObjectGameLogicArray.Length; i++)
            {
                stream.PutString(childEncounterObjectGameLogicArray[i].typeName);
                childEncounterObjectGameLogicArray[i].Save(stream);
            }
        }


        public override void Load(SerializationStream stream)
        {
            base.Load(stream);

            startingStatus = stream.GetEnum<EncounterObjectStatus>();

            // Each stored type name is read and discarded, and children are matched to the
            // existing array by index. The chunk therefore needs at least numChildren direct
            // children, in the same order as when it was saved.
            var numChildren = stream.GetInt();
            var childEncounterObjectGameLogicArray = childEncounterObjectGameLogicList;
            for (var i = 0; i < numChildren; i++)
            {
                stream.GetString();
                childEncounterObjectGameLogicArray[i].Load(stream);
            }
        }
        #endregion

    }
}
