using System;
using System.Collections.Generic;
using Localize;
using UnityEngine;

namespace BattleTech.UI.Tooltips
{
    /// <summary>
    /// Finds [[...]] tokens in a text and gives each a numeric ID. It then rebuilds the text with
    /// every token replaced by a link, a plus sign or debug text.
    /// </summary>
    public class TextTooltipParser
    {
        //values we can insert in our text
        public const string ESCAPED_OPEN_TOKEN = "[[[[";
        public const string ESCAPED_CLOSED_TOKEN = "]]]]";
        public const string OPEN_TOKEN = "[[";
        public const string CLOSE_TOKEN = "]]";

        public Text InputString { get; private set; } //the original source string
        public int NumGenerated => data.Count;

        /// <summary>
        /// This is never reset, so IDs keep growing across Parse calls and an ID from an earlier
        /// parse is not reused.
        /// </summary>
        uint NextID = 1;

        List<TextTooltipData> data = new List<TextTooltipData>();

        public TextTooltipParser()
        {
        }

        /// <summary>
        /// creates a token set from the given string
        /// </summary>
        public void Parse(Text inputString)
        {
            this.InputString = inputString;
            GenerateData();
        }

        public TextTooltipData GetTooltipFromID(uint ID)
        {
            foreach (TextTooltipData dataObject in data)
            {
                if (dataObject.ID == ID)
                {
                    return dataObject;
                }
            }

            Debug.Log("TextTooltipData with ID " + ID + " was not found");
            return null;
        }

        /// <summary>
        /// Reads the number after the first dividingChar, so "TTT:5" gives 5. A missing divider, a
        /// divider at index 0, or a non-numeric remainder returns null.
        /// </summary>
        public TextTooltipData GetTooltipFromID(string ID, char dividingChar = ':')
        {
            int finalDivide = ID.IndexOf(dividingChar);
            if (finalDivide <= 0)
            {
                Debug.Log("No valid ID found in provided string, ID provided was " + ID);
                return null;
            }

            string remainingString = ID.Substring(finalDivide + 1);
            uint actualID = 0;
            if (uint.TryParse(remainingString, out actualID))
            {
                return GetTooltipFromID(actualID);
            }

            Debug.Log("Could not parse given string " + ID + ", unable to complete GetTooltipFromID call");
            return null;
        }

        /// <summary>
        /// Returns the distinct, non-empty prefab names in token order.
        /// </summary>
        public List<string> GetReferencedPrefabs()
        {
            List<string> toReturn = new List<string>();
            foreach (TextTooltipData dataObject in this.data)
            {
                string prefabToAdd = dataObject.PrefabName;
                if (!string.IsNullOrEmpty(prefabToAdd) && !toReturn.Contains(prefabToAdd))
                {
                    toReturn.Add(prefabToAdd);
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Applies only to tokens from the latest Parse. Tokens created by a later Parse start with
        /// formatting off.
        /// </summary>
        public void SetFormattingEnabled(bool enabled)
        {
            foreach (TextTooltipData item in this.data)
            {
                item.FormattingEnabled = enabled;
            }
        }
        
        public Text ToTMP(GameContext gameContext, TextTooltipFormatOptions formatOptions)
        {
            return GenerateFinalString((x) => { return x.ToTMP(gameContext, formatOptions); });
        }

        public Text ToPlus()
        {
            return GenerateFinalString((x) => { return x.ToPlus(); });
        }

        public Text ToDebug()
        {
            return GenerateFinalString((x) => { return x.ToDebug(); });
        }

        private Text GenerateFinalString(Func<TextTooltipData, Text> insertMethod)
        {
            // use a copy to insert the new strings in, so that the given input is not
            //  actually changing on us.
            Text returnString = new Text(this.InputString);
            for (int i = data.Count - 1; i >= 0; --i)
            {
                returnString.Replace(data[i].Text, insertMethod(data[i]));
            }
            return returnString;
        }

        /// <summary>
        /// goes through the string and finds all the tokens
        /// </summary>
        void GenerateData()
        {
            // This return comes before data.Clear, so tokens from the previous Parse stay in place
            // when the input is empty.
            if (Text.IsNullOrEmpty(InputString))
                return;

            string preFilteredString = InputString.ToString(true);

            data.Clear();
            if (preFilteredString == null)
                return;

            List<int> openTokenIndex = new List<int>();
            List<int> closeTokenIndex = new List<int>();

            int searchStartIndex = 0;
            int nextTokenStartIndex = -1;
            string token = null;
            while (GetNextToken(preFilteredString, searchStartIndex, out nextTokenStartIndex, out token))
            {
                if (token == OPEN_TOKEN)
                {
                    openTokenIndex.Add(nextTokenStartIndex);
                }
                else if (openTokenIndex.Count > 0)
                {
                    closeTokenIndex.Add(nextTokenStartIndex);
                }

                searchStartIndex = nextTokenStartIndex + 2; //skip passed the token we just found, its length is 2

                //if we have a complete set of open and close tokens, make the data and reset trackers
                if (openTokenIndex.Count > 0 && openTokenIndex.Count == closeTokenIndex.Count)
                {
                    int startOfToken = openTokenIndex[0];
                    int tokenLength = closeTokenIndex[closeTokenIndex.Count - 1] - startOfToken + CLOSE_TOKEN.Length;

                    TextTooltipData newData = new TextTooltipData(preFilteredString, startOfToken, tokenLength);
                    data.Add(newData);
                    openTokenIndex.Clear();
                    closeTokenIndex.Clear();
                }
            }

            //If the open and closed token count don't match we had an [[ without a ]], this is bad
            //so log that error
            if (openTokenIndex.Count != closeTokenIndex.Count)
            {
                UnityEngine.Debug.LogError($"[ParsedTooltipText.GenerateData] unmatched pair of {OPEN_TOKEN} {CLOSE_TOKEN} detected.\n\nINPUT: {preFilteredString}");
            }

            //Initialize all the found data
            // This has to be done after all the data is gathered as the method could possibly
            //  alter/misalign the data stored in GeneratedData.
            foreach (TextTooltipData currentData in data)
            {
                // IDs start at 1, so 0 never refers to a token.
                currentData.Init(NextID);
                NextID++;
            }
        }

        /// <summary>
        /// starting at the given index in currentString, the first occurrance of [[ and ]]
        /// is found. If a token is found, the method returns true, the corresponding token,
        /// and type of token through ref params.
        /// </summary>
        bool GetNextToken(string currentString, int startIndex, out int tokenStartIndex, out string nextToken)
        {
            //the default values to be returned
            tokenStartIndex = -1;
            nextToken = null;

            // Both searches start at startIndex, and the earlier of the two hits wins.
            int nextOpenToken = currentString.IndexOf(OPEN_TOKEN, startIndex);
            int nextClosedToken = currentString.IndexOf(CLOSE_TOKEN, startIndex);

            //check each token type, determine which one occurs sooner than the other
            // if one is -1, return that one.
            if (nextOpenToken >= 0 && nextClosedToken >= 0)
            {
                if (nextOpenToken < nextClosedToken)
                {
                    tokenStartIndex = nextOpenToken;
                    nextToken = OPEN_TOKEN;
                }
                else
                {
                    tokenStartIndex = nextClosedToken;
                    nextToken = CLOSE_TOKEN;
                }
            }
            else if (nextOpenToken >= 0)
            {
                tokenStartIndex = nextOpenToken;
                nextToken = OPEN_TOKEN;
            }
            else if (nextClosedToken >= 0)
            {
                tokenStartIndex = nextClosedToken;
                nextToken = CLOSE_TOKEN;
            }

            //both were -1, we're done with our string no token to be parsed
            return tokenStartIndex >= 0;
        }

    }
}
