/*
 * Wraps a single weapon hit info in a message-center message marking damage resolution for an
 * attack. Its binary form is the base message data followed by the hit info's own saved data, and
 * JSON goes through JSONSerializationUtility.
 */
using ZENVORIA.Util;

namespace BattleTech
{
	public class AttackSequenceResolveDamageMessage : MessageCenterMessage
	{
		public WeaponHitInfo hitInfo;

		public override MessageCenterMessageType MessageType => MessageCenterMessageType.OnAttackSequenceResolveDamage;

		public AttackSequenceResolveDamageMessage(WeaponHitInfo hitInfo)
		{
			this.hitInfo = hitInfo;
		}

		public override int Size()
		{
			// The size depends on the hit info's current contents, so it is not a fixed figure.
			return base.Size() + hitInfo.Size();
		}

		public override bool ShouldSave()
		{
			return base.ShouldSave();
		}

		public override void Save(SerializationStream stream)
		{
			base.Save(stream);
			hitInfo.Save(stream);
		}

		public override void Load(SerializationStream stream)
		{
			base.Load(stream);
			hitInfo = default(WeaponHitInfo);
			hitInfo.Load(stream);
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
			return JSONSerializationUtility.ToJSON(new AttackSequenceResolveDamageMessage(default(WeaponHitInfo)));
		}
	}
}
