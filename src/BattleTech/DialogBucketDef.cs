/*
 * Turns a list of conversation IDs into ConversationContent objects loaded through a data manager.
 * GatherDependencies stores the data manager, requests each nonempty ID as a ConversationContent
 * resource and registers RefreshConversationContents to run when the load finishes.
 * DependenciesLoaded then checks readiness by comparing the resolved conversations with the
 * nonempty IDs. Binary Save/Load and FromJSON persist only the identifier and the IDs, then
 * rebuild contents through RefreshConversationContents, which does nothing until a data manager is
 * set. ContractInitialize passes the combat state down to each resolved conversation, and
 * GetRandomConvo picks one of them.
 */
using System;
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.Serialization;
using fastJSON;
using ZENVORIA.Data;
using ZENVORIA.Extensions;
using ZENVORIA.Logging;
using ZENVORIA.Text;
using ZENVORIA.Util;

namespace BattleTech
{
    [Serializable]
    [SerializableContract("DialogBucketDef")]
    public class DialogBucketDef : ISaveable, IJsonTemplated, DataManager.ILoadDependencies
    {
        /// <summary>
        /// The parameterless constructor always sets a generated name; the two-argument constructor
        /// only does so when the given one is null or empty.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public string identifier;

        /// <summary>
        /// IDs of ConversationContent resources; empty entries are skipped when requesting and
        /// resolving, while a repeated entry makes RefreshConversationContents throw.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public string[] DialogueContentIDs;

        /// <summary>
        /// Resolved conversations, rebuilt from DialogueContentIDs and never written to JSON; they
        /// can number fewer than the IDs when a lookup fails.
        /// </summary>
        [NonSerialized, JsonIgnore]
        public List<ConversationContent> contents = null;

        private CombatGameState combat;

        private const BattleTechResourceType conversationContentResourceType =
            BattleTechResourceType.ConversationContent;

        #region Constructors

        public DialogBucketDef()
        {
            // Neither DialogueContentIDs nor contents has a non-null initializer, so both checks
            // below always pass in this constructor.
            this.identifier = "DialogBucketDef " + TextRandomizer.GetRandomMilName();

            if (this.DialogueContentIDs == null)
            {
                this.DialogueContentIDs = new string[0];
            }

            if (this.contents == null)
            {
                this.contents = new List<ConversationContent>();
            }
        }

        public DialogBucketDef(string identifier, string[] DialogueContentIDs)
        {
            this.identifier = identifier;
            // The caller's array is stored as it is; unlike the parameterless constructor, a null
            // array stays null here.
            this.DialogueContentIDs = DialogueContentIDs;

            if (string.IsNullOrEmpty(identifier))
            {
                this.identifier = "DialogBucketDef " + TextRandomizer.GetRandomMilName();
            }

            if (this.contents == null)
            {
                this.contents = new List<ConversationContent>();
            }
        }

        #endregion

        /// <summary>
        /// Resolves each nonempty ID from the data manager's ConversationDefs and appends it unless
        /// a conversation with that identifier is already in contents, so repeated calls only add
        /// what is still missing. IDs the manager does not hold are skipped without any message. It
        /// runs as the dependency load-complete callback and after Load and FromJSON.
        /// </summary>
        public void RefreshConversationContents()
        {
            // With no data manager yet (before GatherDependencies or the DataManager setter),
            // contents is left as it is.
            if (dataManager == null)
            {
                return;
            }

            // The duplicate check runs before anything is added: IDs {"a","b","a"} throw on the
            // second "a" and contents stays unchanged. Two empty entries also count as duplicates
            // here.
            HashSet<string> seenIds = new HashSet<string>();
            foreach (string content in this.DialogueContentIDs)
            {
                if (!seenIds.Add(content))
                {
                    throw new IndexOutOfRangeException(string.Format(
                        "DialogueBucketDef {0} had duplicate DialogueContentIDs: {1}",
                        this.identifier,
                        content));
                }
            }

            for (int i = 0; i < this.DialogueContentIDs.Length; i++)
            {
                if (!string.IsNullOrEmpty(this.DialogueContentIDs[i]))
                {
                    bool alreadyLoaded = false;
                    // Linear search by identifier through the already resolved conversations,
                    // which keeps repeated refreshes from adding the same conversation twice.
                    for (int j = 0; j < this.contents.Count; j++)
                    {
                        if (this.contents[j].identifier == this.DialogueContentIDs[i])
                        {
                            alreadyLoaded = true;
                            break;
                        }
                    }

                    if (!alreadyLoaded)
                    {
                        ConversationContent conversation = null;
                        if (this.dataManager.ConversationDefs.TryGet(this.DialogueContentIDs[i], out conversation))
                        {
                            this.contents.Add(conversation);
                        }
                    }
                }
            }
        }

        #region Loading

        /// <summary>
        /// Only conversations already in contents are initialized, so RefreshConversationContents
        /// must have resolved them before this call.
        /// </summary>
        public void ContractInitialize(CombatGameState combat)
        {
            this.combat = combat;

            foreach (ConversationContent conversation in contents)
            {
                conversation.ContractInitialize(this.combat);
            }
        }

        public ConversationContent GetRandomConvo()
        {
            // The int overload of Range excludes the upper bound, so i lies in [0, Count). With an
            // empty list Range returns 0 and the indexer throws ArgumentOutOfRangeException.
            int i = UnityEngine.Random.Range(0, this.contents.Count);

            return this.contents[i];
        }
        #endregion

        #region ISaveable Implementation

        public bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// Has to match Save exactly: one string for the identifier, one int for the count, then
        /// one string per ID.
        /// </summary>
        public virtual int Size()
        {
            int size = 0;

            size += ZENVORIA.Util.Serialization.StorageSpaceString(this.identifier);
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT; // DialogueContentIDs.Length

            for (int i = 0; i < this.DialogueContentIDs.Length; i++)
            {
                size += ZENVORIA.Util.Serialization.StorageSpaceString(this.DialogueContentIDs[i]);
            }

            return size;
        }

        public virtual void Save(SerializationStream stream)
        {
            stream.PutString(this.identifier);
            stream.PutInt(this.DialogueContentIDs.Length);

            for (int i = 0; i < this.DialogueContentIDs.Length; i++)
            {
                stream.PutString(this.DialogueContentIDs[i]);
            }
        }

        /// <summary>
        /// Reads in the same order Save writes: identifier, count, then that many ID strings.
        /// </summary>
        public virtual void Load(SerializationStream stream)
        {
            this.identifier = stream.GetString();

            int numConversationContentIDs = stream.GetInt();
            this.DialogueContentIDs = new string[numConversationContentIDs];
            for (int i = 0; i < numConversationContentIDs; i++)
            {
                this.DialogueContentIDs[i] = stream.GetString();
            }

            // Resolved conversations from before the load are dropped. They come back from the new
            // IDs only when a data manager is already set.
            this.contents = new List<ConversationContent>();
            RefreshConversationContents();
        }

        #endregion


        public void LoadComplete()
        {

        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public void FromJSON(string json)
        {
            // Starting from an empty list and restoring one if deserialization leaves it null
            // keeps contents non-null for the refresh below.
            this.contents = new List<ConversationContent>();
            JSONSerializationUtility.FromJSON(this, json);
            if (this.contents == null)
            {
                this.contents = new List<ConversationContent>();
            }
            RefreshConversationContents();
        }

        /// <summary>
        /// The template carries one empty ID, which resolution, dependency requests and
        /// DependenciesLoaded all skip.
        /// </summary>
        public string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<DialogBucketDef>(new DialogBucketDef("DialogBucketDefTemplate",
                new string[] { string.Empty }));
        }

        #region Debug

        /// <summary>
        /// Gathers entries from resolved conversations only; an ID that did not resolve adds
        /// nothing.
        /// </summary>
        internal IEnumerable<EncounterObjectValidationEntry> Validate(EncounterObjectGameLogic encounterObject,
            string containingObjectName, Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            List<EncounterObjectValidationEntry> test = new List<EncounterObjectValidationEntry>();
            for (int index = 0; index < this.contents.Count; index++)
            {
                test.AddRange(this.contents[index].Validate(encounterObject, containingObjectName, encounterObjectDict));
            }

            return test;
        }

        #endregion

        [JsonIgnore]
        private BattleTech.Data.DataManager dataManager;

        public DataManager DataManager {
            get => dataManager;
            set => dataManager = value;
        }

        /// <summary>
        /// Ready when contents holds at least as many entries as there are nonempty IDs and none of
        /// them is null; loadWeight is not used. For example, IDs {"a","","b"} expect 2, so a
        /// single resolved conversation returns false.
        /// </summary>
        public bool DependenciesLoaded(uint loadWeight)
        {
            // With no IDs there is nothing to wait for.
            if (DialogueContentIDs.Length < 1)
            {
                return true;
            }

            int expectedCount = 0;
            for (int i = 0; i < DialogueContentIDs.Length; i++)
            {
                if (!string.IsNullOrEmpty(DialogueContentIDs[i]))
                {
                    expectedCount += 1;
                }
            }
            
            if (contents.Count < expectedCount)
            {
                return false;
            }

            for (int i = 0; i < contents.Count; i++)
            {
                if (contents[i] == null)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The data manager stored here is what later lets RefreshConversationContents resolve
        /// anything. Registering the callback after the requests ensures resolution runs once those
        /// resources have loaded.
        /// </summary>
        public void GatherDependencies(
            DataManager dataManager,
            BattleTech.Data.DataManager.DependencyLoadRequest dependencyLoad,
            uint activeRequestWeight)
        {
            this.dataManager = dataManager;
            for (int i = 0; i < DialogueContentIDs.Length; i++)
            {
                if (!string.IsNullOrEmpty(DialogueContentIDs[i]))
                {
                    dependencyLoad.RequestResource(BattleTechResourceType.ConversationContent,
                        DialogueContentIDs[i]);
                }
            }

            dependencyLoad.RegisterLoadCompleteCallback(RefreshConversationContents);
        }
    }
}
