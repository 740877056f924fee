using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Reads delimited text row by row. A field in double quotes may hold delimiters, line breaks and
/// doubled quotes; the unit separator that CSVHelper.Escape writes for a comma reads back as a
/// comma. The whole text is parsed up front, so a caller can step back over rows it has read.
/// </summary>
public class CSVReader : IDisposable
{
	private static readonly string UNIT_SEPARATOR = ((char)31).ToString();

	private readonly List<List<string>> rows;
	private int activeRow;

	public CSVReader(string path, char delimiter = ',')
		: this(File.ReadAllText(path), delimiter, true)
	{
	}

	public CSVReader(Stream stream, char delimiter = ',')
		: this(new StreamReader(stream).ReadToEnd(), delimiter, true)
	{
	}

	private CSVReader(string text, char delimiter, bool parse)
	{
		rows = Parse(text ?? string.Empty, delimiter);
	}

	public static CSVReader FromText(string text, char delimiter = ',')
	{
		return new CSVReader(text, delimiter, true);
	}

	/// <summary>
	/// The next row, or null after the last one.
	/// </summary>
	public List<string> ReadRow()
	{
		if (activeRow >= rows.Count)
		{
			return null;
		}
		return rows[activeRow++];
	}

	/// <summary>
	/// All rows not read yet.
	/// </summary>
	public List<List<string>> ReadToEnd()
	{
		List<List<string>> rest = rows.GetRange(activeRow, rows.Count - activeRow);
		activeRow = rows.Count;
		return rest;
	}

	/// <summary>
	/// Makes the last count rows read come again from ReadRow.
	/// </summary>
	public void StepActiveRowBack(int count)
	{
		activeRow = Math.Max(0, activeRow - count);
	}

	public void Dispose()
	{
	}

	private static List<List<string>> Parse(string text, char delimiter)
	{
		List<List<string>> result = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		bool rowHasContent = false;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c == '"')
				{
					if (i + 1 < text.Length && text[i + 1] == '"')
					{
						field.Append('"');
						i++;
					}
					else
					{
						quoted = false;
					}
				}
				else
				{
					field.Append(c);
				}
			}
			else if (c == '"')
			{
				quoted = true;
				rowHasContent = true;
			}
			else if (c == delimiter)
			{
				row.Add(Finish(field));
				rowHasContent = true;
			}
			else if (c == '\n' || c == '\r')
			{
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
				{
					i++;
				}
				row.Add(Finish(field));
				result.Add(row);
				row = new List<string>();
				rowHasContent = false;
			}
			else
			{
				field.Append(c);
				rowHasContent = true;
			}
		}
		if (rowHasContent || field.Length > 0)
		{
			row.Add(Finish(field));
			result.Add(row);
		}
		return result;
	}

	private static string Finish(StringBuilder field)
	{
		string value = field.ToString().Replace(UNIT_SEPARATOR, ",");
		field.Length = 0;
		return value;
	}
}
