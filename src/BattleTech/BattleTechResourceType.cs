/*
 * Names the kinds of resource the game handles, mostly in case-insensitive alphabetical order.
 * Every value is implicit, running from AbilityDef = 0 to WeaponDef = 72. Inserting a member
 * anywhere renumbers every member after it. Any value that was kept as an integer would then name
 * a different resource type, so new members are safest added at the end.
 */
using System.Runtime.CompilerServices;
using BattleTech;
using BattleTech.Serialization;
using ProtoBuf;
using UnityEngine;

namespace BattleTech
{
	public enum BattleTechResourceType
	{
		AbilityDef,
		AmmunitionBoxDef,
		AmmunitionDef,
		ApplicationConstants,
		AssetBundle,
		AudioConstants,
		AudioEventDef,
		BackgroundDef,
		BackgroundQuestionDef,
		BaseDescriptionDef,
		BehaviorVariableScope,
		BuildingDef,
		CastDef,
		ChassisDef,
		ColorSwatch,
		CombatGameConstants,
		ComputeShader,
		ContentPackDef,
		ContractOverride,
		ContractTemplate,
		ConversationContent,
		CSV,
		DesignMaskDef,
		DialogBucketDef,
		DropshipDef,
		FactionDef,
		FlashpointDef,
		GenderedOptionsListDef,
		HardpointDataDef,
		HeatSinkDef,
		HeraldryDef,
		ItemCollectionDef,
		JumpJetDef,
		LanceDef,
		LayerData,
		LifepathNodeDef,
		MapLogicConstants,
		MechDef,
		MechStatisticsConstants,
		ModDef,
		MoodSettings,
		MovementCapabilitiesDef,
		PathingCapabilitiesDef,
		PilotDef,
		PortraitSettings,
		Prefab,
		RegionDef,
		Shader,
		ShipModuleUpgrade,
		ShopDef,
		SimGameConstants,
		SimGameConversations,
		SimGameDifficultySettingList,
		SimGameEventDef,
		SimGameMilestoneDef,
		SimGameMilestoneSet,
		SimGameSpeakers,
		SimGameStatDescDef,
		SimGameStringList,
		SimGameSubstitutionListDef,
		SimpleText,
		Sprite,
		StarSystemDef,
		SVGAsset,
		TerrainData,
		Texture2D,
		TurretChassisDef,
		TurretDef,
		UIModulePrefabs,
		UpgradeDef,
		VehicleChassisDef,
		VehicleDef,
		WeaponDef
	}
}
