using UnityEngine;
namespace BattleTech.UI
{
	public class CombatHUDArmorBarPips : CombatHUDLifeBarPips
	{
        public override void Init(CombatHUD HUD)
        {
            // Mode is set before base.Init so initialisation runs in armor mode.
            Mode = PipMode.Armor;
            base.Init(HUD);
        }

	}
}
