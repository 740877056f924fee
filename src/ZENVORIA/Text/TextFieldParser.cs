using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace ZENVORIA.Text {
    /// <summary>
    ///    Parser for RFC-4180 compliant CSV, in the style of Microsoft.VisualBasic.FileIO.TextFieldParser.
    ///    
    ///    Uses a pull model, with ReadLine(), rather than an iterator.
    ///    
    /// </summary>
    public class TextFieldParser : IDisposable {
        /// <summary>
        /// Dispose disposes this reader, so a Stream or file handed to a constructor is closed
        /// along with the parser.
        /// </summary>
        private TextReader reader;
        private const char Quote = '\"';
        private const char Delim = ',';
        private string[] headerFields;
        private string[] defaultValues;
        private string defaultValuesId;
        private string defaultValueSelectorFieldName;
        private string defaultValueSelectorFieldPrefix;
        private string debugName;
        private int currentLineNumber;

        public TextFieldParser(Stream stream) : this(stream, null) {
        }

        /// <summary>
        /// The chained TextReader constructor first sets debugName to null; this body runs after it
        /// and overwrites that.
        /// </summary>
        public TextFieldParser(Stream stream, string debugName) : this(new StreamReader(stream)) {
            this.debugName = debugName;
        }

        /// <summary>
        /// The file is opened read-only. The path also serves as the name shown in lookup errors.
        /// </summary>
        public TextFieldParser(String path) : this(new FileStream(path, FileMode.Open, FileAccess.Read)) {
            this.debugName = path;
        }

        private char delimiter = Delim;
        private char quote = Quote;
        private int defaultValueSelectorFieldIndex = -1;
        /// <summary>
        /// stringBuf and lastFields are reused for every row, so the list returned by ReadFields is
        /// overwritten by the next call; a caller keeping a row must copy it.
        /// </summary>
        private StringBuilder stringBuf = new StringBuilder();
        private List<string> lastFields = new List<string>();
        /// <summary>
        /// Built from the header row; when two headers share a name, the later column wins.
        /// </summary>
        private Dictionary<string, int> fieldNameMap = new Dictionary<string, int>();



        public TextFieldParser(TextReader reader, string debugName) {
            if (reader == null) {
                throw new ArgumentNullException("reader");
            }
            this.reader = reader;
            this.debugName = debugName;
        }

        public TextFieldParser(TextReader reader) : this(reader, null) {
        }


        /// <summary>
        /// Clearing lastFields makes any later ReadFields return null without touching the reader.
        /// </summary>
        public void Dispose() {
            reader.Dispose();
            reader = null;
            lastFields = null;
            debugName = null;

        }

        #region Header and Default Values Management

        /// <summary>
        ///    Headers from the CSV file. 
        /// </summary>
        public string[] HeaderFields {
            get {
                return headerFields;
            }
        }

        /// <summary>
        ///     If a default values selector is in effect (a header field name prefix to match exactly
        ///     one existing field), when a row is encountered with a value in that field, then
        ///     that row becomes the default values row for the rest of the file/data.
        ///     
        ///     This records the value of the default value selector field, in those cases.
        /// </summary>
        public string DefaultValuesId {
            get {
                return defaultValuesId;
            }
            set {
                defaultValuesId = value;
            }
        }

        /// <summary>
        ///     The default values, for rows that are selected to use defaults, or
        ///     for rows that may have empty cells not given defaults by the file, itself.
        /// </summary>
        public string[] DefaultValues {
            get {
                return defaultValues;
            }
            set {
                // The length is checked only once headers exist; defaults set before the header
                // row is read are not checked here.
                if ((value != null) && (headerFields != null) && (value.Length != headerFields.Length)) {
                    throw new ArgumentException("Number of values (" + value.Length +
                        ") must match the number of header fields (" + headerFields.Length + ")");
                }
                defaultValues = value;
            }
        }

        /// <summary>
        ///    Set a fixed header column to use for default value selector for this CSV file.
        ///    If the header is specified later, it will be resolved against the exact value.
        /// </summary>
        public string DefaultValueSelectorFieldName {
            get {
                return defaultValueSelectorFieldName;
            }
            set {
                defaultValueSelectorFieldName = value;
                UpdateDefaultValueSelector();
            }
        }

        /// <summary>
        ///     Alternative to the default value selector field specification, where a
        ///     specific header field value is not known, but the form, beginning, is known.
        /// </summary>
        public string DefaultValueSelectorFieldPrefix {
            get {
                return defaultValueSelectorFieldPrefix;
            }
            set {
                defaultValueSelectorFieldPrefix = value;
                UpdateDefaultValueSelector();
            }
        }

        /// <summary>
        ///    Once the default selector column is specified, and the headers are present,
        ///    resolve the actual column index to use for the default value selector.
        /// </summary>
        /// <returns>success flag for headers being available</returns>
        private bool UpdateDefaultValueSelector() {
            // An exact name takes precedence over a prefix when both are set. A name not among the
            // headers leaves the index at -1, which turns default handling off in ReadFields.
            if ((headerFields != null) && (defaultValueSelectorFieldName != null)) {
                defaultValueSelectorFieldIndex = Array.IndexOf(headerFields, defaultValueSelectorFieldName);
                return defaultValueSelectorFieldIndex >= 0;
            } else if ((headerFields != null) && (defaultValueSelectorFieldPrefix != null)) {
                // The first header starting with the prefix is used, so a prefix matching several
                // columns selects the leftmost.
                for (int i = 0; i < headerFields.Length; i++) {
                    if (headerFields[i].StartsWith(defaultValueSelectorFieldPrefix)) {
                        defaultValueSelectorFieldIndex = i;
                        return true;
                    }
                }
                return false;
            } else {
                defaultValueSelectorFieldIndex = -1;
                return false;
            }
        }

        #endregion Header and Default Values Management


        #region Access to Fields/Cells in Last-Read Line/Row

        /// <summary>
        ///   Fields from the last row read by ReadFields() (plus logic for headers, etc.).
        /// </summary>
        public List<string> LastFieldValues {
            get {
                return lastFields;
            }
        }

        public string GetFieldName(int index) {
            if ((headerFields == null) || (index < 0) || (index >= headerFields.Length)) {
                return null;
            } else {
                return headerFields[index];
            }
        }

        /// <summary>
        /// Throws past the end of the row; rows returned by ReadFields have at least one cell per
        /// header.
        /// </summary>
        public string GetFieldValue(int index) {
            return lastFields[index];
        }

        public string GetFieldValue(string fieldName) {
            int i;
            if (!fieldNameMap.TryGetValue(fieldName, out i)) {
                if (string.IsNullOrEmpty(debugName)) {
                    throw new KeyNotFoundException("No field named '" + fieldName + "' found");
                } else {
                    throw new KeyNotFoundException("No field named '" + fieldName + "' found in " + debugName);
                }
            }
            return lastFields[i];
        }

        /// <summary>
        /// Returns -1 rather than throwing, so callers can probe for an optional column.
        /// </summary>
        public int GetFieldIndex(string fieldName) {
            int i;
            if (!fieldNameMap.TryGetValue(fieldName, out i)) {
                return -1;
            }
            return i;
        }

        public string this[int index] {
            get {
                return lastFields[index];
            }
        }

        public string this[string fieldName] {
            get {
                return GetFieldValue(fieldName);
            }
        }

        public string DebugName {
            get {
                return debugName;
            }
        }

        public int CurrentLineNumber {
            get {
                return currentLineNumber;
            }
        }

        #endregion Access to Fields/Cells in Last-Read Line/Row



        #region CSV Parsing

        /// <summary>
        ///   Read and parse a CSV line, including possible quoted values that have their
        ///   own inner carriage return characters.
        /// </summary>
        /// <param name="fields">fields from the line(s) read</param>
        /// <returns>true when a line was read; false for EOF</returns>
        private bool ParseLine(List<string> fields) {
            // Counts records, not physical lines: a quoted value spanning three lines advances
            // this by one. The call that reaches EOF also counts.
            currentLineNumber += 1;

            // parser state: Delim at the start of a field, 'a' inside an unquoted field,
            // '\'' inside a quoted field, '"' right after a quote inside a quoted field
            char mode = (Delim);

            fields.Clear();
            stringBuf.Length = 0;

            string line;
            int posStart;
            int posCurrent;

            while (true) {
                // we're reading the next field or whitespace
                line = this.reader.ReadLine();

                if (line == null) {
                    // EOF
                    return false;
                }

                posStart = 0;
                posCurrent = 0;
                int lineLength = line.Length;

         
                for (; posCurrent < lineLength; posCurrent++) {
                    #region States machine and character processing

                    switch (mode) {
                        // so, we begin with either a quote, a delimiter or an unquoted value
                        case Delim:
                            // posStart is where an unquoted value begins; quoted values are
                            // collected in stringBuf instead.
                            posStart = posCurrent;
                            if (line[posCurrent] == quote) {
                                // Here's the state switch:
                                stringBuf.Length = 0;
                                mode = '\'';  // contained string
                                continue;
                            } else if (line[posCurrent] == delimiter) {
                                // A delimiter at the start of a field is an empty field: a,,b
                                // gives a, empty, b.
                                fields.Add(string.Empty);
                                mode = Delim;
                                continue;
                            } else {
                                mode = 'a';  // unquoted field, for now
                                continue;
                            }
                        // we're in the unquoted middle of a field
                        case 'a':
                            // A quote inside an unquoted field is kept as a literal character.
                            if (line[posCurrent] == delimiter) {
                                fields.Add(line.Substring(posStart, posCurrent - posStart));
                                mode = Delim;
                                continue;
                            } else {
                                continue;
                            }

                        // we've hit the opening quote => we're in a contained value, quoted field
                        case '\'':
                            if (line[posCurrent] == quote) {
                                // end of the quote
                                mode = '\"';  // contained string in the "str" state
                                continue;
                            } else {
                                //Note: we don't support unicode '\u8...' chars, yet
                                stringBuf.Append(line[posCurrent]);
                                continue;
                            }

                        // we've hit a quote inside the quoted string value
                        case '\"':
                            // A doubled quote inside quotes gives one literal quote, so the cell
                            // "x""y" reads as x"y.
                            if (line[posCurrent] == quote) {
                                // embedded quote as "" that ends up normalized as a '"' -- i.e. a single quote is embedded in the field value
                                stringBuf.Append(quote);
                                mode = '\'';
                            } else if (line[posCurrent] == delimiter) {
                                // end this quoted string field value and move on to the next field
                                fields.Add(stringBuf.ToString());
                                stringBuf.Length = 0;
                                mode = Delim;
                            } else {
                                // characters after the closing quote are ignored until the next delimiter
                            }
                            continue;

                        default:
                            continue;
                    }

                    #endregion State machine and character processing
                }

                // A line end in any state except inside quotes ends the record. A closing quote at
                // the very end of the line leaves mode '"' and is handled below.
                if (mode != '\'') {
                    // only want to see cases where we're trying to assemble two lines into one record, in
                    // a CSV sense....  otherwise, EOL is good.
                    break;
                } else {
                    // we're still in a quoted field, where escaped newlines are OK, so we need to combine the next line with this one...

                    // we need to insert the newline back in....
                    stringBuf.Append("\n");

                    // go read in the next line
                }
            }

            // A line ending right after a delimiter leaves mode Delim and adds no trailing empty
            // field; ReadFields pads the row to the header count instead. An empty line yields
            // zero fields.
            if (mode == 'a') {
                // unquoted field had no terminator, still dangling
                fields.Add(line.Substring(posStart, posCurrent - posStart));
            } else if (mode == '\"') {
                // add the quoted field
                fields.Add(stringBuf.ToString());
            }
            return true;
        }

        #endregion CSV Parsing



        /// <summary>
        ///     Read the next line or CSV row as fields.
        ///     
        ///     Returns null ONLY when it is at the end of the file and no more rows or
        ///     headers can be returned!
        ///     
        ///     Example: a header-only file's column names can be obtained before
        ///     using HeaderFields, and the parser will return null from this function.
        /// </summary>
        /// <returns>fields from the next CSV line or row</returns>
        public List<string> ReadFields() {
            // Null after EOF or Dispose; once null, every later call returns null.
            if (lastFields == null) {
                // nothing more to return
                return null;
            }

            // first time reading, or just no header information at all, yet
            if (!ParseLine(lastFields)) {
                // EOF
                lastFields = null;
                return null;
            }
            // The first record becomes the header, so the first call consumes two records and
            // returns the first data row.
            if (headerFields == null) {
                // first line was actually the headers
                headerFields = lastFields.ToArray();
                fieldNameMap.Clear();
                for (int i = 0; i < headerFields.Length; i++) {
                    fieldNameMap[headerFields[i]] = i;
                }
                // Selector name or prefix settings made before the header was read are resolved
                // now.
                UpdateDefaultValueSelector();

                // read the next line, now, which is actually the first of the data rows 
                if (!ParseLine(lastFields)) {
                    // EOF after the header line
                    lastFields = null;
                    return null;
                }
            }

            // this ensures that any remaining fields, if the lines are too short, are necessarily set to empty 
            while (lastFields.Count < headerFields.Length) {
                lastFields.Add(string.Empty);
            }

            // Only active when a selector column was resolved. Rows longer than the header keep
            // their extra cells. Example: after row (sel=x, b=1), a row (sel=empty, b=empty) reads
            // b=1.
            if (defaultValueSelectorFieldIndex >= 0) {
                string selectorFieldValue = lastFields[defaultValueSelectorFieldIndex];
                if (string.IsNullOrEmpty(selectorFieldValue)) {
                    // fill the empty fields from the defaults
                    if (defaultValues != null) {
                        for (int i = 0; i < headerFields.Length; i++) {
                            // Only empty cells are filled; a row that takes defaults keeps its own
                            // non-empty values. Before any selector row, the defaults are whatever
                            // DefaultValues was set to, or none.
                            if (string.IsNullOrEmpty(lastFields[i])) {
                                lastFields[i] = defaultValues[i];
                            }
                        }
                    }
                }
                else {
                    // we're definding new defaults for future rows/data
                    defaultValuesId = selectorFieldValue;
                    // Copied so that reuse of lastFields on the next row does not alter the
                    // defaults.
                    defaultValues = lastFields.ToArray();
                }
            }

            return lastFields;
        }

        /// <summary>
        ///     Convenience function to write out a grid of data
        ///     to a given .csv file.
        /// </summary>
        /// <param name="path">write path and filename</param>
        /// <param name="headers">array of header field names to write</param>
        /// <param name="rows">one array of string for each row of data to output</param>
        public static void WriteFile(string path, string[] headers, IEnumerable<string[]> rows) {
            // only replaces, fully, for now
            using (StreamWriter writer = new StreamWriter(path)) {
                // headers must not be null; rows may be. Each row is written with its own cell
                // count, unchecked against the header, and lines end with a bare \n.
                // StreamWriter(path) truncates an existing file.
                for (int i = 0; i < headers.Length; i++) {
                    if (i > 0) {
                        writer.Write(",");
                    }
                    writer.Write(StringUtil.CSVSafeString(headers[i]));
                }
                writer.Write("\n");

                if (rows != null) {
                    foreach (string[] values in rows) {
                        for (int i = 0; i < values.Length; i++) {
                            if (i > 0) {
                                writer.Write(",");
                            }
                            writer.Write(StringUtil.CSVSafeString(values[i]));
                        }
                        writer.Write("\n");
                    }
                }

                // disposing the writer flushes and closes it
            }
        }

        /// <summary>
        /// Rewrites the file, replacing every row whose keyColumn cell equals keyValue (ordinal,
        /// case-sensitive) with values, or dropping it when values is null. With no match and
        /// insertIfNotFound, values is appended. Returns the number of rows replaced or inserted;
        /// the file is rewritten only when that is above zero.
        /// </summary>
        public static int UpdateFile(string path, string keyColumn, string keyValue, bool insertIfNotFound, string[] values) {
            if (string.IsNullOrEmpty(path)) {
                throw new ArgumentNullException("path");
            }
            if (string.IsNullOrEmpty(keyColumn)) {
                throw new ArgumentNullException("keyColumn");
            }
            if (string.IsNullOrEmpty(keyValue)) {
                throw new ArgumentNullException("keyValue");
            }

            string[] colHeaders = null;

            // -- min step: read the FILE

            List<string[]> rows = new List<string[]>(1000);

            int matchingRows = 0;
            // No selector is set on this reader, so rows come back unchanged except for padding to
            // the header length; short rows can gain trailing empty cells when written back.
            using (TextFieldParser reader = new TextFieldParser(path)) {
                int keyIndex = -1;

                List<string> row;

                // row is the parser's reused list, so rows kept unchanged are copied with ToArray.
                while ((row = reader.ReadFields()) != null) {
                    if (colHeaders == null) {
                        // assumes there's a stable header (Key column may not be found!)
                        colHeaders = reader.HeaderFields;

                        // The key column is resolved once, on the first data row, from the header.
                        keyIndex = reader.GetFieldIndex(keyColumn);
                        if (keyIndex < 0) {
                            throw new FileLoadException("Column ('" + keyColumn + "') not found in file: " + path);
                        }
                    }

                    if (string.Equals(keyValue, reader.GetFieldValue(keyIndex))) {
                        // this row value ESCAPES the row preservation, in the file

                        matchingRows += 1;

                        // don't ADD this row, but REPLACE it
                        if (values != null) {
                            // Every matching row is replaced by the same values array.
                            rows.Add(values);
                        }
                    } else {
                        // preserve this unrelated row
                        rows.Add(row.ToArray());
                    }

                }

                if (colHeaders == null) {
                    // header-only file: no data row was returned, but the header row was read
                    colHeaders = reader.HeaderFields;
                }

                if ((matchingRows == 0) && insertIfNotFound && (values != null)) {
                    // add the values after all
                    matchingRows += 1;

                    rows.Add(values);
                }

            }

            if (colHeaders == null) {
                // no headers = no file...
                throw new IOException("No headers in file: " + path);
            }

            // The write runs after the using block has closed the read handle, because the same
            // path is reopened for writing.
            if (matchingRows > 0) {
                // write the file out
                WriteFile(path, colHeaders, rows);
            }

            return matchingRows;
        }
    }

}
