/*
 * Stores the text variants used to describe a stat change and picks one by direction and tense.
 * Each variant is a JSON-serialized string field that the constructor sets empty, and
 * GetResultString maps a DescriptionType and DescriptionTense pair onto one of those fields.
 * ToJSON and FromJSON hand this instance to the shared serialization utility. GenerateJSONTemplate
 * serializes a fresh instance, so the template shows every field at its default.
 */
using fastJSON;
using UnityEngine;

namespace BattleTech
{
    public class SimGameStatDescDef : ZENVORIA.Util.IJsonTemplated
    {
        [JsonSerialized]
        protected string setResult;
        [JsonSerialized]
        protected string positiveResult;
        [JsonSerialized]
        protected string negativeResult;
        [JsonSerialized]
        protected string temporalSetResult;
        [JsonSerialized]
        protected string temporalPositiveResult;
        [JsonSerialized]
        protected string temporalNegativeResult;
        [JsonSerialized]
        protected string infinitiveSetResult;
        [JsonSerialized]
        protected string infinitivePositiveResult;
        [JsonSerialized]
        protected string infinitiveNegativeResult;
        /// <summary>
        /// The two End fields are set to empty in the constructor, like the other text fields, until
        /// JSON supplies them.
        /// </summary>
        [JsonSerialized]
        protected string temporalPositiveResultEnd;
        [JsonSerialized]
        protected string temporalNegativeResultEnd;

        public BaseDescriptionDef Description { get; private set; }

        [fastJSON.JsonSerialized] public bool hidden { get; protected set; }

        /// <summary>
        /// Every text field starts empty so a missing JSON entry yields an empty string, and
        /// the template lists each field.
        /// </summary>
        public SimGameStatDescDef()
        {
            // Description is created here so that a fresh instance has one before any JSON is
            // read.
            this.Description = new BaseDescriptionDef();
            this.setResult = string.Empty;
            this.positiveResult = string.Empty;
            this.negativeResult = string.Empty;
            this.temporalSetResult = string.Empty;
            this.temporalPositiveResult = string.Empty;
            this.temporalNegativeResult = string.Empty;
            this.infinitiveSetResult = string.Empty;
            this.infinitivePositiveResult = string.Empty;
            this.infinitiveNegativeResult = string.Empty;
            this.temporalPositiveResultEnd = string.Empty;
            this.temporalNegativeResultEnd = string.Empty;
        }

        /// <summary>
        /// Tests Positive first, then Negative, and any other type value falls through to the set
        /// texts. Within each branch, Temporal and TemporalEnd are checked before Infinitive, and
        /// Default or any unlisted tense gets the plain text, so (Positive, Default) returns
        /// positiveResult.
        /// </summary>
        public string GetResultString(SimGameStatDescDef.DescriptionType type, SimGameStatDescDef.DescriptionTense tense)
        {
            if (type == SimGameStatDescDef.DescriptionType.Positive)
            {
                if (tense == SimGameStatDescDef.DescriptionTense.Temporal)
                    return this.temporalPositiveResult;
                if (tense == SimGameStatDescDef.DescriptionTense.TemporalEnd)
                    return this.temporalPositiveResultEnd;
                return tense == SimGameStatDescDef.DescriptionTense.Infinitive ? this.infinitivePositiveResult : this.positiveResult;
            }
            if (type == SimGameStatDescDef.DescriptionType.Negative)
            {
                if (tense == SimGameStatDescDef.DescriptionTense.Temporal)
                    return this.temporalNegativeResult;
                if (tense == SimGameStatDescDef.DescriptionTense.TemporalEnd)
                    return this.temporalNegativeResultEnd;
                return tense == SimGameStatDescDef.DescriptionTense.Infinitive ? this.infinitiveNegativeResult : this.negativeResult;
            }
            // The set branch has no TemporalEnd case, so (Set, TemporalEnd) returns setResult, the
            // same as (Set, Default).
            if (tense == SimGameStatDescDef.DescriptionTense.Temporal)
                return this.temporalSetResult;
            return tense == SimGameStatDescDef.DescriptionTense.Infinitive ? this.infinitiveSetResult : this.setResult;
        }

        public string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<SimGameStatDescDef>(this);
        }

        public void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<SimGameStatDescDef>(this, json);
        }

        public string GenerateJSONTemplate()
        {
            // A new instance is used rather than this one, so the template holds constructor
            // defaults and not loaded values.
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<SimGameStatDescDef>(new SimGameStatDescDef());
        }

        /// <summary>
        /// TemporalEnd selects its own text only for the Positive and Negative types.
        /// </summary>
        public enum DescriptionTense
        {
            Default,
            Temporal,
            Infinitive,
            TemporalEnd,
        }

        /// <summary>
        /// The values -1, 0 and 1 follow the sign of the change. GetResultString tests only for
        /// Positive and Negative, so a cast from any other number behaves as Set.
        /// </summary>
        public enum DescriptionType
        {
            Negative = -1,
            Set = 0,
            Positive = 1,
        }
    }
}
