/*
 * Structure pip bar: sets the inherited pip mode to Structure before running base initialization.
 */
using DG.Tweening;
using ZENVORIA;
using UnityEngine;
using UnityEngine.UI;
namespace BattleTech.UI
{
	public class CombatHUDStructureBarPips : CombatHUDLifeBarPips
	{
        public override void Init(CombatHUD HUD)
        {
            Mode = PipMode.Structure;
            base.Init(HUD);
        }

	}
}
