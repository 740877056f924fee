/*
 * Carries one weapon hit through the message center: the hit info, a hit index, hit and structure
 * damage, and a flag saying whether the impact has played. Save and Load write and read the fields
 * after the base message's data in one fixed order, and Size sums the same parts.
 */
using ZENVORIA.Util;

namespace BattleTech
{
	public class AttackSequenceImpactMessage : MessageCenterMessage
	{
		public WeaponHitInfo hitInfo;

		public int hitIndex;

		public float hitDamage;

		public float structureDamage;

		public bool hasPlayedImpact;

		public override MessageCenterMessageType MessageType => MessageCenterMessageType.OnAttackSequenceImpact;

		public AttackSequenceImpactMessage(WeaponHitInfo hitInfo, int hitIndex, float hitDamage, float structureDamage)
		{
			this.hitInfo = hitInfo;
			this.hitIndex = hitIndex;
			this.hitDamage = hitDamage;
			this.structureDamage = structureDamage;
			// A new message starts with the impact not yet played; the flag is still saved and
			// loaded, so a restored message keeps its value.
			hasPlayedImpact = false;
		}

		public override int Size()
		{
			// Adds the nested hit info's own size to one int, two floats and a bool, in step with
			// what Save writes.
			return base.Size() + hitInfo.Size() + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
		}

		public override bool ShouldSave()
		{
			return base.ShouldSave();
		}

		public override void Save(SerializationStream stream)
		{
			base.Save(stream);
			// The hit info's bytes come first, so Load must restore it before reading the index
			// and damage values.
			hitInfo.Save(stream);
			stream.PutInt(hitIndex);
			stream.PutFloat(hitDamage);
			stream.PutFloat(structureDamage);
			stream.PutBool(hasPlayedImpact);
		}

		public override void Load(SerializationStream stream)
		{
			base.Load(stream);
			hitInfo = default(WeaponHitInfo);
			hitInfo.Load(stream);
			hitIndex = stream.GetInt();
			hitDamage = stream.GetFloat();
			structureDamage = stream.GetFloat();
			hasPlayedImpact = stream.GetBool();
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
			return JSONSerializationUtility.ToJSON(new AttackSequenceImpactMessage(default(WeaponHitInfo), 0, 0f, 0f));
		}
	}
}
