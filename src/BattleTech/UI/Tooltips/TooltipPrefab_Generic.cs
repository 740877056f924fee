/*
 * Fills a tooltip's header and body text from a BaseDescriptionDef's Name and Details, and at
 * Start logs an error when either text field was not assigned in the inspector.
 */
using UnityEngine;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI.Tooltips
{
    public class TooltipPrefab_Generic : TooltipPrefab
    {
        private const string DEFAULT_ICON_NAME = "uixTxrIcon_atlas";

        [SerializeField] private LocalizableText header;
        [SerializeField] private LocalizableText body;

        public void Start()
        {
            base.Start();

            if (header == null || body == null)
            {
                Debug.LogError("Tooltip_Base is missing a header and body textbox, please add them in the inspector");
            }
        }

        /// <summary>
        /// Returns false and leaves both text fields untouched when the data is null; otherwise
        /// writes both fields and returns true.
        /// </summary>
        public override bool SetData(object data)
        {
            BaseDescriptionDef castedData = (BaseDescriptionDef)data;

            if (castedData == null)
            {
                return false;
            }

            header.SetText(castedData.Name);
            body.SetText(castedData.Details);

            string _ = castedData.Icon;

            return true;
        }
    }
}
