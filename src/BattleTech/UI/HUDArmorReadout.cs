using UnityEngine;

namespace BattleTech.UI
{
	/// <summary>
	/// Shared parts of the unit armor readouts: the summary armor and structure pip bars and the
	/// attack direction indicator states.
	/// </summary>
	public class HUDArmorReadout : MonoBehaviour
	{
		public CombatHUDArmorBarPips ArmorBar;

		public CombatHUDStructureBarPips StructureBar;

		/// <summary>
		/// Puts an indicator into the given state; a missing indicator is skipped.
		/// </summary>
		protected void SetTweens(ZENVORIAButton indicator, ButtonState state)
		{
			if (indicator != null && indicator.State != state)
			{
				indicator.SetState(state, true);
			}
		}
	}
}
