/*
 * Builds a side-by-side comparison of stats reports from several clients and renders it as plain
 * text or HTML. Each client's report is split into tables keyed by data GUID. In each table a row
 * is a stat key and each column holds one client's value, and missing values are padded with nulls
 * so the columns stay aligned. A separate details table records each report's id, age, seed, round
 * and phase. Sorting puts tables and rows with mismatching values first, and the HTML output
 * highlights rows and cells that differ from the first client's value.
 */
using System;
using System.Collections.Generic;
using System.Text;


namespace BattleTech {
    public class StatsCompareResult {
        /// <summary>
        /// The order of tokens here defines the column order in every table: a token's index is the
        /// column its values occupy.
        /// </summary>
        private List<string> clientsAdded = new List<string>();
        /// <summary>
        /// Set once from the constructor's float and repeated in the details row of every client
        /// that is added.
        /// </summary>
        private string age = "";
        /// <summary>
        /// Kept outside the tables list, so SortData never reorders it, and both renderers output
        /// it before every other table.
        /// </summary>
        Table debugTable = new Table("Details", 0, 0);

        List<Table> tables = new List<Table>();

        public StatsCompareResult(float age) {
            this.age = age.ToString();
        }

        /// <summary>
        /// The number of clients already added, which is also the column index the next client's
        /// values will land in.
        /// </summary>
        private int GlobalColumnCount {
            get { return clientsAdded.Count; }
        }

        /// <summary>
        /// Rows are sorted inside each table first, then the tables themselves are ordered by their
        /// mismatch counts and keys.
        /// </summary>
        public void SortData() {
            for (int ruleIndex = 0; ruleIndex < tables.Count; ruleIndex++) {
                tables[ruleIndex].SortData();
            }
            tables.Sort(Table.SortDelage);
        }

        /// <summary>
        /// Order matters here: values are appended while GlobalColumnCount still leaves out this
        /// client, and only AddClient afterwards pads every table to the new count. Example: client
        /// A adds keys x and y, giving rows x=[a1] and y=[a2]. Client B then adds y and z, so y
        /// becomes [a2,b2] and z is created with one null as [null,b3]. AddClient then pads x to
        /// [a1,null].
        /// </summary>
        public void AddClientData(string clientToken, BaseStatsCompare baseStatsCompare) {
            // A repeated token is logged and dropped before any table is touched, so each token
            // owns exactly one column.
            if (ContainsClient(clientToken)) {
                UnityEngine.Debug.LogError("CLINET TOKEN ALREADY IN THIS RESULT");
                return;
            }
            // Each handler returns at once when its cast gives null, so the report is routed by
            // its runtime type. A multi report feeds each of its inner reports into the same
            // client column.
            HandleMultiStatsCompare(clientToken, baseStatsCompare as MultiStatsCompare);
            HandleStatsCompare(clientToken, baseStatsCompare as StatsCompare);
            // The details table gets one value per client for each of these five keys, so its
            // columns line up with the client tokens.
            debugTable.AddData(
                new Dictionary<string, StatsCompare.CompareItem> {
                    {"Base Stats Compare ID", new StatsCompare.CompareItem(baseStatsCompare.id.ToString(), false)},
                    {"Stats Compare Age", new StatsCompare.CompareItem(age, false)},
                    {"Stats Compare Seed", new StatsCompare.CompareItem(baseStatsCompare.currentSeed.ToString(), false)},
                    {"Stats Compare Round", new StatsCompare.CompareItem((baseStatsCompare.currentRound).ToString(), false)},
                    {"Stats Compare Phase", new StatsCompare.CompareItem(baseStatsCompare.currnetPhase.ToString(), false)},
                });
            AddClient(clientToken);
        }

        private void HandleMultiStatsCompare(string clientToken, MultiStatsCompare multiStatsCompare) {
            if (multiStatsCompare == null) {
                return;
            }
            foreach (KeyValuePair<string, StatsCompare> pair in multiStatsCompare.data) {
                HandleStatsCompare(clientToken, pair.Value);
            }
        }

        /// <summary>
        /// Reports that share a dataGUID share a table, even across clients, so their rows are
        /// merged by key. A new table takes the current client count as its column count, so rows
        /// first seen for this client are padded with nulls for the earlier clients.
        /// </summary>
        private void HandleStatsCompare(string clientToken, StatsCompare statsCompare) {
            if (statsCompare == null) {
                return;
            }
            string dataGUID = statsCompare.dataGUID;
            Table table = GetOrCreateTable(dataGUID, statsCompare.data.Count, GlobalColumnCount);
            table.AddData(statsCompare.data);

            // Metadata goes into a separate table whose key gets a suffix. DontCompare makes that
            // table's rows render without error styling and drop out of errors-only HTML output.
            if (statsCompare.metaData.Count > 0) {
                dataGUID = string.Format("{0} - Non comparable data", dataGUID);
                Table metaDataTable = GetOrCreateTable(dataGUID, statsCompare.metaData.Count, GlobalColumnCount);
                metaDataTable.DontCompare = true;
                metaDataTable.AddData(statsCompare.metaData);
            }
        }

        /// <summary>
        /// rows and columns only matter when the table is new; an existing table keeps its own
        /// column count, which AddClient has already padded.
        /// </summary>
        private Table GetOrCreateTable(string key, int rows, int columns) {
            Table table = GetTable(key);
            if (table == null) {
                table = AddTable(key, rows, columns);
            }
            return table;
        }

        /// <summary>
        /// startingRowCount only sets the list's capacity; startingColumnCount becomes the null
        /// padding for rows added later.
        /// </summary>
        private Table AddTable(string tableKey, int startingRowCount = 0, int startingColumnCount = 0) {
            Table table = new Table(tableKey, startingRowCount, startingColumnCount);
            tables.Add(table);
            return table;
        }

        /// <summary>
        /// A linear search with ordinal string equality. It returns null when no table matches,
        /// which is how GetOrCreateTable knows to create one.
        /// </summary>
        private Table GetTable(string tableKey) {
            for (int i = 0; i < tables.Count; i++) {
                Table table = tables[i];
                if (table.Key == tableKey) {
                    return table;
                }
            }
            return null;
        }

        private bool ContainsClient(string clientToken) {
            return clientsAdded.Contains(clientToken);
        }

        /// <summary>
        /// SetClients pads every table, including tables this client sent no data for, so all
        /// tables keep one column per token.
        /// </summary>
        private void AddClient(string clientToken) {
            clientsAdded.Add(clientToken);
            for (int i = 0; i < tables.Count; i++) {
                tables[i].SetClients(clientsAdded);
            }
            debugTable.SetClients(clientsAdded);
        }

        public override string ToString() {
            //Stuff should be sorted, but just in case we missed a step
            SortData();

            StringBuilder sb = new StringBuilder();
            sb.Append(debugTable.ToString());
            for (int i = 0; i < tables.Count; i++) {
                string tableString = tables[i].ToString();
                sb.Append(tableString);
            }
            return sb.ToString();
        }

        /// <summary>
        /// errorsOnly is passed down, so a table whose rows all match renders as an empty string,
        /// and matching rows inside a mismatching table are dropped.
        /// </summary>
        public string ToHTMLString(bool errorsOnly) {
            //Stuff should be sorted, but just in case we missed a step
            SortData();

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<html>");
            // The style block defines the errorCell, errorRow, ignoreRow and errorIgnoreRow
            // classes that Row.ToHTMLString assigns.
            sb.Append(GetHTMLStyleString());
            sb.Append(debugTable.ToHTMLString(errorsOnly));
            for (int tableIndex = 0; tableIndex < tables.Count; tableIndex++) {
                string tableString = tables[tableIndex].ToHTMLString(errorsOnly);
                sb.Append(tableString);
            }
            sb.AppendLine("</html>");
            return sb.ToString();
        }

        private string GetHTMLStyleString() {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<style>");
            sb.AppendLine("table {");
            sb.AppendLine("	width: 100%;");
            sb.AppendLine("}");
            sb.AppendLine("td, th, caption {");
            sb.AppendLine("	border: 1px solid #bbbbbb;");
            sb.AppendLine("	text-align: left;");
            sb.AppendLine("	padding: 8px;");
            sb.AppendLine("}");
            sb.AppendLine("caption {");
            sb.AppendLine("	font-weight: bold;");
            sb.AppendLine("	text-align: center;");
            sb.AppendLine("}");
            sb.AppendLine("tr:nth-child(even) {");
            sb.AppendLine("	background-color: #f2f2f2;");
            sb.AppendLine("}");
            sb.AppendLine(".errorCell {");
            sb.AppendLine("	font-weight: bold;");
            sb.AppendLine("	color: red;");
            sb.AppendLine("}");
            sb.AppendLine(".ignoreRow {");
            sb.AppendLine("	font-style: italic;");
            sb.AppendLine("}");
            // The class-qualified selectors outrank the plain tr stripe, so error rows alternate
            // between two yellow shades instead of grey.
            sb.AppendLine(".errorRow:nth-child(even) {");
            sb.AppendLine("	background-color: #f2f200;");
            sb.AppendLine("}");
            sb.AppendLine(".errorRow:nth-child(odd) {");
            sb.AppendLine("	background-color: #ffff00;");
            sb.AppendLine("}");
            sb.AppendLine(".errorIgnoreRow {");
            sb.AppendLine("	font-style: italic;");
            sb.AppendLine("}");
            sb.AppendLine(".errorIgnoreRow:nth-child(even) {");
            sb.AppendLine("	background-color: #f2f200;");
            sb.AppendLine("}");
            sb.AppendLine(".errorIgnoreRow:nth-child(odd) {");
            sb.AppendLine("	background-color: #ffff00;");
            sb.AppendLine("}");
            sb.AppendLine("</style>");
            return sb.ToString();
        }

        public class ResultSet {
            public ResultSet() {
            }
        }

        public class ResultSubset {
            public ResultSubset() {
            }
        }

        /// <summary>
        /// One stat key with one value per client column; null marks a client that sent no value
        /// for this key.
        /// </summary>
        public class Row {
            public string Key {get; private set;}
            public int OriginalIndex {get; private set;}

            public int ColumnCount {
                get { return values.Count; }
            }
            /// <summary>
            /// Counts the client values that asked to skip comparison. ShouldIgnore holds only when
            /// every column asked and every column has a value. Example: three filled columns with
            /// three requests are ignored, while two requests leave the row compared normally.
            /// </summary>
            private int ignoreRequests = 0;
            public bool ShouldIgnore {
                get { return ColumnCount == ignoreRequests && ColumnsWithValues == ColumnCount; }
            }

            private List<string> values = new List<string>();

            public int ColumnsWithValues {
                get {
                    int count = 0;
                    for (int i = 0; i < values.Count; i++) {
                        if (!string.IsNullOrEmpty(values[i])) {
                            count++;
                        }
                    }
                    return count;
                }
            }
            public int ColumnsMatchingFirstValue { 
                get {
                    int count = 0;
                    string firstValue = values[0];
                    for (int i = 0; i < values.Count; i++) {
                        string thisValue = values[i];
                        if (string.Compare(firstValue, thisValue) == 0) {
                            count++;
                        }
                    }
                    return count;
                }
            }

            /// <summary>
            /// An ignored row counts as matching. Otherwise every value is compared with the first
            /// client's value using string.Compare, where two nulls are equal and a null never
            /// equals a non-null string. A row with a missing value therefore mismatches unless all
            /// of its values are missing.
            /// </summary>
            public bool AllDataMatches {
                get {
                    if (ShouldIgnore) {
                        return true;
                    }
                    string firstValue = values[0];
                    for (int i = 1; i < values.Count; i++) {
                        if (string.Compare(firstValue, values[i]) != 0) {
                            return false;
                        }
                    }
                    return true;
                }
            }
            public bool AllColumnsHaveValues {
                get {
                    for (int i = 0; i < values.Count; i++) {
                        if (string.IsNullOrEmpty(values[i])) {
                            return false;
                        }
                    }
                    return true;
                }
            }

            /// <summary>
            /// The row starts with startingColumnCount nulls, so its first added value lands in the
            /// current client's column.
            /// </summary>
            public Row(string key, int rowIndex, int startingColumnCount) {
                this.Key = key;
                this.OriginalIndex = rowIndex;
                EqualizeColumns(startingColumnCount);
            }

            public void AddValue(string value) {
                values.Add(value);
            }

            /// <summary>
            /// Only pads with nulls; a row longer than columnCount is left as it is.
            /// </summary>
            public void EqualizeColumns(int columnCount) {
                while (ColumnCount < columnCount) {
                    AddValue(null);
                }
            }

            public void RequestIgnoreCompare() {
                ignoreRequests++;
            }

            //-1 = less => should be listed first
            public static int SortDelegate(Row rowOne, Row rowTwo) {
                //this groups them

                if (rowOne.AllDataMatches && rowTwo.AllDataMatches) {
                    // Fully matching rows keep their original order and sort after every
                    // mismatching row.
                    return rowOne.OriginalIndex.CompareTo(rowTwo.OriginalIndex);
                }
                if (rowOne.AllDataMatches) { //two is listed first
                    return 1;
                }
                if (rowTwo.AllDataMatches) { //one is listed first
                    return -1;
                }

                //here we mix them
                string firstValueOne = rowOne.values[0];
                // Among mismatching rows, a row with a first-client value comes before a row
                // without one, and ties keep insertion order. Example: mismatching rows at
                // original index 2 [null,'5'] and index 4 ['3','5'] sort as index 4, then index 2.
                string firstValueTwo = rowTwo.values[0];
                if (!string.IsNullOrEmpty(firstValueOne) && !string.IsNullOrEmpty(firstValueTwo)) {
                    return rowOne.OriginalIndex.CompareTo(rowTwo.OriginalIndex);
                }
                if (!string.IsNullOrEmpty(firstValueOne)) {
                    return -1;
                }
                if (!string.IsNullOrEmpty(firstValueTwo)) {
                    return 1;
                }
                return rowOne.OriginalIndex.CompareTo(rowTwo.OriginalIndex);
            }

            /// <summary>
            /// An empty cell prints a blank placeholder after the separator, so the later columns
            /// keep their position.
            /// </summary>
            public override string ToString() {
                StringBuilder sb = new StringBuilder();
                sb.Append(this.Key);
                for (int i = 0; i < values.Count; i++) {
                    string value = values[i];
                    if (string.IsNullOrEmpty(value)) {
                        sb.AppendFormat("|    ");
                    } else {
                        sb.AppendFormat("|{0}", value);
                    }
                }
                return sb.ToString();
            }

            /// <summary>
            /// forceIgnore comes from the owning table's DontCompare. With errorsOnly set, matching
            /// or forced rows produce no output at all.
            /// </summary>
            public string ToHTMLString(bool errorsOnly, bool forceIgnore) {
                if (errorsOnly && (AllDataMatches || forceIgnore)) {
                    return string.Empty;
                }
                StringBuilder sb = new StringBuilder();
                string firstValue = values[0];

                string rowStyleTag = string.Empty;
                // A mismatching row gets errorIgnoreRow when at least one client asked to ignore
                // the key, otherwise errorRow. A fully ignored row counts as matching and falls
                // through to ignoreRow.
                if (!AllDataMatches && !forceIgnore) {
                    if (ignoreRequests > 0) {
                        rowStyleTag = " class=\"errorIgnoreRow\"";
                    } else {
                        rowStyleTag = " class=\"errorRow\"";
                    }
                } else if (ShouldIgnore && !forceIgnore) {
                    rowStyleTag = " class=\"ignoreRow\"";
                }
                sb.AppendFormat("	<tr{0}>\n", rowStyleTag);
                sb.AppendFormat("		<td>{0}</td>\n", this.Key);

                for (int i = 0; i < values.Count; i++) {
                    string value = values[i];
                    string columnStyleTag = string.Empty;
                    // The first client's value is the reference, so its own cell is never marked.
                    // Any other cell that differs from it is marked red.
                    if (!forceIgnore && !ShouldIgnore && string.Compare(value, firstValue) != 0) {
                        columnStyleTag = " class=\"errorCell\"";
                    }
                    sb.AppendFormat("		<td{1}>{0}</td>\n", value, columnStyleTag);
                }
                sb.AppendLine("	</tr>");
                return sb.ToString();
            }
        }


        public class Table {
            /// <summary>
            /// The padding applied to newly created rows; EqualizeColumns raises it as clients are
            /// added.
            /// </summary>
            private int columnCount = 0;
            public string Key { get; private set; }
            public bool DontCompare { get; set; }
            public int RowCount {
                get { return rows.Count; }
            }
            public bool AllDataMatches {
                get {
                    for (int i = 0; i < rows.Count; i++) {
                        if (rows[i].AllDataMatches == false) {
                            return false;
                        }
                    }
                    return true;
                }
            }
            public int RowsWithMatchingData {
                get {
                    int count = 0;
                    for (int i = 0; i < rows.Count; i++) {
                        if (rows[i].AllDataMatches) {
                            count++;
                        }
                    }
                    return count;
                }
            }

            List<string> clientTokens = new List<string>();
            List<Row> rows = new List<Row>();

            /// <summary>
            /// A positive row count only reserves capacity and the list still starts empty, so
            /// EqualizeColumns here just records columnCount.
            /// </summary>
            public Table(string key, int startingRowCount, int startingColumnCount) {
                this.Key = key;
                DontCompare = false;
                if (startingRowCount > 0) {
                    rows = new List<Row>(startingRowCount);
                }
                if (startingColumnCount > 0) {
                    EqualizeColumns(startingColumnCount);
                }
            }

            /// <summary>
            /// AddRange copies the tokens, so later additions to the caller's list reach this table
            /// only through another SetClients call.
            /// </summary>
            public void SetClients(List<string> clientTokens) {
                this.clientTokens.Clear();
                this.clientTokens.AddRange(clientTokens);
                EqualizeColumns(clientTokens.Count);
            }

            public void SortData() {
                rows.Sort(Row.SortDelegate);
            }

            /// <summary>
            /// Tables with mismatching rows come first, fewer mismatches before more, with ties
            /// broken by key. Fully matching tables follow, ordered by key. Example: A has 3
            /// mismatched rows, B has 1 and C has 0, so the order is B, A, C.
            /// </summary>
            public static int SortDelage(Table leftTable, Table rightTable) {
                int leftTableUnmatchedDataCount = leftTable.RowCount - leftTable.RowsWithMatchingData;
                int rightTableUnmatchedDataCount = rightTable.RowCount - rightTable.RowsWithMatchingData;
                if (leftTableUnmatchedDataCount > 0 && rightTableUnmatchedDataCount > 0) {
                    if (leftTableUnmatchedDataCount == rightTableUnmatchedDataCount) {
                        return leftTable.Key.CompareTo(rightTable.Key);
                    }
                    return leftTableUnmatchedDataCount.CompareTo(rightTableUnmatchedDataCount);
                }
                if (leftTableUnmatchedDataCount > 0) {
                    return -1;
                }
                if (rightTableUnmatchedDataCount > 0) {
                    return 1;
                }
                return leftTable.Key.CompareTo(rightTable.Key);
            }

            /// <summary>
            /// A key seen for the first time creates a row padded to columnCount, and the value is
            /// then appended. A key must arrive once per client between SetClients calls to stay in
            /// that client's column. Ignore flags are counted per value.
            /// </summary>
            public void AddData(Dictionary<string, StatsCompare.CompareItem> data) {
                foreach (KeyValuePair<string, StatsCompare.CompareItem> pair in data) {
                    Row row = GetRow(pair.Key);
                    if (row == null) {
                        row = AddRow(pair.Key);
                    }
                    row.AddValue(pair.Value.String);
                    if (pair.Value.IgnoreComparison) {
                        row.RequestIgnoreCompare();
                    }
                }
            }

            /// <summary>
            /// The same merge without ignore flags, so these rows are compared normally unless the
            /// table is DontCompare.
            /// </summary>
            public void AddData(Dictionary<string, string> data) {
                foreach (KeyValuePair<string, string> pair in data) {
                    Row row = GetRow(pair.Key);
                    if (row == null) {
                        row = AddRow(pair.Key);
                    }
                    row.AddValue(pair.Value);
                }
            }

            /// <summary>
            /// The current row count becomes OriginalIndex, which SortDelegate uses to keep
            /// insertion order among ties.
            /// </summary>
            private Row AddRow(string key) {
                Row row = new Row(key, rows.Count, columnCount);
                rows.Add(row);
                return row;
            }

            private Row GetRow(string key) {
                for (int i = 0; i < rows.Count; i++) {
                    Row row = rows[i];
                    if (row.Key == key) {
                        return row;
                    }
                }
                return null;
            }

            private void AddDataTorRow(string key, string value) {
            }

            /// <summary>
            /// Rows already at the target count are skipped; other rows are only padded upward.
            /// </summary>
            private void EqualizeColumns(int columnCount) {
                for (int i = 0; i < rows.Count; i++) {
                    Row row = rows[i];
                    if (row.ColumnCount != columnCount) {
                        row.EqualizeColumns(columnCount);
                    }
                }
                this.columnCount = columnCount;
            }

            /// <summary>
            /// Plain-text layout: the key line, the client tokens separated by '|', a dashed line,
            /// then one line per row.
            /// </summary>
            public override string ToString() {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(this.Key);
                for (int i = 0; i < clientTokens.Count; i++) {
                    if (i != 0) {
                        sb.Append("|");
                    }
                    string clientToken = clientTokens[i];
                    sb.Append(clientToken);
                }
                sb.AppendLine("---------------------------------------------");
                for (int i = 0; i < rows.Count; i++) {
                    string rowString = rows[i].ToString();
                    sb.AppendLine(rowString);
                }
                return sb.ToString();
            }

            /// <summary>
            /// The header has a Keys column plus one column per client token, matching the value
            /// columns of each row.
            /// </summary>
            public string ToHTMLString(bool errorsOnly) {
                if (errorsOnly && (AllDataMatches)) {
                    return string.Empty;
                }
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("<table>");
                sb.AppendFormat("	<caption>{0}</caption>\n", this.Key);
                sb.AppendLine("	<tr>");
                sb.AppendLine("		<th>Keys</th>");
                for (int clientIndex = 0; clientIndex < this.clientTokens.Count; clientIndex++) {
                    string client = clientTokens[clientIndex];
                    sb.AppendFormat("		<th>Client<br>{0}</th>\n", client);
                }
                sb.AppendLine("		</tr>");
                for (int i = 0; i < rows.Count; i++) {
                    // DontCompare is passed as forceIgnore, so metadata rows are never styled as
                    // errors.
                    string rowString = rows[i].ToHTMLString(errorsOnly, DontCompare);
                    sb.Append(rowString);
                }
                sb.AppendLine("</table>");
                sb.AppendLine("<br>");
                sb.AppendLine("<br>");
                sb.AppendLine("<br>");
                return sb.ToString();
            }
        }
    }
}
