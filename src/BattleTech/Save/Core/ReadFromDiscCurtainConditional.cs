/*
 * A curtain conditional whose close condition is always false, so it never closes.
 */
namespace BattleTech.Save.Core
{
	public class ReadFromDiscCurtainConditional : CurtainConditional
	{
		protected override bool CurtainCloseCondition()
		{
			return false;
		}
	}
}
