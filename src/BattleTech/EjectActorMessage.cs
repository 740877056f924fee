/*
 * Declares messages for actor removal and destruction, attacks, exposed structure, artillery
 * completion, pilot damage and morale, most of them on EncounterObjectMessage's acting and
 * affected GUID pair. Several come in pairs whose MessageType values differ by an On prefix, such
 * as EjectActor and OnActorEjected or DespawnActor and OnActorDespawned. The On types expose the
 * two base GUIDs under event-specific names. Every class converts to and from JSON through
 * JSONSerializationUtility, and each template passes "0" for its GUID arguments. None overrides
 * Save or Load, so stream serialization is left to the base classes.
 */
using BattleTech.Serialization;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
	/// <summary>
	/// Carries the DeathMethod and the animation flag as plain public fields; the ejecting and
	/// ejected GUIDs go to the base.
	/// </summary>
	[SerializableContract("EjectActorMessage")]
	public class EjectActorMessage : EncounterObjectMessage
	{
		public DeathMethod deathMethod;
		public bool showEjectionAnimation;

		public override MessageCenterMessageType MessageType
		{
			get { return MessageCenterMessageType.EjectActor; }
		}

		public EjectActorMessage(string ejectedByObjectGuid, string ejectedObjectGuid, DeathMethod deathMethod, bool showEjectionAnimation) : base(ejectedByObjectGuid, ejectedObjectGuid)
		{
			this.deathMethod = deathMethod;
			this.showEjectionAnimation = showEjectionAnimation;
		}

		// Serialization deserialization
		private EjectActorMessage()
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
			// DeathMethod.NOT_SET and false fill the two non-GUID members of the template.
			return JSONSerializationUtility.ToJSON(new EjectActorMessage("0", "0", DeathMethod.NOT_SET, false));
		}
	}

	/// <summary>
	/// A read-only view of the base GUIDs. EjectedByGUID returns actingObjectGuid and EjectedGuid
	/// returns affectedObjectGuid, so the constructor's first argument comes back from
	/// EjectedByGUID.
	/// </summary>
	[SerializableContract("ActorEjectedMessage")]
	public class ActorEjectedMessage : EncounterObjectMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get { return MessageCenterMessageType.OnActorEjected; }
		}

		public string EjectedByGUID
		{
			get { return actingObjectGuid; }
		}

		public string EjectedGuid
		{
			get { return affectedObjectGuid; }
		}

		public ActorEjectedMessage(string ejectedByObjectGuid, string ejectedObjectGuid) : base(ejectedByObjectGuid, ejectedObjectGuid)
		{
		}

		// Serialization deserialization
		private ActorEjectedMessage()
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
			return JSONSerializationUtility.ToJSON(new ActorEjectedMessage("0", "0"));
		}
	}

	/// <summary>
	/// Uses the same aliasing as ActorEjectedMessage: the exposing object is the acting GUID and
	/// the exposed structure is the affected GUID.
	/// </summary>
	[SerializableContract("OnStructureExposedMessage")]
	public class OnStructureExposedMessage : EncounterObjectMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get { return MessageCenterMessageType.OnStructureExposed; }
		}

		public string StructureExposedByGuid
		{
			get { return actingObjectGuid; }
		}

		public string StructureExposedGuid
		{
			get { return affectedObjectGuid; }
		}

		public OnStructureExposedMessage(string structureExposedByGuid, string structureExposedGuid) : base(structureExposedByGuid, structureExposedGuid)
		{
		}

		// Serialization deserialization
		private OnStructureExposedMessage()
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
			return JSONSerializationUtility.ToJSON(new OnStructureExposedMessage("0", "0"));
		}
	}

	/// <summary>
	/// Derives straight from MessageCenterMessage, so it has no GUIDs; its one public parameterless
	/// constructor is used both by callers and by the template.
	/// </summary>
	[SerializableContract("OnArtillerySequenceCompleteMessage")]
	public class OnArtillerySequenceCompleteMessage : MessageCenterMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get { return MessageCenterMessageType.OnArtillerySequenceComplete; }
		}

		public OnArtillerySequenceCompleteMessage()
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
			return JSONSerializationUtility.ToJSON(new OnArtillerySequenceCompleteMessage());
		}
	}

	/// <summary>
	/// Like EjectActorMessage but with only a DeathMethod field; the despawning and despawned GUIDs
	/// go to the base.
	/// </summary>
	[SerializableContract("DespawnActorMessage")]
	public class DespawnActorMessage : EncounterObjectMessage
	{
		public DeathMethod deathMethod;

		public override MessageCenterMessageType MessageType
		{
			get { return MessageCenterMessageType.DespawnActor; }
		}

		public DespawnActorMessage(string despawnedByObjectGuid, string despawnedObjectGuid, DeathMethod deathMethod) : base(despawnedByObjectGuid, despawnedObjectGuid)
		{
			this.deathMethod = deathMethod;
		}

		// Serialization deserialization
		private DespawnActorMessage()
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
			return JSONSerializationUtility.ToJSON(new DespawnActorMessage("0", "0", DeathMethod.NOT_SET));
		}
	}

	/// <summary>
	/// DespawnedByGUID and DespawnedGuid read the base acting and affected GUIDs, in the
	/// constructor's argument order.
	/// </summary>
	[SerializableContract("ActorDespawnedMessage")]
	public class ActorDespawnedMessage : EncounterObjectMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get { return MessageCenterMessageType.OnActorDespawned; }
		}

		public string DespawnedByGUID
		{
			get { return actingObjectGuid; }
		}

		public string DespawnedGuid
		{
			get { return affectedObjectGuid; }
		}

		public ActorDespawnedMessage(string despawnedByObjectGuid, string despawnedObjectGuid) : base(despawnedByObjectGuid, despawnedObjectGuid)
		{
		}

		// Serialization deserialization
		private ActorDespawnedMessage()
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
			return JSONSerializationUtility.ToJSON(new ActorDespawnedMessage("0", "0"));
		}
	}

	/// <summary>
	/// Has no alias properties, so readers use actingObjectGuid for the destroyer and
	/// affectedObjectGuid for the destroyed object.
	/// </summary>
	[SerializableContract("DestroyActorMessage")]
	public class DestroyActorMessage : EncounterObjectMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get { return MessageCenterMessageType.DestroyActor; }
		}

		public DestroyActorMessage(string destroyedByObjectGuid, string destroyedObjectGuid) : base(destroyedByObjectGuid, destroyedObjectGuid)
		{
		}

		// Serialization deserialization
		private DestroyActorMessage()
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
			return JSONSerializationUtility.ToJSON(new DestroyActorMessage("0", "0"));
		}
	}

	/// <summary>
	/// AttackedByGUID gives the attacker (the acting GUID) and AttackedGuid gives the target (the
	/// affected GUID).
	/// </summary>
	[SerializableContract("ActorAttackedMessage")]
	public class ActorAttackedMessage : EncounterObjectMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get { return MessageCenterMessageType.OnActorAttacked; }
		}

		public string AttackedByGUID
		{
			get { return actingObjectGuid; }
		}

		public string AttackedGuid
		{
			get { return affectedObjectGuid; }
		}

		public ActorAttackedMessage(string attackedByObjectGuid, string attackedObjectGuid) : base(attackedByObjectGuid, attackedObjectGuid)
		{
		}

		// Serialization deserialization
		private ActorAttackedMessage()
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
			return JSONSerializationUtility.ToJSON(new ActorAttackedMessage("0", "0"));
		}
	}

	/// <summary>
	/// DestroyedByGUID maps to the acting GUID and DestroyedGuid to the affected GUID, matching
	/// DestroyActorMessage's argument order.
	/// </summary>
	[SerializableContract("ActorDestroyedMessage")]
	public class ActorDestroyedMessage : EncounterObjectMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get { return MessageCenterMessageType.OnActorDestroyed; }
		}

		public string DestroyedByGUID
		{
			get { return actingObjectGuid; }
		}

		public string DestroyedGuid
		{
			get { return affectedObjectGuid; }
		}

		public ActorDestroyedMessage(string destroyedByObjectGuid, string destroyedObjectGuid) : base(destroyedByObjectGuid, destroyedObjectGuid)
		{
		}

		// Serialization deserialization
		private ActorDestroyedMessage()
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
			return JSONSerializationUtility.ToJSON(new ActorDestroyedMessage("0", "0"));
		}
	}

	/// <summary>
	/// Both public constructors pass null as the acting GUID, so only the damaged actor is named;
	/// CurrentDamage is the one networking-serialized member added.
	/// </summary>
	[SerializableContract("PilotDamagedMessage")]
	public class PilotDamagedMessage : EncounterObjectMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get { return MessageCenterMessageType.OnPilotTakeDamage; }
		}

		[SerializableMember(SerializationTarget.Networking)]
		public int CurrentDamage { get; private set; }

		/// <summary>
		/// Leaves CurrentDamage at its default of 0; the JSON template is built through this
		/// overload.
		/// </summary>
		public PilotDamagedMessage(string ActorGUID) : base(null, ActorGUID)
		{
		}

		/// <summary>
		/// Stores the damage value as given, with no range check.
		/// </summary>
		public PilotDamagedMessage(string ActorGUID, int currentDamage) : base(null, ActorGUID)
		{
			CurrentDamage = currentDamage;
		}

		// Serialization deserialization
		private PilotDamagedMessage()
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
			return JSONSerializationUtility.ToJSON(new PilotDamagedMessage("0"));
		}
	}

	[SerializableContract("MoraleChangedMessage")]
	public class MoraleChangedMessage : EncounterObjectMessage
	{
		public override MessageCenterMessageType MessageType
		{
			get { return MessageCenterMessageType.OnMoraleChanged; }
		}

		/// <summary>
		/// The team GUID fills both the acting and the affected slot, so either base field
		/// identifies the team.
		/// </summary>
		public MoraleChangedMessage(string teamGUID) : base(teamGUID, teamGUID)
		{
		}

		// Serialization deserialization
		private MoraleChangedMessage()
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
			return JSONSerializationUtility.ToJSON(new MoraleChangedMessage("0"));
		}
	}
}
