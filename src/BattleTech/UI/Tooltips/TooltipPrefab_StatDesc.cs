/*
 * Shows a SimGameStatDescDef's description as a two-field tooltip, with the name in the header and
 * the details in the body.
 */
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI.Tooltips
{
    public class TooltipPrefab_StatDesc : TooltipPrefab
    {
        [SerializeField] private LocalizableText header;
        [SerializeField] private LocalizableText body;

        /// <summary>
        /// After the base startup, logs an error if either text field is unassigned.
        /// </summary>
        public void Start()
        {
            base.Start();
            if (header == null || body == null)
            {
                Debug.LogError($"Tooltip_Base is missing a header and body textbox, please add them in the inspector");
            }
        }

        public override bool SetData(object data)
        {

            // Returns false when the stat def carries no description.
            BaseDescriptionDef def = ((SimGameStatDescDef)data).Description;
            if (def == null) return false;


            header.SetText(def.Name);
            body.SetText(def.Details);

            return true;
        }

    }
}
