/*
 * Base for results that act on units picked by tags. Trigger reads applyThisTo as a set of flags.
 * For each of unit, lance and team that is set, it queries the combat item registry for objects of
 * that kind carrying every required tag. Matches flow down a chain: a team goes to TriggerTeam,
 * which hands each lance to TriggerLance, which hands each unit to TriggerUnit, so subclasses can
 * override TriggerUnit alone. Validate rejects an unset target and an empty tag set. The stream
 * holds the target flags and then the tag set after the base data.
 */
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
    [SerializableContract("IdentifyUnitsResult")]
    public class IdentifyUnitsResult : DesignResult
    {
        [NonSerialized]
        [JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("EncounterLogic.Objective");

        /// <summary>
        /// The same tag set is used to match units, lances and teams alike.
        /// </summary>
        [UnityEngine.TooltipAttribute("The unit or lance must have all of these tags to be identified.")]
        [SerializableMember(SerializationTarget.All)]
        public TagSet requiredTags = new TagSet();

        /// <summary>
        /// Tested bit by bit, so one value can select several kinds at once.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public IssueAIOrderTo applyThisTo;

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

        public override void Trigger(MessageCenterMessage inMessage, string triggeringName)
        {
            base.Trigger(inMessage, triggeringName);
            // Each flag is checked on its own rather than with else. With ToUnit and ToLance both
            // set, a unit that matches and also sits in a matching lance is passed to TriggerUnit
            // twice.
            if ((this.applyThisTo & IssueAIOrderTo.ToUnit) != IssueAIOrderTo.None)
            {
                List<ITaggedItem> unitList = this.combat.ItemRegistry.GetObjectsOfTypeWithTagSet(TaggedObjectType.Unit, this.requiredTags);
                // The log shows the whole applyThisTo value, not just the kind this block handles.
                logger.Log(string.Format("Triggering [{0}] on [{1}] [{2}](s) ", this.GetType().Name, unitList.Count, this.applyThisTo.ToString()));
                for (int i = 0; i < unitList.Count; i++)
                {
                    AbstractActor invidual = unitList[i] as AbstractActor;
                    this.TriggerUnit(inMessage, invidual);
                }
            }

            if ((this.applyThisTo & IssueAIOrderTo.ToLance) != IssueAIOrderTo.None)
            {
                List<ITaggedItem> unitList = this.combat.ItemRegistry.GetObjectsOfTypeWithTagSet(TaggedObjectType.Lance, this.requiredTags);
                logger.Log(string.Format("Triggering [{0}] on [{1}] [{2}](s) ", this.GetType().Name, unitList.Count, this.applyThisTo.ToString()));

                for (int i = 0; i < unitList.Count; i++)
                {
                    Lance invidual = unitList[i] as Lance;
                    this.TriggerLance(inMessage, invidual);
                }
            }

            if ((this.applyThisTo & IssueAIOrderTo.ToTeam) != IssueAIOrderTo.None)
            {
                List<ITaggedItem> unitList = this.combat.ItemRegistry.GetObjectsOfTypeWithTagSet(TaggedObjectType.Team, this.requiredTags);
                logger.Log(string.Format("Triggering [{0}] on [{1}] [{2}](s) ", this.GetType().Name, unitList.Count, this.applyThisTo.ToString()));
                for (int i = 0; i < unitList.Count; i++)
                {
                    Team invidual = unitList[i] as Team;
                    this.TriggerTeam(inMessage, invidual);
                }
            }
        }

        /// <summary>
        /// The base version only logs. The subclasses shown call it first and then add their own
        /// effect.
        /// </summary>
        public virtual void TriggerUnit(MessageCenterMessage inMessage, AbstractActor unit)
        {
            logger.Log(string.Format("Triggering [{0}] on unit [{1}] [{2}]", this.GetType().Name, unit.DisplayName, unit.GUID));
        }

        public virtual void TriggerLance(MessageCenterMessage inMessage, Lance lance)
        {
            logger.Log(string.Format("Triggering [{0}] on {1}", this.GetType().Name, lance.DisplayName));

            // Copies the GUIDs first, so a TriggerUnit override that removes the unit from this
            // lance leaves this loop's array untouched. AssignUnitsToLanceResult does this through
            // RemoveUnitGUID. With three GUIDs, all three are visited even if each is removed
            // along the way.
            string[] currentLanceUnits = lance.unitGuids.ToArray();
            for (int i = 0; i < currentLanceUnits.Length; i++)
            {
                string unitGuid = currentLanceUnits[i];
                AbstractActor unit = this.combat.ItemRegistry.GetItemByGUID<AbstractActor>(unitGuid);
                this.TriggerUnit(inMessage, unit);
            }
        }

        public virtual void TriggerTeam(MessageCenterMessage inMessage, Team team)
        {
            logger.Log(string.Format("Triggering [{0}] on Team [{1}]", this.GetType().Name, team.DisplayName));
            // Lances are taken in team order, and each goes through TriggerLance, so every unit of
            // every lance reaches TriggerUnit.
            for (int i = 0; i < team.lances.Count; i++)
            {
                Lance currentLance = team.lances[i];
                this.TriggerLance(inMessage, currentLance);
            }
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            List<EncounterObjectValidationEntry> validationErrorMessages = base.Validate(encounterObjectDict, containingObject, containingObjectName);
            // INVALID_UNSET means no target was picked. The empty-tag check below runs regardless,
            // so both errors can appear together.
            if (this.applyThisTo == IssueAIOrderTo.INVALID_UNSET)
            {
                EncounterObjectValidationEntry invalidAIOrderTo = EncounterObjectValidationEntry.CanNotBeInvalidUnset(containingObject, containingObjectName, "IdentifyUnitsResult.applyThisTo");
                validationErrorMessages.Add(invalidAIOrderTo);
            }
            if (this.requiredTags.Count == 0)
            {
                EncounterObjectValidationEntry missingAIOrderTags = EncounterObjectValidationEntry.TagSetCantBeEmpty(containingObject, containingObjectName, "IdentifyUnitsResult.requiredTags");
                validationErrorMessages.Add(missingAIOrderTags);
            }

            return validationErrorMessages;
        }


        public override int Size()
        {
            // Matches what Save writes: the base bytes, then the enum, then the tag set.
            return base.Size() + ZENVORIA.Util.Serialization.StorageSpaceEnum<IssueAIOrderTo>(this.applyThisTo) + this.requiredTags.Size();
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            stream.PutEnum<IssueAIOrderTo>(this.applyThisTo);
            this.requiredTags.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            // Must read in the order Save writes, flags before tags.
            this.applyThisTo = stream.GetEnum<IssueAIOrderTo>();
            this.requiredTags.Load(stream);
        }
        public override void LoadComplete()
        {
            base.LoadComplete();
        }
    }
}
