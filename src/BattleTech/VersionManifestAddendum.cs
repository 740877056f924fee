/*
 * Is a named section of manifest entries. Its CSV form is one row holding the name, followed by
 * the base header and entry rows. Loading throws FormatException when the first row is empty.
 */
using ZENVORIA.Util;
using System;

namespace BattleTech
{
    public class VersionManifestAddendum : VersionManifestBase
    {
        public string Name { get; private set; }

        public VersionManifestAddendum() : base() { }
        public VersionManifestAddendum(string name) : base()
        {
            Name = name;
        }

        public override void SaveToCSV(CSVWriter writer)
        {
            writer.WriteRow(new string[] { Name }, true, true);

            base.SaveToCSV(writer);
        }
        public override void LoadFromCSV(CSVReader reader)
        {
            var row = reader.ReadRow();

            if (row.Count == 0)
                throw new FormatException("Version Manifest Addendum CSV does not contain name row");

            Name = row[0];

            base.LoadFromCSV(reader);
        }
    }
}
