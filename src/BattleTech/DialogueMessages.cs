/*
 * Defines the message-center messages for dialogue flow: when a dialogue starts, when it moves on
 * to a given conversation index, when a dialogue sequence ends, and when an interrupt dialogue
 * queue sequence finishes. The first three put one dialogue or sequence GUID in both the acting
 * and affected slots of the encounter-object base, and their GUID getter reads the acting slot. Of
 * these, only the continue message writes extra data to the binary stream: one int after the base
 * fields. Each class also round-trips through the shared JSON utility and can produce a template
 * instance.
 */
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
    // for when dialog starts
    public class DialogueStartMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnDialogueStart;
            }
        }

        public string dialogGuid
        {
            get { return this.actingObjectGuid; }
        }

        /// <summary>
        /// The same GUID fills both base slots, so either slot would return it; dialogGuid reads
        /// the acting one.
        /// </summary>
        public DialogueStartMessage(string dialogGuid)
            : base(dialogGuid, dialogGuid)
        {
        }

        public override int Size()
        {
            int theSize = base.Size();
            theSize += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;

            return theSize;
        }

        /// <summary>
        /// ShouldSave, Save, Load and LoadComplete here only defer to the base, so this message
        /// writes and reads no fields beyond the base ones.
        /// </summary>
        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
            base.Save(stream);
        }

        public override void Load(ZENVORIA.Util.SerializationStream stream)
        {
            base.Load(stream);
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<DialogueStartMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<DialogueStartMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template is built from an empty dialogue GUID.
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<DialogueStartMessage>(new DialogueStartMessage(string.Empty));
        }
    }

    // for when dialog continues
    public class DialogueContinueMessage : EncounterObjectMessage
    {
        /// <summary>
        /// The conversation index the dialogue continues to. Save writes it and Load reads it right
        /// after the base fields.
        /// </summary>
        public int conversationIdx;

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnDialogueContinue;
            }
        }

        public string dialogGuid
        {
            get { return this.actingObjectGuid; }
        }

        public DialogueContinueMessage(string dialogGuid, int conversationIdx)
            : base(dialogGuid, dialogGuid)
        {
            this.conversationIdx = conversationIdx;
        }

        public override int Size()
        {
            int theSize = base.Size();
            // Reserves room for conversationIdx, matching the single PutInt in Save.
            theSize += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;

            return theSize;
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
            // The base fields must go first and the index after them, because Load reads in that
            // same order; swapping either side would misread the stream.
            base.Save(stream);
            stream.PutInt(conversationIdx);
        }

        public override void Load(ZENVORIA.Util.SerializationStream stream)
        {
            base.Load(stream);
            conversationIdx = stream.GetInt();
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<DialogueContinueMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<DialogueContinueMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template uses an empty GUID and conversation index 0.
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<DialogueContinueMessage>(new DialogueContinueMessage(string.Empty, 0));
        }
    }

    // for when dialog sequences end.
    public class DialogueSequenceComplete : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnDialogueSequenceComplete;
            }
        }

        public string dialogueSequenceGuid
        {
            get { return this.actingObjectGuid; }
        }

        /// <summary>
        /// As with the other dialogue messages, one GUID fills both base slots, and
        /// dialogueSequenceGuid reads the acting slot.
        /// </summary>
        public DialogueSequenceComplete(string dialogueSequenceGuid)
            : base(dialogueSequenceGuid, dialogueSequenceGuid)
        {
        }

        /// <summary>
        /// This message adds no data, so Size, Save and Load all defer to the base.
        /// </summary>
        public override int Size()
        {
            return base.Size();
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
            base.Save(stream);
        }

        public override void Load(ZENVORIA.Util.SerializationStream stream)
        {
            base.Load(stream);
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<DialogueSequenceComplete>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<DialogueSequenceComplete>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<DialogueSequenceComplete>(new DialogueSequenceComplete(string.Empty));
        }
    }

    /// <summary>
    /// Unlike the other messages here, it derives from MessageCenterMessage directly and carries a
    /// sequence object rather than a GUID.
    /// </summary>
    public class InterruptDialogQueueSequenceComplete : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType
        {
            get { return MessageCenterMessageType.OnInterruptDialogueSequenceComplete; }
        }

        /// <summary>
        /// Set only by the constructor. Save and Load do not touch it, so this reference is neither
        /// written to nor restored from the binary stream.
        /// </summary>
        public InterruptDialogQueueSequence InterruptDialogQueueSequence { get; private set; }

        public InterruptDialogQueueSequenceComplete(InterruptDialogQueueSequence interruptDialogQueueSequence)
        {
            this.InterruptDialogQueueSequence = interruptDialogQueueSequence;
        }
        public override int Size()
        {
            return base.Size();
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
            base.Save(stream);
        }

        public override void Load(ZENVORIA.Util.SerializationStream stream)
        {
            base.Load(stream);
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<InterruptDialogQueueSequenceComplete>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<InterruptDialogQueueSequenceComplete>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template passes a null sequence.
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<InterruptDialogQueueSequenceComplete>(new InterruptDialogQueueSequenceComplete(null));
        }
    }
}
