/*
 * Data holder pairing a system scene ID with a path.
 */
namespace BattleTech.Data
{
	public class SystemScene_MDD
	{
		public string SystemSceneID { get; private set; }

		public string Path { get; private set; }
	}
}
