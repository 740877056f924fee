/*
 * Signals PropagateEllavioVirus with no data of its own, under the serialization contract of the
 * same name. All five stream overrides pass straight to MessageCenterMessage, JSON conversion uses
 * JSONSerializationUtility, and the template is built with the implicit public parameterless
 * constructor.
 */
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
	[SerializableContract("PropagateEllavioVirusMessage")]
	public class PropagateEllavioVirusMessage : MessageCenterMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get
			{
				return MessageCenterMessageType.PropagateEllavioVirus;
			}
		}

		public override int Size()
		{
			return base.Size();
		}

		public override bool ShouldSave()
		{
			return base.ShouldSave();
		}

		public override void Save(SerializationStream stream)
		{
			base.Save(stream);
		}

		public override void Load(SerializationStream stream)
		{
			base.Load(stream);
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
			return JSONSerializationUtility.ToJSON(new PropagateEllavioVirusMessage());
		}
	}
}
