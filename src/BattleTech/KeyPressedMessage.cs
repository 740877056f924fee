/*
 * Event message carrying a pressed key's code as a string. The code is stored after the base
 * fields in the binary stream and mapped to JSON with this class.
 */
namespace BattleTech
{
	public class KeyPressedMessage : MessageCenterMessage
	{
		public string KeyCode;

		public override MessageCenterMessageType MessageType
		{
			get
			{
				return MessageCenterMessageType.KeyPressedMessage;
			}
		}

		public KeyPressedMessage(string KeyCode)
			: base()
		{
                this.KeyCode = KeyCode;
		}


		/// <summary>
		/// Adds exactly the one string that Save writes, so Size and Save must change together or
		/// the computed size will be wrong.
		/// </summary>
		public override int Size()
		{
			return base.Size() + ZENVORIA.Util.Serialization.StorageSpaceString(this.KeyCode);
		}

		public override bool ShouldSave()
		{
			return base.ShouldSave();
		}

		public override void Save(ZENVORIA.Util.SerializationStream stream)
		{
			base.Save(stream);
			stream.PutString(this.KeyCode);
		}

		/// <summary>
		/// Reads the key code back at the position Save wrote it, directly after the base fields,
		/// so the base call must stay first.
		/// </summary>
		public override void Load(ZENVORIA.Util.SerializationStream stream)
		{
			base.Load(stream);
			this.KeyCode = stream.GetString();
		}

		public override void LoadComplete()
		{
			base.LoadComplete();
		}

		public override string ToJSON()
		{
			return ZENVORIA.Util.JSONSerializationUtility.ToJSON<KeyPressedMessage>(this);
		}

		public override void FromJSON(string json)
		{
			ZENVORIA.Util.JSONSerializationUtility.FromJSON<KeyPressedMessage>(this, json);
		}
		
			public override string GenerateJSONTemplate()
			{
				return ZENVORIA.Util.JSONSerializationUtility.ToJSON<KeyPressedMessage>( new KeyPressedMessage("templateString") );
			}
	}
}
