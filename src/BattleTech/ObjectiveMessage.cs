/*
 * Defines the messages for objective state changes: activated, updated, succeeded and failed, plus
 * contract variants of success and failure. The abstract ObjectiveMessage passes the objective
 * guid to EncounterObjectMessage as both base arguments and exposes it as ObjectiveGuid, so each
 * subclass carries only that one value. The contract variants derive from the plain success and
 * failure messages. They change only the MessageType they report and the type used in their JSON
 * calls, so an `is ObjectiveSucceeded` or `is ObjectiveFailed` test is also true for them.
 */
using BattleTech;
using ZENVORIA.Util;
using Newtonsoft.Json;

namespace BattleTech
{
    /// <summary>
    /// Abstract base that fixes the shape of every objective message: a single guid, passed as both
    /// base arguments.
    /// </summary>
    public abstract class ObjectiveMessage : EncounterObjectMessage
    {
        public ObjectiveMessage(string objectiveGUID) : base(objectiveGUID, objectiveGUID)
        {
        }

        /// <summary>
        /// Reads actingObjectGuid, which holds the objective guid because the constructor passes it
        /// as both base arguments.
        /// </summary>
        public string ObjectiveGuid
        {
            get
            {
                return this.actingObjectGuid;
            }
        }
    }

    /// <summary>
    /// Carries no data beyond the objective guid. Only MessageType and the JSON type argument set
    /// it apart from ObjectiveUpdated.
    /// </summary>
    public class ObjectiveActivated : ObjectiveMessage
    {

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnObjectiveActivated;
            }
        }

        public ObjectiveActivated(string objectiveGUID) : base(objectiveGUID)
        {
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<ObjectiveActivated>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<ObjectiveActivated>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The activated and updated templates use the guid "0", while the success and failure
            // templates below use null.
            return JSONSerializationUtility.ToJSON<ObjectiveActivated>(new ObjectiveActivated("0"));
        }

    }

    public class ObjectiveUpdated : ObjectiveMessage
    {

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnObjectiveUpdated;
            }
        }

        public ObjectiveUpdated(string objectiveGUID) : base(objectiveGUID)
        {
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<ObjectiveUpdated>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<ObjectiveUpdated>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<ObjectiveUpdated>(new ObjectiveUpdated("0"));
        }

    }

    public class ObjectiveSucceeded : ObjectiveMessage
    {

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnObjectiveSucceeded;
            }
        }

        public ObjectiveSucceeded(string objectiveGuid) : base(objectiveGuid)
        {
        }

        /// <summary>
        /// Size, ShouldSave, Save, Load and LoadComplete only call the base, so a saved
        /// ObjectiveSucceeded holds no more than the EncounterObjectMessage state.
        /// ContractObjectiveSucceeded inherits these overrides unchanged.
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
            return JSONSerializationUtility.ToJSON<ObjectiveSucceeded>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<ObjectiveSucceeded>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template instance is built with a null objective guid.
            return JSONSerializationUtility.ToJSON<ObjectiveSucceeded>(new ObjectiveSucceeded(null));
        }

    }

    public class ContractObjectiveSucceeded : ObjectiveSucceeded
    {

        public ContractObjectiveSucceeded(string objectiveGuid) : base(objectiveGuid)
        {
        }

        /// <summary>
        /// Overriding MessageType is what separates this message from ObjectiveSucceeded; its guid
        /// handling and save behavior are inherited unchanged.
        /// </summary>
        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnContractObjectiveSucceeded;
            }
        }

        /// <summary>
        /// Re-overridden so the generic call uses ContractObjectiveSucceeded; the inherited version
        /// would pass ObjectiveSucceeded as the type argument.
        /// </summary>
        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<ContractObjectiveSucceeded>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<ContractObjectiveSucceeded>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<ContractObjectiveSucceeded>(new ContractObjectiveSucceeded(null));
        }

    }

    public class ObjectiveFailed : ObjectiveMessage
    {

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnObjectiveFailed;
            }
        }

        public ObjectiveFailed(string objectiveGuid) : base(objectiveGuid)
        {
        }

        /// <summary>
        /// As with ObjectiveSucceeded, these five overrides only defer to the base, and
        /// ContractObjectiveFailed inherits them.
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
            return JSONSerializationUtility.ToJSON<ObjectiveFailed>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<ObjectiveFailed>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<ObjectiveFailed>(new ObjectiveFailed(null));
        }

    }

    public class ContractObjectiveFailed : ObjectiveFailed
    {

        public ContractObjectiveFailed(string objectiveGuid) : base(objectiveGuid)
        {
        }

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnContractObjectiveFailed;
            }
        }

        /// <summary>
        /// Names ContractObjectiveFailed as the type argument for the same reason as the succeeded
        /// variant above.
        /// </summary>
        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<ContractObjectiveFailed>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<ContractObjectiveFailed>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // Built with a null guid, matching the ObjectiveFailed template.
            return JSONSerializationUtility.ToJSON<ContractObjectiveFailed>(new ContractObjectiveFailed(null));
        }

    }
}
