using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BattleTech
{
    /// <summary>
    /// Debug log of what the campaign decided (events, contracts, results). Entries are indented
    /// text blocks; Publish writes every entry to its own file.
    /// </summary>
    public class SimGameReport
    {
        /// <summary>
        /// Saved with its contract; the debug text is not kept.
        /// </summary>
        [BattleTech.Serialization.SerializableContract("ReportEntry")]
        public class ReportEntry
        {
            public string Name { get; private set; }
            public string Header { get; private set; }
            private readonly StringBuilder text = new StringBuilder();
            private int depth;
            private int contractStart;

            private ReportEntry()
            {
            }

            public ReportEntry(string name, string header)
            {
                Name = name;
                Header = header;
                Push(header);
            }

            public void Log(string line)
            {
                text.Append(' ', depth * 2).AppendLine(line);
            }

            public void Push(string header)
            {
                Log(header);
                depth++;
            }

            public void Pop()
            {
                if (depth > 0)
                {
                    depth--;
                }
            }

            /// <summary>
            /// Drops what was logged since the entry was made, for a contract played again.
            /// </summary>
            public void RestartContract()
            {
                text.Length = contractStart;
                depth = 1;
            }

            internal void MarkContractStart()
            {
                contractStart = text.Length;
            }

            public override string ToString()
            {
                return text.ToString();
            }
        }

        private readonly List<ReportEntry> entries = new List<ReportEntry>();

        public IList<ReportEntry> Entries { get { return entries; } }

        public ReportEntry CreateReport(string name, string header)
        {
            ReportEntry entry = new ReportEntry(name, header);
            entry.MarkContractStart();
            entries.Add(entry);
            return entry;
        }

        /// <summary>
        /// Writes each entry to folder/name.txt and returns the folder's full path.
        /// </summary>
        public string Publish(string folder)
        {
            string path = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "SimGameReports" : folder);
            Directory.CreateDirectory(path);
            foreach (ReportEntry entry in entries)
            {
                File.WriteAllText(Path.Combine(path, entry.Name + ".txt"), entry.ToString());
            }
            return path;
        }

        public void Clear()
        {
            entries.Clear();
        }
    }
}
