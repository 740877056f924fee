/*
 * Holds twenty button colours, five states for each of four parts, seeded in the constructor from
 * the shared look constants so that a button can then replace only the fields it needs without
 * touching the shared values.
 */
using UnityEngine;

namespace BattleTech.UI
{
    /// <summary>
    /// The colours of a combat HUD button (background, outline, icon and tooltip) in each of its
    /// states. It starts from the look constants' button colours; a special button (eject, morale,
    /// reserve) changes only the ones it needs.
    /// </summary>
    public class ColorOverrides
    {
        /// <summary>
        /// The background colours; the outline, icon and tooltip groups below keep the same
        /// disabled, enabled, selected, highlighted, pressed order.
        /// </summary>
        public Color bgDisabledColor;
        public Color bgEnabledColor;
        public Color bgSelectedColor;
        public Color bgHighlightedColor;
        public Color bgPressedColor;

        public Color outlineDisabledColor;
        public Color outlineEnabledColor;
        public Color outlineSelectedColor;
        public Color outlineHighlightedColor;
        public Color outlinePressedColor;

        public Color iconDisabledColor;
        public Color iconEnabledColor;
        public Color iconSelectedColor;
        public Color iconHighlightedColor;
        public Color iconPressedColor;

        public Color toolTipDisabledColor;
        public Color toolTipEnabledColor;
        public Color toolTipSelectedColor;
        public Color toolTipHighlightedColor;
        public Color toolTipPressedColor;

        /// <summary>
        /// Needs a non-null constants object. Unity's Color is a struct, so each assignment copies
        /// the value and later edits to these fields never reach the constants.
        /// </summary>
        public ColorOverrides(UILookAndColorConstants constants)
        {
            bgDisabledColor = constants.ButtonBGDisabled.color;
            bgEnabledColor = constants.ButtonBGEnabled.color;
            bgSelectedColor = constants.ButtonBGSelected.color;
            bgHighlightedColor = constants.ButtonBGHighlighted.color;
            bgPressedColor = constants.ButtonBGPressed.color;

            outlineDisabledColor = constants.ButtonOutlineDisabled.color;
            // The outline and icon enabled colours come from the unsuffixed ButtonOutline and
            // ButtonIcon entries, and their highlighted colours from the entries ending in
            // Highlight rather than Highlighted.
            outlineEnabledColor = constants.ButtonOutline.color;
            outlineSelectedColor = constants.ButtonOutlineSelected.color;
            outlineHighlightedColor = constants.ButtonOutlineHighlight.color;
            outlinePressedColor = constants.ButtonOutlinePressed.color;

            iconDisabledColor = constants.ButtonIconDisabled.color;
            iconEnabledColor = constants.ButtonIcon.color;
            iconSelectedColor = constants.ButtonIconSelected.color;
            iconHighlightedColor = constants.ButtonIconHighlight.color;
            iconPressedColor = constants.ButtonIconPressed.color;

            toolTipDisabledColor = constants.ButtonToolTipDisabled.color;
            toolTipEnabledColor = constants.ButtonToolTipEnabled.color;
            toolTipSelectedColor = constants.ButtonToolTipSelected.color;
            toolTipHighlightedColor = constants.ButtonToolTipHighlighted.color;
            toolTipPressedColor = constants.ButtonToolTipPressed.color;
        }
    }
}
