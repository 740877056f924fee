using BattleTech.UI;
using UnityEngine;

namespace BattleTech
{
    // Value Pseudo-enum for equipment weapon categories
    public class WeaponCategoryValue : EnumValue
    {
        /// <summary>
        /// Parameterless instance used as the empty value by GetEmptyEnumValue. Its category
        /// properties keep their type defaults, and Is_NotSet is true only when ID is 0.
        /// </summary>
        public WeaponCategoryValue()
        {
            
        }

        /// <summary>
        /// Copies every category column from the database row. The properties have private setters,
        /// so this constructor is the only place they get values.
        /// </summary>
        public WeaponCategoryValue(Data.EnumValue_MDD enumValueRow, Data.WeaponCategory_MDD weaponCategory) : base(enumValueRow)
        {
            IsBallistic = weaponCategory.IsBallistic;
            IsMissile = weaponCategory.IsMissile;
            IsEnergy = weaponCategory.IsEnergy;

            IsSupport = weaponCategory.IsSupport;
            IsMelee = weaponCategory.IsMelee;
            CanUseInMelee = weaponCategory.CanUseInMelee;
            IsAffectedByEvasive = weaponCategory.IsAffectedByEvasive;
            ForceLightHitReact = weaponCategory.ForceLightHitReact;
            DamageReductionMultiplierStat = weaponCategory.DamageReductionMultiplierStat;
            ToBeHitStat = weaponCategory.ToBeHitStat;
            DesignMaskString = weaponCategory.DesignMaskString;
            TurretDamageMultiplier = weaponCategory.TurretDamageMultiplier;
            VehicleDamageMultiplier = weaponCategory.VehicleDamageMultiplier;
            MinHorizontalAngle = weaponCategory.MinHorizontalAngle;
            MaxHorizontalAngle = weaponCategory.MaxHorizontalAngle;
            MinVerticalAngle = weaponCategory.MinVerticalAngle;
            MaxVerticalAngle = weaponCategory.MaxVerticalAngle;
            UIColorRef = weaponCategory.UIColorRef;
            FallbackUIColor = weaponCategory.FallbackUIColor;
            Icon = weaponCategory.Icon;
            HardpointPrefabText = weaponCategory.HardpointPrefabText;
            UseHardpointPrefabTextAsSuffix = weaponCategory.UseHardpointPrefabTextAsSuffix;
        }


        /// <summary>
        /// Type key for this pseudo-enum. Other code must use exactly "WeaponCategory".
        /// </summary>
        public override string GetEnumType()
        {
            return "WeaponCategory";
        }

        public long WeaponCategoryID => ID;

        public bool IsBallistic { get; private set; }
        public bool IsMissile { get; private set; }
        public bool IsEnergy { get; private set; }

        public bool IsSupport { get; private set; }
        public bool IsMelee { get; private set; }
        public bool CanUseInMelee { get; private set; }
        public bool IsAffectedByEvasive { get; private set; }
        public bool ForceLightHitReact { get; private set; }
        public string DamageReductionMultiplierStat { get; private set; }
        public string ToBeHitStat { get; private set; }
        public string DesignMaskString { get; private set; }
        public float TurretDamageMultiplier { get; private set; }
        public float VehicleDamageMultiplier { get; private set; }
        public float MinHorizontalAngle { get; private set; }
        public float MaxHorizontalAngle { get; private set; }
        public float MinVerticalAngle { get; private set; }
        public float MaxVerticalAngle { get; private set; }
        // This is a reference to a UIColor, and a field on UILookAndColorConstants. Not HTML color.
        public string UIColorRef { get; private set; }
        // This is a standard enum string value for UIColors, only used if UIColorRef was invalid or failed to resolve
        public string FallbackUIColor { get; private set; }
        public string Icon { get; private set; }
        public string HardpointPrefabText { get; private set; }
        public bool UseHardpointPrefabTextAsSuffix { get; private set; }

        /// <summary>
        /// ID 0 marks the unset category, such as the empty instance from the parameterless
        /// constructor.
        /// </summary>
        public bool Is_NotSet => WeaponCategoryID == 0;

        public override EnumValue GetEmptyEnumValue()
        {
            return new WeaponCategoryValue();
        }


        /// <summary>
        /// Two reflection steps. UIColorRef names a public field on the constants object, and that
        /// field's value must itself expose a public field named "UIColor". If either lookup
        /// misses, FallbackUIColor is used. UIColorRef must not be null, because Type.GetField
        /// throws on a null name.
        /// </summary>
        public UIColor GetUIColor()
        {
            // Case sensitivity matters here. Please be accurate in your references (the Def will already preserve the case, but the C# code won't)

            // Will use reflection to obtain the result since this is a non-static member field on UILookAndColorConstants
            // and will be set on scene load through complex scripted rules. 
            var fieldInfo = UIManager.Instance.UILookAndColorConstants.GetType().GetField(UIColorRef);
            if (fieldInfo == null)
                return GetFallbackUIColor();
            // BTW, don't make field handles static - these start off as "null"
            var dict = fieldInfo.GetValue(UIManager.Instance.UILookAndColorConstants);
            // Looks up the runtime type of the value, so any type with a public UIColor field
            // works here.
            fieldInfo = dict.GetType().GetField("UIColor");
            if (fieldInfo == null)
                return GetFallbackUIColor();
            return (UIColor) fieldInfo.GetValue(dict);
        }

        /// <summary>
        /// Only a null or empty FallbackUIColor is certain to give White. A name that does not
        /// parse is logged, and the result is whatever EnumTryParse left in retVal.
        /// </summary>
        public UIColor GetFallbackUIColor()
        {
            var retVal = UIColor.White;
            if (!string.IsNullOrEmpty(FallbackUIColor) && !Utilities.EnumTryParse(FallbackUIColor, out retVal))
                WeaponCategoryEnumeration.logger.LogError($"Could not convert FallbackColor [{FallbackUIColor}] to a UIColor enum");
            return retVal;
        }

        /// <summary>
        /// Icon names a public field on the constants object. A missing field, a null value or a
        /// value that is not an SVGAsset all give GeneralEquipIcon. Icon must not be null, because
        /// GetField throws on a null name.
        /// </summary>
        public SVGImporter.SVGAsset GetIcon()
        {
            // Case sensitivity matters here. Please be accurate in your references (the Def will already preserve the case, but the C# code won't)

            // Will use reflection to obtain the result since this is a non-static member field on UILookAndColorConstants

            var fieldInfo = UIManager.Instance.UILookAndColorConstants.GetType().GetField(Icon);
            if (fieldInfo == null)
                return UIManager.Instance.UILookAndColorConstants.GeneralEquipIcon;

            // The "as" cast gives null for a value of another type, so the null check below covers
            // both cases.
            var icon = fieldInfo.GetValue(UIManager.Instance.UILookAndColorConstants) as SVGImporter.SVGAsset;
            if (icon == null)
                return UIManager.Instance.UILookAndColorConstants.GeneralEquipIcon;

            return icon;
        }

    }

}
