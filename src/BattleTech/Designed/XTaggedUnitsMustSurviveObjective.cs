/*
 * An objective that fails once fewer than a required number of units carrying all of a set of tags
 * remain alive, and it never reports success by itself. An actor-destroyed message for a matching
 * unit queues an objective check. UpdateCounts recounts the living tagged combatants into
 * UnitsRemaining, which CheckForFailure compares against the required number and the progress text
 * displays. Validation requires a positive count and a non-empty tag set, and checks the tagged
 * buildings through a shared helper. The tag set and counters are written and read in a fixed
 * order that Size must match.
 */
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BattleTech.Designed
{
    [SerializableContract("XTaggedUnitsMustSurviveObjective")]
    public class XTaggedUnitsMustSurviveObjective : ObjectiveGameLogic
    {
        [ContractTemplateExport]
        [SerializableMember(SerializationTarget.All)]
        public TagSet requiredTagsOnUnit;

        /// <summary>
        /// Minimum number of living tagged units. Dropping below it fails the objective, while
        /// exactly this many alive still passes.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public int numTaggedUnitsThatMustBeAlive;

        [SerializableMember(SerializationTarget.All)]
        private int NumTaggedDeathsSoFar;

        /// <summary>
        /// Living count from the last UpdateCounts. It is saved, so the progress text and the
        /// failure check keep their value across a reload.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        private int UnitsRemaining;

        [SerializableMember(SerializationTarget.All)]
        private bool hasGotIntialCount;

        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);

            // Tracks both handlers once, so SubscribeToMessages can switch them on or off by flag.
            messageMemory.TrackMethod(MessageCenterMessageType.OnActorDestroyed, OnADudeHathDied);
            messageMemory.TrackMethod(MessageCenterMessageType.OnBuildingSpawned, OnBuildingSpawned);
        }

        protected override void SubscribeToMessages(bool shouldAdd)
        {
            messageMemory.Subscribe(MessageCenterMessageType.OnBuildingSpawned, OnBuildingSpawned, shouldAdd);
            messageMemory.Subscribe(MessageCenterMessageType.OnActorDestroyed, OnADudeHathDied, shouldAdd);

            base.SubscribeToMessages(shouldAdd);
        }

        private void OnADudeHathDied(MessageCenterMessage message)
        {
            ActorDestroyedMessage destroyedMessage = message as ActorDestroyedMessage;

            // Looks up the destroyed actor by the GUID carried in the message.
            ICombatant combatant = Combat.ItemRegistry.GetItemByGUID(destroyedMessage.DestroyedGuid) as ICombatant;
            
            // Only the death of a unit carrying every required tag triggers a check; extra tags
            // are allowed, and other deaths are ignored.
            if(combatant.EncounterTags.ContainsAll(requiredTagsOnUnit))
                QueueCheckObjective();
        }

        public override List<ICombatant> GetTargetUnits()
        {
            // The candidates can include dead units, which UpdateCounts filters out.
            return GetTaggedCombatants(Combat, requiredTagsOnUnit);
        }

        public override void UpdateCounts()
        {
            base.UpdateCounts();

            List<ICombatant> combatants = GetTargetUnits();

            int aliveCount = 0;
            
            // Example: five tagged units with two dead give an aliveCount of 3, and with
            // numTaggedUnitsThatMustBeAlive at 4 the failure check then returns true.
            for (int i = 0; i < combatants.Count; i++)
            {
                if (!combatants[i].IsDead)
                    ++aliveCount;
            }

            UnitsRemaining = aliveCount;
        }

        public override bool CheckForSuccess()
        {
            base.CheckForSuccess();

            // The base result is discarded, so this objective never succeeds by itself;
            // completeOnMissionSuccess below returns true for it.
            return false;
        }

        public override bool CheckForFailure()
        {
            base.CheckForFailure();

            // Strict less-than: with a requirement of 2, two survivors still pass and one survivor
            // fails.
            if (UnitsRemaining < numTaggedUnitsThatMustBeAlive)
            {
                LogObjective($"Objective Successful: UnitsRemaining[{UnitsRemaining}] < numTaggedUnitsThatMustBeAlive[{numTaggedUnitsThatMustBeAlive}]");
                return true;
            }

            return false;
        }

        public override bool completeOnMissionSuccess => true;

        public override Localize.Text GetProgressText()
        {
            Localize.Text localText = base.GetProgressText();

            // Fills the placeholders in the base progress text with the live count and the
            // required count.
            localText.Replace("[remainingCriticalTargets]", UnitsRemaining.ToString());
            localText.Replace("[criticalTargetsMustSurvive]", numTaggedUnitsThatMustBeAlive.ToString());

            return localText;
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            List<EncounterObjectValidationEntry> runningList = base.Validate(encounterObjectDict);

            // A count of zero or less could never trigger the failure check, so at least 1 is
            // required.
            if (numTaggedUnitsThatMustBeAlive <= 0)
            {
                var errorEntry = EncounterObjectValidationEntry.RequiredMinimumValue(this, name, "NumTaggedDeathsToFail", 1, numTaggedUnitsThatMustBeAlive);
                runningList.Add(errorEntry);
            }

            if (requiredTagsOnUnit.Count == 0)
            {
                var errorEntry = EncounterObjectValidationEntry.TagSetCantBeEmpty(this, name, nameof(requiredTagsOnUnit));
                runningList.Add(errorEntry);
            }
            else
            {
                // Runs only when the tag set is non-empty.
                runningList.AddRange(ValidateObjectiveBuildingsAreMarkedAsObjectiveTargets(encounterObjectDict, requiredTagsOnUnit));
            }

            return runningList;
        }

        public override int Size()
        {
            // Tag set size plus three ints for the required count, the death counter and
            // UnitsRemaining, matching Save.
            return base.Size() +
                   requiredTagsOnUnit.Size() +
                   ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +
                   ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +
                   ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);

            requiredTagsOnUnit.Save(stream);
            stream.PutInt(numTaggedUnitsThatMustBeAlive);
            stream.PutInt(NumTaggedDeathsSoFar);
            stream.PutInt(UnitsRemaining);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);

            // Order mirrors Save, and changing one side without the other misaligns the stream.
            requiredTagsOnUnit.Load(stream);
            numTaggedUnitsThatMustBeAlive = stream.GetInt();
            NumTaggedDeathsSoFar = stream.GetInt();
            UnitsRemaining = stream.GetInt();
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            var template = new XTaggedUnitsMustSurviveObjective();
            return JSONSerializationUtility.ToJSON(template);
        }
    }
}
