/*
 * Holds the UI palette as serialized Color fields, maps each UIColor enum value to one of them,
 * and converts the whole set to and from a UIColorRefsData record of hex strings. Load parses each
 * string into its field and Save writes each field back as '#RRGGBBAA', so a Save followed by Load
 * restores the colors to one-byte-per-channel precision. GetUIColor is the lookup
 * UIColorRefTracker uses to resolve named entries, and GetRefsAsDictionary builds a full table by
 * calling it once per enum value.
 */
using System;
using Harmony;
using DataManager = BattleTech.Data.DataManager;
using UnityEngine;

namespace BattleTech.UI
{
    public class UIColorRefs : MonoBehaviour
    {
        DataManager dataManager;

        /// <summary>
        /// Public and static, so one value is shared by all instances and any code can change it at
        /// run time.
        /// </summary>
        public static string COLOR_DATA_PATH = "Assets/StreamingAssetsSource/data/ui";

        /// <summary>
        /// Header only adds a label above the following fields in the Unity Inspector; it does not
        /// affect serialization or the lookups below.
        /// </summary>
        [Header("=== Lines and fills ===")]
        public Color white;
        public Color whiteHalf;
        public Color whiteQuarter;
        public Color whiteEighth;
        public Color lightGray;
        public Color medGray;
        public Color wolfGray;
        public Color darkGray;
        public Color darkGrayHalf;
        public Color darkGrayQuarter;
        public Color darkGrayEighth;
        public Color black;
        public Color clear;
        public Color backFill;
        public Color simBackFill;
        public Color popupBackFillDark;
        public Color popupBackFillLight;
        public Color turnTransitionBackfill;

        [Header("=== Special Colors ===")]
        public Color gold;
        public Color goldHalf;
        public Color red;
        public Color redHalf;
        public Color blue;
        public Color blueHalf;
        public Color green;
        public Color greenHalf;
        public Color orange;
        public Color orangeHalf;

        [Header("=== Weapons ===")]
        public Color unavailable;
        public Color disabled;

        [Header("=== MechComponents ===")]
        public Color ballisticColor;
        public Color energyColor;
        public Color missileColor;
        public Color smallColor;
        public Color equipmentColor;
        public Color heatSinkColor;
        public Color upgradeColor;
        public Color stockMechColor;

        [Header("=== Armor and Structure ===")]
        public Color armorUndamaged;
        public Color armorDamaged;
        public Color structureUndamaged;
        public Color structureDamaged;
        public Color structureDestroyed;

        [Header("=== Quality ===")]
        public Color qualityA;
        public Color qualityB;
        public Color qualityC;
        public Color qualityD;

        [Header("=== Sim Pilots ===")]
        public Color simPilotRonin;
        public Color simPilotCommander;
        public Color simPilotBacker;
        public Color simPilotStandard;

        /// <summary>
        /// Only stores the DataManager reference; no color is loaded or changed here, so applying
        /// data takes a separate Load call.
        /// </summary>
        public void Init(DataManager dataManager)
        {
            this.dataManager = dataManager;
        }

        /// <summary>
        /// Maps an enum value to its field with a plain switch; the field is read at call time, so
        /// results follow any later Load or Inspector edit. For example
        /// GetUIColor(UIColor.QualityB) returns qualityB, and UIColor.StockMech returns
        /// stockMechColor.
        /// </summary>
        public Color GetUIColor(UIColor colorIndex)
        {
            // Any UIColor value with no case here, including UIColor.Custom, falls through to
            // Color.clear; a new enum value needs a case or callers get a transparent color.
            switch (colorIndex)
            {
                case UIColor.White: return white;
                case UIColor.Black: return black;

                case UIColor.LightGray: return lightGray;
                case UIColor.MedGray: return medGray;
                case UIColor.DarkGray: return darkGray;

                case UIColor.Gold: return gold;
                case UIColor.GoldHalf: return goldHalf;
                case UIColor.Red: return red;
                case UIColor.RedHalf: return redHalf;
                case UIColor.Blue: return blue;
                case UIColor.BlueHalf: return blueHalf;
                case UIColor.Green: return green;
                case UIColor.GreenHalf: return greenHalf;
                case UIColor.Orange: return orange;
                case UIColor.OrangeHalf: return orangeHalf;

                case UIColor.Unavailable: return unavailable;
                case UIColor.Disabled: return disabled;

                case UIColor.ArmorUndamaged: return armorUndamaged;
                case UIColor.ArmorDamaged: return armorDamaged;

                case UIColor.StructureUndamaged: return structureUndamaged;
                case UIColor.StructureDamaged: return structureDamaged;
                case UIColor.StructureDestroyed: return structureDestroyed;

                case UIColor.BackFill: return backFill;
                // UIColor.Clear returns the serialized clear field, which the Inspector or Load
                // can set to something other than Color.clear.
                case UIColor.Clear: return clear;

                case UIColor.QualityA: return qualityA;
                case UIColor.QualityB: return qualityB;
                case UIColor.QualityC: return qualityC;
                case UIColor.QualityD: return qualityD;

                case UIColor.DarkGrayHalf: return darkGrayHalf;
                case UIColor.DarkGrayQuarter: return darkGrayQuarter;
                case UIColor.DarkGrayEighth: return darkGrayEighth;

                case UIColor.WhiteHalf: return whiteHalf;
                case UIColor.WhiteQuarter: return whiteQuarter;
                case UIColor.WhiteEighth: return whiteEighth;

                case UIColor.SimBackFill: return simBackFill;

                case UIColor.BallisticColor: return ballisticColor;
                case UIColor.EnergyColor: return energyColor;
                case UIColor.MissileColor: return missileColor;
                case UIColor.SmallColor: return smallColor;
                case UIColor.EquipmentColor: return equipmentColor;
                case UIColor.HeatSinkColor: return heatSinkColor;
                case UIColor.UpgradeColor: return upgradeColor;

                case UIColor.WolfGray: return wolfGray;

                case UIColor.PopupBackFillDark: return popupBackFillDark;
                case UIColor.PopupBackFillLight: return popupBackFillLight;

                case UIColor.SimPilotRonin: return simPilotRonin;
                case UIColor.SimPilotCommander: return simPilotCommander;
                case UIColor.SimPilotBacker: return simPilotBacker;
                case UIColor.SimPilotStandard: return simPilotStandard;
                case UIColor.StockMech: return stockMechColor;

                case UIColor.TurnTransitionBackfill: return turnTransitionBackfill;
            }

            // Color.clear has every channel at 0, so an unmatched value makes the Graphic fully
            // transparent instead of raising an error.
            return Color.clear;
        }

        /// <summary>
        /// Fills every palette field from the hex strings in data with one TryParseHtmlString call
        /// each; no order is needed since each call touches only its own field. For example
        /// '#FF000080' parses to red 1, green 0, blue 0 and alpha 128/255, about 0.502. A null data
        /// throws on the first field access.
        /// </summary>
        public void Load(UIColorRefsData data)
        {
            // Have to use TryParse because this does not throw an exceptions on parse failure
            ColorUtility.TryParseHtmlString(data.white, out this.white);
            ColorUtility.TryParseHtmlString(data.black, out this.black);

            ColorUtility.TryParseHtmlString(data.lightGray, out this.lightGray);
            ColorUtility.TryParseHtmlString(data.medGray, out this.medGray);
            ColorUtility.TryParseHtmlString(data.darkGray, out this.darkGray);

            ColorUtility.TryParseHtmlString(data.gold, out this.gold);
            ColorUtility.TryParseHtmlString(data.red, out this.red);
            ColorUtility.TryParseHtmlString(data.blue, out this.blue);
            ColorUtility.TryParseHtmlString(data.green, out this.green);

            ColorUtility.TryParseHtmlString(data.unavailable, out this.unavailable);
            ColorUtility.TryParseHtmlString(data.disabled, out this.disabled);

            ColorUtility.TryParseHtmlString(data.armorUndamaged, out this.armorUndamaged);
            ColorUtility.TryParseHtmlString(data.armorDamaged, out this.armorDamaged);

            ColorUtility.TryParseHtmlString(data.structureUndamaged, out this.structureUndamaged);
            ColorUtility.TryParseHtmlString(data.structureDamaged, out this.structureDamaged);
            ColorUtility.TryParseHtmlString(data.structureDestroyed, out this.structureDestroyed);

            ColorUtility.TryParseHtmlString(data.backFill, out this.backFill);
            ColorUtility.TryParseHtmlString(data.clear, out this.clear);

            ColorUtility.TryParseHtmlString(data.qualityA, out this.qualityA);
            ColorUtility.TryParseHtmlString(data.qualityB, out this.qualityB);
            ColorUtility.TryParseHtmlString(data.qualityC, out this.qualityC);
            ColorUtility.TryParseHtmlString(data.qualityD, out this.qualityD);

            ColorUtility.TryParseHtmlString(data.darkGrayHalf, out this.darkGrayHalf);
            ColorUtility.TryParseHtmlString(data.darkGrayQuarter, out this.darkGrayQuarter);
            ColorUtility.TryParseHtmlString(data.darkGrayEighth, out this.darkGrayEighth);

            ColorUtility.TryParseHtmlString(data.whiteHalf, out this.whiteHalf);
            ColorUtility.TryParseHtmlString(data.whiteQuarter, out this.whiteQuarter);
            ColorUtility.TryParseHtmlString(data.whiteEighth, out this.whiteEighth);

            ColorUtility.TryParseHtmlString(data.goldHalf, out this.goldHalf);
            ColorUtility.TryParseHtmlString(data.redHalf, out this.redHalf);
            ColorUtility.TryParseHtmlString(data.blueHalf, out this.blueHalf);
            ColorUtility.TryParseHtmlString(data.greenHalf, out this.greenHalf);

            ColorUtility.TryParseHtmlString(data.orange, out this.orange);
            ColorUtility.TryParseHtmlString(data.orangeHalf, out this.orangeHalf);

            ColorUtility.TryParseHtmlString(data.simBackFill, out this.simBackFill);

            ColorUtility.TryParseHtmlString(data.ballisticColor, out this.ballisticColor);
            ColorUtility.TryParseHtmlString(data.energyColor, out this.energyColor);
            ColorUtility.TryParseHtmlString(data.missileColor, out this.missileColor);
            ColorUtility.TryParseHtmlString(data.smallColor, out this.smallColor);
            ColorUtility.TryParseHtmlString(data.equipmentColor, out this.equipmentColor);
            ColorUtility.TryParseHtmlString(data.heatSinkColor, out this.heatSinkColor);
            ColorUtility.TryParseHtmlString(data.upgradeColor, out this.upgradeColor);

            ColorUtility.TryParseHtmlString(data.wolfGray, out this.wolfGray);

            ColorUtility.TryParseHtmlString(data.popupBackFillDark, out this.popupBackFillDark);
            ColorUtility.TryParseHtmlString(data.popupBackFillLight, out this.popupBackFillLight);

            ColorUtility.TryParseHtmlString(data.simPilotRonin, out this.simPilotRonin);
            ColorUtility.TryParseHtmlString(data.simPilotCommander, out this.simPilotCommander);
            ColorUtility.TryParseHtmlString(data.simPilotBacker, out this.simPilotBacker);
            ColorUtility.TryParseHtmlString(data.simPilotStandard, out this.simPilotStandard);
            // The stockMech string feeds stockMechColor; the names differ, so keep this pair
            // together when editing.
            ColorUtility.TryParseHtmlString(data.stockMech, out this.stockMechColor);

            ColorUtility.TryParseHtmlString(data.turnTransitionBackfill, out this.turnTransitionBackfill);
        }

        /// <summary>
        /// Writes every palette field into data as a '#'-prefixed 8-digit hex string;
        /// ToHtmlStringRGBA returns the digits without '#', and TryParseHtmlString in Load needs
        /// the '#' to read them as hex. Each channel is stored as one byte, so Color(1, 0.2, 0, 1)
        /// becomes '#FF3300FF' and finer differences are lost on a round trip.
        /// </summary>
        public void Save(UIColorRefsData data)
        {
            // Overwrites the strings already in data; every string that Load reads is written
            // here, so the record ends up holding the full current palette.
            data.white = "#" + ColorUtility.ToHtmlStringRGBA(this.white);
            data.black = "#" + ColorUtility.ToHtmlStringRGBA(this.black);

            data.lightGray = "#" + ColorUtility.ToHtmlStringRGBA(this.lightGray);
            data.medGray = "#" + ColorUtility.ToHtmlStringRGBA(this.medGray);
            data.darkGray = "#" + ColorUtility.ToHtmlStringRGBA(this.darkGray);

            data.gold = "#" + ColorUtility.ToHtmlStringRGBA(this.gold);
            data.red = "#" + ColorUtility.ToHtmlStringRGBA(this.red);
            data.blue = "#" + ColorUtility.ToHtmlStringRGBA(this.blue);
            data.green = "#" + ColorUtility.ToHtmlStringRGBA(this.green);

            data.unavailable = "#" + ColorUtility.ToHtmlStringRGBA(this.unavailable);
            data.disabled = "#" + ColorUtility.ToHtmlStringRGBA(this.disabled);

            data.armorUndamaged = "#" + ColorUtility.ToHtmlStringRGBA(this.armorUndamaged);
            data.armorDamaged = "#" + ColorUtility.ToHtmlStringRGBA(this.armorDamaged);

            data.structureUndamaged = "#" + ColorUtility.ToHtmlStringRGBA(this.structureUndamaged);
            data.structureDamaged = "#" + ColorUtility.ToHtmlStringRGBA(this.structureDamaged);
            data.structureDestroyed = "#" + ColorUtility.ToHtmlStringRGBA(this.structureDestroyed);

            data.backFill = "#" + ColorUtility.ToHtmlStringRGBA(this.backFill);
            data.clear = "#" + ColorUtility.ToHtmlStringRGBA(this.clear);

            data.qualityA = "#" + ColorUtility.ToHtmlStringRGBA(this.qualityA);
            data.qualityB = "#" + ColorUtility.ToHtmlStringRGBA(this.qualityB);
            data.qualityC = "#" + ColorUtility.ToHtmlStringRGBA(this.qualityC);
            data.qualityD = "#" + ColorUtility.ToHtmlStringRGBA(this.qualityD);

            data.darkGrayHalf = "#" + ColorUtility.ToHtmlStringRGBA(this.darkGrayHalf);
            data.darkGrayQuarter = "#" + ColorUtility.ToHtmlStringRGBA(this.darkGrayQuarter);
            data.darkGrayEighth = "#" + ColorUtility.ToHtmlStringRGBA(this.darkGrayEighth);

            data.whiteHalf = "#" + ColorUtility.ToHtmlStringRGBA(this.whiteHalf);
            data.whiteQuarter = "#" + ColorUtility.ToHtmlStringRGBA(this.whiteQuarter);
            data.whiteEighth = "#" + ColorUtility.ToHtmlStringRGBA(this.whiteEighth);

            data.goldHalf = "#" + ColorUtility.ToHtmlStringRGBA(this.goldHalf);
            data.redHalf = "#" + ColorUtility.ToHtmlStringRGBA(this.redHalf);
            data.blueHalf = "#" + ColorUtility.ToHtmlStringRGBA(this.blueHalf);
            data.greenHalf = "#" + ColorUtility.ToHtmlStringRGBA(this.greenHalf);

            data.orange = "#" + ColorUtility.ToHtmlStringRGBA(this.orange);
            data.orangeHalf = "#" + ColorUtility.ToHtmlStringRGBA(this.orangeHalf);

            data.simBackFill = "#" + ColorUtility.ToHtmlStringRGBA(this.simBackFill);

            data.ballisticColor = "#" + ColorUtility.ToHtmlStringRGBA(this.ballisticColor);
            data.energyColor = "#" + ColorUtility.ToHtmlStringRGBA(this.energyColor);
            data.missileColor = "#" + ColorUtility.ToHtmlStringRGBA(this.missileColor);
            data.smallColor = "#" + ColorUtility.ToHtmlStringRGBA(this.smallColor);
            data.equipmentColor = "#" + ColorUtility.ToHtmlStringRGBA(this.equipmentColor);
            data.heatSinkColor = "#" + ColorUtility.ToHtmlStringRGBA(this.heatSinkColor);
            data.upgradeColor = "#" + ColorUtility.ToHtmlStringRGBA(this.upgradeColor);

            data.wolfGray = "#" + ColorUtility.ToHtmlStringRGBA(this.wolfGray);

            data.popupBackFillDark = "#" + ColorUtility.ToHtmlStringRGBA(this.popupBackFillDark);
            data.popupBackFillLight = "#" + ColorUtility.ToHtmlStringRGBA(this.popupBackFillLight);

            data.simPilotRonin = "#" + ColorUtility.ToHtmlStringRGBA(this.simPilotRonin);
            data.simPilotCommander = "#" + ColorUtility.ToHtmlStringRGBA(this.simPilotCommander);
            data.simPilotBacker = "#" + ColorUtility.ToHtmlStringRGBA(this.simPilotBacker);
            data.simPilotStandard = "#" + ColorUtility.ToHtmlStringRGBA(this.simPilotStandard);
            // Written from stockMechColor, matching the differently named pair read in Load.
            data.stockMech = "#" + ColorUtility.ToHtmlStringRGBA(this.stockMechColor);

            data.turnTransitionBackfill = "#" + ColorUtility.ToHtmlStringRGBA(this.turnTransitionBackfill);
        }

        public void UpdateAllRefsInScene()
        { }

        /// <summary>
        /// Builds a new dictionary on each call, so entries with no switch case, such as Custom,
        /// appear with Color.clear. Color is a struct, so editing the returned values does not
        /// change this component's fields.
        /// </summary>
        public System.Collections.Generic.Dictionary<UIColor, Color> GetRefsAsDictionary()
        {
            System.Collections.Generic.Dictionary<UIColor, Color> dict = new System.Collections.Generic.Dictionary<UIColor, Color>();

            // The cast turns the Array from GetValues into UIColor[] so the loop variable is
            // typed, giving one entry per declared enum value.
            foreach (UIColor colorType in (UIColor[])System.Enum.GetValues(typeof(UIColor)))
            {
                dict.Add(colorType, GetUIColor(colorType));
            }

            return dict;
        }
    }
}
