/*
 * Holds one inline tooltip token of the form [[context, display text, prefab]], splits it into
 * trimmed parameters and renders it back as text. A token is built either from a slice of source
 * text or from its parts. Init must run next: it assigns the ID and parses the token, resolving a
 * lone parameter through TextTooltipAliases, and the parameter getters and ToTMP give useful
 * values only after it. ToTMP wraps the display text in a link tag carrying the ID, and the
 * parser's string lookup reads that number back from after the colon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Localize;

namespace BattleTech.UI.Tooltips
{
    public class TextTooltipData
    {
        /// <summary>
        /// Every ToPlus call returns this one shared instance.
        /// </summary>
        static public readonly Text plus = new Text("+");

        /// <summary>
        /// Returns a fresh copy on each read, so callers can't change the parsed parameters.
        /// </summary>
        public List<string> Parameters => new List<string>(parameters);
        public uint ID { get; private set; }
        public int Index { get; private set; } //the index of the start of the token
        public int Length { get; private set; } //the length of the entire token. [[ITEM, COOL DETAILS]] has length 22
        public string Text { get; private set; } //the entire token string

        public string PrefabName
        {
            get
            {
                if (parameters.Count >= 3)
                {
                    return parameters[2];
                }

                return null;
            }
        }

        /// <summary>
        /// Returned only when there are at least two parameters, so a lone alias name is never
        /// reported as the context.
        /// </summary>
        public string ContextString
        {
            get
            {
                if (parameters.Count >= 2)
                {
                    return parameters[0];
                }

                return null;
            }
        }

        /// <summary>
        /// Returns "ERROR" when there are fewer than two parameters, and that is what a broken
        /// token renders.
        /// </summary>
        public string RawDisplayText
        {
            get
            {
                if (parameters.Count >= 2)
                {
                    return parameters[1];
                }

                return "ERROR";
            }
        }

        public bool UsedAlias { get; private set; }
        public string AliasReplacement { get; private set; }

        public bool FormattingEnabled { get; set; }

        List<string> parameters = new List<string>();

        TextTooltipFormatOptions overrideFormatOptions = new TextTooltipFormatOptions();

        /// <summary>
        /// Text is the token's own slice, so it begins with the open brackets, which Parse relies
        /// on when it cuts two characters from each end.
        /// </summary>
        public TextTooltipData(string source, int openTokenIndex, int length)
        {
            this.Index = openTokenIndex;
            this.Length = length;
            this.Text = source.Substring(Index, Length);
        }

        /// <summary>
        /// The two forms differ in spacing, but Parse trims each parameter, so both read back the
        /// same; the token spans the whole new string from 0.
        /// </summary>
        public TextTooltipData(string contextString, string textToDisplay, string prefabName)
        {
            string newString = null;
            if (string.IsNullOrEmpty(prefabName))
            {
                newString = string.Format("[[{0},{1}]]", contextString, textToDisplay);
            }
            else
            {
                newString = string.Format("[[{0}, {1}, {2}]]", contextString, textToDisplay, prefabName);
            }

            this.Index = 0;
            this.Length = newString.Length;
            this.Text = newString;
        }

        public void Init(uint ID)
        {
            this.ID = ID;
            Parse(this.Text, this.Index, this.Length);

            //check if we're using an alias, if we are replace the data
            if (parameters.Count == 1)
            {
                // Remove(0, Length) empties Text, so the parsed string is just the alias
                // replacement, which must itself be a full bracketed token because Parse drops two
                // characters at each end.
                string alias = parameters[0];
                if (TextTooltipAliases.IsDefined(alias))
                {
                    this.UsedAlias = true;

                    this.AliasReplacement = TextTooltipAliases.GetTooltip(alias);

                    string replacedString = this.Text;
                    replacedString = replacedString.Remove(0, Length);
                    replacedString = replacedString.Insert(0, this.AliasReplacement);
                    int newLength = this.AliasReplacement.Length;

                    Parse(replacedString, this.Index, newLength);
                }
                else
                {
                    UnityEngine.Debug.LogError($"INVALID ALIAS {alias}");
                }
            }

            //if after the above the data wasn't constructed correctly show an error
            if (parameters.Count != 2 && parameters.Count != 3)
            {
                UnityEngine.Debug.LogError($"INVALID AMOUNT OF PARAMETERS ({parameters.Count})");
            }

            // Fewer than two parameters forces red text, so a broken token stands out when
            // formatting is on; four or more parameters are only logged.
            if (parameters.Count < 2)
            {
                overrideFormatOptions.Color = UnityEngine.Color.red;
            }
        }

        public InterpolatedText ToTMP(GameContext gameContext, TextTooltipFormatOptions formatOptions)
        {
            var rawText = RawDisplayText;
            if (!FormattingEnabled)
            {
                return new InterpolatedText(rawText, gameContext);
            }

            string prefix = string.Empty;
            string postfix = string.Empty;
            // Given options are combined with this token's override options; with none given, the
            // override options are used on their own.
            if (formatOptions != null)
            {
                formatOptions = formatOptions.ApplyOtherOnToThis(overrideFormatOptions);
            }
            else
            {
                formatOptions = overrideFormatOptions;
            }

            formatOptions.GetFormatString(ref prefix, ref postfix);

            var interpolatedText = new InterpolatedText(gameContext);
            // Example: ID 5 with display text Armor gives prefix, then <link=TTT:5>Armor</link>,
            // then postfix.
            interpolatedText.Append("{0}<link=TTT:{1}>", prefix, ID);
            interpolatedText.Append(rawText);
            interpolatedText.Append("</link>{0}", postfix);
            return interpolatedText;
        }

        public Text ToPlus()
        {
            return plus;
        }

        public Text ToDebug()
        {
            return new Text("[ID: {0}, InsertIndex: {1}, PrefabName: {2}, dataObjectText: {3}, rawDisplayText: {4} Input: {5}]", ID, Index, string.IsNullOrEmpty(PrefabName) ? "NOT SPECIFIED" : PrefabName, string.IsNullOrEmpty(ContextString) ? "NOT SPECIFIED" : ContextString, string.IsNullOrEmpty(RawDisplayText) ? "NOT SPECIFIED" : RawDisplayText, Text);
        }

        /// <summary>
        /// this should be handles without regex for performance reasons
        /// </summary>
        void Parse(string source, int openTokenIndex, int length)
        {
            // Cleared first because Init can parse twice: once for the raw token and again for an
            // alias replacement.
            parameters.Clear();

            //the string will be of the form [[PARAM1,PARAM2,PARAM3]] so we need chop off the leading / trailing tokens
            string rawString = source.Substring(2, length - 4);

            // The inner text starts at index 2 of source whatever openTokenIndex holds, so source
            // must begin with the token. An empty inner string (from [[]]) skips the one-character
            // branch and becomes one empty parameter.
            int currentIndex = 0;
            int startIndex = currentIndex;
            int lastIndex = rawString.Length - 1;
            if (lastIndex == 0)
            {
                //a single lone comma means two empty parameters
                if (rawString[0] == ',')
                {
                    parameters.Add(string.Empty);
                    parameters.Add(string.Empty);
                }
                else
                {
                    parameters.Add(rawString);
                }
            }
            else
            {
                // The loop stops before the last character so the lookahead for an escaped comma
                // stays in range, and the last character always falls into the final parameter.
                // Example: a$,b,c splits into a$,b and c.
                while (currentIndex < lastIndex)
                {
                    //if we run into an ESCAPED comma, skip over it
                    if (rawString[currentIndex] == '$' && rawString[currentIndex + 1] == ',')
                    {
                        currentIndex += 2; //skip over the escape characters
                    }
                    else if (rawString[currentIndex] != ',')
                    {
                        currentIndex++;
                    }
                    else
                    {
                        //split on the comma
                        string parameter = rawString.Substring(startIndex, currentIndex - startIndex);
                        parameters.Add(parameter);
                        currentIndex++;
                        startIndex = currentIndex;
                    }
                }

                //the rest of the rawstring is the last parameter
                string endParam = rawString.Substring(startIndex);
                parameters.Add(endParam);
            }

            //now replace all the ESCAPED commas with commas
            for (int index = 0; index < parameters.Count; index++)
            {
                string param = parameters[index];
                // Escapes are undone only after splitting, so a restored comma never causes
                // another split; trimming removes the space after each separator.
                param = param.Replace("$,", ",");
                param = param.Trim(); // trim whitespace

                parameters[index] = param;
            }
        }
    }
}
