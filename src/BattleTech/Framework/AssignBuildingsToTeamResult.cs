/*
 * Hands every building that carries all the required tags to one team when the result fires.
 * Trigger turns the team enum into a team definition GUID, fetches that Team from the combat item
 * registry, and queries the registry for buildings matching requiredTagsOnBuilding. It then adds
 * each matching building to the team as a combatant. Validate rejects an unset team and an empty
 * tag set. The stream methods write and read the team and then the tag set after the base data, in
 * the same order.
 */
using BattleTech.Data;
using BattleTech.ModSupport;
using BattleTech.Serialization;
using fastJSON;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace BattleTech.Framework
{
    [SerializableContract("AssignBuildingsToTeamResult")]
    public class AssignBuildingsToTeamResult : DesignResult
    {

        [SerializableMember(SerializationTarget.All)]
        public TeamEnum team;

        /// <summary>
        /// Static and excluded from both serializers, so all instances share it and it is never
        /// saved.
        /// </summary>
        [NonSerialized]
        [JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("EncounterLogic.Objective");

        [SerializableMember(SerializationTarget.All)]
        public TagSet requiredTagsOnBuilding = new TagSet(BattletechConstants.EncounterTags);

        public override void SaveSerialBoxData()
        {
            base.SaveSerialBoxData();
        }

        public override void LoadSerialBoxData()
        {
            base.LoadSerialBoxData();
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.ReattachReferences(encounterObjectDictionary);
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            List<EncounterObjectValidationEntry> validationErrorMessages = base.Validate(encounterObjectDict, containingObject, containingObjectName);
            // The two checks run independently, so a result with an unset team and no tags yields
            // two entries.
            if (this.team == TeamEnum.INVALID_UNSET)
            {
                EncounterObjectValidationEntry invalidTeamMessage = EncounterObjectValidationEntry.CanNotBeInvalidUnset(containingObject, containingObjectName, "AssignBuildingsToTeamResult.Team");
                validationErrorMessages.Add(invalidTeamMessage);
            }
            if (this.requiredTagsOnBuilding.Count == 0)
            {
                EncounterObjectValidationEntry missingBuildingTagsMessage = EncounterObjectValidationEntry.TagSetCantBeEmpty(containingObject, containingObjectName, "AssignBuildingsToTeamResult.requiredTagsOnBuilding");
                validationErrorMessages.Add(missingBuildingTagsMessage);
            }

            return validationErrorMessages;
        }

        public override void Trigger(MessageCenterMessage inMessage, string triggeringName)
        {
            base.Trigger(inMessage, triggeringName);
            string guid = TeamDefinition.GetTeamDefinitionGuidFromEnum(team);
            // Despite its name, this holds whichever team the enum selects, looked up by the GUID
            // derived above.
            Team playerTeam = combat.ItemRegistry.GetItemByGUID<Team>(guid);
            // Only buildings carrying every tag in requiredTagsOnBuilding are returned. With no
            // matches the loop adds nothing and the log reports a count of zero.
            List<ITaggedItem> thesebuildings = combat.ItemRegistry.GetObjectsOfTypeWithTagSet(TaggedObjectType.Building, this.requiredTagsOnBuilding);
            logger.Log(string.Format("Triggering [{0}] on [{1}] [{2}](s) ", this.GetType().Name, thesebuildings.Count, TaggedObjectType.Building));
            for (int i = 0; i < thesebuildings.Count; i++)
            {
                Building invidual = thesebuildings[i] as Building;
                playerTeam.AddCombatant(invidual);
            }
        }


        public override int Size()
        {
            // Must equal the bytes Save writes: the base data, then the team enum, then the tag
            // set.
            return base.Size() + ZENVORIA.Util.Serialization.StorageSpaceEnum<TeamEnum>(team) + this.requiredTagsOnBuilding.Size();
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            // Load reads in this same order, so changing one without the other shifts every later
            // field.
            stream.PutEnum<TeamEnum>(this.team);
            this.requiredTagsOnBuilding.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            this.team = stream.GetEnum<TeamEnum>();
            this.requiredTagsOnBuilding.Load(stream);
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }
    }
}
