/*
 * Holds a named sim game stat as text together with the full CLR type name it should be read as,
 * for JSON and save games. ToSingle, ToInt and ToBool parse the text on demand, and the Type
 * property resolves typeString lazily and caches the result. FromEditorString and ToEditorString
 * convert to and from a pipe-separated editor line. On the way in, type names are normalised by
 * GetTypeString, checked by IsValidTypeString, and bracketed constants are resolved from
 * SimGameEventDef.simGameConstants. Validate and ReportValidation require either a type with a
 * value, or a constant.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using fastJSON;
using UnityEngine;

using ZENVORIA.Collections;
using ZENVORIA.Util;

using BattleTech.Common;
using BattleTech.Data;
using BattleTech.Serialization;

namespace BattleTech
{
    [Serializable]
    [SerializableContract("SimGameStatNotSimGameState")]
    public struct SimGameStat : IValidator, ICopyable<SimGameStat>
    {
        #region Variables

        // Intentionally don't store the type itself, since it isn't portable to JSON.

        [JsonIgnore]
        private bool triedParse;

        /// <summary>
        /// The constructors set this cache directly. Deserialized stats start with null and resolve
        /// it from typeString on the first read of Type.
        /// </summary>
        [JsonIgnore]
        private Type type;

        /// <summary>
        /// Holds a full CLR name as produced by Type.ToString, for example "System.Int32".
        /// FromEditorString stores only one of the four names held in the static fields below.
        /// </summary>
        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        public string typeString;

        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        public string name;

        /// <summary>
        /// The text is kept culture-invariant, so floats use '.' as the decimal point.
        /// </summary>
        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        public string value; // use simGameStat.ToSingle(), etc

        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        public bool set;

        /// <summary>
        /// Holds the bracketed constant text as typed, for example "[X]", while value holds that
        /// constant's value resolved at parse time.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public string valueConstant;

        /// <summary>
        /// Each name is computed once. IsValidTypeString compares against these names exactly and
        /// case-sensitively.
        /// </summary>
        private static readonly string intTypeString = typeof(int).ToString();

        private static readonly string floatTypeString = typeof(float).ToString();

        private static readonly string stringTypeString = typeof(string).ToString();

        private static readonly string boolTypeString = typeof(bool).ToString();

        public Type Type
        {
            get
            {
                if (type != null)
                {
                    return type;
                }

                if (string.IsNullOrEmpty(typeString))
                {
                    return null;
                }

                if (triedParse)
                {
                    return null;
                }

                // Type.GetType returns null, rather than throwing, for an unknown name. In that
                // case nothing is cached, and the lookup runs again on each read. Only a thrown
                // exception sets triedParse and stops further attempts.
                try
                {
                    type = Type.GetType(typeString);
                    return type;
                }
                catch (Exception)
                {
                    triedParse = true;
                    return null;
                }
            }
        }
        #endregion

        #region Base Methods

        public float ToSingle()
        {
            // Invariant parsing means "1.5" reads the same under any culture. A null or
            // non-numeric value throws.
            return float.Parse(value, NumberFormatInfo.InvariantInfo);
        }

        // Returns the value of the stat as an int
        public int ToInt()
        {
            // Invariant parsing; "1.5" or an empty value throws a FormatException.
            return int.Parse(value, NumberFormatInfo.InvariantInfo);
        }

        public bool ToBool()
        {
            // The match ignores case, so "Yes", "T" and "1" are all true. Anything else, including
            // "0", "no", null or empty, is false, and this never throws.
            if (string.IsNullOrEmpty(value)) return false;
            string v = value.ToLower();

            if (v == "yes" || v == "y" || v == "true" || v == "t" || v == "1") return true;
            return false;
        }

        public SimGameStat(string _name, int _value, bool _set = false)
        {
            this.name = _name;
            // The type cache and typeString are set together, so Type never has to parse the name
            // for stats built this way.
            this.type = typeof(int);
            this.typeString = this.type.ToString();
            this.value = _value.ToString();
            this.valueConstant = string.Empty;
            this.set = _set;
            this.triedParse = false;
        }

        public SimGameStat(string _name, float _value, bool _set = false)
        {
            this.name = _name;
            this.type = typeof(float);
            this.typeString = this.type.ToString();
            // Invariant formatting stores 0.5f as "0.5" rather than "0,5", which matches what
            // ToSingle parses.
            this.value = _value.ToString(NumberFormatInfo.InvariantInfo);
            this.valueConstant = string.Empty;
            this.set = _set;
            this.triedParse = false;
        }

        public SimGameStat Copy()
        {
            SimGameStat stat = new SimGameStat();

            stat.name = this.name;
            stat.type = this.type;
            stat.typeString = this.typeString;
            stat.value = this.value;
            stat.valueConstant = this.valueConstant;
            stat.set = this.set;

            // The parse cache and the failed-parse flag are copied too, so the copy's Type behaves
            // like the original's.
            stat.triedParse = this.triedParse;
            return stat;
        }

        #endregion

        #region Data Management
        public bool Validate()
        {
            // For example, typeString "System.Int32" with value "" and no constant fails, while a
            // valueConstant of "[X]" alone passes with no type. This check does not test whether
            // value parses as the named type.
            if ((!string.IsNullOrEmpty(typeString) && !string.IsNullOrEmpty(value)) ||
                (!string.IsNullOrEmpty(valueConstant)))
            {
                return true;
            }

            return false;
        }

        public string ReportValidation(string prefix ="", string tabs = "")
        {
            // Returns null when the stat is valid, otherwise a single message prefixed by tabs and
            // prefix.
            if (Validate())
            {
                return null;
            }

            return $"{tabs}{prefix} Stat requires either a typestring AND value OR value constant";
        }
        
        
        /// <summary>
        /// Format is name|typeString|value, e.g. "Funds|System.Int32|500". valueConstant is shown
        /// instead of value whenever it is non-empty.
        /// </summary>
        public string ToEditorString()
        {
            string parsingValue = string.IsNullOrEmpty(valueConstant) ? value : valueConstant;
            // A null value with no constant prints as an empty third field, for example
            // "Funds|System.Int32|".
            object outputValue = parsingValue == null ? string.Empty : parsingValue.ToString();
            return $"{name}|{typeString}|{outputValue}";
        }

        public void ToEditorSummaryString(StringBuilder editorSummary, int indentLevel)
        {
            // Appends a single "Stat" field line at the given indent, using the same text as
            // ToEditorString.
            string indentText = SimGameEventDef.GetIndentionText(indentLevel);

            editorSummary.Append(SimGameEventDef.GetFieldLine(indentText, "Stat", ToEditorString()));
        }

        #endregion

        /// <summary>
        /// Returns null for a blank line, a wrong field count, or any error. Errors go first into
        /// localResults, so HasErrors reflects only this line even when the caller's results
        /// already hold errors. All of them are then appended to the caller's results.
        /// </summary>
        public static SimGameStat? FromEditorString(string line, EventEditorValidationResults validationResults)
        {
            SimGameStat? result = null;
            EventEditorValidationResults localResults = new EventEditorValidationResults();
            line = line.Trim();

            if (!string.IsNullOrEmpty(line))
            {
                // There is no escaping, so a value containing '|' produces more than three fields
                // and the line is rejected.
                string[] split = line.Split('|');
                if (split.Length == 3)
                {
                    SimGameStat simGameStat = new SimGameStat();

                    string name = split[0].Trim();
                    // issue is that C# is case sensitive over int vs Int, needs to be int.
                    // so people looking at example prompt build in the new UI might try to do int or Int or iNt
                    string unfilteredTypeString = split[1].Trim();
                    // Normalises the type name, so "iNt" or "system.int32" both become
                    // "System.Int32".
                    string filteredTypeString = GetTypeString(unfilteredTypeString);
                    string value = split[2].Trim();

                    simGameStat.name = name;
                    if (String.IsNullOrEmpty(name))
                    {
                        string message = $"Stats.Name can't be empty. [{line}]";
                        localResults.AddValidationMessage(EventEditorValidationMessageType.Error, message);
                    }

                    if (String.IsNullOrEmpty(unfilteredTypeString))
                    {
                        string message = $"Stats.TypeString can't be empty. [{line}]";
                        localResults.AddValidationMessage(EventEditorValidationMessageType.Error, message);
                    }
                    else if (!IsValidTypeString(filteredTypeString))
                    {
                        string message = $"Stats.TypeString [{filteredTypeString}] is not a supported type. [{line}]";
                        localResults.AddValidationMessage(EventEditorValidationMessageType.Error, message);
                    }

                    // Need a constant, not a value, if we start and end with the square brackets
                    if (value.StartsWith("[") && value.EndsWith("]"))
                    {
                        // For example, "[ StartingFunds ]" gives the inner name "StartingFunds"
                        // after trimming.
                        string innerZone = value.Substring(1, value.Length - 2).Trim();
                        SimGameSubstitution constant = SimGameEventDef.simGameConstants.GetConstant(innerZone);

                        if (constant != null)
                        {
                            // The stat takes the constant's current value, while valueConstant
                            // keeps the original bracketed text that ToEditorString shows again.
                            simGameStat.value = constant.value;
                            simGameStat.valueConstant = value;
                        }
                        else
                        {
                            string message = $"Comparison.Value - Constant not found [{innerZone}].";
                            localResults.AddValidationMessage(EventEditorValidationMessageType.Error, message);
                        }
                    }
                    else // Not a constant
                    {
                        // The form of the literal picks the parser, not the declared type: "2.5"
                        // is parsed as a float, and "500" or any text without a dot must parse as
                        // an int.
                        if (value.Contains("."))
                        {
                            float singleValue = 0f;
                            // Thousands separators are allowed under invariant rules, so "1,000.5"
                            // is stored as "1000.5".
                            if (float.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, NumberFormatInfo.InvariantInfo, out singleValue))
                            {
                                simGameStat.value = singleValue.ToString(NumberFormatInfo.InvariantInfo);
                            }
                            else
                            {
                                string message = $"Stats.Value invalid float [{line}]";
                                localResults.AddValidationMessage(EventEditorValidationMessageType.Error, message);
                            }
                        }
                        else
                        {
                            int intValue = 0;
                            // The parsed int is re-formatted, so "+7" and "007" are both stored as
                            // "7".
                            if (int.TryParse(value, out intValue))
                            {
                                simGameStat.value = intValue.ToString();
                            }
                            else
                            {
                                string message = $"Stats.Value invalid int [{line}]";
                                localResults.AddValidationMessage(EventEditorValidationMessageType.Error, message);
                            }
                        }
                    }

                    if (!localResults.HasErrors())
                    {
                        // typeString is set only when the line has no errors, together with the
                        // result that is returned.
                        simGameStat.typeString = filteredTypeString;
                        result = simGameStat;
                    }

                    validationResults.AddRange(localResults);
                }
                else
                {
                    string message = $"Stats require three fields. Unable to parse line[{line}]";
                    validationResults.AddValidationMessage(EventEditorValidationMessageType.Error, message);
                }

            }

            return result;
        }

        private static string GetTypeString(string typeString)
        {
            // Matches the short alias or the full name, ignoring case; for example "Float" becomes
            // "System.Single". An unknown name such as "double" is returned unchanged, so
            // IsValidTypeString rejects it and the error message shows it as the user typed it.
            string lowerType = typeString.ToLower();
            if (lowerType == "int" || lowerType == intTypeString.ToLower())
            {
                typeString = intTypeString;
            }
            else if (lowerType == "float" || lowerType == floatTypeString.ToLower())
            {
                typeString = floatTypeString;
            }
            else if (lowerType == "string" || lowerType == stringTypeString.ToLower())
            {
                typeString = stringTypeString;
            }
            else if (lowerType == "bool" || lowerType == boolTypeString.ToLower())
            {
                typeString = boolTypeString;
            }

            return typeString;
        }

        private static bool IsValidTypeString(string typeString)
        {
            // The comparison is exact and case-sensitive, so it expects text that has already
            // passed through GetTypeString.
            if (typeString != intTypeString &&
                typeString != stringTypeString &&
                typeString != floatTypeString &&
                typeString != boolTypeString)
            {
                return false;
            }

            return true;
        }

        private bool IsValid()
        {
            // Can't set a null
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }

            // Cant set a null of values.
            if (value == null)
            {
                return false;
            }

            return true;
        }
    }
}
