/*
 * UI module for the upward tooltip prefab, exposing its generic tooltip component.
 */
using UnityEngine;
using BattleTech.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfIndc_infoCallout")]
    public class CombatHUDToolTipUp : UIModule
    {
        public CombatHUDToolTipGeneric GenericToolTip;
    }
}
