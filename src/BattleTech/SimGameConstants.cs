/*
 * Plain data groups for finance and salvage tuning, made only of public fields. JSON
 * deserialization into SimGameConstants fills these fields by name, and SimGameConstantOverride
 * targets the same member names when it rewrites a value at run time.
 */
using BattleTech.Data;
using ZENVORIA;
using ZENVORIA.Util;

namespace BattleTech
{
	/// <summary>
	/// No field has an initializer, so a new instance, like the one GenerateJSONTemplate
	/// serializes, has every value at 0 or 0f until data is loaded or overridden.
	/// </summary>
	public class FinancesConstantsDef
	{
		public int QuarterLength;

		public int MonthLength;

		public int BurndownDayLength;

		public int MechCostPerQuarter;

		public int MechTechCostPerQuarter;

		public int MedTechCostPerQuarter;

		public float SpartanCostModifier;

		public float RestrictedCostModifier;

		public float GenerousCostModifier;

		public float ExtravagantCostModifier;

		public int JumpShipCost;

		public float MechWarriorBaseCostPerPoint;

		public float MechWarriorBonusCostPerPoint;

		public float MechWarriorHiringCostPerPoint;

		public int DefaultShopRefreshRate;

		public int DefaultShopMaxInventory;

		public int DefaultShopMaxSpecials;

		public int ContractPricePerDifficulty;

		public float ContractTypeMod_AmbushConvoy;

		public float ContractTypeMod_Assassinate;

		public float ContractTypeMod_CaptureBase;

		public float ContractTypeMod_CaptureEscort;

		public float ContractTypeMod_DefendBase;

		public float ContractTypeMod_DestroyBase;

		public float ContractTypeMod_Rescue;

		public float ContractTypeMod_SimpleBattle;

		public float ContractTypeMod_AttackDefend;

		public float ContractTypeMod_ThreeWayBattle;

		public float ContractPriceVariance;

		public float MaxReputationChangeOnAContract;

		public float ContractBaseRepDifficultyMultiplier;

		public int ContractBaseReputationAddition;

		public float ContractNegotiableRepDifficultyMultiplier;

		public int ContractNegotiableRepAddition;

		public float ContractFloorSalaryMultiplier;

		public int ContractFloorSalvageBonus;

		public float GoodFaithModifier;

		public float NoFaithModifier;

		public float TechHiringCostPerPoint;

		public float ShopSellModifier;

		public float ShopSellDamagedModifier;

		public int ShopWarnBeforeSellingPriceMinimum;

		public float MechScrapModifier;

		public float MechLabRefundModifier;

		public float RecoveredChassisShopModifier;

		public int LeopardBaseMaintenanceCost;

		public int ArgoBaseMaintenanceCost;

		public int QuartersYouCanAffordWithoutTriggeringWarning;
	}

	/// <summary>
	/// Follows the same pattern as the finance group. On a new instance the float arrays are null
	/// and EquipMechOnSalvage is false.
	/// </summary>
	public class SalvageConstantsDef
	{
		public float DefaultSalvageRights;

		public int DefaultSalvagePotential;

		public int MaxSalvagePotential;

		public int MinSalvagePotential;

		public float VictorySalvageChance;

		public float RetreatSalvageChance;

		public float DefeatSalvageChance;

		public float VictorySalvageLostPerMechDestroyed;

		public float RetreatSalvageLostPerMechDestroyed;

		public float DefeatSalvageLostPerMechDestroyed;

		public int DefaultChassisWeight;

		public int DefaultWeaponWeight;

		public int DefaultComponentWeight;

		public int DefaultMechPartWeight;

		public float RetreatRewardModifier;

		public float DefeatRewardModifier;

		public float PrioritySalvageModifier;

		public float DestroyedMechRecoveryChance;

		/// <summary>
		/// An override aimed at an array field is still stored as one string and converted by
		/// ConvertValue to float[], so its text must be in a form that converter accepts.
		/// </summary>
		public float[] VeryRareWeaponLevel;

		public float VeryRareWeaponChance;

		public float[] RareWeaponLevel;

		public float RareWeaponChance;

		public float WeaponChanceDivisor;

		public float[] VeryRareUpgradeLevel;

		public float VeryRareUpgradeChance;

		public float[] RareUpgradeLevel;

		public float RareUpgradeChance;

		public float UpgradeChanceDivisor;

		public float ItemAutoCullLevel;

		public bool EquipMechOnSalvage;
	}
}
