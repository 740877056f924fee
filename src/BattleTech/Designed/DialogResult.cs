/*
 * A design result that, when triggered, either queues a dialogue or plays a dialogue sequence, and
 * that sends activate signals to a list of further results when its own dialogue completes.
 * AlwaysInit creates the message memory if needed, binds it to the combat message center and
 * registers the completion handler; ListenToMessages then subscribes that handler. The handler
 * ignores completions of other dialogues and unsubscribes itself after its own, so it transmits
 * once per subscription. AlwaysInit, ContractInitialize, BeforeSave and EncounterResume are each
 * forwarded to every entry of the transmission list. Validate expects exactly one of the dialogue
 * and dialogue-sequence references to be set.
 */
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.Framework.Save;
using BattleTech.Serialization;
using ZENVORIA.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace BattleTech.Designed
{
    [SerializableContract("DialogResult")]
    public class DialogResult : DesignResult
    {
        [SerializableMember(SerializationTarget.All)] public DialogueRef dialogueRef = new DialogueRef();
        [SerializableMember(SerializationTarget.All)] public DialogueSequenceRef dialogueSequenceRef = new DialogueSequenceRef();
        /// <summary>
        /// Serialized with the result; AlwaysInit creates it only when it is null, so an existing
        /// memory is reused and rebound.
        /// </summary>
        [SerializableMember(SerializationTarget.All)] protected MessageMemory messageMemory;
        /// <summary>
        /// Passed inverted to TriggerDialog: true here sends false as its second argument.
        /// </summary>
        [SerializableMember(SerializationTarget.All)] public bool isInterrupt = true;

        [SerializableMember(SerializationTarget.All)]
        public SignalResultList transmissionList = new SignalResultList();

        public override void ListenToMessages(MessageCenter messageCenter)
        {
            base.ListenToMessages(messageCenter);
            // Relies on AlwaysInit having run first, because that is where messageMemory is
            // created and the handler registered.
            messageMemory.Subscribe(MessageCenterMessageType.OnDialogueComplete,
                new ReceiveMessageCenterMessage(OnDialogueComplete), true);
        }

        private void OnDialogueComplete( MessageCenterMessage message )
        {
            DialogComplete dc = message as DialogComplete;

            // Completion of any other dialogue leaves the subscription in place.
            bool isMessageForMyDialogue = dc.dialogGuid == dialogueRef.EncounterObjectGuid;
            if ( isMessageForMyDialogue )
            {
                // Unsubscribing before transmitting means a later completion of the same dialogue
                // will not resend the signals unless ListenToMessages subscribes again.
                messageMemory.Subscribe(MessageCenterMessageType.OnDialogueComplete,
                    new ReceiveMessageCenterMessage(OnDialogueComplete), false);
                transmissionList.Transmit(SignalType.Activate, nameof(DialogResult));
            }
        }

        public override void AlwaysInit( CombatGameState combat )
        {
            if ( messageMemory == null )
            {
                messageMemory = new MessageMemory();
            }

            // Binding happens on every AlwaysInit call, so the memory always points at the current
            // combat's message center.
            messageMemory.Initialize(combat.MessageCenter, nameof(DialogResult));
            messageMemory.TrackMethod(MessageCenterMessageType.OnDialogueComplete,
                new ReceiveMessageCenterMessage(OnDialogueComplete));

            base.AlwaysInit(combat);

            for ( int i = 0; i < transmissionList.Count; i++ )
            {
                transmissionList[ i ].AlwaysInit(combat);
            }
        }


        public override void ContractInitialize()
        {
            base.ContractInitialize();

            for ( int i = 0; i < transmissionList.Count; i++ )
            {
                transmissionList[ i ].ContractInitialize();
                // Each entry's sourceGuid is cleared after that entry's own contract
                // initialization.
                transmissionList[ i ].sourceGuid = string.Empty;
            }
        }

        public override void BeforeSave()
        {
            base.BeforeSave();
            // PrepareForSave here pairs with UpdateAfterLoad in EncounterResume, which runs after
            // loading.
            messageMemory.PrepareForSave();

            for ( int i = 0; i < transmissionList.Count; i++ )
            {
                transmissionList[ i ].BeforeSave();
            }
        }

        public override void EncounterResume(LoadRequest loadRequest)
        {
            base.EncounterResume(loadRequest);
            messageMemory.UpdateAfterLoad();

            for ( int i = 0; i < transmissionList.Count; i++ )
            {
                transmissionList[ i ].EncounterResume(loadRequest);
            }
        }

        public override void Trigger( MessageCenterMessage inMessage, string triggeringName )
        {
            base.Trigger(inMessage, triggeringName);

            // A dialogue reference takes priority; the sequence is used only when the dialogue
            // reference has no GUID.
            if ( dialogueRef.HasGuid )
            {
                // A bucket-sourced dialogue must first pick a random conversation; if none can be
                // chosen, the error is logged and nothing is queued.
                if ( dialogueRef.encounterObject.dialogueSource == DialogueSourceType.FromBucket &&
                     !dialogueRef.encounterObject.SetRandomConversation() )
                {
                    Debug.LogError($"DialogResult {name} could not get a random dialog for {dialogueRef.encounterObject.GUID}, {dialogueRef.encounterObject.dialogBucketId}");
                    return;
                }

                // Queued through the load-aware queue rather than played at once.
                EncounterLayerParent.EnqueueLoadAwareMessage(new TriggerDialog(dialogueRef.EncounterObjectGuid, !isInterrupt));
            }
            else
            {
                // Reached whenever the dialogue reference has no GUID; the sequence is looked up
                // in the combat item registry and played directly.
                DialogueSequenceGameLogic seq = dialogueSequenceRef.GetEncounterObject(combat.ItemRegistry);
                seq.PlayDialogueSequence();
            }
        }

        public override List<EncounterObjectValidationEntry> Validate( Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName )
        {
            List<EncounterObjectValidationEntry> validationEntries = base.Validate(encounterObjectDict, containingObject, containingObjectName);
            validationEntries.AddRange(transmissionList.Validate(encounterObjectDict, containingObjectName, containingObject));

            if ( dialogueRef.HasGuid && dialogueSequenceRef.HasGuid )
            {
                // Both set: a conflict entry is reported and both references' own entries are
                // returned as well.
                validationEntries.Add(EncounterObjectValidationEntry.CanNotBeSpecificValue(containingObject, containingObjectName, "Dialogue OR Dialogue Sequence", "Both Set"));
                validationEntries.AddRange(dialogueRef.Validate(encounterObjectDict, containingObject, containingObjectName, nameof(DialogResult) + ".dialogueRef"));
                validationEntries.AddRange(dialogueSequenceRef.Validate(encounterObjectDict, containingObject, containingObjectName, nameof(DialogResult) + ".dialogueDequenceRef"));
                return validationEntries;
            }
            else if ( dialogueRef.HasGuid && !dialogueSequenceRef.HasGuid )
            {
                // Only the dialogue is set, so only its entries are returned; the sequence
                // reference is still validated, but its result is not kept.
                validationEntries.AddRange(dialogueRef.Validate(encounterObjectDict, containingObject, containingObjectName, nameof(DialogResult) + ".dialogueRef"));
                dialogueSequenceRef.Validate(encounterObjectDict, containingObject, containingObjectName, nameof(DialogResult) + ".dialogueDequenceRef");
                return validationEntries;
            }
            else if ( !dialogueRef.HasGuid && dialogueSequenceRef.HasGuid )
            {
                // Only the sequence is set, so only its entries are returned; the dialogue
                // reference's result is not kept.
                dialogueRef.Validate(encounterObjectDict, containingObject, containingObjectName, nameof(DialogResult) + ".dialogueRef");
                validationEntries.AddRange(dialogueSequenceRef.Validate(encounterObjectDict, containingObject, containingObjectName, nameof(DialogResult) + ".dialogueDequenceRef"));
                return validationEntries;
            }
            else
            {
                // Neither set: a missing-field entry is added along with both references' entries.
                validationEntries.Add(EncounterObjectValidationEntry.MissingRequiredField(containingObject, containingObjectName, "Dialogue OR Dialogue Sequence"));
                validationEntries.AddRange(dialogueRef.Validate(encounterObjectDict, containingObject, containingObjectName, nameof(DialogResult) + ".dialogueRef"));
                validationEntries.AddRange(dialogueSequenceRef.Validate(encounterObjectDict, containingObject, containingObjectName, nameof(DialogResult) + ".dialogueDequenceRef"));
                return validationEntries;
            }
        }

        public override int Size()
        {
            // Covers the base data, the dialogue reference and one bool, the same items Save
            // writes.
            return base.Size() + dialogueRef.Size() + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save( ZENVORIA.Util.SerializationStream stream )
        {
            base.Save(stream);
            dialogueRef.Save(stream);
            // Written last, so Load must read it after the dialogue reference.
            stream.PutBool(isInterrupt);
        }

        public override void Load( ZENVORIA.Util.SerializationStream stream )
        {
            base.Load(stream);
            dialogueRef.Load(stream);
            isInterrupt = stream.GetBool();
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }
    }
}
