/*
 * Fills a chassis tooltip from a ChassisDef: tonnage, weight class, names, hardpoint counts per
 * weapon category, jump jets, summed internal structure, two stat bars from MechStatisticsRules,
 * the description and a sprite icon. SetData casts its argument, so anything other than a
 * ChassisDef throws, and null returns false without touching the text. SetHardpointData tallies
 * the hardpoints into instance fields before any text is written, and CalculatChassisStructure
 * supplies the durability figure.
 */
using UnityEngine;
using BattleTech;

namespace BattleTech.UI.Tooltips
{
    public class TooltipPrefab_Chassis : TooltipPrefab
    {
        [SerializeField]
        private TMProWrapper.LocalizableText tonnageText;
        [SerializeField]
        private TMProWrapper.LocalizableText weightClassText;
        [SerializeField]
        private TMProWrapper.LocalizableText chassisNameText;
        [SerializeField]
        private TMProWrapper.LocalizableText variantNameText;

        //Hardpoints
        [SerializeField]
        private TMProWrapper.LocalizableText ballisticHPText;
        [SerializeField]
        private TMProWrapper.LocalizableText energyHPText;
        [SerializeField]
        private TMProWrapper.LocalizableText missileHPText;
        [SerializeField]
        private TMProWrapper.LocalizableText supportHPText;
        [SerializeField]
        private TMProWrapper.LocalizableText jumpjetHPText;
        [SerializeField]
        private TMProWrapper.LocalizableText durabilityText;

        [SerializeField]
        private TMProWrapper.LocalizableText descriptionText;

        //Stat Bars 
        [SerializeField]
        private LanceStatGraphic StatBarOne;
        [SerializeField]
        private LanceStatGraphic StatBarTwo;

        private const float CustomTextCushion = 50f;

        //Images for the vehicles
        [SerializeField]
        private UnityEngine.UI.Image PNGImage;
        [SerializeField]
        private SVGImporter.SVGImage SVGImage;

        //Hardpoints
        private int ballisticHardpoints = 0;
        private int energyHardpoints = 0;
        private int missileHardpoints = 0;
        private int smallHardpoints = 0;

        public override bool SetData(object data)
        {
           
            if (data == null)
            {
               
                return false;
            }
            else
            {
                ChassisDef displayedItem = (ChassisDef)data;

                SetHardpointData(displayedItem);


                // Tonnage is formatted before insertion, so 55 becomes "55 Tons"; weight class and
                // variant are shown in parentheses.
                tonnageText.SetText("{0} Tons", displayedItem.Tonnage.ToString());
                weightClassText.SetText("( Class: {0} )", displayedItem.weightClass);
                chassisNameText.SetText(displayedItem.Description.Name);
                variantNameText.SetText("( {0} )", displayedItem.VariantName);
                ballisticHPText.SetText( ballisticHardpoints.ToString());
                energyHPText.SetText(energyHardpoints.ToString());
                missileHPText.SetText(missileHardpoints.ToString());
                supportHPText.SetText(smallHardpoints.ToString());
                // The jump jet figure is the chassis maximum, not a hardpoint tally.
                jumpjetHPText.SetText(displayedItem.MaxJumpjets.ToString());


                float statVal = 0.0f;
                float multiplier = 0.0f;
                MechStatisticsRules.CalculateChassisMovementStat(displayedItem, ref statVal, ref multiplier);
                durabilityText.SetText(CalculatChassisStructure(displayedItem).ToString());


                //Melee
                multiplier = 1f;
                // The melee calculation starts from a value of 0 and a multiplier of 1, both
                // passed by ref.
                statVal = 0f;
                MechStatisticsRules.CalculateChassisMeleeStat(displayedItem, ref statVal, ref multiplier);
                StatBarOne.SetValue(statVal, multiplier, 0, false);

                //Move Speed
                MechStatisticsRules.CalculateChassisMovementStat(displayedItem, ref statVal, ref multiplier);
                StatBarTwo.SetValue(statVal, multiplier, 0, false);


                descriptionText.SetText(displayedItem.Description.Details);


                //Image
                if (PNGImage != null)
                {
                    // The description's icon name is looked up in the shared sprite cache.
                    Sprite adjustedSprite = UnityGameInstance.BattleTechGame.DataManager.SpriteCache.GetSprite(displayedItem.Description.Icon);

                    PNGImage.sprite = adjustedSprite;
                }

                if (SVGImage != null)
                {
                    // Chassis icons use only the PNG image, so the vector image is hidden.
                    SVGImage.enabled = false;
                }
            }
            return true;
        }

        //Properly tally up the hard points
        private void SetHardpointData(ChassisDef chassis)
        {
            // Zeroing first matters: every GetHardpointCountForLocation call below feeds the same
            // ref totals, so without this reset the counts from the previous chassis would carry
            // over.
            ballisticHardpoints = 0;
            energyHardpoints = 0;
            missileHardpoints = 0;
            smallHardpoints = 0;

            // All eight locations feed the same four totals; for example, two ballistic mounts in
            // each arm plus one in the center torso give a ballistic count of 5.
            MechStatisticsRules.GetHardpointCountForLocation(chassis, ChassisLocations.Head, ref ballisticHardpoints, ref energyHardpoints, ref missileHardpoints, ref smallHardpoints);
            MechStatisticsRules.GetHardpointCountForLocation(chassis, ChassisLocations.CenterTorso, ref ballisticHardpoints, ref energyHardpoints, ref missileHardpoints, ref smallHardpoints);
            MechStatisticsRules.GetHardpointCountForLocation(chassis, ChassisLocations.LeftTorso, ref ballisticHardpoints, ref energyHardpoints, ref missileHardpoints, ref smallHardpoints);
            MechStatisticsRules.GetHardpointCountForLocation(chassis, ChassisLocations.RightTorso, ref ballisticHardpoints, ref energyHardpoints, ref missileHardpoints, ref smallHardpoints);
            MechStatisticsRules.GetHardpointCountForLocation(chassis, ChassisLocations.LeftArm, ref ballisticHardpoints, ref energyHardpoints, ref missileHardpoints, ref smallHardpoints);
            MechStatisticsRules.GetHardpointCountForLocation(chassis, ChassisLocations.RightArm, ref ballisticHardpoints, ref energyHardpoints, ref missileHardpoints, ref smallHardpoints);
            MechStatisticsRules.GetHardpointCountForLocation(chassis, ChassisLocations.LeftLeg, ref ballisticHardpoints, ref energyHardpoints, ref missileHardpoints, ref smallHardpoints);
            MechStatisticsRules.GetHardpointCountForLocation(chassis, ChassisLocations.RightLeg, ref ballisticHardpoints, ref energyHardpoints, ref missileHardpoints, ref smallHardpoints);
        }

        private float CalculatChassisStructure(ChassisDef chassis)
        {
            // Durability is the plain sum of internal structure over the eight locations; a head
            // of 16 and seven locations of 20 each give 156.
            float structure = 0;
            structure += chassis.Head.InternalStructure;
            structure += chassis.CenterTorso.InternalStructure;
            structure += chassis.LeftTorso.InternalStructure;
            structure += chassis.RightTorso.InternalStructure;
            structure += chassis.LeftArm.InternalStructure;
            structure += chassis.RightArm.InternalStructure;
            structure += chassis.LeftLeg.InternalStructure;
            structure += chassis.RightLeg.InternalStructure;
            return structure;
        }
    }
}
