/*
 * Canvas scale choices: MIN is 0 and DEFAULT is 1.
 */
namespace BattleTech.UI
{
	public enum BTCanvasScale
	{
		MIN,
		DEFAULT = 1
	}
}
