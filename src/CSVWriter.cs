/*
 * Writes CSV text to a file and copies every written character into an in-memory cache, which
 * CacheString reads. Fields are appended one at a time, and columns counts the fields in the
 * current row so the delimiter goes only between them. AdvanceRow ends the row with a newline and
 * resets that count. For example, WriteRow over "a" and null writes "a,NULL\n".
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

public class CSVWriter : IDisposable
{
    public string CacheString { get { return cache.ToString(); } }

    private string DELIMITER = ",";

    private int columns;
    private readonly TextWriter writer;

    private StringBuilder cache;

    public CSVWriter(string path, string delimiter = ",")
    {
        DELIMITER = delimiter;
        writer = new StreamWriter(path);
        writer.NewLine = "\n";

        cache = new StringBuilder();
    }

    public void Dispose()
    {
        Close();
    }

    public CSVWriter Flush()
    {
        writer.Flush();
        return this;
    }

    public void Close()
    {
        writer.Close();

        // Only the cache is reset here; columns keeps its count.
        cache = new StringBuilder();
    }

    public void WriteField(string field, bool advanceRow = false, bool escapeField = true)
    {
        // Escaping turns commas inside the field into a unit separator and line feeds into a
        // backslash-n sequence, so a comma or newline in the field cannot split a comma-delimited
        // row.
        field = (columns > 0 ? DELIMITER : "") +(escapeField ? CSVHelper.Escape(field) : field);

        cache.Append(field);
        writer.Write(field);

        columns++;

        if (advanceRow)
        {
            AdvanceRow();
        }
    }

    public void WriteRow(IEnumerable row, bool advanceRow = true, bool escapeFields = true)
    {
        foreach (var field in row)
        {
            WriteField(field == null ? "NULL" : field.ToString(), false, escapeFields);
        }

        if (advanceRow)
        {
            AdvanceRow();
        }
    }

    public void AdvanceRow()
    {
        if (this.columns == 0)
        {
            //if we still haven't written anything, we should write delimiter to make sure that csv file
            //can be read correctly, considering we are writting only 1 empty cell
            this.cache.Append(this.DELIMITER);
            this.writer.Write(this.DELIMITER);
        }
        else
        {
            columns = 0;
        }

        cache.Append("\n");
        writer.Write("\n");
    }

    public void AdvanceRow(int count)
    {
        while (count-- > 0)
        {
            AdvanceRow();
        }
    }
}
