using BattleTech.Framework;
using BattleTech.Serialization;

namespace BattleTech.Data
{
	/// <summary>
	/// Interface for common types of data
	/// </summary>
	public interface IKeyValueData
	{
		string GetKey();
		string GetValue();
		/// <summary>
		/// ToString already exists on every object, so listing it here adds no requirement.
		/// </summary>
		string ToString();
	}
}
