/*
 * Represents one numeric condition: an object name compared against a threshold with one of six
 * operators, stored in save games. Compare tests a number against the condition, and GetDifference
 * measures how far a number is from meeting it. ToEditorString and FromEditorString convert to and
 * from a pipe-separated line "obj|op|value". In that line a bracketed value names a constant,
 * which is resolved to a number at parse time and also kept as text. Validate and ReportValidation
 * apply the same two checks, so the report lists the failures that made Validate return false.
 */
using System.Text;
using BattleTech.Serialization;

namespace BattleTech
{
    [System.Serializable]
    [SerializableContract("ComparisonDef")]
    public struct ComparisonDef : BattleTech.Common.ICopyable<ComparisonDef>, IValidator
    {
        /// <summary>
        /// Name of the value being tested; Validate rejects it when null or empty.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public string obj;


        [SerializableMember(SerializationTarget.SaveGame)]
        public Operator op;


        /// <summary>
        /// Threshold the input is compared against; when loaded from a constant it holds the
        /// constant's parsed number.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public float val;


        /// <summary>
        /// Original value text; when non-empty, ToString and ToEditorString print it instead of
        /// val. FromEditorString stores a constant with its brackets, e.g. "[Name]".
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public string valueConstant;

        /// <summary>
        /// The input v is on the left and val on the right, so GreaterThan with val 5 is true for v
        /// 6 and false for v 5.
        /// </summary>
        public bool Compare(float v)
        {
            switch (op)
            {
                case Operator.Equal:
                    return val == v;
                case Operator.GreaterThan:
                    return v > val;
                case Operator.GreaterThanOrEqual:
                    return v >= val;
                case Operator.LessThan:
                    return v < val;
                case Operator.LessThanOrEqual:
                    return v <= val;
                case Operator.NotEqual:
                    return v != val;
            }

            // Reached only for an op outside the six listed operators.
            return false;
        }

        /// <summary>
        /// Returns 0 when v already satisfies the condition. Otherwise it returns the amount to add
        /// to v to satisfy it, which is negative when v must go down.
        /// </summary>
        public float GetDifference(float v)
        {
            switch (op)
            {
                case Operator.Equal:
                    if (val == v)
                    {
                        return 0;
                    }

                    return val - v;
                case Operator.GreaterThan:
                    if (v > val)
                    {
                        return 0;
                    }

                    // A strict comparison steps one unit past val: with val 5 and v 3 this gives
                    // (5 + 1) - 3 = 3, which moves v to 6.
                    return (val + 1) - v;
                case Operator.GreaterThanOrEqual:
                    if (v >= val)
                    {
                        return 0;
                    }

                    return (val) - v;
                case Operator.LessThan:
                    if (v < val)
                    {
                        return 0;
                    }

                    // Mirror of GreaterThan: with val 5 and v 7 this gives (5 - 1) - 7 = -3, which
                    // moves v to 4.
                    return (val - 1) - v;
                case Operator.LessThanOrEqual:
                    if (v <= val)
                    {
                        return 0;
                    }

                    return (val) - v;
                case Operator.NotEqual:
                    if (v != val)
                    {
                        return 0;
                    }

                    // Any nonzero shift breaks equality, so a fixed 1 is returned.
                    return 1;
            }

            return 0;
        }

        public override string ToString()
        {
            // Prefers the constant text over the number, so a constant-based condition reads by
            // its name.
            string value = string.IsNullOrEmpty(this.valueConstant) ? this.val.ToString() : this.valueConstant;
            return string.Format("{0} {1} {2}", this.obj, GetOperatorSymbol(this.op), value);
        }

        /// <summary>
        /// Maps an operator to its symbol; an operator outside the six cases gives an empty string.
        /// </summary>
        public static string GetOperatorSymbol(Operator opeartor)
        {
            string returnValue = string.Empty;
            switch (opeartor)
            {
                case Operator.Equal:
                    returnValue = "==";
                    break;
                case Operator.NotEqual:
                    returnValue = "!=";
                    break;
                case Operator.LessThan:
                    returnValue = "<";
                    break;
                case Operator.LessThanOrEqual:
                    returnValue = "<=";
                    break;
                case Operator.GreaterThan:
                    returnValue = ">";
                    break;
                case Operator.GreaterThanOrEqual:
                    returnValue = ">=";
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Field-by-field copy; the string fields refer to the same immutable strings as the
        /// source.
        /// </summary>
        public ComparisonDef Copy()
        {
            ComparisonDef c = new ComparisonDef();
            c.obj = this.obj;
            c.op = this.op;
            c.val = this.val;
            c.valueConstant = this.valueConstant;
            return c;
        }

        public bool Validate()
        {
            if (string.IsNullOrEmpty(this.obj))
            {
                return false;
            }

            // A zero val is rejected only together with a valueConstant equal to string.Empty; a
            // null valueConstant does not trigger this check.
            if (this.valueConstant == string.Empty && this.val == 0)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Returns an empty string when valid. Otherwise it returns one line per failed check, each
        /// starting with tabs and then prefix.
        /// </summary>
        public string ReportValidation(string prefix = "", string tabs = "")
        {
            if (Validate())
            {
                return "";
            }
            StringBuilder validationBuilder = new StringBuilder();
            if (string.IsNullOrEmpty(this.obj))
            {
                validationBuilder.AppendLine(string.Format("{0}{1} Comparison Def has no valid object.", tabs, prefix));
            }

            if (this.valueConstant == string.Empty && this.val == 0)
            {
                validationBuilder.AppendLine(string.Format("{0}{1} Comparison Def needs a valid Value or Value Constant", tabs, prefix));
            }

            return validationBuilder.ToString();
        }

        /// <summary>
        /// Accepts either an Operator enum name, which is tried first, or one of the six symbols.
        /// Returns null when neither matches, so the caller can report the error.
        /// </summary>
        private static System.Nullable<Operator> ParseOpeartor(string opText)
        {
            System.Nullable<Operator> op = null;
            Operator resultOp = Operator.Equal;
            if (Utilities.EnumTryParse<Operator>(opText, out resultOp))
            {
                op = resultOp;
            }
            else if (opText == "==")
            {
                op = Operator.Equal;
            }
            else if (opText == "!=")
            {
                op = Operator.NotEqual;
            }
            else if (opText == "<")
            {
                op = Operator.LessThan;
            }
            else if (opText == ">")
            {
                op = Operator.GreaterThan;
            }
            else if (opText == "<=")
            {
                op = Operator.LessThanOrEqual;
            }
            else if (opText == ">=")
            {
                op = Operator.GreaterThanOrEqual;
            }

            return op;
        }

        /// <summary>
        /// Produces the line FromEditorString reads back. The operator is written by its enum name,
        /// which ParseOpeartor accepts, and a constant keeps its brackets, so it is recognized as a
        /// constant again.
        /// </summary>
        public string ToEditorString()
        {
            string returnString;
            if (!string.IsNullOrEmpty(this.valueConstant))
            {
                returnString = string.Format("{0}|{1}|{2}", this.obj, this.op, this.valueConstant);
            }
            else
            {
                returnString = string.Format("{0}|{1}|{2}", this.obj, this.op, this.val);
            }

            return returnString;
        }

        /// <summary>
        /// Parses "obj|op|value": for example, "x | &gt;= | 3" gives obj x, op GreaterThanOrEqual
        /// and val 3. Returns null for blank input, a wrong field count or any error, and puts its
        /// messages into validationResults.
        /// </summary>
        public static ComparisonDef? FromEditorString(string editorString, EventEditorValidationResults validationResults)
        {
            ComparisonDef? returnValue = null;
            editorString = editorString.Trim();
            if (!string.IsNullOrEmpty(editorString))
            {
                string[] comparisonFields = editorString.Split('|');
                // Exactly three fields are required, so a line with extra pipes is rejected.
                if (comparisonFields.Length == 3)
                {
                    // Errors are gathered locally first, so HasErrors reflects only this line and
                    // not what the caller's results already held.
                    EventEditorValidationResults comparisionValidation = new EventEditorValidationResults();
                    ComparisonDef comparisonDef = new ComparisonDef();
                    string objText = comparisonFields[0].Trim();
                    string opText = comparisonFields[1].Trim();
                    string valText = comparisonFields[2].Trim();

                    if (string.IsNullOrEmpty(objText))
                    {
                        comparisionValidation.AddRequiredFieldMessage("Comparison.Object", EventEditorValidationMessageType.Error);
                    }

                    comparisonDef.obj = objText;

                    System.Nullable<Operator> parsedOperator = ParseOpeartor(opText);

                    if (parsedOperator != null)
                    {
                        comparisonDef.op = (Operator)parsedOperator;
                    }
                    else
                    {
                        comparisionValidation.AddRequiredFieldMessage("Comparison.Operator", EventEditorValidationMessageType.Error);
                    }

                    // Try parsing constant value
                    // Constants are in the form "[<Constant>]"
                    if (valText.StartsWith("[") && valText.EndsWith("]"))
                    {
                        // Strips the brackets: "[Name]" becomes "Name".
                        string constantText = valText.Substring(1, valText.Length - 2).Trim();
                        SimGameSubstitution constant = SimGameEventDef.simGameConstants.GetConstant(constantText);
                        if (constant == null)
                        {
                            string message = string.Format("Comparison.Value - Constant not found [{0}].", constantText);
                            comparisionValidation.AddValidationMessage(EventEditorValidationMessageType.Error, message);
                        }
                        else
                        {
                            // Constant values are text and are parsed with the invariant culture;
                            // a non-numeric constant value makes float.Parse throw.
                            comparisonDef.val = float.Parse(constant.value, System.Globalization.NumberFormatInfo.InvariantInfo);
                        }
                        // Stored with its brackets whether or not the constant was found.
                        comparisonDef.valueConstant = valText;
                    }
                    else if (valText.Contains("."))
                    {
                        float valFloat;
                        // A dot selects float parsing; this TryParse call uses the current
                        // culture.
                        if (float.TryParse(valText, out valFloat))
                        {
                            comparisonDef.val = valFloat;
                        }
                        else
                        {
                            string message = string.Format("Comparison.Value - unable to parse float [{0}].", valText);
                            comparisionValidation.AddValidationMessage(EventEditorValidationMessageType.Error, message);
                        }
                    }
                    else
                    {
                        int valInt;
                        // Without a dot the value must be a whole number. An empty valText fails
                        // here and also gets a required-field message below.
                        if (int.TryParse(valText, out valInt))
                        {
                            comparisonDef.val = valInt;
                        }
                        else
                        {
                            string message = string.Format("Comparison.Value - unable to parse int [{0}].", valText);
                            comparisionValidation.AddValidationMessage(EventEditorValidationMessageType.Error, message);
                        }

                        // The literal text is kept as well, so ToString and ToEditorString show
                        // the value as typed.
                        comparisonDef.valueConstant = valText;

                        if (string.IsNullOrEmpty(valText))
                        {
                            comparisionValidation.AddRequiredFieldMessage("Comparison.Value", EventEditorValidationMessageType.Error);
                        }
                    }

                    // Only an error-free line yields a definition, but all of its messages are
                    // passed on to the caller either way.
                    if (!comparisionValidation.HasErrors())
                    {
                        returnValue = comparisonDef;
                    }
                    validationResults.AddRange(comparisionValidation);
                }
                else
                {
                    string message = string.Format("There weren't 3 fields in this line [{0}]. Skipping it.", editorString);
                    validationResults.AddValidationMessage(EventEditorValidationMessageType.Error, message);
                }
            }

            return returnValue;
        }
    }
}
