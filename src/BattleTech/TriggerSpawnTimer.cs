/*
 * Counts down a configurable number of round ends or phase ends while the object is active, then
 * asks up to five lance spawners to spawn and signals up to two encounter objects to activate.
 * ContractInitialize loads the countdown from delay. SubscribeToMessages hooks Tick to the
 * end-of-round or end-of-phase message chosen by messageTimerType, and Tick decrements the
 * countdown and fires. After firing, the object either switches itself to Inactive or restarts the
 * countdown. Save, Load and Size share one fixed field order, so a part-run countdown survives a
 * save.
 */
using System.Collections.Generic;
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Util;
using UnityEngine;
using UnityEngine.Serialization;

namespace BattleTech
{
    [ExecuteInEditMode]
    [SerializableContract("TriggerSpawnTimer")]
    public class TriggerSpawnTimer : EncounterObjectGameLogic
    {
        public override TaggedObjectType Type { get { return TaggedObjectType.TriggerSpawnTimer; } }

        /// <summary>
        /// Picks which message advances the countdown: Rounds ticks on OnRoundEnd and Phases on
        /// OnPhaseEnd. Any other value subscribes Tick to nothing, so the timer never fires.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public MessageTimerType messageTimerType = MessageTimerType.Rounds;

#pragma warning disable 0414 // value assigned to variable not used

        /// <summary>
        /// When true, the first firing sets the state machine to Inactive. When false, the
        /// countdown reloads from delay and the timer fires again each delay ticks.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public  bool                fireOnlyOnce            = true;

#pragma warning restore 0414

        /// <summary>
        /// The number of ticks to wait before firing, and the reload value for repeat firings.
        /// Validate reports any value below 1.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        public int delay = 0;

        /// <summary>
        /// The ticks still to wait. It is serialized and saved so a loaded game resumes
        /// mid-countdown rather than restarting.
        /// </summary>
        [SerializableMember(SerializationTarget.All)]
        private int delayLeft = 0;


        /// <summary>
        /// The FormerlySerializedAs attributes let data stored under the old lanceSpawnerN names
        /// still load into these fields. A ref with no guid is skipped when the timer fires.
        /// </summary>
        [FormerlySerializedAs("lanceSpawner1")]
        [SerializableMember(SerializationTarget.All)]
        public LanceSpawnerRef lanceSpawnerOne = new LanceSpawnerRef();

        [FormerlySerializedAs("lanceSpawner2")]
        [SerializableMember(SerializationTarget.All)]
        public LanceSpawnerRef lanceSpawnerTwo = new LanceSpawnerRef();

        [FormerlySerializedAs("lanceSpawner3")]
        [SerializableMember(SerializationTarget.All)]
        public LanceSpawnerRef lanceSpawnerThree = new LanceSpawnerRef();

        [FormerlySerializedAs("lanceSpawner4")]
        [SerializableMember(SerializationTarget.All)]
        public LanceSpawnerRef lanceSpawnerFour = new LanceSpawnerRef();

        [FormerlySerializedAs("lanceSpawner5")]
        [SerializableMember(SerializationTarget.All)]
        public LanceSpawnerRef lanceSpawnerFive = new LanceSpawnerRef();

        [SerializableMember(SerializationTarget.All)]
        public EncounterObjectRef activateEncounterObjectOne = new EncounterObjectRef();

        [SerializableMember(SerializationTarget.All)]
        public EncounterObjectRef activateEncounterObjectTwo = new EncounterObjectRef();

        public override void BuildItemRegistry(CombatGameState combat)
        {
            base.BuildItemRegistry(combat);
        }

        public override void ContractInitialize()
        {
            base.ContractInitialize();
            // The countdown is seeded here rather than in the field initializer, so each contract
            // start begins from the configured delay.
            delayLeft = delay;
        }

        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);
            // Both messages are tracked whatever messageTimerType is. Only the one chosen in
            // SubscribeToMessages is subscribed to.
            messageMemory.TrackMethod(MessageCenterMessageType.OnRoundEnd, new ReceiveMessageCenterMessage(this.Tick));
            messageMemory.TrackMethod(MessageCenterMessageType.OnPhaseEnd, new ReceiveMessageCenterMessage(this.Tick));
        }


        protected override void SubscribeToMessages(bool shouldAdd)
        {
            base.SubscribeToMessages(shouldAdd);
            // The same shouldAdd flag drives both subscribing and unsubscribing, so a change to
            // messageTimerType while subscribed would leave the old handler attached.
            switch (messageTimerType)
            {
                case MessageTimerType.Rounds:
                    messageMemory.Subscribe(MessageCenterMessageType.OnRoundEnd, new ReceiveMessageCenterMessage(this.Tick), shouldAdd);
                    break;

                case MessageTimerType.Phases:
                    messageMemory.Subscribe(MessageCenterMessageType.OnPhaseEnd, new ReceiveMessageCenterMessage(this.Tick), shouldAdd);
                    break;

            }
        }

        protected void Tick(MessageCenterMessage message)
        {
            // Ticks that arrive while the object is not active are ignored, so the countdown
            // pauses rather than running in the background.
            if (IsStatusActive)
            {
                delayLeft--;
                // With delay 3, the countdown goes 2, 1, 0 over three ticks and fires on the
                // third. The check is <= rather than ==, so with delay 0 the first tick takes it
                // to -1 and it still fires. When repeating with delay 0, it then fires on every
                // tick.
                if (delayLeft <= 0)
                {
                    TriggerLanceSpawner(lanceSpawnerOne);
                    TriggerLanceSpawner(lanceSpawnerTwo);
                    TriggerLanceSpawner(lanceSpawnerThree);
                    TriggerLanceSpawner(lanceSpawnerFour);
                    TriggerLanceSpawner(lanceSpawnerFive);
                    ActivateEncounterObject(activateEncounterObjectOne);
                    ActivateEncounterObject(activateEncounterObjectTwo);
                    if (fireOnlyOnce == true)
                    {
                        // Going Inactive makes later ticks fail the IsStatusActive check, so
                        // delayLeft is left as it stands and nothing fires again.
                        machine.SetState(EncounterObjectStatus.Inactive);
                    }
                    else
                    {
                        delayLeft = delay;
                    }
                }
            }
        }

        private void TriggerLanceSpawner(LanceSpawnerRef lanceSpawner)
        {
            // An unset ref has no guid and sends nothing, so empty slots are harmless. Each set
            // ref gets its own queued TriggerSpawn message.
            if (lanceSpawner.HasGuid)
            {
                EncounterLayerParent.EnqueueLoadAwareMessage(new TriggerSpawn(lanceSpawner.EncounterObjectGuid));
            }
        }

        private void ActivateEncounterObject(EncounterObjectRef encounterObject)
        {
            if (encounterObject.HasGuid)
            {
                // Sends an Activate signal to the referenced object through the same message queue
                // the spawners use.
                EncounterLayerParent.EnqueueLoadAwareMessage(new SignalGameLogic(encounterObject.EncounterObjectGuid, SignalType.Activate));
            }
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            List<EncounterObjectValidationEntry> entryList = base.Validate(encounterObjectDict);
            if (delay <= 0)
            {
                // The minimum of 1 matches Tick, which fires no later than the first tick when
                // delay is 0 or less.
                EncounterObjectValidationEntry validationEntry = EncounterObjectValidationEntry.RequiredMinimumValue(this, base.name, "Delay", 1, delay);
                entryList.Add(validationEntry);
            }
            lanceSpawnerOne.Validate(encounterObjectDict, this, DisplayName, "lanceSpawnerOne");
            lanceSpawnerTwo.Validate(encounterObjectDict, this, DisplayName, "lanceSpawnerTwo");
            lanceSpawnerThree.Validate(encounterObjectDict, this, DisplayName, "lanceSpawnerThree");
            lanceSpawnerFour.Validate(encounterObjectDict, this, DisplayName, "lanceSpawnerFour");
            lanceSpawnerFive.Validate(encounterObjectDict, this, DisplayName, "lanceSpawnerFive");
            activateEncounterObjectOne.Validate(encounterObjectDict, this, DisplayName, "activateEncounterObjectOne");
            activateEncounterObjectTwo.Validate(encounterObjectDict, this, DisplayName, "activateEncounterObjectTwo");
            // Only slot one of each kind counts here. A timer that fills only lanceSpawnerTwo or
            // activateEncounterObjectTwo is still reported as missing its target.
            if ((!lanceSpawnerOne.HasGuid) && (!activateEncounterObjectOne.HasGuid))
            {
                entryList.Add(EncounterObjectValidationEntry.MissingRequiredField(this, DisplayName, "Lance Spawner or Encounter Object"));
            }
            return entryList;
        }
     
        public override int Size()
        {
            // This must total exactly what Save writes: the enum, two ints for delay and
            // delayLeft, one bool, then the seven refs. Adding a saved field means changing Size,
            // Save and Load together.
            return
                base.Size() +
            ZENVORIA.Util.Serialization.StorageSpaceEnum<MessageTimerType>(this.messageTimerType) +
            ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +
            ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +
            ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL +
            this.lanceSpawnerOne.Size() +
            this.lanceSpawnerTwo.Size() +
            this.lanceSpawnerThree.Size() +
            this.lanceSpawnerFour.Size() +
            this.lanceSpawnerFive.Size() +
            this.activateEncounterObjectOne.Size() +
            this.activateEncounterObjectTwo.Size()
            ;
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            // The write order here is the read order in Load. Reordering either one alone shifts
            // every later value.
            stream.PutEnum<MessageTimerType>(this.messageTimerType);
            stream.PutInt(this.delay);
            stream.PutInt(this.delayLeft);
            stream.PutBool(this.fireOnlyOnce);
            lanceSpawnerOne.Save(stream);
            lanceSpawnerTwo.Save(stream);
            lanceSpawnerThree.Save(stream);
            lanceSpawnerFour.Save(stream);
            lanceSpawnerFive.Save(stream);
            activateEncounterObjectOne.Save(stream);
            activateEncounterObjectTwo.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            // Reads the fields in the same sequence Save wrote them, restoring delayLeft directly
            // rather than resetting it from delay.
            this.messageTimerType = stream.GetEnum<MessageTimerType>();
            this.delay = stream.GetInt();
            this.delayLeft = stream.GetInt();
            this.fireOnlyOnce = stream.GetBool();
            lanceSpawnerOne.Load(stream);
            lanceSpawnerTwo.Load(stream);
            lanceSpawnerThree.Load(stream);
            lanceSpawnerFour.Load(stream);
            lanceSpawnerFive.Load(stream);
            activateEncounterObjectOne.Load(stream);
            activateEncounterObjectTwo.Load(stream);
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<TriggerSpawnTimer>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<TriggerSpawnTimer>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template comes from a freshly built instance, so it carries the defaults:
            // Rounds, fireOnlyOnce true, delay 0 and empty refs.
            return JSONSerializationUtility.ToJSON<TriggerSpawnTimer>(new TriggerSpawnTimer());
        }
    }
}
