/*
 * A tween-animated toggle that also shows an image, a text label and a tracked UI colour, set
 * either directly or from a faction's sprite found in the sim game state.
 */
using UnityEngine;
using UnityEngine.UI;
using BattleTech.UI.TMProWrapper;


namespace BattleTech.UI
{
    public class HBSDOTweenStoreTypeToggle : HBSDOTweenToggle
    {
        [SerializeField]
        Image theImage;
        [SerializeField]
        LocalizableText theText;
        [SerializeField]
        UIColorRefTracker theImageColor;

        /// <summary>
        /// When simState has no FactionDef under owningFaction.Name, the image and text are left as
        /// they were.
        /// </summary>
        public void FillInByFaction(SimGameState simState, FactionValue owningFaction)
        {
            FactionDef theFaction = simState.GetFactionDef(owningFaction.Name);
            if (theFaction != null)
            {
                SetImageAndText(theFaction.GetSprite(), "FACTION");
            }
        }

        /// <summary>
        /// Either field may be unassigned, and that part is then skipped.
        /// </summary>
        public void SetImageAndText(Sprite sprite, string text)
        {
            if(theImage != null)
            {
                theImage.sprite = sprite;
            }

            if(theText != null)
            {
                theText.SetText(text);
            }
        }

        /// <summary>
        /// No effect when no colour tracker is assigned.
        /// </summary>
        public void SetImageUIColor(UIColor color)
        {
            if (theImageColor != null)
            {
                theImageColor.SetUIColor(color);
            }
        }
    }
}
