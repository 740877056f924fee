/*
 * Carries one attack-sequence animation event through the message center as three integers (stack
 * item UID, attack sequence id, animation data) plus a VFX name string. Size, Save and Load each
 * handle the base message first and then these four fields in one shared order. JSON conversion
 * goes through JSONSerializationUtility.
 */
using ZENVORIA.Util;

namespace BattleTech
{
	public class AttackSequenceAnimationEventMessage : MessageCenterMessage
	{
		public int stackItemUID;

		public int attackSequenceId;

		public int animationData;

		public string animationVFX;

		public override MessageCenterMessageType MessageType => MessageCenterMessageType.OnAttackSequenceAnimationEvent;

		public AttackSequenceAnimationEventMessage(int stackItemUID, int attackSequenceId, int animationData, string animationVFX)
		{
			this.stackItemUID = stackItemUID;
			this.attackSequenceId = attackSequenceId;
			this.animationData = animationData;
			this.animationVFX = animationVFX;
		}

		public override int Size()
		{
			// Must equal the bytes Save writes: the base part, three fixed-size ints, and a string
			// whose space depends on the current animationVFX value.
			return base.Size() + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.StorageSpaceString(animationVFX);
		}

		public override bool ShouldSave()
		{
			return base.ShouldSave();
		}

		public override void Save(SerializationStream stream)
		{
			base.Save(stream);
			// Load reads these back in exactly this order, so reordering only one of the two
			// methods misaligns every later field.
			stream.PutInt(stackItemUID);
			stream.PutInt(attackSequenceId);
			stream.PutInt(animationData);
			stream.PutString(animationVFX);
		}

		public override void Load(SerializationStream stream)
		{
			base.Load(stream);
			stackItemUID = stream.GetInt();
			attackSequenceId = stream.GetInt();
			animationData = stream.GetInt();
			animationVFX = stream.GetString();
		}

		public override void LoadComplete()
		{
			base.LoadComplete();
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
			// The template is built from zeroed ids and data and an empty VFX string.
			return JSONSerializationUtility.ToJSON(new AttackSequenceAnimationEventMessage(0, 0, 0, ""));
		}
	}
}
