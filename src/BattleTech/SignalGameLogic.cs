/*
 * Message naming a game logic instance by GUID and the SignalType to send it, with binary
 * save/load and JSON replay support. Size, Save and Load must stay in step: each handles the base
 * fields first, then the GUID string, then the enum.
 */
namespace BattleTech
{
	using System.Text;
	using Framework;
	using ZENVORIA.Logging;
	using ZENVORIA.Util;
	using UnityEngine;

	/// <summary>
	/// Outbound signal message to an arbitrary game logic instance.
	/// </summary>
	public class SignalGameLogic : MessageCenterMessage
	{
		public string gameLogicGuid { get; private set; }
		public SignalType signalType;

		public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.SignalGameLogic; } }

		/// <summary>
		/// Constructor for sending
		/// </summary>
		/// <param name="gameLogicGuid"></param>
		/// <param name="signalType"></param>
		public SignalGameLogic(string gameLogicGuid, SignalType signalType)
		{
			this.gameLogicGuid = gameLogicGuid;
			this.signalType = signalType;
		}

		/// <summary>
		/// Adds the storage space of the two fields to the base size, matching exactly what Save
		/// writes.
		/// </summary>
		public override int Size()
		{
			int size = base.Size();
			size += ZENVORIA.Util.Serialization.StorageSpaceString(gameLogicGuid); // gameLogicGuid
			size += ZENVORIA.Util.Serialization.StorageSpaceEnum<SignalType>(signalType); // signalType
			return size;
		}

		#region Save/Load
		public override bool ShouldSave()
		{
			return base.ShouldSave();
		}

		public override void Save(SerializationStream stream)
		{
			base.Save(stream);
			stream.PutString(gameLogicGuid);
			stream.PutEnum<SignalType>(signalType);
		}

		/// <summary>
		/// Reads in the same order Save wrote, so reordering either method would misread the
		/// stream.
		/// </summary>
		public override void Load(SerializationStream stream)
		{
			base.Load(stream);
			this.gameLogicGuid = stream.GetString();
			this.signalType = stream.GetEnum<SignalType>();
		}

		public override void LoadComplete()
		{
			base.LoadComplete();
		}
		#endregion

		#region Replay
		public override string ToJSON()
		{
			return JSONSerializationUtility.ToJSON<SignalGameLogic>(this);
		}

		public override void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON<SignalGameLogic>(this, json);
		}

		public override string GenerateJSONTemplate()
		{
			// Serializes a new instance made with the sending constructor rather than this one.
			return JSONSerializationUtility.ToJSON<SignalGameLogic>(new SignalGameLogic(string.Empty, SignalType.Relay));
		}
		#endregion
	}
}
