/*
 * Debug module with a name, a settable Visible flag and InitSettings.
 */
namespace BattleTech.UI
{
	public interface IDebugModule
	{
		string Name { get; }

		bool Visible { get; set; }

		void InitSettings();
	}
}
