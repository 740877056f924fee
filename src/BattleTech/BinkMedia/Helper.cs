using System;
using System.Collections.Generic;
using System.Globalization;

namespace BattleTech.BinkMedia
{
    public static class Helper
    {
        /// <summary>
        /// Reads SRT text: blocks split by blank lines, each a number line, a
        /// "hh:mm:ss,mmm --> hh:mm:ss,mmm" line and the text lines. Each subtitle's index is its
        /// position in the returned list. Malformed blocks are skipped; null when none is read.
        /// </summary>
        public static List<Subtitle> LoadSubtitlesSRT(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return null;
            }
            List<Subtitle> subtitles = new List<Subtitle>();
            string[] lines = data.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            int i = 0;
            while (i < lines.Length)
            {
                while (i < lines.Length && lines[i].Trim().Length == 0)
                {
                    i++;
                }
                // The number line is optional; the timing line is the one holding the arrow.
                if (i < lines.Length && !lines[i].Contains("-->"))
                {
                    i++;
                }
                if (i >= lines.Length)
                {
                    break;
                }
                string[] times = lines[i].Split(new[] { "-->" }, StringSplitOptions.None);
                i++;
                List<string> text = new List<string>();
                while (i < lines.Length && lines[i].Trim().Length != 0)
                {
                    text.Add(lines[i].TrimEnd());
                    i++;
                }
                int start, end;
                if (times.Length == 2 && TryParseTime(times[0], out start) && TryParseTime(times[1], out end))
                {
                    subtitles.Add(new Subtitle { index = subtitles.Count, text = string.Join("\n", text.ToArray()), timeStartMs = start, timeEndMs = end });
                }
            }
            return subtitles.Count > 0 ? subtitles : null;
        }

        private static bool TryParseTime(string value, out int milliseconds)
        {
            TimeSpan time;
            bool parsed = TimeSpan.TryParseExact(value.Trim().Replace('.', ','), @"hh\:mm\:ss\,fff", CultureInfo.InvariantCulture, out time);
            milliseconds = parsed ? (int)time.TotalMilliseconds : 0;
            return parsed;
        }
    }
}
