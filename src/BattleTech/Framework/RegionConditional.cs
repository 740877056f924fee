/*
 * Filters region enter and exit messages against up to four optional criteria: movement direction,
 * one exact region, tags on the region, and tags on the unit that moved. Each criterion left unset
 * is skipped. A criterion that is set can only turn the result from true to false, so the
 * conditional passes when all set criteria agree. Size, Save and Load write and read the four
 * fields in one fixed order.
 */
using BattleTech.Serialization;
using ZENVORIA.Collections;
using System.Collections.Generic;
using ZENVORIA.Logging;
using ZENVORIA.Util;

namespace BattleTech.Framework
{
    [SerializableContract("RegionConditional")]
    public class RegionConditional : DesignConditional
    {
        /// <summary>
        /// Optional; when it has no GUID, any region passes the exact-region check.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public RegionRef exactRegion = new RegionRef();

        /// <summary>
        /// The region's EncounterTags must contain every tag here; an empty set skips the check and
        /// its registry lookup.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public TagSet regionTagSet = new TagSet();

        /// <summary>
        /// The moving actor's EncounterTags must contain every tag here; an empty set skips the
        /// check and its lookup.
        /// </summary>
        [SerializableMember(SerializationTarget.All)] 
        public TagSet actingUnitTagSet = new TagSet();

        /// <summary>
        /// Defaults to Both, which lets both entered and exited messages through.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public RegionMovementType regionMovementType = RegionMovementType.Both;

        public override bool Evaluate(MessageCenterMessage message, string responseName)
        {
            base.Evaluate(message, responseName);
            // Starts true and is only ever cleared. The checks do not return early, so after an
            // earlier check fails, later checks still run, including their registry lookups.
            bool evaluation = true;

            RegionMessageBase regionMessage = message as RegionMessageBase;
            if (regionMessage == null)
            {
                evaluation = false;
            }
            else
            {
                // With Both, both entered and exited messages pass this filter.
                if (regionMovementType == RegionMovementType.Entered &&
                    regionMessage.MessageType != MessageCenterMessageType.OnRegionEntered)
                {
                    evaluation = false;
                }
                else if (regionMovementType == RegionMovementType.Exited &&
                         regionMessage.MessageType != MessageCenterMessageType.OnRegionExited)
                {
                    evaluation = false;
                }

                // Example: with exactRegion set to region A, a message for region B clears
                // evaluation even if the direction matched.
                if (exactRegion.HasGuid)
                {
                    if (exactRegion.EncounterObjectGuid != regionMessage.RegionGuid)
                    {
                        evaluation = false;
                    }
                }

                if (regionTagSet.Count > 0)
                {
                    // The region and the actor are looked up by the GUIDs in the message. Each
                    // must therefore be in combat's item registry whenever its tag set is
                    // non-empty.
                    RegionGameLogic regionGameLogic = combat.ItemRegistry.GetItemByGUID<RegionGameLogic>(regionMessage.RegionGuid);
                    if (!regionGameLogic.EncounterTags.ContainsAll(regionTagSet))
                    {
                        evaluation = false;
                    }
                }

                if (actingUnitTagSet.Count > 0)
                {
                    AbstractActor actingObject = combat.ItemRegistry.GetItemByGUID<AbstractActor>(regionMessage.ActorGuid);
                    if (!actingObject.EncounterTags.ContainsAll(actingUnitTagSet))
                    {
                        evaluation = false;
                    }
                }
            }

            if (evaluation)
            {
                LogEvaluationPassed("Region matches.", responseName);
            }
            else
            {
                LogEvaluationFailed("Region does NOT match.", responseName);
            }

            return evaluation;
        }


        /// <summary>
        /// Only exactRegion is validated; empty tag sets and any movement type are accepted.
        /// </summary>
        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            List<EncounterObjectValidationEntry> results = base.Validate(encounterObjectDict, containingObject, containingObjectName);
            results.AddRange(exactRegion.Validate(encounterObjectDict, containingObject, containingObjectName, "RegionConditional.ExactRegion"));
            return results;
        }

        /// <summary>
        /// Must equal what Save writes: region reference, region tags, unit tags, then the movement
        /// enum.
        /// </summary>
        public override int Size() {
            var size = 0;
            size += exactRegion.Size();
            size += regionTagSet.Size();
            size += actingUnitTagSet.Size();
            size += ZENVORIA.Util.Serialization.StorageSpaceEnum<RegionMovementType>(regionMovementType);
            return size;
        }

        public override void Save(SerializationStream stream) {
            exactRegion.Save(stream);
            regionTagSet.Save(stream);
            actingUnitTagSet.Save(stream);
            stream.PutEnum(regionMovementType);
        }

        /// <summary>
        /// Reads in Save's order, so any change to the order must be made in Size, Save and Load
        /// together.
        /// </summary>
        public override void Load(SerializationStream stream) {
            exactRegion.Load(stream);
            regionTagSet.Load(stream);
            actingUnitTagSet.Load(stream);
            regionMovementType = stream.GetEnum<RegionMovementType>();
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.ReattachReferences(encounterObjectDictionary);
            exactRegion.ReattachReference(encounterObjectDictionary);
        }
    }
}
