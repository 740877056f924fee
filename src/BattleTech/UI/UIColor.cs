/*
 * Named UI colour slots, ranging from base tones and their Half, Quarter and Eighth variants to
 * armour, weapon category and pilot colours.
 */
using UnityEngine;

namespace BattleTech.UI
{
	public enum UIColor
	{
		/// <summary>
		/// Custom is 0, so an unset UIColor reads as Custom.
		/// </summary>
		Custom,
		White,
		Black,
		LightGray,
		MedGray,
		DarkGray,
		Gold,
		Red,
		Blue,
		Green,
		Unavailable,
		Disabled,
		ArmorUndamaged,
		ArmorDamaged,
		StructureUndamaged,
		StructureDamaged,
		StructureDestroyed,
		BackFill,
		Clear,
		QualityA,
		QualityB,
		QualityC,
		QualityD,
		DarkGrayHalf,
		DarkGrayQuarter,
		DarkGrayEighth,
		WhiteHalf,
		WhiteQuarter,
		WhiteEighth,
		GoldHalf,
		RedHalf,
		BlueHalf,
		GreenHalf,
		Orange,
		OrangeHalf,
		SimBackFill,
		BallisticColor,
		EnergyColor,
		MissileColor,
		SmallColor,
		EquipmentColor,
		HeatSinkColor,
		UpgradeColor,
		WolfGray,
		PopupBackFillDark,
		PopupBackFillLight,
		SimPilotRonin,
		SimPilotCommander,
		SimPilotBacker,
		SimPilotStandard,
		StockMech,
		TurnTransitionBackfill
	}
}
