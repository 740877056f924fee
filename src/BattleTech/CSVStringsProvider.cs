using System.Collections.Generic;

namespace BattleTech
{
    /// <summary>
    /// Reads string tables from CSV files: the first column is the key (the English text), the
    /// second its translation. Empty translations are skipped; of repeated keys the first wins.
    /// </summary>
    public class CSVStringsProvider : StringsProviderBase<CSVReader>
    {
        public CSVStringsProvider()
        {
            resourceType = BattleTechResourceType.CSV;
            resourceFileExtName = "CSV";
            resourceFileExt = ".csv";
        }

        public override void LoadCultureFromReader(CSVReader reader)
        {
            activeStrings = new Dictionary<string, string>();
            List<string> row;
            while ((row = reader.ReadRow()) != null)
            {
                if (row.Count < 2 || string.IsNullOrEmpty(row[0]) || string.IsNullOrEmpty(row[1]))
                {
                    continue;
                }
                string translation = CSVHelper.PostProcessValue(row[1]);
                if (!string.IsNullOrEmpty(translation) && !activeStrings.ContainsKey(row[0]))
                {
                    activeStrings.Add(row[0], translation);
                }
            }
        }

        protected override CSVReader GetReader(string path)
        {
            return new CSVReader(path, ',');
        }
    }
}
