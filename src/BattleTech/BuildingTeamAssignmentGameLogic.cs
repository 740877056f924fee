namespace BattleTech
{
    using System.Collections.Generic;
    using BattleTech.Data;
    using BattleTech.Serialization;
    using ZENVORIA.Collections;
    using ZENVORIA.Util;

    /// <summary>
    /// Building team assignment game logic.
    /// </summary>
    [SerializableContract("BuildingTeamAssignmentGameLogic")]
    public class BuildingTeamAssignmentGameLogic : EncounterObjectGameLogic
    {
        /// <summary>
        /// The object type associated with this logic type.
        /// </summary>
        /// <value>The object type for this game logic.</value>
        public override TaggedObjectType Type
        {
            get
            {
                return TaggedObjectType.BuildingTeamAssignment;
            }
        }

        /// <summary>
        /// Tags that determine if a building should have the selected team of this logic applied.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public TagSet requiredTagsOnBuilding = new TagSet(BattletechConstants.EncounterTags);

        /// <summary>
        /// The entry from the encounter layer level definition to use.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        [ReadOnly]
        public string teamDefinitionGuid;

        /// <summary>
        /// Validate the specified encounterObjectDict.
        /// </summary>
        /// <param name="encounterObjectDict">Encounter object dict.</param>
        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            // Base entries are copied into a new list, and this object's entry is appended to that
            // copy.
            List<EncounterObjectValidationEntry> results = new List<EncounterObjectValidationEntry>(
                    base.Validate(encounterObjectDict)
                );
            bool doTeamDefinitionsExist = true;
            // Requires an EncounterLayerData on this object or a parent. A selected team index of
            // 0 is treated the same as no team chosen.
            doTeamDefinitionsExist = this.GetComponentInParent<EncounterLayerData>().GetSelectedTeamIndex(teamDefinitionGuid) != 0;
            // An empty guid and an index of 0 each lead to the same single error entry.
            if (string.IsNullOrEmpty(teamDefinitionGuid) || !doTeamDefinitionsExist)
            {
                results.Add(new EncounterObjectValidationEntry()
                {
                    encounterObject = this,
                    validationError = string.Format("BuildingTeamAssignment [{0}] needs to select a team.", this.name)
                });
            }

            return results;
        }

        /// <summary>
        /// Builds the item registry.
        /// </summary>
        /// <param name="combat">Combat.</param>
        public override void BuildItemRegistry(CombatGameState combat)
        {
            base.BuildItemRegistry(combat);
        }

        /// <summary>
        /// Contracts the initialize.
        /// </summary>
        public override void ContractInitialize()
        {
            base.ContractInitialize();
        }

        /// <summary>
        /// Alwayses the init.
        /// </summary>
        /// <param name="combat">Combat.</param>
        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);
        }

        /// <summary>
        /// Subscribe this instance to receive state messages.
        /// </summary>
        /// <param name="shouldAdd">Should add.</param>
        protected override void SubscribeToMessages(bool shouldAdd)
        {
            base.SubscribeToMessages(shouldAdd);
        }

        /// <summary>
        /// For fast JSON serialization, we need a Dictionary of name->itemRefs so we can access quickly.
        /// </summary>
        /// <param name="encounterObjectDictionary"></param>
        public override void BuildEncounterObjectDictionary(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.BuildEncounterObjectDictionary(encounterObjectDictionary);
        }

        /// <summary>
        /// Sets the associated team to all buildings with the required tags.
        /// </summary>
        public void AssignBuildingsToTeam()
        {
            // Only obstructions matching requiredTagsOnBuilding are visited. The cast assumes
            // every item of that type is an ObstructionGameLogic.
            foreach (ITaggedItem item in Combat.ItemRegistry.GetObjectsOfTypeWithTagSet(TaggedObjectType.ObstructionGameLogic, requiredTagsOnBuilding))
            {
                ObstructionGameLogic building = (ObstructionGameLogic)item;
                // Whether an obstruction counts as a real building is decided by
                // SetTeamIfRealBuilding.
                building.SetTeamIfRealBuilding(teamDefinitionGuid);
            }
        }

        /// <summary>
        /// Reattachs the references.
        /// </summary>
        /// <param name="encounterObjectDictionary">Encounter object dictionary.</param>
        public void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            // No reference is rebound here; the object is only marked dirty.
            EncounterObjectGameLogic.MakeComponentDirty(this);
        }

        /// <summary>
        /// Size this instance.
        /// </summary>
        public override int Size()
        {
            // Must equal the bytes written by Save: the guid string plus the tag set.
            return base.Size() + ZENVORIA.Util.Serialization.StorageSpaceString(this.teamDefinitionGuid) + this.requiredTagsOnBuilding.Size();
        }

        /// <summary>
        /// Returns true if we should write this object to the stream.
        /// </summary>
        public override bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// Save the specified stream.
        /// </summary>
        /// <param name="stream">Stream.</param>
        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            // The stream order is guid, then tags. Load must read in the same order.
            stream.PutString(this.teamDefinitionGuid);
            this.requiredTagsOnBuilding.Save(stream);
        }

        /// <summary>
        /// Load the specified stream.
        /// </summary>
        /// <param name="stream">Stream.</param>
        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            this.teamDefinitionGuid = stream.GetString();

            // A new TagSet is read into, so the tags set up at declaration are not carried into
            // the loaded value.
            this.requiredTagsOnBuilding = new TagSet();
            this.requiredTagsOnBuilding.Load(stream);
        }

        /// <summary>
        /// Converts to json.
        /// </summary>
        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        /// <summary>
        /// Raises the from json event.
        /// </summary>
        /// <param name="json">Json.</param>
        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        /// <summary>
        /// Generates the JSO n_ template.
        /// </summary>
        public override string GenerateJSONTemplate()
        {
            BuildingTeamAssignmentGameLogic dummy = new BuildingTeamAssignmentGameLogic();
            return JSONSerializationUtility.ToJSON(dummy);
        }
    }
}
