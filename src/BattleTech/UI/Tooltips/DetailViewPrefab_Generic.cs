/*
 * Fills a detail view from a description definition: its name goes to the header text and its
 * details to the body, and Start only logs when either text box is unassigned.
 */
using BattleTech.UI.TMProWrapper;
using UnityEngine;

namespace BattleTech.UI.Tooltips
{
    public class DetailViewPrefab_Generic : DetailViewPrefab
    {
        public LocalizableText body;
        public LocalizableText header;

        public void Start()
        {
            if (header == null || body == null)
            {
                Debug.Log("DetailView_Base is missing a header and body textbox, please add them in the inspector");
            }
        }

        public override bool SetData(object data)
        {
            var castData = (BaseDescriptionDef)data;
            // Null data returns false and leaves both texts as they were.
            if (castData == null)
            {
                return false;
            }

            header.SetText(castData.Name);
            body.SetText(castData.Details);

            return true;
        }
    }
}
