/*
 * Types that save to CSV, load from CSV, and write a CSV template.
 */
using LitJson;

namespace ZENVORIA.Util
{
	public interface ICSVTemplated
	{
		void SaveToCSV(CSVWriter writer);
		void LoadFromCSV(CSVReader reader);
		void GenerateCSVTemplate(CSVWriter writer);
	}
}
