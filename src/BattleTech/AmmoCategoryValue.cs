/*
 * Carries one ammo category's flags and presentation settings, and turns its stored string
 * references into UI color, icon and voice-event values. The database constructor copies each
 * field from an ammo-category row onto properties with private setters, so in this code only that
 * constructor assigns them. The parameterless constructor leaves every field at its default.
 * GetUIColor and GetIcon resolve names by reflection against the UIManager's look-and-color
 * constants. When a name does not resolve, they fall back to a fallback color or a general icon.
 */
using BattleTech.Data;
using BattleTech.UI;
using fastJSON;
using ZENVORIA.Util;
using System;
using System.Reflection;
using UnityEngine;

namespace BattleTech
{
    public class AmmoCategoryValue : EnumValue
    {
        public string ammoDepeleted;

        /// <summary>
        /// Leaves AmmoCategoryID at 0, which Is_NotSet reports as true; GetEmptyEnumValue returns
        /// this form.
        /// </summary>
        public AmmoCategoryValue()
        { }

        public AmmoCategoryValue(EnumValue_MDD enumValueRow, AmmoCategory_MDD ammoCategory) : base(enumValueRow)
        {
            this.AmmoCategoryID = ammoCategory.AmmoCategoryID;
            this.IsBallistic = ammoCategory.IsBallistic;
            this.IsMissile = ammoCategory.IsMissile;
            this.IsEnergy = ammoCategory.IsEnergy;
            this.IsSupport = ammoCategory.IsSupport;
            this.UsesInternalAmmo = ammoCategory.UsesInternalAmmo;
            this.UIColorRef = ammoCategory.UIColorRef;
            this.FallbackUIColor = ammoCategory.FallbackUIColor;
            this.Icon = ammoCategory.Icon;
            this.OutOfAmmoAudioVOEvent = ammoCategory.OutOfAmmoAudioVOEvent;
        }

        public override string GetEnumType()
        {
            return AmmoCategoryEnumeration.TypeName;
        }

        public long AmmoCategoryID { get; private set; }

        // ENUM PROPERTIES
        public Boolean IsBallistic { get; private set; }
        public Boolean IsMissile { get; private set; }
        public Boolean IsEnergy { get; private set; }
        public Boolean IsSupport { get; private set; }
        public Boolean UsesInternalAmmo { get; private set; }
        public String UIColorRef { get; private set; }
        public String FallbackUIColor { get; private set; }
        public String Icon { get; private set; }
        public String OutOfAmmoAudioVOEvent { get; private set; }

        /// <summary>
        /// True only for ID 0, the default of a value made with the parameterless constructor.
        /// </summary>
        public Boolean Is_NotSet
        {
            get {return this.AmmoCategoryID == 0; }
        }

        /// <summary>
        /// This check and IsAC20 below each match one fixed category ID exactly, 10 and 4.
        /// </summary>
        public Boolean IsFlamer =>  this.AmmoCategoryID == 10L;

        public Boolean IsAC20 => this.AmmoCategoryID == 4L;

        /// <summary>
        /// Returns null when OutOfAmmoAudioVOEvent does not parse as a VOEvents member, so callers
        /// must handle a missing event.
        /// </summary>
        public VOEvents? GetVOEventsEnum()
        {
            VOEvents? enumValue = null;
            VOEvents voEvents;
            if (Utilities.EnumTryParse<VOEvents>(this.OutOfAmmoAudioVOEvent, out voEvents))
            {
                enumValue = new VOEvents?(voEvents);
            }
            return enumValue;
        }

        /// <summary>
        /// Resolves in two steps. It first finds a public field named by UIColorRef on the
        /// constants object's type, then a public field named UIColor on the object that field
        /// holds. If either lookup fails, it falls back to GetFallbackUIColor. A null UIColorRef
        /// makes GetField throw instead.
        /// </summary>
        public UIColor GetUIColor()
        {
            FieldInfo uiColorRefField = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.GetType().GetField(this.UIColorRef);
            if (uiColorRefField == null)
            {
                return this.GetFallbackUIColor();
            }

            var colorConstants = uiColorRefField.GetValue(ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants);
            uiColorRefField = colorConstants.GetType().GetField("UIColor");
            if (uiColorRefField == null)
            {
                return this.GetFallbackUIColor();
            }

            return (UIColor)uiColorRefField.GetValue(colorConstants); 
        }

        /// <summary>
        /// An empty or null FallbackUIColor returns White without logging. A non-empty string that
        /// fails to parse is logged. Because result is an out argument, its White starting value
        /// has already been replaced by whatever the parse assigned.
        /// </summary>
        public UIColor GetFallbackUIColor()
        {
            UIColor result = UIColor.White;
            if (!String.IsNullOrEmpty(this.FallbackUIColor) && !Utilities.EnumTryParse<UIColor>(this.FallbackUIColor, out result))
            {
                AmmoCategoryEnumeration.logger.LogError($"Could not convert FallbackColor [{this.FallbackUIColor}] to a UIColor enum");
            }
            return result;
        }

        /// <summary>
        /// Looks up a public field named by Icon on the constants object. GeneralEquipIcon is
        /// returned if the field is missing, or if its value is not an SVGAsset so the as-cast
        /// yields null.
        /// </summary>
        public SVGImporter.SVGAsset GetIcon()
        {
            FieldInfo iconField = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.GetType().GetField(this.Icon);
            if (iconField == null)
            {
                return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.GeneralEquipIcon;
            }

            var icon = iconField.GetValue(ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants) as SVGImporter.SVGAsset;
            if (icon == null)
            {
                return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.GeneralEquipIcon;
            }

            return icon;
        }

        public override EnumValue GetEmptyEnumValue()
        {
            return new AmmoCategoryValue();
        }
    }
}
