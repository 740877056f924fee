/*
 * Shows a mech summary tooltip from a MechDef: tonnage, weight class, name and variant, a count
 * per hardpoint type, six stat bars, the stock role, the description and the chassis icon. SetData
 * first totals the hardpoints into instance fields through SetHardpointData and only then copies
 * those totals into their text fields. Each stat bar is filled from a MechStatisticsRules
 * calculation that writes into a shared pair of locals. ForceRebuild re-lays out the text and
 * content areas when localized text arrives late.
 */
using UnityEngine;
using UnityEngine.UI;
using BattleTech.UI.TMProWrapper;
using SVGImporter;

namespace BattleTech.UI.Tooltips
{
    public class TooltipPrefab_Mech : TooltipPrefab
    {
        // Mech Properties
        [SerializeField] private LocalizableText TonnageField;
        [SerializeField] private LocalizableText WeightField;
        [SerializeField] private LocalizableText NameField;
        [SerializeField] private LocalizableText VariantField;
        [SerializeField] private LocalizableText BallisticHP;
        [SerializeField] private LocalizableText EnergyHP;
        [SerializeField] private LocalizableText MissileHP;
        [SerializeField] private LocalizableText SupportHP;
        [SerializeField] private LocalizableText JumpjetHP;

        [SerializeField] private LanceStatGraphic FirepowerBar;
        [SerializeField] private LanceStatGraphic HeatEffBar;
        [SerializeField] private LanceStatGraphic AvgRangeBar;
        [SerializeField] private LanceStatGraphic DurabilityBar;
        [SerializeField] private LanceStatGraphic MeleeBar;
        [SerializeField] private LanceStatGraphic MovementBar;

        [SerializeField] private LocalizableText RoleField;
        [SerializeField] private LocalizableText DetailsField;
        
        [SerializeField] private RectTransform bodyTextRect;
        [SerializeField] private RectTransform contentRect;

        // Icon
        [SerializeField] private Image PNGImage;
        [SerializeField] private SVGImage SVGImage;

        // Internal values
        private const float CustomTextCushion = 50f;

        /// <summary>
        /// Hardpoint totals; SetHardpointData resets and refills them on every SetData call,
        /// passing them by ref so each location's call works on the same fields.
        /// </summary>
        private int ballisticHardpoints;
        private int energyHardpoints;
        private int missileHardpoints;
        private int smallHardpoints;
        private int jumpjetHardpoints;

        /// <summary>
        /// The as-cast makes both null and any non-MechDef input return false before any field is
        /// touched.
        /// </summary>
        public override bool SetData(object data)
        {
            MechDef mech = data as MechDef;

            if (mech == null)
            {
                return false;
            }
            SetHardpointData(mech.Chassis);
            TonnageField.SetText("{0} Tons", mech.Chassis.Tonnage.ToString());
            WeightField.SetText("( Class: {0} )", new object[] { mech.Chassis.weightClass });
            NameField.SetText(mech.Chassis.Description.Name);
            VariantField.SetText("( {0} )", new object[] { mech.Chassis.VariantName });

            BallisticHP.SetText(this.ballisticHardpoints.ToString());
            EnergyHP.SetText(this.energyHardpoints.ToString());
            MissileHP.SetText(this.missileHardpoints.ToString());
            SupportHP.SetText(this.smallHardpoints.ToString());
            JumpjetHP.SetText(this.jumpjetHardpoints.ToString());

            // The same two locals go by ref into all six calculations, and each bar is set
            // straight after its own call, so it shows that call's results. The first calculation
            // receives 0 and 1; each later one receives whatever the previous calculation left in
            // them.
            float barMax = 1.0f;
            float barStart = 0.0f;

            MechStatisticsRules.CalculateFirepowerStat(mech, ref barStart, ref barMax);
            FirepowerBar.SetValue(barStart, barMax, 0f, false);

            MechStatisticsRules.CalculateHeatEfficiencyStat(mech, ref barStart, ref barMax);
            HeatEffBar.SetValue(barStart, barMax, 0f, false);

            MechStatisticsRules.CalculateRangeStat(mech, ref barStart, ref barMax);
            AvgRangeBar.SetValue(barStart, barMax, 0f, false);

            MechStatisticsRules.CalculateDurabilityStat(mech, ref barStart, ref barMax);
            DurabilityBar.SetValue(barStart, barMax, 0f, false);

            MechStatisticsRules.CalculateMeleeStat(mech, ref barStart, ref barMax);
            MeleeBar.SetValue(barStart, barMax, 0f, false);

            MechStatisticsRules.CalculateMovementStat(mech, ref barStart, ref barMax);
            MovementBar.SetValue(barStart, barMax, 0f, false);

            RoleField.SetText(mech.Chassis.StockRole);
            DetailsField.SetText(mech.Description.Details);

            // The chassis icon is looked up only in the sprite cache, and the PNG image is given
            // whatever GetSprite returns for that name.
            if (PNGImage != null)
            {
                Sprite sprite = UnityGameInstance.BattleTechGame.DataManager.SpriteCache.GetSprite(mech.Chassis.Description.Icon);
                PNGImage.sprite = sprite;
            }

            // The SVG image is always hidden here, leaving the PNG image as the only icon this
            // tooltip shows.
            if (SVGImage != null)
            {
                SVGImage.enabled = false;
            }

            return true;
        }

        /// <summary>
        /// Forces a rebuild of the UI components. Especially needed due to the LocalizableText when
        /// the localization step is delayed a frame or two.
        /// </summary>
        public override void ForceRebuild()
        {
            // The body text rect is rebuilt before the content rect, so a content layout that
            // contains the body can measure the body's updated size; the base rebuild runs last.
            LayoutRebuilder.ForceRebuildLayoutImmediate(bodyTextRect);
            LayoutRebuilder.ForceRebuildLayoutImmediate(contentRect);
            base.ForceRebuild();
        }

        /// <summary>
        /// Zeroes all five counters, then passes the four weapon counters by ref for each of the
        /// eight listed locations, so nothing from the previous mech carries over.
        /// </summary>
        private void SetHardpointData(ChassisDef chassis)
        {
            this.ballisticHardpoints = 0;
            this.energyHardpoints = 0;
            this.missileHardpoints = 0;
            this.smallHardpoints = 0;
            this.jumpjetHardpoints = 0;
            MechStatisticsRules.GetHardpointCountForLocation(chassis, ChassisLocations.Head, ref this.ballisticHardpoints, ref this.energyHardpoints, ref this.missileHardpoints, ref this.smallHardpoints);
            MechStatisticsRules.GetHardpointCountForLocation(chassis, ChassisLocations.CenterTorso, ref this.ballisticHardpoints, ref this.energyHardpoints, ref this.missileHardpoints, ref this.smallHardpoints);
            MechStatisticsRules.GetHardpointCountForLocation(chassis, ChassisLocations.LeftTorso, ref this.ballisticHardpoints, ref this.energyHardpoints, ref this.missileHardpoints, ref this.smallHardpoints);
            MechStatisticsRules.GetHardpointCountForLocation(chassis, ChassisLocations.RightTorso, ref this.ballisticHardpoints, ref this.energyHardpoints, ref this.missileHardpoints, ref this.smallHardpoints);
            MechStatisticsRules.GetHardpointCountForLocation(chassis, ChassisLocations.LeftArm, ref this.ballisticHardpoints, ref this.energyHardpoints, ref this.missileHardpoints, ref this.smallHardpoints);
            MechStatisticsRules.GetHardpointCountForLocation(chassis, ChassisLocations.RightArm, ref this.ballisticHardpoints, ref this.energyHardpoints, ref this.missileHardpoints, ref this.smallHardpoints);
            MechStatisticsRules.GetHardpointCountForLocation(chassis, ChassisLocations.LeftLeg, ref this.ballisticHardpoints, ref this.energyHardpoints, ref this.missileHardpoints, ref this.smallHardpoints);
            MechStatisticsRules.GetHardpointCountForLocation(chassis, ChassisLocations.RightLeg, ref this.ballisticHardpoints, ref this.energyHardpoints, ref this.missileHardpoints, ref this.smallHardpoints);
            // Jump jets come from the chassis maximum and are assigned last, so the location calls
            // above cannot change this count.
            this.jumpjetHardpoints = chassis.MaxJumpjets;
        }
    }
}
