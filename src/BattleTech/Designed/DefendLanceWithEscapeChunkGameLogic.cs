/*
 * Once triggered, makes a spawned lance hold a region and ties two survival objectives to an
 * occupy-region objective. When the base ObjectiveTriggeredChunk calls TriggerLogic, it resolves
 * the lance and the occupy objective through the combat item registry. It publishes activate
 * signals for the objective and its target region, then orders the lance's AI to stay inside that
 * region. A handler registered in AlwaysInit and attached through SubscribeToMessages watches for
 * objective success; when the occupy objective succeeds, each survival objective still in progress
 * is marked succeeded.
 */
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Util;
using System.Collections.Generic;
namespace BattleTech.Designed
{
    [SerializableContract("DefendLanceWithEscapeChunkGameLogic")]
    public class DefendLanceWithEscapeChunkGameLogic : ObjectiveTriggeredChunk
    {
        /// <summary>
        /// Resolved only in TriggerLogic, to get the lance that receives the stay-in-region order.
        /// </summary>
        public LanceSpawnerRef lanceSpawner = new LanceSpawnerRef();
        public OccupyRegionObjectiveRef occupyRegionObjective = new OccupyRegionObjectiveRef();
        public EnsureAllUnitsSurviveObjectiveRef ensureAllUnitsSurviveObjective = new EnsureAllUnitsSurviveObjectiveRef();
        public EnsureUnitsSurviveObjectiveRef ensureUnitsSurviveObjective = new EnsureUnitsSurviveObjectiveRef();

        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);
            messageMemory.TrackMethod(MessageCenterMessageType.OnObjectiveSucceeded,
                new ReceiveMessageCenterMessage(OnObjectiveSucceeded));
        }

        protected override void SubscribeToMessages( bool shouldAdd )
        {
            messageMemory.Subscribe(MessageCenterMessageType.OnObjectiveSucceeded,
                new ReceiveMessageCenterMessage(OnObjectiveSucceeded),
                shouldAdd);

            base.SubscribeToMessages(shouldAdd);
        }

        protected override void TriggerLogic()
        {
            base.TriggerLogic();

            // Both objects are fetched from the item registry when the chunk fires, not cached, so
            // they reflect the registry at that moment.
            Lance lance = lanceSpawner.GetEncounterObject(Combat.ItemRegistry).GetLance();
            OccupyRegionObjective occupyObjective = occupyRegionObjective.GetEncounterObject(Combat.ItemRegistry);
            // The objective is activated first and its target region second, each by a separate
            // signal on the combat message center.
            SignalGameLogic signal = new SignalGameLogic(occupyObjective.GUID, SignalType.Activate);
            Combat.MessageCenter.PublishMessage(signal);

            signal = new SignalGameLogic(occupyObjective.occupyTargetRegion.EncounterObjectGuid, SignalType.Activate);
            Combat.MessageCenter.PublishMessage(signal);

            // The order's region GUID is copied from the objective's target region, so the lance's
            // AI stays in the same area the objective names.
            StayInsideRegionAIOrder order = new StayInsideRegionAIOrder();
            order.region.EncounterObjectGuid = occupyObjective.occupyTargetRegion.EncounterObjectGuid;
            lance.IssueAIOrder(order);
        }

        public override List<EncounterObjectValidationEntry> Validate( Dictionary<string, EncounterObjectGameLogic> encounterObjectDict )
        {
            List<EncounterObjectValidationEntry> validationEntries = base.Validate(encounterObjectDict);

            // Each reference's problems are appended to the returned list, labelled with the field
            // name.
            validationEntries.AddRange(lanceSpawner.Validate(encounterObjectDict, this, DisplayName, "lanceSpawner"));
            validationEntries.AddRange(occupyRegionObjective.Validate(encounterObjectDict, this, DisplayName, "occupyRegionObjective"));
            validationEntries.AddRange(ensureAllUnitsSurviveObjective.Validate(encounterObjectDict, this, DisplayName, "ensureAllUnitsSurviveObjective"));
            validationEntries.AddRange(ensureUnitsSurviveObjective.Validate(encounterObjectDict, this, DisplayName, "ensureUnitsSurviveObjective"));

            return validationEntries;
        }

        void OnObjectiveSucceeded( MessageCenterMessage message )
        {
            ObjectiveSucceeded msg = message as ObjectiveSucceeded;
            // Non-ObjectiveSucceeded messages and successes of any other objective are ignored.
            if ( msg != null && msg.ObjectiveGuid == occupyRegionObjective.EncounterObjectGuid )
            {
                EnsureAllUnitsSurviveObjective allSurvive = ensureAllUnitsSurviveObjective.GetEncounterObject(Combat.ItemRegistry);
                EnsureUnitsSurviveObjective unitsSurvive = ensureUnitsSurviveObjective.GetEncounterObject(Combat.ItemRegistry);

                // Only objectives still in progress are succeeded, so one that has already ended
                // keeps its result.
                if ( allSurvive.IsInProgress )
                {
                    allSurvive.SucceedObjective();
                }
                if ( unitsSurvive.IsInProgress )
                {
                    unitsSurvive.SucceedObjective();
                }
            }
        }

        public override int Size()
        {
            // Adds nothing beyond the base size, matching Save and Load, which write no fields of
            // their own.
            return base.Size();
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public override void FromJSON( string json )
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON(new DefendLanceWithEscapeChunkGameLogic());
        }
    }
}
