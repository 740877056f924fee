/*
 * Shows a single row of the equipment list: a component's name, with a text color set by its
 * damage level, a background color given by the caller, and an optional tooltip for the component.
 */
using UnityEngine;
using UnityEngine.UI;
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using BattleTech.UI.Tooltips;

namespace BattleTech.UI
{
    public class LanceMechEquipmentListItem : MonoBehaviour
    {
        #pragma warning disable 0649
        [SerializeField] TMProWrapper.LocalizableText itemText;
        [SerializeField] UIColorRefTracker itemTextColor;
        [SerializeField] UIColorRefTracker backgroundColor;
        [SerializeField] ZENVORIATooltip EquipmentTooltip;
        #pragma warning restore 0649

        public void SetData(string text, ComponentDamageLevel damageLevel, UIColor itemColor = UIColor.White, UIColor bgColor = UIColor.Clear)
        {
            itemText.SetText(text);
            itemTextColor.SetUIColor(itemColor);
            backgroundColor.SetUIColor(bgColor);
            // Damage sets the final text color by enum order: above Penalized is red, above
            // Functional up to Penalized is gold, and anything else is white.
            if(damageLevel > ComponentDamageLevel.Penalized)
            {
                itemTextColor.SetUIColor(UIColor.Red);
            }
            else if(damageLevel > ComponentDamageLevel.Functional)
            {
                itemTextColor.SetUIColor(UIColor.Gold);
            }
            else
            {
                itemTextColor.SetUIColor(UIColor.White);
            }
        }

        /// <summary>
        /// Falls back to an ZENVORIATooltip on the same object when none is assigned. Nothing happens if
        /// no tooltip is found or the def is null.
        /// </summary>
        public void SetTooltipData(MechComponentDef MechDef)
        {
            if (EquipmentTooltip == null)
            {
                EquipmentTooltip = GetComponent<ZENVORIATooltip>();
            }
            if (EquipmentTooltip != null && MechDef != null)
            {
                this.EquipmentTooltip.SetDefaultStateData(TooltipUtilities.GetStateDataFromObject(TooltipUtilities.MechComponentDefHandlerForTooltip(MechDef)));
            }
        }
    }
}
