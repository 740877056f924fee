/*
 * Holds a list of display parts plus a swap time, serialized to and from JSON through
 * JSONSerializationUtility and carried as UTF-8 bytes. Each part has a name, optional start and
 * end dates, a manual disable switch and one description/URL entry per language. Callers filter
 * parts with IsValidToDisplay and then fetch text with GetDisplayData for the current language.
 * GenerateJSONTemplate on each type builds a sample object, with English, French, Russian and
 * German entries where parts are involved, and serializes it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using BattleTech.Data;
using ZENVORIA.Util;
using Newtonsoft.Json;
using fastJSON;

public class MarketingData : IJsonTemplated 
{

    [JsonSerialized]
	public List<MarketingDataPart> dataParts = new List<MarketingDataPart>();
	/// <summary>
	/// False both when the list is null and when it is empty.
	/// </summary>
	public bool hasData { get { return dataParts != null && dataParts.Count > 0; } }

    [JsonSerialized]
    public float swapTime = 0.0f;

    public class MarketingDataPart : IJsonTemplated
    {
        public string DisplayName { get { return displayName; } }

        [JsonSerialized]
        public string displayName = "";
        [JsonSerialized]
        private List<DescriptionURLCombo> localizedDisplayData = new List<DescriptionURLCombo>();
        [JsonSerialized]
        public bool useEndDate;
        [JsonSerialized]
        public DateTime endOfLife;
        [JsonSerialized]
        public bool useStartDate;
        [JsonSerialized]
        public DateTime startOfLife;
        [JsonSerialized]
        public bool manuallyDisabled;

        public MarketingDataPart(string name, bool useStartDate, DateTime startDate, bool useEndDate, DateTime endDate, bool disabled)
        {
            displayName = name;
            this.useStartDate = useStartDate;
            startOfLife = startDate;
            this.useEndDate = useEndDate;
            endOfLife = endDate;
            manuallyDisabled = disabled;

            localizedDisplayData = new List<DescriptionURLCombo>();
        }

        public MarketingDataPart()
        {
        }

        /// <summary>
        /// The manual switch wins over the dates; after that, an end date before now or a start
        /// date after now hides the part.
        /// </summary>
        public bool IsValidToDisplay()
        {
            if (manuallyDisabled)
                return false;

            // DateTime.Now is local time, so the stored dates are compared as local times.
            var now = DateTime.Now;

            // Compare returns 0 at the exact end instant, so the part still shows then; for
            // example an endOfLife of yesterday hides it today.
            if (useEndDate && DateTime.Compare(endOfLife, now) < 0)
                return false;

            if (useStartDate && DateTime.Compare(startOfLife, now) > 0)
                return false;

            return true;
        }

        /// <summary>
        /// Returns the first entry whose language matches by case-sensitive string equality, so
        /// "english" does not match "English"; an unsupported language gives null.
        /// </summary>
        public DescriptionURLCombo GetDisplayData(string language)
        {
            if (!SupportsLanguage(language))
                return null;

            foreach (DescriptionURLCombo data in localizedDisplayData)
            {
                if (data.language.Equals(language))
                    return data;
            }

            return null;
        }

        public bool SupportsLanguage(string language)
        {
            return localizedDisplayData.Exists(x => x.language.Equals(language));
        }

        /// <summary>
        /// A replaced entry is removed and appended, so it moves to the end: updating English in
        /// [English, French] gives [French, English].
        /// </summary>
        public void AddOrUpdateDisplayData(DescriptionURLCombo data)
        {
            if (localizedDisplayData.Exists(x => x.language.Equals(data.language)))
            {
                int index = -1;

                for (int i = 0; i < localizedDisplayData.Count; i++)
                {
                    if (localizedDisplayData[i].language.Equals(data.language))
                    {
                        index = i;
                        break;
                    }
                }

                // Only the first match is removed, and since this method always replaces, it never
                // adds a second entry for a language.
                localizedDisplayData.RemoveAt(index);
                localizedDisplayData.Add(data);
            }
            else
            {
                localizedDisplayData.Add(data);
            }
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        /// <summary>
        /// Builds a fresh part rather than serializing this one, so the template does not depend on
        /// the current instance's data.
        /// </summary>
        public string GenerateJSONTemplate()
        {
            MarketingDataPart newDataPart = new MarketingDataPart();

            newDataPart.AddOrUpdateDisplayData(new DescriptionURLCombo("englishBody", "englishURL", LANGUAGE_ENGLISH));
            newDataPart.AddOrUpdateDisplayData(new DescriptionURLCombo("frenchBody", "frenchURL", LANGUAGE_FRENCH));
            newDataPart.AddOrUpdateDisplayData(new DescriptionURLCombo("russianBody", "russianURL", LANGUAGE_RUSSIAN));
            newDataPart.AddOrUpdateDisplayData(new DescriptionURLCombo("germanBody", "germanURL", LANGUAGE_GERMAN));

            return JSONSerializationUtility.ToJSON(newDataPart);
        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }
    }

    public class DescriptionURLCombo : IJsonTemplated
    {
        public string language = LANGUAGE_ENGLISH;
        public string description = "";
        public string url = "";

        public DescriptionURLCombo()
        { }

        public DescriptionURLCombo(string desc, string url, string language = LANGUAGE_ENGLISH)
        {
            this.language = language;
            this.description = desc;
            this.url = url;
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public string GenerateJSONTemplate()
        {
            DescriptionURLCombo displayData = new DescriptionURLCombo();

            return JSONSerializationUtility.ToJSON(displayData);
        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }
    }

    /// <summary>
    /// Stores the caller's list itself, so later changes to that list show up here; passing null
    /// makes hasData false.
    /// </summary>
    public MarketingData(List<MarketingDataPart> parts, float swapTime = 0)
    {
        dataParts = parts;
        this.swapTime = swapTime;
    }

    public MarketingData()
    {}

    /// <summary>
    /// Is used to determine the equality of displayparts. This is not equality like through Equals(Object obj).
    /// </summary>
    public bool Compare(MarketingData toCompare)
    {
        // Only display names are compared, in order; dates, disable flags and localized data are
        // ignored, so reordered parts compare as different.
        if (toCompare == null)
            return false;

        if (this.dataParts.Count != toCompare.dataParts.Count)
            return false;

        for (int i = 0; i < this.dataParts.Count; i++)
        {
            if (!this.dataParts[i].displayName.Equals(toCompare.dataParts[i].displayName))
                return false;
        }

        return true;
    }

    /// <summary>
    /// Decodes UTF-8 and fills a new instance; any exception from decoding or parsing, including
    /// null bytes, is caught and yields null.
    /// </summary>
    public static MarketingData FromBytes(byte[] bytes)
    {
        MarketingData returnData = new MarketingData();

        try
        {
            returnData.FromJSON(Encoding.UTF8.GetString(bytes));
        }
        catch (Exception e)
        {
            // Only the exception message is written to Console; the caller sees nothing but the
            // null result.
            Console.WriteLine(e.Message);
            return null;
        }

        return returnData;
    }

    /// <summary>
    /// The inverse of FromBytes: JSON text encoded as UTF-8.
    /// </summary>
    public byte[] ToBytes()
    {
        string converted = JSONSerializationUtility.ToJSON(this);
        return Encoding.UTF8.GetBytes(converted);

    }

    public void FromJSON(string json)
    {
        JSONSerializationUtility.FromJSON(this, json);
    }

    /// <summary>
    /// The template holds one part with four sample language entries and a swap time of zero.
    /// </summary>
    public string GenerateJSONTemplate()
    {
        MarketingData amd = new MarketingData(new List<MarketingDataPart>(), 0.0f);

        amd.dataParts.Add(new MarketingDataPart());
        amd.dataParts[0].AddOrUpdateDisplayData(new DescriptionURLCombo("englishBody", "englishURL", LANGUAGE_ENGLISH));
        amd.dataParts[0].AddOrUpdateDisplayData(new DescriptionURLCombo("frenchBody", "frenchURL", LANGUAGE_FRENCH));
        amd.dataParts[0].AddOrUpdateDisplayData(new DescriptionURLCombo("russianBody", "russianURL", LANGUAGE_RUSSIAN));
        amd.dataParts[0].AddOrUpdateDisplayData(new DescriptionURLCombo("germanBody", "germanURL", LANGUAGE_GERMAN));

        return JSONSerializationUtility.ToJSON(amd);
    }

    public string ToJSON()
    {
		return JSONSerializationUtility.ToJSON(this);

    }

    public const string LANGUAGE_ENGLISH = "English";
    public const string LANGUAGE_GERMAN  = "German";
    public const string LANGUAGE_FRENCH  = "French";
    public const string LANGUAGE_RUSSIAN = "Russian";
}
