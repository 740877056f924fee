/*
 * Triggering this result sends one AI order to units, lances and teams that carry every tag in
 * requiredReceiverTags, with the bit flags in issueAIOrderTo choosing which of the three kinds
 * receive it. The order is held in an AIOrderBox, and its serial-box data is handled in mirrored
 * order: it is saved before the base class's data and loaded after it. ReattachReferences also
 * restores the base references before the order's references. Validate reports an unset target, an
 * empty tag set or a missing order. Size, Save and Load all walk the fields in the same sequence:
 * enum, tags, order.
 */
namespace BattleTech.Framework
{
    using System.Collections.Generic;
    using BattleTech.Serialization;
    using ZENVORIA.Collections;
    using ZENVORIA.Util;
    using UnityEngine;


    [SerializableContract("IssueAIOrderResult")]
    public class IssueAIOrderResult : DesignResult
    {
        /// <summary>
        /// Receivers are selected by these tags in all three branches of Trigger, so units, lances
        /// and teams are filtered by the same set.
        /// </summary>
        [SerializableMember(SerializationTarget.All)][Tooltip("The unit or lance must have all of these tags to receive the AI order.")] public TagSet requiredReceiverTags = new TagSet();
        /// <summary>
        /// Treated as bit flags, so several receiver kinds can be combined in one value.
        /// </summary>
        [SerializableMember(SerializationTarget.All)] public IssueAIOrderTo issueAIOrderTo;
        /// <summary>
        /// Trigger hands the box's CargoVTwo to every receiver, and Validate reports it when it is
        /// null.
        /// </summary>
        [SerializableMember(SerializationTarget.All)] public AIOrderBox aiOrder = new AIOrderBox();

        /// <summary>
        /// Saves the order's serial box first and then the base data. LoadSerialBoxData reverses
        /// this order.
        /// </summary>
        public override void SaveSerialBoxData()
        {
            this.aiOrder.SaveSerialBox();
            base.SaveSerialBoxData();
        }

        public override void LoadSerialBoxData()
        {
            base.LoadSerialBoxData();
            this.aiOrder.LoadSerialBox();
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.ReattachReferences(encounterObjectDictionary);
            this.aiOrder.ReattachReferences(encounterObjectDictionary);
        }

        public override void Trigger(MessageCenterMessage inMessage, string triggeringName)
        {
            base.Trigger(inMessage, triggeringName);

            // Each flag is tested on its own, so more than one branch can run. For example,
            // ToUnit|ToTeam runs this block and the team block but skips the lance block.
            if ((this.issueAIOrderTo & IssueAIOrderTo.ToUnit) != IssueAIOrderTo.None)
            {
                // The registry returns only objects of the requested type that match
                // requiredReceiverTags. An empty result simply skips the loop.
                List<ITaggedItem> abstractActors = this.combat.ItemRegistry.GetObjectsOfTypeWithTagSet(TaggedObjectType.Unit, this.requiredReceiverTags);
                for (int i = 0; i < abstractActors.Count; i++)
                {
                    AbstractActor actor = abstractActors[i] as AbstractActor;
                    // The same CargoVTwo reference is passed to each matching actor. The lance and
                    // team loops below pass it the same way.
                    actor.IssueAIOrder(this.aiOrder.CargoVTwo);
                }
            }

            if ((this.issueAIOrderTo & IssueAIOrderTo.ToLance) != IssueAIOrderTo.None)
            {
                List<ITaggedItem> lances = this.combat.ItemRegistry.GetObjectsOfTypeWithTagSet(TaggedObjectType.Lance, this.requiredReceiverTags);
                for (int i = 0; i < lances.Count; i++)
                {
                    Lance lance = lances[i] as Lance;
                    lance.IssueAIOrder(this.aiOrder.CargoVTwo);
                }
            }

            if ((this.issueAIOrderTo & IssueAIOrderTo.ToTeam) != IssueAIOrderTo.None)
            {
                List<ITaggedItem> teams = this.combat.ItemRegistry.GetObjectsOfTypeWithTagSet(TaggedObjectType.Team, this.requiredReceiverTags);
                for (int i = 0; i < teams.Count; i++)
                {
                    Team team = teams[i] as Team;
                    team.IssueAIOrder(this.aiOrder.CargoVTwo);
                }
            }
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
        {
            // Entries found by the base class are kept. Each of the three checks below can add one
            // more, so a single call can report up to three problems of its own.
            List<EncounterObjectValidationEntry> entries = base.Validate(encounterObjectDict, containingObject, containingObjectName);
            if (this.issueAIOrderTo == IssueAIOrderTo.None)
            {
                EncounterObjectValidationEntry entry = EncounterObjectValidationEntry.CanNotBeInvalidUnset(containingObject, containingObjectName, $"IssueAIOrderResult.issueAIOrderTo");
                entries.Add(entry);
            }

            if (this.requiredReceiverTags.Count == 0)
            {
                EncounterObjectValidationEntry entry = EncounterObjectValidationEntry.TagSetCantBeEmpty(containingObject, containingObjectName, $"IssueAIOrderResult.requiredReceiverTags");
                entries.Add(entry);
            }

            // This checks the value that Trigger passes to every receiver.
            if (this.aiOrder.CargoVTwo == null)
            {
                EncounterObjectValidationEntry entry = EncounterObjectValidationEntry.MissingRequiredField(containingObject, containingObjectName, $"IssueAIOrderResult.aiOrder");
                entries.Add(entry);
            }

            return entries;
        }

        /// <summary>
        /// Must count exactly what Save writes: base data, then the enum, then the tag set, then
        /// the order box.
        /// </summary>
        public override int Size()
        {
            int size = base.Size();
            size += Serialization.StorageSpaceEnum<IssueAIOrderTo>(this.issueAIOrderTo);
            size += this.requiredReceiverTags.Size();
            size += this.aiOrder.Size();
            return size;
        }

        /// <summary>
        /// Always true, so this result is written out unconditionally.
        /// </summary>
        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            stream.PutEnum<IssueAIOrderTo>(this.issueAIOrderTo);
            this.requiredReceiverTags.Save(stream);
            this.aiOrder.Save(stream);
        }

        /// <summary>
        /// Reads in the same order Save writes. Changing the order in one method without the other
        /// would misread every field that follows.
        /// </summary>
        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            this.issueAIOrderTo = stream.GetEnum<IssueAIOrderTo>();
            this.requiredReceiverTags.Load(stream);
            this.aiOrder.Load(stream);
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }
    }
}
