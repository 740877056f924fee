/*
 * Keeps the app-wide date order as a static Format and turns it into a short DateTime pattern. The
 * order can be set directly, parsed from a pattern string, guessed from a game culture or read
 * from the current thread culture. GetDateFormat is the shared parser: SetUserPreference(string)
 * and SystemUserPreference both reduce a pattern to its sequence of M, D and Y letters and map
 * that onto the enum.
 */
using System;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Localize
{
    public class Date
    {
        public enum Format
        {
            MDY = 0,
            DMY,
            YMD,
            YDM,
            WTF = -1
        }

        public static string shortPattern
        {
            get
            {
                return GetShortPatternForFormat(format);
            }
        }

        /// <summary>
        /// Starts as MDY, the enum's zero value, until SetUserPreference runs.
        /// </summary>
        public static Format format { get; private set; }

        public static Format SystemUserPreference
        {
            get { return GetDateFormat(Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern); }
        }

        public static Format GuessDefaultDateFormatForLanguage(Strings.Culture currentCulture)
        {
            switch (currentCulture)
            {
                case Strings.Culture.CULTURE_EN_US:
                    return Format.MDY;
                case Strings.Culture.CULTURE_DE_DE:
                case Strings.Culture.CULTURE_FR_FR:
                case Strings.Culture.CULTURE_RU_RU:
                    return Format.DMY;
                case Strings.Culture.CULTURE_ZH_CN:
                    return Format.YMD;
                default:
                    return Format.DMY;
            }
        }

        // expect something like MM/dd/yyyy
        // return format specifier like MDY
        public static Format GetDateFormat(string datePattern)
        {
            var stringBuilder = new StringBuilder();
            int length = -1;
            // Merges runs of the same letter, ignoring case, and drops separators: "MM/dd/yyyy"
            // gives "MDY" and "yyyy-MM-dd" gives "YMD".
            foreach (char ch in datePattern)
            {
                var c = Char.ToUpper(ch);
                if (c == 'M' || c == 'D' || c == 'Y')
                {
                    // if we haven't appended anything yet, or we're not appending the same character as last time
                    if (length < 0 || c != stringBuilder[length])
                    {
                        length++;
                        // length is the index of the last appended letter, so a fourth change, as
                        // in "M/D/Y/M", makes it 3.
                        if (length > 2) // we've got more than 2 non-duplicated characters, so this isn't a valid date format
                            return Format.WTF;
                        stringBuilder.Append(c);
                    }
                }
            }

            try
            {
                string formatString = stringBuilder.ToString();
                // A pattern with no M, D or Y falls back to DMY; a letter sequence that is not an
                // enum name, such as "MD" or "MDM", makes Enum.Parse throw and ends as WTF.
                return !String.IsNullOrEmpty(formatString) ? (Format)Enum.Parse(typeof(Format), formatString) : Format.DMY;
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                return Format.WTF;
            }
        }

        public static void SetUserPreference(Format selectedFormat)
        {
            format = selectedFormat;
        }

        public static void SetUserPreference(string formatId)
        {
            Format selectedFormat = GetDateFormat(formatId);
            // An unrecognized pattern leaves the current format untouched.
            if (selectedFormat == Format.WTF)
            {
                Debug.LogError("Could not find a format that matches " + formatId);
                return;
            }

            SetUserPreference(selectedFormat);
        }

        private static string GetShortPatternForFormat(Format selectedFormat)
        {
            switch (selectedFormat)
            {
                case Format.YDM:
                    return @"yyyy/dd/MM";
                case Format.YMD:
                    return @"yyyy/MM/dd";
                case Format.DMY:
                    return @"dd/MM/yyyy";
                // WTF also lands here, so shortPattern is never empty.
                case Format.MDY:
                default:
                    return @"MM/dd/yyyy";
            }
        }
    }
}
