/*
 * Shows a combatant's place in a multi-target attack. When the active selection state is a
 * FireMulti state that includes the combatant, the tween is enabled and the label shows that
 * target's string. In every other case, including no combatant, the tween is set unavailable.
 */
using BattleTech;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using UnityEngine;

namespace BattleTech.UI
{
    public class CombatHUDMultiTargetDisplay : MonoBehaviour
    {
        public CombatHUD HUD { get; private set; }

        public ICombatant DisplayedCombatant { get; set; }

        public HBSDOTweenButton MultiTargetTweens;
        public LocalizableText TargetIndexText;

        public void Init(CombatHUD HUD)
        {
            this.HUD = HUD;
            // Also activates the object if it starts inactive, so RefreshInfo can drive it.
            if (this.gameObject.activeSelf)
                return;
            this.gameObject.SetActive(true);
        }

        public void RefreshInfo()
        {
            if (this.DisplayedCombatant != null)
            {
                SelectionState activeState = this.HUD.SelectionHandler.ActiveState;
                if (activeState != null && activeState.SelectionType == SelectionType.FireMulti && activeState.AllTargetedCombatants.Contains(this.DisplayedCombatant))
                {
                    this.MultiTargetTweens.SetState(ButtonState.Enabled,true);
                    // The target index from the multi-fire state picks the label directly from
                    // MultiTargetStrings.
                    int index = (activeState as SelectionStateFireMulti).GetTargetIndex(this.DisplayedCombatant);
                    string str = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.MultiTargetStrings[index];
                    this.TargetIndexText.SetText(str);
                }
                else
                    this.MultiTargetTweens.SetState(ButtonState.Unavailable,true);
            }
            else
                this.MultiTargetTweens.SetState(ButtonState.Unavailable,true);
        }
    }
}
