/*
 * Holds a sim game event definition: its description, scope, weight, requirements, extra objects,
 * the options a player can pick, and its tags. Instances are filled from JSON by FromJSON and
 * checked by Validate. ReportValidation repeats the same checks to explain each failure as
 * indented text. The static GetIndentionText, GetHeaderLine and GetFieldLine build bold,
 * underlined field lines that ToEditorSummaryString appends to a caller's StringBuilder. For
 * saving, the whole event is written as one JSON string through the stream and read back through
 * FromJSON, so Size, Save and Load all rest on ToJSON.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using BattleTech.Data;
using BattleTech.Serialization;
using fastJSON;

namespace BattleTech
{
    // Contract for designers to setup events to send players on
    public partial class SimGameEventDef : IJsonTemplated, ZENVORIA.Util.ISaveable, IValidator
    {
        /// <summary>
        /// Publish and validation states are set only by the constructor and the EDITOR_ setters,
        /// and Validate does not look at them.
        /// </summary>
        public enum EventPublishState
        {
            UNPUBLISHED,
            READY_FOR_REVIEW,
            PUBLISHED
        }

        public enum EventValidationState
        {
            UNTESTED,
            FAILED_VALIDATION,
            PASSED_VALDATION
        }

        [SerializableEnum("SimGameEventDefSimEventType")]
        public enum SimEventType
        {
            NORMAL,
            MORALE,
            UNSELECTABLE,
            FUNERAL
        }

        #region Variables/Properties
        
        /// <summary>
        /// Id prefix that isFPCampaignEvent looks for at the start of Description.Id.
        /// </summary>
        private const string HEAVY_METAL_EVENT_IDENTIFIER = "forcedevent_co_HM";
        public BaseDescriptionDef Description { get; private set; }
        [JsonSerialized]
        public EventScope Scope { get; private set; }
        [JsonSerialized]
        public int Weight { get; private set; }
        public RequirementDef Requirements { get; private set; }
        public RequirementDef[] AdditionalRequirements { get; private set; }
        public SimGameEventObject[] AdditionalObjects { get; private set; }
        public SimGameEventOption[] Options { get; private set; }
        public EventPublishState PublishState { get; private set; }
        public EventValidationState ValidationState { get; private set; }
        public SimEventType EventType { get; private set; }
        public bool OneTimeEvent { get; private set; }
        public bool isFPCampaignEvent
        {
            get
            {
                return this.Description.Id.StartsWith(HEAVY_METAL_EVENT_IDENTIFIER);
            }
        }

        // Tags
        public TagSet Tags = new TagSet(BattletechConstants.EventTags);
        #endregion
        
        /// <summary>
        /// Gives a non-null blank Description and a Weight of 1, while every other property keeps
        /// its default, so Options stays null and Validate fails until options arrive.
        /// </summary>
        public SimGameEventDef()
        {
            Description = new BaseDescriptionDef();
            Weight = 1;
        }

        /// <summary>
        /// Requirements and each option are copied through MakeCopy, but the AdditionalRequirements
        /// and AdditionalObjects arrays are stored as the very references the caller passed, so
        /// later edits to those arrays show through in this event.
        /// </summary>
        public SimGameEventDef(EventPublishState publishState, SimEventType eventType, EventScope scope, BaseDescriptionDef description, RequirementDef reqs, RequirementDef[] additionalReqs, SimGameEventObject[] objects, SimGameEventOption[] options, int weight, bool oneTimeEvent, TagSet tags)
        {
            this.PublishState = publishState;
            this.EventType = eventType;
            this.Scope = scope;
            this.Description = description;
            Requirements = RequirementDef.MakeCopy(reqs);
            AdditionalRequirements = additionalReqs;
            AdditionalObjects = objects;
            this.Weight = weight;
            this.OneTimeEvent = oneTimeEvent;
            // A null options array stays null, which Validate treats as a failure; an empty array
            // gives an empty Options that passes.
            if (options != null)
            {
                List<SimGameEventOption> copies = new List<SimGameEventOption>();
                foreach (SimGameEventOption option in options)
                {
                    SimGameEventOption copy = SimGameEventOption.MakeCopy(option);
                    copies.Add(copy);
                }

                this.Options = copies.ToArray();
            }
            else
            {
                Options = null;
            }

            // Given tags are copied into a new TagSet, otherwise a fresh event tag set is made; in
            // both cases the source file is then set to the event tag source.
            if (tags != null)
            {
                this.Tags = new TagSet(tags);
            }
            else
            {
                this.Tags = new TagSet(BattletechConstants.EventTags);
            }
            this.Tags.SetTagSetSourceFile(BattletechConstants.EventTags);
        }

        /// <summary>
        /// Fills this existing instance from the JSON text rather than returning a new one; Load
        /// depends on this.
        /// </summary>
        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<SimGameEventDef>(this, json);
        }

        /// <summary>
        /// Static and excluded from JSON, so one list is shared by every event and is never saved
        /// with any of them.
        /// </summary>
        [JsonIgnore]
        public static SimGameSubstitutionListDef simGameConstants = new SimGameSubstitutionListDef();

        /// <summary>
        /// One indent level is indentCount copies of indentChar; GetIndentionText multiplies this
        /// by the level.
        /// </summary>
        [JsonIgnore]
        public static readonly int indentCount = 1;
        [JsonIgnore]
        public static readonly char indentChar = '\t';

        // Returns a JSON Template for the given class
        public string GenerateJSONTemplate()
        {
            // Builds a separate throwaway event holding one of each nested element, so the JSON
            // shows the full shape of an option, result set, result, additional object and
            // requirement. The current instance's values are not used.
            SimGameEventDef simGameEventDef = new SimGameEventDef();
            simGameEventDef.Description = new BaseDescriptionDef();

            simGameEventDef.Options = new SimGameEventOption[1];
            simGameEventDef.Options[0] = new SimGameEventOption();

            simGameEventDef.Options[0].Description = new BaseDescriptionDef();
            simGameEventDef.Options[0].RequirementList = new RequirementDef[1];
            simGameEventDef.Options[0].RequirementList[0] = new RequirementDef();

            simGameEventDef.Options[0].ResultSets = new SimGameEventResultSet[1];
            simGameEventDef.Options[0].ResultSets[0] = new SimGameEventResultSet();
            simGameEventDef.Options[0].ResultSets[0].Description = new BaseDescriptionDef();
            simGameEventDef.Options[0].ResultSets[0].Results = new SimGameEventResult[1];
            simGameEventDef.Options[0].ResultSets[0].Results[0] = new SimGameEventResult();
            simGameEventDef.Options[0].ResultSets[0].Results[0].Requirements = new RequirementDef();
            // Stats is sized to one slot, but that slot is not assigned.
            simGameEventDef.Options[0].ResultSets[0].Results[0].Stats = new SimGameStat[1];

            simGameEventDef.Options[0].ResultSets[0].Results[0].AddedTags = new TagSet();
            simGameEventDef.Options[0].ResultSets[0].Results[0].RemovedTags = new TagSet();

            simGameEventDef.AdditionalObjects = new SimGameEventObject[1];
            simGameEventDef.AdditionalObjects[0].Requirements = new RequirementDef();

            simGameEventDef.AdditionalRequirements = new RequirementDef[1];
            simGameEventDef.AdditionalRequirements[0] = new RequirementDef();

            simGameEventDef.Requirements = new RequirementDef();

            return simGameEventDef.ToJSON();
        }

        // Saves the class to JSON
        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<SimGameEventDef>(this);
        }

        /// <summary>
        /// Checks run in order and return false at the first failure: Description present, Scope
        /// not None, requirements valid, each additional object valid and in a secondary or
        /// tertiary scope, and Options present with each option valid. ReportValidation repeats
        /// these checks and has to be kept in step with them.
        /// </summary>
        public bool Validate()
        {
            if (Description == null)
            {
                return false;
            }

            if (Scope == EventScope.None)
            {
                return false;
            }

            // A missing primary requirement is allowed; only a present one has to validate.
            if (Requirements != null)
            {
                if (!Requirements.Validate())
                {
                    return false;
                }
            }

            if (AdditionalRequirements != null)
            {
                foreach (RequirementDef additionalReq in AdditionalRequirements)
                {
                    if (!additionalReq.Validate())
                    {
                        return false;
                    }
                }
            }

            if (AdditionalObjects != null)
            {
                foreach (SimGameEventObject eventObject in AdditionalObjects)
                {
                    if (!eventObject.Validate())
                    {
                        return false;
                    }

                    // NOTE: This is the primary scope only
                    // The other structs in AdditionalObjects[i] have their own scopes.
                    if (eventObject.Scope != EventScope.SecondaryMech &&
                        eventObject.Scope != EventScope.SecondaryMechWarrior &&
                        eventObject.Scope != EventScope.TertiaryMechWarrior)
                    {
                        return false;
                    }
                }
            }

            // Null Options fails, but an empty array passes because the loop has nothing to
            // reject.
            if (Options != null)
            {
                foreach (SimGameEventOption option in Options)
                {
                    if (!option.Validate())
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns an empty string when Validate passes. Otherwise it walks the same checks again
        /// and collects one line per problem, with nested reports indented one extra tab. Unlike
        /// Validate, it does not stop at the first failure.
        /// </summary>
        public string ReportValidation(string prefix = "", string tabs = "")
        {
            if (Validate())
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();

            // With no Description, the caller's prefix is replaced rather than extended. Otherwise
            // the Id is appended: a prefix of "" and an Id of "e1" give "[e1]", and the first line
            // reads "[e1] Event has failed validation".
            if (Description == null)
            {
                prefix = "[NO DESCRIPTIONDEF]";
            }
            else
            {
                prefix += $"[{Description.Id}]";
            }

            sb.Append($"{tabs}{prefix} Event has failed validation \n");

            if (Scope == EventScope.None)
            {
                sb.AppendLine($"{tabs}{prefix} Sim Game Event has no set scope");
            }

            if (Requirements != null)
            {
                if (!Requirements.Validate())
                {
                    // Nested reports get the element label added to the prefix, such as
                    // [e1][Primary Requirement], and one more tab of indent.
                    sb.AppendLine(Requirements.ReportValidation($"{prefix}[Primary Requirement]", tabs + "\t"));
                }
            }

            // i is the position in each array and counts valid entries too, so a label such as
            // [Option: 2] matches the array index; it is reset before each array.
            int i = 0;
            if (AdditionalRequirements != null)
            {
                i = 0;
                foreach (RequirementDef additionalReq in AdditionalRequirements)
                {
                    if (!additionalReq.Validate())
                    {
                        sb.AppendLine(additionalReq.ReportValidation($"{prefix}[Additional Requirement: {i}]", tabs + "\t"));
                    }

                    i++;
                }
            }

            if (AdditionalObjects != null)
            {
                i = 0;
                foreach (SimGameEventObject eventObject in AdditionalObjects)
                {
                    if (!eventObject.Validate())
                    {
                        sb.AppendLine(eventObject.ReportValidation($"{prefix}[Additional Object: {i}]", tabs + "\t"));
                    }

                    // NOTE: This is the primary scope only
                    // The other structs in AdditionalObjects[i] have their own scopes.
                    if (eventObject.Scope != EventScope.SecondaryMech &&
                        eventObject.Scope != EventScope.SecondaryMechWarrior &&
                        eventObject.Scope != EventScope.TertiaryMechWarrior)
                    {
                        // One object can get both a nested failure report and this scope line,
                        // because the two checks are independent.
                        sb.AppendLine($"{tabs}{prefix}[Additional Object: {i}] has an invalid scope.");
                    }

                    i++;
                }
            }

            if (Options != null)
            {
                i = 0;
                foreach (SimGameEventOption option in Options)
                {
                    if (!option.Validate())
                    {
                        sb.AppendLine(option.ReportValidation($"{prefix}[Option: {i}]", tabs + "\t"));
                    }

                    i++;
                }
            }
            else
            {
                // An empty Options array produces no line here, which matches Validate passing it.
                sb.AppendLine($"{tabs}{prefix} No options at all.");
            }

            return sb.ToString();
        }

        /// <summary>
        /// The property setters are private, so outside code changes these states through these two
        /// methods.
        /// </summary>
        public void EDITOR_SetPublishState(EventPublishState state)
        {
            this.PublishState = state;
        }

        public void EDITOR_SetValidationState(EventValidationState state)
        {
            this.ValidationState = state;
        }

        
        /// <summary>
        /// Repeats indentChar indentCount*indentLevel times; level 2 with one tab per level gives
        /// two tabs. A negative level makes the string constructor throw.
        /// </summary>
        public static string GetIndentionText(int indentLevel)
        {
            return new string(indentChar, indentCount*indentLevel);
        }

        /// <summary>
        /// Wraps the bracketed field name in bold and underline control words and ends with a line
        /// break word, with no value after it.
        /// </summary>
        public static string GetHeaderLine(string indentText, string fieldName)
        {
            return $"{indentText}\\b \\ul [{fieldName}]\\ul0 \\b0 \\line ";
        }

        /// <summary>
        /// Uses the same markup as GetHeaderLine, then adds the value. A null value, or one whose
        /// ToString is empty, gives an empty string, so that field is left out of the summary.
        /// </summary>
        public static string GetFieldLine(string indentText, string fieldName, object data)
        {
            if (data == null || String.IsNullOrEmpty(data.ToString()))
            {
                return String.Empty;
            }

            // NOTE: Apparently \r\n line endings don't show up in Unity text fields. So we need to decode
            // NOTE: { and } are special characters for text fields, need to escape them too or they won't be rendered
            data = data.ToString().Replace("{", "\\{").Replace("}", "\\}").Replace("\r","").Replace("\n","\\line ");

            // For example, data "a{b}\r\nc" becomes a\{b\}\line c, and the result is the indent,
            // the bold underlined [Name], two spaces, that text and a closing \line.
            return $"{indentText}\\b \\ul [{fieldName}]\\ul0 \\b0  {data}\\line ";
        }
        
        /// <summary>
        /// Appends scope, weight, description, primary requirements, each additional requirement
        /// and each option, in that order and all at the same indent level. A \line follows each
        /// block from the description on. The primary requirement is passed false and the
        /// additional ones true.
        /// </summary>
        public void ToEditorSummaryString(StringBuilder editorSummary, int indentLevel)
        {
            string indentText = GetIndentionText(indentLevel);

            editorSummary.Append(GetFieldLine(indentText, "Scope", Scope));
            editorSummary.Append(GetFieldLine(indentText, "Weight", Weight));

            Description.ToEditorSummaryString(editorSummary, indentLevel);
            editorSummary.Append("\\line ");

            Requirements.ToEditorSummaryString(editorSummary, indentLevel, false);
            editorSummary.Append("\\line ");

            foreach (RequirementDef def in AdditionalRequirements)
            {
                def.ToEditorSummaryString(editorSummary, indentLevel, true);
                editorSummary.Append("\\line ");
            }

            foreach (SimGameEventOption option in Options)
            {
                option.ToEditorSummaryString(editorSummary, indentLevel);
                editorSummary.Append("\\line ");
            }
        }

        /// <summary>
        /// Passes the context to the description, with true, and then to each option in array
        /// order.
        /// </summary>
        public void InlineInterpolate(SimGameContext simGameContext)
        {
            this.Description.InlineInterpolate(simGameContext, true);
            foreach (SimGameEventOption option in Options)
            {
                option.InlineInterpolate(simGameContext);
            }
        }

        // Saved as its own JSON text and read back with FromJSON.
        public int Size() { return ZENVORIA.Util.Serialization.StorageSpaceString(ToJSON()); }

        /// <summary>
        /// Always saved. Size measures the same ToJSON string that Save writes, so the two agree as
        /// long as both keep calling ToJSON.
        /// </summary>
        public bool ShouldSave() { return true; }

        public void Save(ZENVORIA.Util.SerializationStream stream) { stream.PutString(ToJSON()); }

        /// <summary>
        /// Reads the single string Save wrote and fills this instance through FromJSON, so it must
        /// take its place in the stream order that Save used.
        /// </summary>
        public void Load(ZENVORIA.Util.SerializationStream stream) { FromJSON(stream.GetString()); }

        /// <summary>
        /// Does nothing after loading, since Load has already passed all the saved text to
        /// FromJSON.
        /// </summary>
        public void LoadComplete() { }
    }
}
