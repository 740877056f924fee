using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Field escaping for CSV text, plus cleanup of escape sequences in values read back.
/// </summary>
public static class CSVHelper
{
	private static Regex STRING_OF_QUOTES = new Regex(@"("""")+");
	private const string QUOTE = "\"";
	private const string ESCAPED_QUOTE = "\"\"";

	private const string WINDOWS_NEWLINE = "\r";
	private const string UNIX_NEWLINE = "\n";
	private const string ESCAPED_NEWLINE = @"\n";

	private const string COMMA = ",";
	private static string UNIT_SEPARATOR = ((char)31).ToString();

#region REGEX FIXES
	private static Dictionary<Regex, string> replacements = new Dictionary<Regex, string>
													{
														// Replace any instance of a string of backslashes and quotes with a single quote
														{ new Regex(@"\\+""+", RegexOptions.IgnoreCase), QUOTE },
														{ new Regex(@"(\\"")(\\"")+", RegexOptions.IgnoreCase), QUOTE },
														{ new Regex(@"""+", RegexOptions.IgnoreCase), QUOTE },

														// Custom Character Replacements
														{ new Regex(@"\u00B0", RegexOptions.IgnoreCase), QUOTE },
														{ new Regex(@"\\'", RegexOptions.IgnoreCase), "'" },
														{ new Regex(@"\\n", RegexOptions.IgnoreCase), "\n" },
														{ new Regex(@"\\342\\200\\224", RegexOptions.IgnoreCase), "—" },
														{ new Regex(@"\\342\\200\\223", RegexOptions.IgnoreCase), "–" },
														{ new Regex(@"\\u2014", RegexOptions.IgnoreCase), "—" },
														{ new Regex(@"\\342\\200\\246", RegexOptions.IgnoreCase), "…" },
														{ new Regex(@"\\303\\251", RegexOptions.IgnoreCase), "é" },
														{ new Regex(@"\\u00A2", RegexOptions.IgnoreCase), "¢" },
														{ new Regex(@"\\u2026", RegexOptions.IgnoreCase), "…" },
														{ new Regex(@"\\u2022", RegexOptions.IgnoreCase), "•" },
														{ new Regex(@"\\u2019", RegexOptions.IgnoreCase), "’" },
														{ new Regex(@"\\342\\200\\230", RegexOptions.IgnoreCase), "‘" },
														{ new Regex(@"\\342\\200\\231", RegexOptions.IgnoreCase), "’" },
													};
#endregion

	/// <summary>
	/// Example: a"b,c with a line break becomes a""b, the unit separator, c, and a literal
	/// backslash-n. Commas never remain, so a field never needs surrounding quotes.
	/// </summary>
	public static string Escape(string value)
	{
		// STEP 1: First replace any double quote characters with two double quotes, collapsing runs of doubled
		//quotes into a single escaped pair.
		if (value.Contains(CSVHelper.QUOTE))
		{
			value = value.Replace(CSVHelper.QUOTE, CSVHelper.ESCAPED_QUOTE);
			// A run of doubled quotes collapses to one pair: a""b doubles to a""""b, then returns
			// to a""b.
			value = CSVHelper.STRING_OF_QUOTES.Replace(value, CSVHelper.ESCAPED_QUOTE);
		}

		// STEP 2: Then, remove any carriage returns. We do this because the carriage return/line feed combination is
		//reserved for delimiting records (lines) in the CSV file.
		if (value.Contains(CSVHelper.WINDOWS_NEWLINE))
		{
			value = value.Replace(CSVHelper.WINDOWS_NEWLINE, "");
		}

		// STEP 3: Then we replace any remaining line feeds with an escaped newline sequence.
		if (value.Contains(CSVHelper.UNIX_NEWLINE))
		{
			value = value.Replace(CSVHelper.UNIX_NEWLINE, CSVHelper.ESCAPED_NEWLINE);
		}
        // STEP 4: Replace Any COMMAs with a Unit Seperator
        if (value.Contains(CSVHelper.COMMA))
        {
            // The unit separator (char 31) stands in for a comma; Unescape turns it back into a
            // comma.
            value = value.Replace(CSVHelper.COMMA, CSVHelper.UNIT_SEPARATOR);
        }

        return value;
    }

	/// <summary>
	/// Strips only one pair of surrounding quotes. Backslash-n sequences are left as they are.
	/// </summary>
	public static string Unescape(string value)
	{
		// STEP 1: If the field was surrounded with double-quotes, remove them,
		if (value.StartsWith(CSVHelper.QUOTE) &&
			value.EndsWith(CSVHelper.QUOTE))
		{
			value = value.Substring(1, value.Length - 2);

			// Then, after that, each pair of double-quotes is replaced with a single double-quote.
			if (value.Contains(CSVHelper.ESCAPED_QUOTE))
			{
				value = value.Replace(CSVHelper.ESCAPED_QUOTE, CSVHelper.QUOTE);
			}
		}

        if (value.Contains(CSVHelper.UNIT_SEPARATOR))
        {
            value = value.Replace(CSVHelper.UNIT_SEPARATOR, CSVHelper.COMMA);
        }

        return value;
	}

	/// <summary>
	/// True when at least one entry is neither null nor empty. A null or empty list gives false.
	/// </summary>
	public static bool HasValues(this List<string> row)
	{
		if (row == null || row.Count == 0)
		{
			return false;
		}

		return row.Count > row.FindAll(x => string.IsNullOrEmpty(x)).Count;
	}

	#region REGEX PROCESSING
	/// <summary>
	/// After stripping one pair of surrounding quotes, each pattern is applied in turn. Every match
	/// is replaced one at a time, and the search restarts from the beginning of the changed string
	/// (or just past a match already equal to its replacement) until nothing matches.
	/// </summary>
	public static string PostProcessValue(string value)
	{
		if (value.StartsWith(CSVHelper.QUOTE) &&
			value.EndsWith(CSVHelper.QUOTE))
		{
			value = value.Substring(1, value.Length - 2);
		}

		foreach (var r in CSVHelper.replacements)
		{
			var m = r.Key.Match(value);
			if (m.Success)
			{
				do
				{
					value = value.Remove(m.Index, m.Length);
					value = value.Insert(m.Index, r.Value);
					m = r.Key.Match(value, m.Value == r.Value ? m.Index + m.Length : 0);
				}
				while (m.Success);
			}
		}

		return value;
	}
	#endregion PROCESSING
}
