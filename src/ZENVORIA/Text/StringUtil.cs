/*
 * Static text helpers: number parsing that falls back to a default, wildcard-to-regex conversion,
 * hex color parsing built on HexDigitToDecimal, and CSV quoting and splitting. CSVSafeString and
 * SplitCSV are counterparts: the first quotes a field and doubles its inner quotes, and the second
 * undoes that while splitting a line. FormatBytesSize turns a byte count into a short string with
 * a 1024-based unit.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using ZENVORIA.Logging;
using UnityEngine;

namespace ZENVORIA.Text {
    public class StringUtil {
        public static readonly char[] Comma = new[] { ',' };

        /// <summary>
        /// Uses int.TryParse's default style and the current culture; null, empty or out-of-range
        /// text returns defaultValue.
        /// </summary>
        public static int TryParseInt( string v, int defaultValue ) {
            if ( int.TryParse(v, out int val) ) {
                return val;
            }

            return defaultValue;
        }

        /// <summary>
        /// Parses with the current culture, so the decimal separator depends on the machine's
        /// settings.
        /// </summary>
        public static float TryParseFloat( string v, float defaultValue ) {
            if ( float.TryParse(v, out float val) ) {
                return val;
            }

            return defaultValue;
        }

        public static Regex WildcardRegex(string pattern, RegexOptions options = RegexOptions.IgnoreCase) {
			return new Regex(WildcardRegexPattern(pattern), options);
		}

		/// <summary>
		/// Escaping first makes regex characters match literally; then the escaped \* becomes .*
		/// and \? becomes a dot, so *.txt becomes ^.*\.txt$, which must match the whole string.
		/// </summary>
		public static string WildcardRegexPattern(string pattern) {
			return "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
		}

        /// <summary>
        /// Accepts 0-9 and a-f in either case; any other character throws ArgumentException.
        /// </summary>
        public static int HexDigitToDecimal(char hexch) {
            switch (hexch) {
                case '0': return 0;
                case '1': return 1;
                case '2': return 2;
                case '3': return 3;
                case '4': return 4;
                case '5': return 5;
                case '6': return 6;
                case '7': return 7;
                case '8': return 8;
                case '9': return 9;

                case 'a': return 10;
                case 'b': return 11;
                case 'c': return 12;
                case 'd': return 13;
                case 'e': return 14;
                case 'f': return 15;

                case 'A': return 10;
                case 'B': return 11;
                case 'C': return 12;
                case 'D': return 13;
                case 'E': return 14;
                case 'F': return 15;
                
                default: throw new ArgumentException("Invalid hexidecimal character: " + hexch);
            }
        }

        /// <summary>
        /// Trys to parse the color.
        /// If it can no parse it, it will return defaultColor.
        /// </summary>
        [Obsolete("Use ColorUtil.TryParseColor() instead")]
        public static Color TryParseColor(string str, Color defaultColor) {
            // Sort of a duplicate of the hexdigit code above but needed
            // for dealing with packed colors like: #ABC45865

            // simple format #F00
            if (str.StartsWith("#") && str.Length == 4) {
                // A single digit becomes a byte by copying it into both nibbles: F is 15, giving
                // 0xFF = 255 and a channel of 1.0, while A gives 170.
                int r = HexDigitToDecimal(str[1]);
                r = r << 4 | r;
                int g = HexDigitToDecimal(str[2]);
                g = g << 4 | g;
                int b = HexDigitToDecimal(str[3]);
                b = b << 4 | b;
                return new Color(r / 255f, g / 255f, b / 255f, 1);
            }

            // simple format #ABC456
            if (str.StartsWith("#") && str.Length == 7) {
                // Two digits form one byte, high nibble first: AB is 10 << 4 | 11 = 171, then
                // divided by 255 for the 0-1 range.
                int r = HexDigitToDecimal(str[1]) << 4 | HexDigitToDecimal(str[2]);
                int g = HexDigitToDecimal(str[3]) << 4 | HexDigitToDecimal(str[4]);
                int b = HexDigitToDecimal(str[5]) << 4 | HexDigitToDecimal(str[6]);
                return new Color(r / 255f, g / 255f, b / 255f, 1);
            }

            // w/ alpha channel #F0F8
            if (str.StartsWith("#") && str.Length == 5) {
                int r = HexDigitToDecimal(str[1]);
                r = r << 4 | r;
                int g = HexDigitToDecimal(str[2]);
                g = g << 4 | g;
                int b = HexDigitToDecimal(str[3]);
                b = b << 4 | b;
                int a = HexDigitToDecimal(str[4]);
                a = a << 4 | a;
                return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
            }

            // #FF00FF08
            if (str.StartsWith("#") && str.Length == 9) {
                int r = HexDigitToDecimal(str[1]) << 4 | HexDigitToDecimal(str[2]);
                int g = HexDigitToDecimal(str[3]) << 4 | HexDigitToDecimal(str[4]);
                int b = HexDigitToDecimal(str[5]) << 4 | HexDigitToDecimal(str[6]);
                int a = HexDigitToDecimal(str[7]) << 4 | HexDigitToDecimal(str[8]);
                return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
            }

            // 3 char format FFF
            if (str.Length == 3) {
                int r = HexDigitToDecimal(str[0]);
                r = r << 4 | r;
                int g = HexDigitToDecimal(str[1]);
                g = g << 4 | g;
                int b = HexDigitToDecimal(str[2]);
                b = b << 4 | b;
                return new Color(r / 255f, g / 255f, b / 255f, 1);
            }

            // 6 char format FFFF00
            if (str.Length == 6) {
                int r = HexDigitToDecimal(str[0]) << 4 | HexDigitToDecimal(str[1]);
                int g = HexDigitToDecimal(str[2]) << 4 | HexDigitToDecimal(str[3]);
                int b = HexDigitToDecimal(str[4]) << 4 | HexDigitToDecimal(str[5]);
                return new Color(r / 255f, g / 255f, b / 255f, 1);
            }

            // 4 char format FFFF
            if (str.Length == 4) {
                int r = HexDigitToDecimal(str[0]);
                r = r << 4 | r;
                int g = HexDigitToDecimal(str[1]);
                g = g << 4 | g;
                int b = HexDigitToDecimal(str[2]);
                b = b << 4 | b;
                int a = HexDigitToDecimal(str[3]);
                a = a << 4 | a;
                return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
            }

            // Only lengths that match no branch fall through to defaultColor, such as a
            // five-character string without #. A matched length that holds a non-hex character
            // throws from HexDigitToDecimal instead.
            if (str.Length == 8) {
                int r = HexDigitToDecimal(str[0]) << 4 | HexDigitToDecimal(str[1]);
                int g = HexDigitToDecimal(str[2]) << 4 | HexDigitToDecimal(str[3]);
                int b = HexDigitToDecimal(str[4]) << 4 | HexDigitToDecimal(str[5]);
                int a = HexDigitToDecimal(str[6]) << 4 | HexDigitToDecimal(str[7]);
                return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
            }

            return defaultColor;
        }

        private static readonly char[] CSVSpecialChars = { ',','"', '\n' };

        /// <summary>
        /// Null, empty, and strings with no comma, quote or newline come back unchanged. Other
        /// strings are wrapped in quotes with each inner quote doubled, so He said "hi" becomes "He
        /// said ""hi""".
        /// </summary>
        public static string CSVSafeString(string str) {
            if (String.IsNullOrEmpty(str)) return str;

            if (str.IndexOfAny( CSVSpecialChars ) <0 ) return str;

            var sb = new StringBuilder(str.Length*2);

            sb.Append('"');
            for ( int i = 0; i < str.Length; i++ ) {
                char c = str[i];
                if ( c == '"' ) {
                    sb.Append("\"\"");
                } else {
                    sb.Append(c);    
                }
            }
            sb.Append('"');

            return sb.ToString();
        }

        /// <summary>
        /// Split a single line from a CSV file into items. Trims off leading and trailing whitespace by default
        /// </summary>
        public static void SplitCSV( string line, List<string> items, bool trim = true ) {
            // state marks the scan position: ',' is the start of a field, 'a' is inside an
            // unquoted field, '\'' is inside a quoted field, and '"' is just after a quote there,
            // which is either half of a doubled quote or the closing one.
            var c = line.Length;
            var lastStart = 0;
            char state = ',';
            // The caller's list is emptied and refilled, so it can be reused across lines.
            items.Clear();

            StringBuilder sbQuotedField = null;

            int i = 0;
            for ( ; i < c; i++ ) {
                switch ( state ) {
                    case ',' :
                        lastStart = i;
                        // A quote opens a quoted field only as the field's first character; after
                        // a leading space the field is unquoted, its quotes stay as text and the
                        // next comma ends it.
                        if ( line[i] == '"' ) {
                            if ( null == sbQuotedField ) {
                                sbQuotedField = new StringBuilder();
                            } else {
                                sbQuotedField.Length = 0;
                            }
                            state = '\'';
                        } else if ( line[i] == ',' ) {
                            // An empty field between two commas; state stays ',' so the next
                            // character starts a new field.
                            items.Add(string.Empty);
                            state = ',';
                        } else {
                            state = 'a';
                        }

                        break;
                    case 'a' :
                        if ( line[i] == ',' ) {
                            if ( trim ) {
                                items.Add(line.Substring(lastStart, i - lastStart).Trim());
                            } else {
                                items.Add(line.Substring(lastStart, i - lastStart));
                            }

                            state = ',';
                        }

                        break;
                    case '\'' :
                        if ( line[i] == '"' ) {
                            state = '"';
                        } else {
                            sbQuotedField.Append(line[i]);
                        }

                        break;
                    // Example: x,"y,""z""", gives x, then y,"z" once the doubled quotes fold to
                    // one and the comma after the closing quote ends the field, then an empty last
                    // field.
                    case '"' :
                        if ( line[i] == '"' ) {
                            sbQuotedField.Append('"');
                            state = '\'';
                        } else if ( line[i] == ',' ) {
                            if ( trim ) {
                                // Trimming also strips spaces that were inside the quotes.
                                items.Add(sbQuotedField.ToString().Trim());
                            } else {
                                items.Add(sbQuotedField.ToString());
                            }

                            sbQuotedField.Length = 0;
                            state = ',';
                        }

                        break;
                }
            }

            // Flushes the last field, since the loop adds a field only when it meets a comma; an
            // unclosed quoted field keeps what it collected.
            if ( state == 'a' ) {
                if ( trim ) {
                    items.Add(line.Substring(lastStart, i - lastStart).Trim());
                } else {
                    items.Add(line.Substring(lastStart, i - lastStart));
                }
            } else if ( '"' == state || '\'' == state ) {
                if ( trim ) {
                    items.Add(sbQuotedField.ToString().Trim());
                } else {
                    items.Add(sbQuotedField.ToString());
                }
            } else if ( ',' == state && c > 0 ) {
                items.Add(string.Empty);
            }
        }

        private static readonly string[] ByteSizeSuffixes = { "B", "kB", "MB", "GB", "TB", "PB", "EB" };
        
        /// <summary>
        /// A negative value gets a leading minus and is then formatted by its size; zero returns 0
        /// B with no sign.
        /// </summary>
        public static string FormatBytesSize(long value) {
            string s;
            if (value < 0) {
                s = "-"; value = -value;
            }
            else {
                s = string.Empty;
            }

            if (value == 0) return "0 B";

            // mag is the whole power of 1024 at or below the value: 1536 gives a base-1024 log of
            // about 1.06, so mag is 1, and 1536 / 1024 = 1.5 gives 1.5 kB.
            var mag = Convert.ToInt32(System.Math.Floor(System.Math.Log(value, 1024)));

            double adjustedSize = System.Math.Round(value / System.Math.Pow(1024, mag),1);

            // The 0.# format drops a trailing zero, so 2048 prints 2 kB; the largest long gives
            // mag 6, the last suffix.
            return string.Format("{0}{1:0.#} {2}", s, adjustedSize, ByteSizeSuffixes[mag]);
        }
    }
}
