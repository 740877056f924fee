/*
 * Shows a single string in the tooltip body, and ResizeViewport fits the viewport width to the
 * text's measured width.
 */
using BattleTech.UI.TMProWrapper;
using UnityEngine;

namespace BattleTech.UI.Tooltips
{
    public class TooltipPrefab_Basic : TooltipPrefab
    {
        [SerializeField]
        LocalizableText body;
        [SerializeField]
        public RectTransform textBody;

        float curTextWidth;

        public override bool SetData(object data)
        {
            if (data == null)
            {
                return false;
            }

            var convertedData = (string) data;
            body.SetText(convertedData);

            return true;
        }

        protected override void CalculateSize()
        {
            // A text bounds width that is not positive counts as 0.
            curTextWidth = (body.textBounds.size.x > 0) ? body.textBounds.size.x : 0f;
        }

        public override void ResizeViewport()
        {
            CalculateSize();
            
            // Only the width follows the text; the height keeps its current size.
            viewportRect.sizeDelta = new Vector2(curTextWidth, viewportRect.sizeDelta.y);
        }
    }
}
