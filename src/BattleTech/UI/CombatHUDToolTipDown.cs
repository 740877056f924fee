/*
 * Two UI modules, each tied to its own prefab name, that only expose a generic tooltip field for
 * other code to drive.
 */
using Localize;
using UnityEngine;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfIndc_infoCalloutFlip")]
    public class CombatHUDToolTipDown : UIModule
    {
        public CombatHUDToolTipGeneric GenericToolTip;
    }

    [UIModule.PrefabNameAttr("uixPrfIndc_infoCalloutFlipInWorld")]
    public class CombatHUDToolTipDownInWorld : UIModule
    {
        public CombatHUDToolTipGeneric GenericToolTip;
    }
}
