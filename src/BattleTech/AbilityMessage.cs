/*
 * Defines the ability message family and a lance detection message, all built on
 * EncounterObjectMessage's pair of GUIDs. AbilityMessage adds an ability ID and two world
 * positions. It writes them to a SerializationStream after the base fields and reads them back in
 * the same order, and it converts to and from JSON through JSONSerializationUtility. Five
 * subclasses keep that payload and its serialization unchanged and differ only in the
 * MessageCenterMessageType they report, so one payload shape serves activation, invocation,
 * un-invocation, deactivation and confirmation.
 */
using BattleTech.Serialization;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
	/// <summary>
	/// Base payload carrier for ability messages; its own MessageType is OnAbilityActivated, the
	/// same value AbilityActivatedMessage reports.
	/// </summary>
	[SerializableContract("AbilityMessage")]
	public class AbilityMessage : EncounterObjectMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get
			{
				return MessageCenterMessageType.OnAbilityActivated;
			}
		}

		/// <summary>
		/// These three members are marked for networking serialization, and their private setters
		/// mean only this class assigns them, through the constructor or Load.
		/// </summary>
		[SerializableMember(SerializationTarget.Networking)]
		public string abilityID { get; private set; }

		[SerializableMember(SerializationTarget.Networking)]
		public Vector3 positionA { get; private set; }

		[SerializableMember(SerializationTarget.Networking)]
		public Vector3 positionB { get; private set; }

		/// <summary>
		/// creatorID and targetID are handed to EncounterObjectMessage; the ability ID and both
		/// positions are stored exactly as given, with no null or range checks.
		/// </summary>
		public AbilityMessage(string creatorID, string targetID, string abilityID, Vector3 positionA, Vector3 positionB) : base(creatorID, targetID)
		{
			this.abilityID = abilityID;
			this.positionA = positionA;
			this.positionB = positionB;
		}

		// returns an empty message for deserialization
		protected AbilityMessage()
		{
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
			// Serializes a fresh instance whose IDs are the placeholders "-1", "-2" and "-3" and
			// whose positions are both Vector3.zero.
			return JSONSerializationUtility.ToJSON(new AbilityMessage("-1", "-2", "-3", Vector3.zero, Vector3.zero));
		}	

		public override int Size()
		{
			// Keep this sum in step with Save: base size, the variable storage for abilityID, then
			// one fixed STORAGE_SPACE_VECTOR3 for each of the two positions. A field added to Save
			// and Load belongs here too.
			return base.Size() + ZENVORIA.Util.Serialization.StorageSpaceString(this.abilityID) + ZENVORIA.Util.Serialization.STORAGE_SPACE_VECTOR3 + ZENVORIA.Util.Serialization.STORAGE_SPACE_VECTOR3;
		}

		public override bool ShouldSave()
		{
			return base.ShouldSave();
		}

		public override void Save(SerializationStream stream)
		{
			// Base fields go first, then abilityID, positionA and positionB; Load reads in this
			// exact order, so reordering either side makes later values come from the wrong bytes.
			base.Save(stream);
			stream.PutString(this.abilityID);
			stream.PutVector3(this.positionA);
			stream.PutVector3(this.positionB);
		}

		public override void Load(SerializationStream stream)
		{
			// Mirrors Save: base data first, then the string and the two vectors in the order they
			// were written.
			base.Load(stream);
			this.abilityID = stream.GetString();
			this.positionA = stream.GetVector3();
			this.positionB = stream.GetVector3();
		}

		public override void LoadComplete()
		{
			base.LoadComplete();
		}
	}

	/// <summary>
	/// Has no payload of its own: the player lance GUID and the detected lance GUID fill the base
	/// pair, and stream handling is inherited unchanged.
	/// </summary>
	[SerializableContract("LanceDetectedMessage")]
	public class LanceDetectedMessage : EncounterObjectMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get
			{
				return MessageCenterMessageType.OnLanceDetected;
			}
		}

		public LanceDetectedMessage(string playerLanceGUID, string detectedLanceGUID) : base(playerLanceGUID, detectedLanceGUID)
		{

		}

		// returns an empty message for deserialization
		private LanceDetectedMessage()
		{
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
			return JSONSerializationUtility.ToJSON(new LanceDetectedMessage("-1", "-2"));
		}
	}

	/// <summary>
	/// Keeps AbilityMessage's payload and serialization. It and the four classes below override
	/// only MessageType, and their private empty constructors chain implicitly to AbilityMessage's
	/// protected one.
	/// </summary>
	[SerializableContract("AbilityActivatedMessage")]
	public class AbilityActivatedMessage : AbilityMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get
			{
				return MessageCenterMessageType.OnAbilityActivated;
			}
		}

		public AbilityActivatedMessage(string creatorID, string targetID, string abilityID, Vector3 positionA, Vector3 positionB) : base(creatorID, targetID, abilityID, positionA, positionB)
		{

		}

		// returns an empty message for deserialization
		private AbilityActivatedMessage()
		{
		}
	}

	[SerializableContract("AbilityInvokedMessage")]
	public class AbilityInvokedMessage : AbilityMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get
			{
				return MessageCenterMessageType.OnAbilityInvoked;
			}
		}

		public AbilityInvokedMessage(string creatorID, string targetID, string abilityID, Vector3 positionA, Vector3 positionB) : base(creatorID, targetID, abilityID, positionA, positionB)
		{

		}

		// returns an empty message for deserialization
		private AbilityInvokedMessage()
		{
		}
	}

	[SerializableContract("AbilityUnInvokedMessage")]
	public class AbilityUnInvokedMessage : AbilityMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get
			{
				return MessageCenterMessageType.OnAbilityUninvoked;
			}
		}

		public AbilityUnInvokedMessage(string creatorID, string targetID, string abilityID, Vector3 positionA, Vector3 positionB) : base(creatorID, targetID, abilityID, positionA, positionB)
		{

		}

		// returns an empty message for deserialization
		private AbilityUnInvokedMessage()
		{
		}
	}

	[SerializableContract("AbilityDeactivatedMessage")]
	public class AbilityDeactivatedMessage : AbilityMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get
			{
				return MessageCenterMessageType.OnAbilityDeactivated;
			}
		}

		public AbilityDeactivatedMessage(string creatorID, string targetID, string abilityID, Vector3 positionA, Vector3 positionB) : base(creatorID, targetID, abilityID, positionA, positionB)
		{

		}

		// returns an empty message for deserialization
		private AbilityDeactivatedMessage()
		{
		}
	}

	[SerializableContract("AbilityConfirmedMessage")]
	public class AbilityConfirmedMessage : AbilityMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get
			{
				return MessageCenterMessageType.OnAbilityConfirmed;
			}
		}

		public AbilityConfirmedMessage(string creatorID, string targetID, string abilityID, Vector3 positionA, Vector3 positionB) : base(creatorID, targetID, abilityID, positionA, positionB)
		{

		}

		// returns an empty message for deserialization
		private AbilityConfirmedMessage()
		{
		}
	}
}
