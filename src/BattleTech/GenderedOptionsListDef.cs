/*
 * Keeps option strings in four lists keyed by gender, and both constructors create all four lists.
 * Lookups merge lists: Female and Male each include the NonBinary list, NonBinary includes three
 * lists, and None includes only its own. Binary save writes the lists in a fixed order (None,
 * Female, Male, NonBinary), each with its count. JSON round-trips go through
 * JSONSerializationUtility.
 */
using System;
using System.Collections.Generic;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
    public class GenderedOptionsListDef : ISaveable, IJsonTemplated
    {
        /// <summary>
        /// Save, Size and GetGenderForOption index all four keys directly, so each key must stay
        /// present.
        /// </summary>
        public Dictionary<Gender, List<string>> optionsList;

        public string ID { get; set; }

        /// <summary>
        /// Starts with a blank id and four empty lists, the state JSON loading fills in.
        /// </summary>
        public GenderedOptionsListDef()
        {
            this.ID = "genderedoptionslistdef_blank";
            optionsList = new Dictionary<Gender, List<string>>();
            optionsList.Add(Gender.None, new List<string>());
            optionsList.Add(Gender.Female, new List<string>());
            optionsList.Add(Gender.Male, new List<string>());
            optionsList.Add(Gender.NonBinary, new List<string>());
        }

        public GenderedOptionsListDef(String ID)
        {
            this.ID = ID;
            optionsList = new Dictionary<Gender, List<string>>();
            optionsList.Add(Gender.None, new List<string>());
            optionsList.Add(Gender.Female, new List<string>());
            optionsList.Add(Gender.Male, new List<string>());
            optionsList.Add(Gender.NonBinary, new List<string>());
        }

        /// <summary>
        /// Example: with NonBinary ["a"], Female ["b"] and Male ["c"], Female gives [a, b], Male
        /// gives [a, c], NonBinary gives [a, b, c] and None gives only the None list. Any other
        /// value, such as INVALID_UNSET, gives an empty list.
        /// </summary>
        public List<string> GetAllOptionsForGender(Gender gender)
        {
            List<string> options = new List<string>();

            switch (gender)
            {
                case Gender.None:
                    options.AddRange(optionsList[Gender.None]);
                    break;
                case Gender.Female:
                    options.AddRange(optionsList[Gender.NonBinary]);
                    options.AddRange(optionsList[Gender.Female]);
                    break;
                case Gender.Male:
                    options.AddRange(optionsList[Gender.NonBinary]);
                    options.AddRange(optionsList[Gender.Male]);
                    break;
                case Gender.NonBinary:
                    options.AddRange(optionsList[Gender.NonBinary]);
                    options.AddRange(optionsList[Gender.Female]);
                    options.AddRange(optionsList[Gender.Male]);
                    break;
            }

            return options;
        }

        /// <summary>
        /// Each case forwards the same gender, so this behaves like one call to
        /// GetAllOptionsForGender. The integer Random.Range excludes its upper bound, so the index
        /// stays in range. Returns an empty string when nothing is available, and a string found in
        /// two merged lists is twice as likely.
        /// </summary>
        public string GetRandomOptionForGender(Gender gender)
        {
            string result = "";
            List<string> availableOptions = new List<string>();
            switch (gender)
            {
                case Gender.None:
                    availableOptions.AddRange(GetAllOptionsForGender(Gender.None));
                    break;
                case Gender.Female:
                    availableOptions.AddRange(GetAllOptionsForGender(Gender.Female));
                    break;
                case Gender.Male:
                    availableOptions.AddRange(GetAllOptionsForGender(Gender.Male));
                    break;
                case Gender.NonBinary:
                    availableOptions.AddRange(GetAllOptionsForGender(Gender.NonBinary));
                    break;
            }

            if (availableOptions.Count > 0)
                result = availableOptions[UnityEngine.Random.Range(0, availableOptions.Count)];

            return result;
        }

        /// <summary>
        /// Searches the lists in the order None, Female, Male, NonBinary; the first list containing
        /// the option wins, and INVALID_UNSET means no list has it.
        /// </summary>
        public Gender GetGenderForOption(string option)
        {
            if (optionsList[Gender.None].Contains(option))
            {
                return Gender.None;
            }
            else if (optionsList[Gender.Female].Contains(option))
            {
                return Gender.Female;
            }
            else if (optionsList[Gender.Male].Contains(option))
            {
                return Gender.Male;
            }
            else if (optionsList[Gender.NonBinary].Contains(option))
            {
                return Gender.NonBinary;
            }

            return Gender.INVALID_UNSET;
        }

        /// <summary>
        /// Ignores INVALID_UNSET and skips an option already in that list. If the key is missing,
        /// it logs an error and stores a new list holding only this option.
        /// </summary>
        public void SetData(string option, Gender gender)
        {
            if (gender == Gender.INVALID_UNSET)
                return;

            List<string> options = new List<string>();
            if (optionsList.TryGetValue(gender, out options))
            {
                if (!options.Contains(option))
                    options.Add(option);
            }
            else
            {
                Debug.LogError("GenderedOptionsListDef.SetData on " + this.ID + " was missing an optionsList entry for " + gender.ToString());
                options = new List<string>();
                options.Add(option);
            }
            optionsList[gender] = options;
        }

        /// <summary>
        /// Mirrors Save: the id, then for each of the four lists one int count plus each string.
        /// </summary>
        public int Size()
        {
            int result = ZENVORIA.Util.Serialization.StorageSpaceString(this.ID); // ID
            result += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT; // count
            List<string> options = this.optionsList[Gender.None];
            for (int i = 0; i < options.Count; i++)
            {
                result += ZENVORIA.Util.Serialization.StorageSpaceString(options[i]); // option
            }

            result += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT; // count
            List<string> optionsF = this.optionsList[Gender.Female];
            for (int i = 0; i < optionsF.Count; i++)
            {
                result += ZENVORIA.Util.Serialization.StorageSpaceString(optionsF[i]); // option
            }

            result += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT; // count
            List<string> optionsM = this.optionsList[Gender.Male];
            for (int i = 0; i < optionsM.Count; i++)
            {
                result += ZENVORIA.Util.Serialization.StorageSpaceString(optionsM[i]); // option
            }

            result += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT; // count
            List<string> optionsNB = this.optionsList[Gender.NonBinary];
            for (int i = 0; i < optionsNB.Count; i++)
            {
                result += ZENVORIA.Util.Serialization.StorageSpaceString(optionsNB[i]); // option
            }
            return result;
        }

        public bool ShouldSave()
        {
            return true;
        }

        public void Save(SerializationStream stream)
        {
            stream.PutString(this.ID);

            List<string> options = this.optionsList[Gender.None];
            stream.PutInt(options.Count);
            for (int i = 0; i < options.Count; i++)
            {
                stream.PutString(options[i]);
            }

            List<string> optionsF = this.optionsList[Gender.Female];
            stream.PutInt(optionsF.Count);
            for (int i = 0; i < optionsF.Count; i++)
            {
                stream.PutString(optionsF[i]);
            }

            List<string> optionsM = this.optionsList[Gender.Male];
            stream.PutInt(optionsM.Count);
            for (int i = 0; i < optionsM.Count; i++)
            {
                stream.PutString(optionsM[i]);
            }

            List<string> optionsNB = this.optionsList[Gender.NonBinary];
            stream.PutInt(optionsNB.Count);
            for (int i = 0; i < optionsNB.Count; i++)
            {
                stream.PutString(optionsNB[i]);
            }
        }

        /// <summary>
        /// Must read in Save's order. Each list is replaced through the indexer, so optionsList
        /// must already exist, as the constructors ensure.
        /// </summary>
        public void Load(SerializationStream stream)
        {
            this.ID = stream.GetString();

            int countNone = stream.GetInt();
            List<string> optionsNone = new List<string>();
            for (int i = 0; i < countNone; i++)
            {
                optionsNone.Add(stream.GetString());
            }
            optionsList[Gender.None] = optionsNone;

            int countF = stream.GetInt();
            List<string> optionsF = new List<string>();
            for (int i = 0; i < countF; i++)
            {
                optionsF.Add(stream.GetString());
            }
            optionsList[Gender.Female] = optionsF;

            int countM = stream.GetInt();
            List<string> optionsM = new List<string>();
            for (int i = 0; i < countM; i++)
            {
                optionsM.Add(stream.GetString());
            }
            optionsList[Gender.Male] = optionsM;

            int countNB = stream.GetInt();
            List<string> optionsNB = new List<string>();
            for (int i = 0; i < countNB; i++)
            {
                optionsNB.Add(stream.GetString());
            }
            optionsList[Gender.NonBinary] = optionsNB;
        }

        public void LoadComplete() { }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<GenderedOptionsListDef>(this);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<GenderedOptionsListDef>(this, json);
        }

        /// <summary>
        /// Serializes a new instance with the template id and four empty lists.
        /// </summary>
        public string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<GenderedOptionsListDef>(new GenderedOptionsListDef("genderedoptionslistdef_template"));
        }

    }
}
