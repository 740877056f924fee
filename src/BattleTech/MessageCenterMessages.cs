/*
 * Defines message-center messages for the steps of an attack sequence and for character portrait
 * customization, each returning a fixed MessageCenterMessageType. The attack messages carry a
 * stack item UID and a sequence ID in public fields, plus a group index and then a weapon index
 * for the finer-grained steps. Each attack message has two persistence paths. The binary path uses
 * Size, Save and Load, which call the base class first and then count, write or read the message's
 * ints in one fixed order. The JSON path goes through JSONSerializationUtility.
 * GenerateJSONTemplate serializes an instance with every int set to -1.
 */
namespace BattleTech
{
    /// <summary>
    /// Identifies an attack sequence by stack item UID and sequence ID only, without a group or
    /// weapon index.
    /// </summary>
    public class AttackSequenceSetupCompleteMessage : MessageCenterMessage
    {
		/// <summary>
		/// These fields are public and not readonly, so Load can overwrite them on an already
		/// constructed instance.
		/// </summary>
		public int stackItemUID;
		public int sequenceId;

		public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.OnAttackSequenceSetupComplete; } }

        public AttackSequenceSetupCompleteMessage(int stackItemUID, int sequenceId)
        {
            this.stackItemUID = stackItemUID;
            this.sequenceId = sequenceId;
        }

        /// <summary>
        /// The result is the base size plus one STORAGE_SPACE_INT per int that Save writes. A new
        /// field written in Save also needs a matching term here, or the computed size will
        /// disagree with the bytes actually written.
        /// </summary>
        public override int Size()
        {
            return base.Size() +
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +          // stackItemUID
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;           // sequenceId
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        /// <summary>
        /// Base data goes first because Load also reads the base first, so both sides see the
        /// fields at the same positions. Swapping these two PutInt calls without swapping the
        /// GetInt calls in Load would exchange stackItemUID and sequenceId on reload.
        /// </summary>
        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
            base.Save(stream);
            stream.PutInt(stackItemUID);
            stream.PutInt(sequenceId);
        }
        /// <summary>
        /// The ints are read back in exactly the order Save wrote them: stackItemUID, then
        /// sequenceId.
        /// </summary>
        public override void Load(ZENVORIA.Util.SerializationStream stream)
        {
            base.Load(stream);
            this.stackItemUID = stream.GetInt();
            this.sequenceId = stream.GetInt();
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<AttackSequenceSetupCompleteMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<AttackSequenceSetupCompleteMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
			// Every int in the template is -1.
			AttackSequenceSetupCompleteMessage t = new AttackSequenceSetupCompleteMessage(-1, -1);
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<AttackSequenceSetupCompleteMessage>(t);
        }
    }

    /// <summary>
    /// Adds groupIdx to the sequence identity, naming which weapon group within the sequence is
    /// starting.
    /// </summary>
    public class AttackSequenceGroupBeginMessage : MessageCenterMessage
    {
		public int stackItemUID;
		public int sequenceId;
		public int groupIdx;

		public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.OnAttackSequenceGroupBegin; } }

        public AttackSequenceGroupBeginMessage(int stackItemUID, int sequenceId, int groupIdx)
        {
            this.stackItemUID = stackItemUID;
            this.sequenceId = sequenceId;
			this.groupIdx = groupIdx;
        }

        /// <summary>
        /// Three ints on top of base.Size(), one per field. The terms follow the same order as the
        /// PutInt calls in Save.
        /// </summary>
        public override int Size()
        {
            return base.Size() +
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +          // stackItemUID
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +          // sequenceId
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;           // groupIdx
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        /// <summary>
        /// groupIdx is written last, after the two identity ints, and Load reads it back last.
        /// </summary>
        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
            base.Save(stream);
            stream.PutInt(stackItemUID);
            stream.PutInt(sequenceId);
            stream.PutInt(groupIdx);
        }
        /// <summary>
        /// The GetInt order must mirror Save. Reading groupIdx before sequenceId would put each
        /// value in the wrong field without raising any error.
        /// </summary>
        public override void Load(ZENVORIA.Util.SerializationStream stream)
        {
            base.Load(stream);
            this.stackItemUID = stream.GetInt();
            this.sequenceId = stream.GetInt();
            this.groupIdx = stream.GetInt();
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<AttackSequenceGroupBeginMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<AttackSequenceGroupBeginMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
			AttackSequenceGroupBeginMessage t = new AttackSequenceGroupBeginMessage(-1, -1, -1);
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<AttackSequenceGroupBeginMessage>(t);
        }
    }

    /// <summary>
    /// Narrows the identity to a single weapon: weaponIdx is the fourth int and selects a weapon
    /// within group groupIdx of the sequence.
    /// </summary>
    public class AttackSequenceFireMessage : MessageCenterMessage
    {
		public int stackItemUID;
		public int sequenceId;
		public int groupIdx;
		public int weaponIdx;

		public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.OnAttackSequenceFire; } }

        public AttackSequenceFireMessage(int stackItemUID, int sequenceId, int groupIdx, int weaponIdx)
        {
            this.stackItemUID = stackItemUID;
            this.sequenceId = sequenceId;
			this.groupIdx = groupIdx;
			this.weaponIdx = weaponIdx;
        }

        public override int Size()
        {
            // Four ints beyond the base, so adding this message's payload to a stream costs four
            // STORAGE_SPACE_INT units.
            return base.Size() +
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +          // stackItemUID
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +          // sequenceId
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +          // groupIdx
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;           // weaponIdx
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        /// <summary>
        /// The write order is stackItemUID, sequenceId, groupIdx, weaponIdx; Load depends on
        /// exactly this order.
        /// </summary>
        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
            base.Save(stream);
            stream.PutInt(stackItemUID);
            stream.PutInt(sequenceId);
            stream.PutInt(groupIdx);
            stream.PutInt(weaponIdx);
        }
        /// <summary>
        /// This reads the four ints in Save's order. A stream written by a message with fewer ints
        /// would shift every later read.
        /// </summary>
        public override void Load(ZENVORIA.Util.SerializationStream stream)
        {
            base.Load(stream);
            this.stackItemUID = stream.GetInt();
            this.sequenceId = stream.GetInt();
            this.groupIdx = stream.GetInt();
            this.weaponIdx = stream.GetInt();
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<AttackSequenceFireMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<AttackSequenceFireMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
			// The template is built with all four indices set to -1.
			AttackSequenceFireMessage t = new AttackSequenceFireMessage(-1,-1,-1,-1);
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<AttackSequenceFireMessage>(t);
        }
    }

    /// <summary>
    /// Has the same four-int payload and binary layout as AttackSequenceFireMessage; only the
    /// MessageType it reports differs.
    /// </summary>
    public class AttackSequenceWeaponPreFireCompleteMessage : MessageCenterMessage
    {
		public int stackItemUID;
		public int sequenceId;
		public int groupIdx;
		public int weaponIdx;

		public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.OnAttackSequenceWeaponPreFireComplete; } }

        public AttackSequenceWeaponPreFireCompleteMessage(int stackItemUID, int sequenceId, int groupIdx, int weaponIdx)
        {
            this.stackItemUID = stackItemUID;
            this.sequenceId = sequenceId;
			this.groupIdx = groupIdx;
			this.weaponIdx = weaponIdx;
        }

        public override int Size()
        {
            // Four ints beyond the base, mirroring the four PutInt calls in Save.
            return base.Size() +
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +          // stackItemUID
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +          // sequenceId
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +          // groupIdx
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;           // weaponIdx
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        /// <summary>
        /// The field order matches the Fire message, so both types lay out their payload
        /// identically after the base data.
        /// </summary>
        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
            base.Save(stream);
            stream.PutInt(stackItemUID);
            stream.PutInt(sequenceId);
            stream.PutInt(groupIdx);
            stream.PutInt(weaponIdx);
        }
        public override void Load(ZENVORIA.Util.SerializationStream stream)
        {
            base.Load(stream);
            this.stackItemUID = stream.GetInt();
            this.sequenceId = stream.GetInt();
            this.groupIdx = stream.GetInt();
            this.weaponIdx = stream.GetInt();
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<AttackSequenceWeaponPreFireCompleteMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<AttackSequenceWeaponPreFireCompleteMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
			AttackSequenceWeaponPreFireCompleteMessage t = new AttackSequenceWeaponPreFireCompleteMessage(-1,-1,-1,-1);
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<AttackSequenceWeaponPreFireCompleteMessage>(t);
        }
    }

    /// <summary>
    /// Carries the same four indices as the pre-fire message and is distinguished from it only by
    /// MessageType.
    /// </summary>
    public class AttackSequenceWeaponCompleteMessage : MessageCenterMessage
    {
		public int stackItemUID;
		public int sequenceId;
		public int groupIdx;
		public int weaponIdx;

		public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.OnAttackSequenceWeaponComplete; } }

        public AttackSequenceWeaponCompleteMessage(int stackItemUID, int sequenceId, int groupIdx, int weaponIdx)
        {
            this.stackItemUID = stackItemUID;
            this.sequenceId = sequenceId;
			this.groupIdx = groupIdx;
			this.weaponIdx = weaponIdx;
        }

        public override int Size()
        {
            return base.Size() +
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +          // stackItemUID
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +          // sequenceId
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +          // groupIdx
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;           // weaponIdx
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        /// <summary>
        /// Base data first, then the four indices in declaration order, which is the order Load
        /// reads them.
        /// </summary>
        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
            base.Save(stream);
            stream.PutInt(stackItemUID);
            stream.PutInt(sequenceId);
            stream.PutInt(groupIdx);
            stream.PutInt(weaponIdx);
        }
        public override void Load(ZENVORIA.Util.SerializationStream stream)
        {
            base.Load(stream);
            this.stackItemUID = stream.GetInt();
            this.sequenceId = stream.GetInt();
            this.groupIdx = stream.GetInt();
            this.weaponIdx = stream.GetInt();
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<AttackSequenceWeaponCompleteMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<AttackSequenceWeaponCompleteMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
			AttackSequenceWeaponCompleteMessage t = new AttackSequenceWeaponCompleteMessage(-1,-1,-1,-1);
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<AttackSequenceWeaponCompleteMessage>(t);
        }
    }

    /// <summary>
    /// Mirrors AttackSequenceGroupBeginMessage field for field: the same three ints in the same
    /// order, but reporting the group-end type.
    /// </summary>
    public class AttackSequenceGroupEndMessage : MessageCenterMessage
    {
		public int stackItemUID;
		public int sequenceId;
		public int groupIdx;

		public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.OnAttackSequenceGroupEnd; } }

        public AttackSequenceGroupEndMessage(int stackItemUID, int sequenceId, int groupIdx)
        {
            this.stackItemUID = stackItemUID;
            this.sequenceId = sequenceId;
			this.groupIdx = groupIdx;
        }

        public override int Size()
        {
            // Three ints beyond the base, matching the three PutInt calls in Save.
            return base.Size() +
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +          // stackItemUID
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +          // sequenceId
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;           // groupIdx
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
            base.Save(stream);
            stream.PutInt(stackItemUID);
            stream.PutInt(sequenceId);
            stream.PutInt(groupIdx);
        }
        public override void Load(ZENVORIA.Util.SerializationStream stream)
        {
            base.Load(stream);
            this.stackItemUID = stream.GetInt();
            this.sequenceId = stream.GetInt();
            this.groupIdx = stream.GetInt();
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<AttackSequenceGroupEndMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<AttackSequenceGroupEndMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
			AttackSequenceGroupEndMessage t = new AttackSequenceGroupEndMessage(-1,-1,-1);
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<AttackSequenceGroupEndMessage>(t);
        }
    }

    /// <summary>
    /// Carries the same two ints as the setup-complete message and closes the sequence they
    /// identify.
    /// </summary>
    public class AttackSequenceEndMessage : MessageCenterMessage
    {
		public int stackItemUID;
		public int sequenceId;

		public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.OnAttackSequenceEnd; } }

        public AttackSequenceEndMessage(int stackItemUID, int sequenceId)
        {
            this.stackItemUID = stackItemUID;
            this.sequenceId = sequenceId;
        }

        public override int Size()
        {
            return base.Size() +
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +          // stackItemUID
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;           // sequenceId
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        /// <summary>
        /// Base first, then stackItemUID and sequenceId, so the layout after the base data matches
        /// AttackSequenceSetupCompleteMessage.
        /// </summary>
        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
            base.Save(stream);
            stream.PutInt(stackItemUID);
            stream.PutInt(sequenceId);
        }
        public override void Load(ZENVORIA.Util.SerializationStream stream)
        {
            base.Load(stream);
            this.stackItemUID = stream.GetInt();
            this.sequenceId = stream.GetInt();
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<AttackSequenceEndMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<AttackSequenceEndMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
			AttackSequenceEndMessage t = new AttackSequenceEndMessage(-1,-1);
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<AttackSequenceEndMessage>(t);
        }
    }

    /// <summary>
    /// Besides the two identity ints, this message holds a reference to the
    /// AttackDirector.AttackSequence object itself.
    /// </summary>
    public class AttackCompleteMessage : MessageCenterMessage
    {
		public int stackItemUID;
		public int sequenceId;
		public AttackDirector.AttackSequence attackSequence;

		public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.OnAttackComplete; } }

		public AttackCompleteMessage(int stackItemUID, int sequenceId, AttackDirector.AttackSequence attackSequence)
        {
            this.stackItemUID = stackItemUID;
            this.sequenceId = sequenceId;
            this.attackSequence = attackSequence;
        }

        /// <summary>
        /// Counts only the two ints, matching Save and Load, neither of which touches
        /// attackSequence.
        /// </summary>
        public override int Size()
        {
            return base.Size() +
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +          // stackItemUID
                ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;           // sequenceId
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
            base.Save(stream);
            stream.PutInt(stackItemUID);
            stream.PutInt(sequenceId);
        }
        /// <summary>
        /// After Load, attackSequence keeps whatever value this instance already had; the stream
        /// supplies only the two ints.
        /// </summary>
        public override void Load(ZENVORIA.Util.SerializationStream stream)
        {
            base.Load(stream);
            this.stackItemUID = stream.GetInt();
            this.sequenceId = stream.GetInt();
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<AttackCompleteMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<AttackCompleteMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
			// The template passes null for attackSequence alongside -1 for both ints.
			AttackCompleteMessage t = new AttackCompleteMessage(-1,-1,null);
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<AttackCompleteMessage>(t);
        }
    }

    /// <summary>
    /// Has no fields of its own; the message type alone signals that a character portrait was
    /// customized.
    /// </summary>
    public class CharacterPortraitCustomizedMessage : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.CharacterPortraitCustomized; } }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<CharacterPortraitCustomizedMessage>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<CharacterPortraitCustomizedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // Uses the implicit parameterless constructor, because the class declares no
            // constructor.
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<CharacterPortraitCustomizedMessage>(new CharacterPortraitCustomizedMessage());
        }
    }

    /// <summary>
    /// Also has no fields of its own; its message type alone signals that portrait customization
    /// was cancelled.
    /// </summary>
    public class CharacterPortraitCustomizationCancelled : MessageCenterMessage
    {
        public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.CharacterPortraitCustomizationCancelled; } }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<CharacterPortraitCustomizationCancelled>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<CharacterPortraitCustomizationCancelled>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<CharacterPortraitCustomizedMessage>(new CharacterPortraitCustomizedMessage());
        }
    }
}
