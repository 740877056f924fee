/*
 * An empty save-data type whose only content is a settable file identifier.
 */
namespace BattleTech.Save.Core
{
	internal class DummyBlock : ISaveData
	{
		public string FileID { get; set; }
	}
}
