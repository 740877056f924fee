/*
 * Requires save data to expose a readable and writable string FileID.
 */
namespace BattleTech.Save
{
	public interface ISaveData
	{
		string FileID { get; set; }
	}
}
