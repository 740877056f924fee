/*
 * Fills a tooltip's header and body from a TagDataStruct's FriendlyName and DescriptionTag,
 * logging an error at Start if either text field is unassigned.
 */
using UnityEngine;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI.Tooltips
{
    public class TooltipPrefab_TagData : TooltipPrefab
    {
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
        /// Null data returns false and leaves the text as it was.
        /// </summary>
        public override bool SetData(object data)
        {
            TagDataStruct castedData = (TagDataStruct)data;

            if (castedData == null)
            {
                return false;
            }

            header.SetText(castedData.FriendlyName);
            body.SetText(castedData.DescriptionTag);
            return true;
        }
    }
}
