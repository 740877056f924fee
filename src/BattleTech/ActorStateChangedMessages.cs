/*
 * Defines four encounter-object messages, each announcing a change to one actor's heat, stability,
 * evasive pips or unsteady state under its own MessageCenterMessageType. Each constructor passes
 * null as the first base argument and the actor GUID as the second, the slot TakeDamageMessage
 * fills with its target GUID. The heat, stability and pip values are marked for networking
 * serialization. JSON conversion for every class goes through JSONSerializationUtility with the
 * concrete class as the type argument. GenerateJSONTemplate serializes a throwaway instance built
 * with the GUID "0".
 */
using BattleTech;
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
    [SerializableContract("HeatChangedMessage")]
    public class HeatChangedMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.OnHeatChanged; } }
        /// <summary>
        /// The setter is private, so only this class's constructors and members can assign the
        /// value; listeners can only read it.
        /// </summary>
        [SerializableMember(SerializationTarget.Networking)]
        public float CurrentHeat { get; private set; }
        /// <summary>
        /// CurrentHeat stays at the float default of 0 here. The one-argument constructors of the
        /// stability and evasive messages set their value to -1 instead.
        /// </summary>
        public HeatChangedMessage(string ActorGUID) :
            base(null, ActorGUID)
        {
        }
        public HeatChangedMessage(string ActorGUID, float currentHeat) :
            base(null, ActorGUID)
        {
            this.CurrentHeat = currentHeat;
        }
        private HeatChangedMessage()
        {
        }
        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<HeatChangedMessage>(this);
        }
        public override void FromJSON(string json)
        {
            // FromJSON fills this existing instance in place and returns nothing, so the caller
            // has to construct the object first.
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<HeatChangedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template uses the GUID-only constructor, so its CurrentHeat is 0.
            HeatChangedMessage t = new HeatChangedMessage("0");
            return JSONSerializationUtility.ToJSON<HeatChangedMessage>(t);
        }
    }

    [SerializableContract("StabilityChangedMessage")]
    public class StabilityChangedMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.OnStabilityChanged; } }
        [SerializableMember(SerializationTarget.Networking)]
        public float CurrentStability { get; private set; }

        public StabilityChangedMessage(string ActorGUID) :
            base(null, ActorGUID)
        {
            // A message built from just the GUID carries -1, not 0. GenerateJSONTemplate uses this
            // constructor, so the template shows CurrentStability as -1.
            this.CurrentStability = -1;
        }
        public StabilityChangedMessage(string ActorGUID, float currentStability) :
            base(null, ActorGUID)
        {
            this.CurrentStability = currentStability;
        }
        private StabilityChangedMessage()
        {
        }
        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<StabilityChangedMessage>(this);
        }
        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<StabilityChangedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            StabilityChangedMessage t = new StabilityChangedMessage("0");
            return JSONSerializationUtility.ToJSON<StabilityChangedMessage>(t);
        }
    }

    [SerializableContract("EvasiveChangedMessage")]
    public class EvasiveChangedMessage : EncounterObjectMessage
    {
        public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.OnEvasiveChanged; } }
        [SerializableMember(SerializationTarget.Networking)]
        public int CurrentPips { get; private set; }

        public EvasiveChangedMessage(string ActorGUID) :
            base(null, ActorGUID)
        {
            // As with stability, a GUID-only message carries -1 pips rather than 0, and the
            // template built below inherits that value.
            this.CurrentPips = -1;
        }
        public EvasiveChangedMessage(string ActorGUID, int currentEvasivePips) :
            base(null, ActorGUID)
        {
            this.CurrentPips = currentEvasivePips;
        }
        private EvasiveChangedMessage()
        {
        }
        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<EvasiveChangedMessage>(this);
        }
        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<EvasiveChangedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            EvasiveChangedMessage t = new EvasiveChangedMessage("0");
            return JSONSerializationUtility.ToJSON<EvasiveChangedMessage>(t);
        }
    }

    [SerializableContract("UnsteadyChangedMessage")]
    public class UnsteadyChangedMessage : EncounterObjectMessage
    {
        /// <summary>
        /// The message holds no value of its own beyond the base GUIDs; its type alone tells
        /// listeners that the unsteady state changed.
        /// </summary>
        public override MessageCenterMessageType MessageType { get { return MessageCenterMessageType.OnUnsteadyChanged; } }
        [SerializableMember(SerializationTarget.Networking)]
        public UnsteadyChangedMessage(string ActorGUID) :
            base(null, ActorGUID)
        {
        }
        private UnsteadyChangedMessage()
        {
        }
        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<UnsteadyChangedMessage>(this);
        }
        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<UnsteadyChangedMessage>(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            // The template contains only the base data for GUID "0", because this class adds no
            // fields.
            UnsteadyChangedMessage t = new UnsteadyChangedMessage("0");
            return JSONSerializationUtility.ToJSON<UnsteadyChangedMessage>(t);
        }
    }

}
