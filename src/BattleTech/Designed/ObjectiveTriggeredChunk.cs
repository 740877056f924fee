/*
 * Base chunk that runs TriggerLogic once its list of objective conditions holds. Objective success
 * and failure messages only raise a flag, and Update then runs the check at most once per frame.
 * Several objectives changing in the same frame therefore lead to one evaluation against their
 * final states. When TriggeringObjectiveStatus reports the list satisfied, TriggerLogic runs, and
 * its base version unsubscribes from objective messages. Subclasses put their effect in an
 * override of TriggerLogic.
 */
using System;
using System.Collections.Generic;
using BattleTech.Framework;
using BattleTech.AutoCompleteClasses;
using BattleTech.Serialization;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech.Designed
{
    [SerializableContract("ObjectiveTriggeredChunk")]
    public class ObjectiveTriggeredChunk : EncounterChunkGameLogic
    {
        [Tooltip("When these objectives statuses are met, the Chunk's Trigger function is called.")]
        public List<TriggeringObjectiveStatus> triggeringObjectiveList = new List<TriggeringObjectiveStatus>();

        /// <summary>
        /// Raised by the message handler or QueueCheckTriggeringObjectives and cleared by Update
        /// before the check runs.
        /// </summary>
        private bool checkTriggeringObjectives = false;

        //this boilerplate is to ensure the trigger object knows that an objective may be triggered while it's actually inactive
        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);
            this.BaseTrackObjectiveMessages();
        }

        private void BaseTrackObjectiveMessages()
        {
            this.messageMemory.TrackMethod(MessageCenterMessageType.OnObjectiveFailed, this.BaseOnObjectiveChanged);
            this.messageMemory.TrackMethod(MessageCenterMessageType.OnObjectiveSucceeded, this.BaseOnObjectiveChanged);
        }

        protected override void SubscribeToMessages(bool shouldAdd)
        {
            base.SubscribeToMessages(shouldAdd);
            this.SubscribeToObjectiveMessages(shouldAdd);
        }

        private void SubscribeToObjectiveMessages(bool shouldAdd)
        {
            this.messageMemory.Subscribe(MessageCenterMessageType.OnObjectiveSucceeded, this.BaseOnObjectiveChanged, shouldAdd);
            this.messageMemory.Subscribe(MessageCenterMessageType.OnObjectiveFailed, this.BaseOnObjectiveChanged, shouldAdd);
        }

        public virtual void Awake()
        {
        }

        public void Update()
        {
            if (this.checkTriggeringObjectives)
            {
                // Clearing first means a request raised during the check survives and is handled
                // on the next frame.
                this.checkTriggeringObjectives = false;
                this.CheckTriggeringObjectives();
            }
        }

        private void BaseOnObjectiveChanged(MessageCenterMessage message)
        {
            //Added to fix some issues with multiple objectives triggering at once.
            this.QueueCheckTriggeringObjectives();
        }

        /// <summary>
        /// Public, so other code can ask for a check without an objective message; repeated calls
        /// in one frame still cause a single check.
        /// </summary>
        public void QueueCheckTriggeringObjectives()
        {
            this.checkTriggeringObjectives = true;
        }

        private void CheckTriggeringObjectives()
        {
            this.checkTriggeringObjectives = false;

            //Added Combat to get objectiveitems instead of Ally objectives, as ally objectives might not be active
            if(TriggeringObjectiveStatus.CheckTriggeringObjectiveList(this, this.DisplayName, triggeringObjectiveList, this.Combat))
            {
                // Runs each time the check passes while this chunk is still subscribed to
                // objective messages.
                this.TriggerLogic();
            }
        }

        protected virtual void TriggerLogic()
        {
            // An override that skips this base call stays subscribed, so later objective changes
            // can pass the check and call it again.
            this.SubscribeToObjectiveMessages(false);
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            List<EncounterObjectValidationEntry> encounterObjectValidationEntryList = base.Validate(encounterObjectDict);

            if (this.triggeringObjectiveList.Count == 0)
            {
                // An empty list is reported as an error, not a warning.
                EncounterObjectValidationEntry encounterObjectValidationEntry = EncounterObjectValidationEntry.GenericGameLogicError(this, this.DisplayName, "You must have at least one triggering objective.");
                encounterObjectValidationEntryList.Add(encounterObjectValidationEntry);
            }

            for (int i = 0; i < triggeringObjectiveList.Count; i++)
            {
                TriggeringObjectiveStatus triggeringObjectiveStatus = triggeringObjectiveList[i];
                encounterObjectValidationEntryList.AddRange(triggeringObjectiveStatus.Validate(encounterObjectDict, this, this.DisplayName));
            }

            return encounterObjectValidationEntryList;
        }

        public override int Size()
		{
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
			return JSONSerializationUtility.ToJSON<ObjectiveTriggeredChunk>(this);
		}

		public override void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON<ObjectiveTriggeredChunk>(this, json);
		}

		public override string GenerateJSONTemplate()
		{
			// Serializes a freshly constructed instance, so the field initializers above become
			// the template defaults.
			return JSONSerializationUtility.ToJSON<ObjectiveTriggeredChunk>(new ObjectiveTriggeredChunk());
        }

    }
}
