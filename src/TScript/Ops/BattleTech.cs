/*
 * Registers a script vocabulary with a TsEnvironment and supplies the static handlers that the
 * script ops run. Declare builds three layers in order: named types, preset value lists typed by
 * those types, and ops that each pair a category, a display name, a return type and a handler with
 * inputs declared in sequence. At run time a handler gets the environment and an inputs array in
 * that same order. It converts each input with env.ToInt, ToString and the like, or with the To*
 * helpers, which evaluate first and then type-test. It returns a result object or null. The
 * working handlers read or change the BattleTech simulation: tags, stats, the pilot roster and the
 * conversation manager. Other ops share fallback handlers that return true, null, false or 0.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using BattleTech;
using static BattleTech.UnityGameInstance;

using ZENVORIA.Logging;
using ZENVORIA.Collections;
using isogame;
using ZENVORIA;

namespace TScript.Ops
{
	/// <summary>
	/// Every member is static, so a handler's result depends only on env, its inputs and the global
	/// simulation state, apart from the shared logger and the error vector below.
	/// </summary>
	public class BattleTech
	{
		/// <summary>
		/// Shared logger for this class; in the code shown, only ToPoint writes to it, with a
		/// warning when an input does not evaluate to a Vector3.
		/// </summary>
		private static ZENVORIA.Logging.ILog logTrig = ZENVORIA.Logging.Logger.GetLogger("TScriptOps");
		/// <summary>
		/// Sentinel that ToPoint returns when conversion fails. Each int.MaxValue (2147483647) is
		/// converted to float and rounds to 2147483648, so every axis holds 2^31. Callers can
		/// compare against this field; Unity's Vector3 == treats vectors within a tiny distance as
		/// equal, so an exact copy of the sentinel always matches.
		/// </summary>
		public static readonly Vector3 ErrorVector = new Vector3(int.MaxValue, int.MaxValue, int.MaxValue);

		/// <summary>
		/// Numeric scopes for the sim-game ops. The same values feed the SimGameScope preset and
		/// the switch cases in SetBattleTechString, AddBattleTechFloat, AddBattleTechInt and
		/// SetBattleTechTag. Any number outside 1 to 4, including 0, falls to their default branch,
		/// which returns without doing anything.
		/// </summary>
		private enum SimGameScope
		{
			Company = 1,
			Commander = 2,
			System = 3,
			Flashpoint = 4
		}

		/**
		* The static TScript Ops Declarations.
		*/
		public static object NoConditionFunction(TsEnvironment env, object[] inputs)
		{
			return true;
		}


		/// <summary>
		/// inputs[0] is the HasOrHasNot flag and inputs[1] the tag name, in the order the "Evaluate
		/// Tag for Commander" op declares them. The result is true when the tag's presence in
		/// CommanderTags equals the converted flag. With a true flag and the tag present the op
		/// yields true; with a false flag and the tag absent it also yields true (false == false).
		/// With the flag false and the tag present it yields false.
		/// </summary>
		public static object EvaluateTagForCommander(TsEnvironment env, object[] inputs)
		{
			bool isNot = env.ToBool(inputs[0]);
			string tagName = env.ToString(inputs[1]);
			return BattleTechGame.Simulation.CommanderTags.Contains(tagName) == isNot;
		}

		/// <summary>
		/// Same rule as the commander check, applied to the company's tag set: true exactly when
		/// the tag's presence matches the converted flag in inputs[0].
		/// </summary>
		public static object EvaluateTagForCompany(TsEnvironment env, object[] inputs)
		{
			bool isNot = env.ToBool(inputs[0]);
			string tagName = env.ToString(inputs[1]);
			return BattleTechGame.Simulation.CompanyTags.Contains(tagName) == isNot;
		}

		/// <summary>
		/// Same presence-equals-flag rule against the tags of the active flashpoint. When no
		/// flashpoint is active, the result is false for both flag values, so a "does not have"
		/// check also fails then.
		/// </summary>
		public static object EvaluateTagForFlashpoint(TsEnvironment env, object[] inputs)
		{
			bool isNot = env.ToBool(inputs[0]);
			string tagName = env.ToString(inputs[1]);
			// This null test must come before the Tags access on the next step; without it,
			// reading Tags when no flashpoint is active would throw.
			if (BattleTechGame.Simulation.ActiveFlashpoint == null)
			{
				return false;
			}
			return BattleTechGame.Simulation.ActiveFlashpoint.Tags.Contains(tagName) == isNot;
		}

		/// <summary>
		/// inputs[1] here is the content pack ID from the op's dlcID string input, not a tag. The
		/// result is true when the ownership answer from IsContentPackOwned equals the converted
		/// DoesOrDoesNot flag in inputs[0].
		/// </summary>
		public static object EvaluateUserOwnsDLC(TsEnvironment env, object[] inputs)
		{
			bool isNot = env.ToBool(inputs[0]);
			string tagName = env.ToString(inputs[1]);
			return BattleTechGame.DataManager.ContentPackIndex.IsContentPackOwned(tagName, false) == isNot;
		}

		/// <summary>
		/// The op's only input is an IsOrIsNot value. The result is true when the simulation's
		/// career-mode state equals its converted value, so it can test either for career mode or
		/// for any other mode.
		/// </summary>
		public static object EvaluateUserInCareerMode(TsEnvironment env, object[] inputs)
		{
			bool inCareerMode = env.ToBool(inputs[0]);
			return BattleTechGame.Simulation.IsCareerMode() == inCareerMode;
		}

		/// <summary>
		/// Must run on an environment that already has the void, int, float, bool and string types
		/// and the "Arithmetic Ops" and "Comparison Ops" presets. Types are declared first because
		/// presets and op inputs refer to them. Presets follow, because some op inputs take a
		/// preset in place of a type. Ops come last, grouped by the category strings
		/// ConditionFunction, DataFunctions, EffectFunctions, Math and ValueGetterFunctions.
		/// </summary>
		public static void Declare(TsEnvironment env)
		{
			// DECLARE TYPES //

			TsType voidType = env.GetType("void");
			// GetType fetches built-in types from the environment rather than creating them; these
			// five are reused throughout as return and input types.
			TsType intType = env.GetType("int");
			TsType floatType = env.GetType("float");
			TsType boolType = env.GetType("bool");
			TsType stringType = env.GetType("string");

			// One-argument DeclareType creates a new named type. At run time the handlers
			// recognise such values by C# type tests (Pilot, PilotList, Vector3, PropInstance and
			// so on) in the To* helpers, not by these script names.
			TsType actorType = env.DeclareType("Actor");
			TsType actorListType = env.DeclareType("ActorList");
			TsType actorRefType = env.DeclareType("ActorReference");
			TsType triggerType = env.DeclareType("trigger");
			TsType propType = env.DeclareType("Prop");
			TsType pointType = env.DeclareType("Point");
			TsType eventType = env.DeclareType("Event");
			TsType customType = env.DeclareType("CustomProperty");
			TsType regionType = env.DeclareType("Region");
			TsType cameraRegionType = env.DeclareType("CameraRegion");
			TsType areaType = env.DeclareType("Area");
			TsType patrolRouteType = env.DeclareType("PatrolRoute");
			TsType hporapType = env.DeclareType("HPOrAP");
			TsType inoroutType = env.DeclareType("InOrOut");
			// Types declared with a second argument are linked to an existing type, int here. Most
			// of them are the enumerations whose presets below store integer values.
			TsType enabledType = env.DeclareType("EnableOrDisable", intType);
			TsType isornotType = env.DeclareType("IsOrIsNot", intType);
			TsType detainType = env.DeclareType("DetainMethod", intType);
			TsType deathType = env.DeclareType("DeathMethod", intType);
			TsType hackindType = env.DeclareType("HackIndicatorStatus", intType);
			TsType aroarenotType = env.DeclareType("AreOrAreNot", intType);
			TsType turnModeType = env.DeclareType("TurnBasedOrFreeMove", intType);
			TsType hasornotType = env.DeclareType("HasOrHasNot", intType);
			TsType doesordoesntType = env.DeclareType("DoesOrDoesNot", intType);
			TsType baseType = env.DeclareType("BaseOrCurrent", intType);
			TsType deadType = env.DeclareType("DeadOrAlive", intType);
			TsType waitType = env.DeclareType("WaitOrNot", intType);
			TsType withoutType = env.DeclareType("WithOrWithout", intType);
			TsType persoaiType = env.DeclareType("PlayerOrAI", intType);
			// InteractableObject is linked to Prop rather than int. It is the input type of the
			// interactable-object effect ops and the output of "Get Map Item
			// (InteractableObject)".
			TsType intobjType = env.DeclareType("InteractableObject", propType);
			TsType goalStatusType = env.DeclareType("GoalStatus", intType);
			TsType attributeType = env.DeclareType("ActorAttributes", intType);
			TsType skillType = env.DeclareType("ActorSkills", intType);
			TsType specializationType = env.DeclareType("ActorSpecializations", intType);
			TsType itemtypeType = env.DeclareType("ItemType");
			TsType priorsecType = env.DeclareType("PrimaryOrSecondary", intType);
			TsType itemDefType = env.DeclareType("Item");
			TsType conversationType = env.DeclareType("Conversation");
			// FactionList is linked to string and is used for every team input, usually paired
			// with a SceneDimension input naming the dimension the team belongs to.
			TsType factionType = env.DeclareType("FactionList", stringType);
			TsType threatType = env.DeclareType("ThreatType");
			TsType targetPrefType = env.DeclareType("TargetPreference");
			// Values of this tag type travel as plain strings: GetMapItemSenseTagList and
			// GetTagFromString both return the string they are given, and the tag conditions read
			// it back with env.ToString.
			TsType tagType = env.DeclareType("SenseTagList");
			TsType goalType = env.DeclareType("Goal");
			TsType conType = env.DeclareType("StatusCondition");
			TsType coverType = env.DeclareType("CoverAmount");
			TsType raceType = env.DeclareType("Race");
			TsType genderType = env.DeclareType("Gender");
			TsType allOrAnyType = env.DeclareType("AllOrAny");
			TsType enterOrExitType = env.DeclareType("EnterOrExit");
			TsType aiAttitudeType = env.DeclareType("AIAttitude");
			TsType allianceType = env.DeclareType("TeamAlliance");
			TsType vectorType = env.DeclareType("VectorComponent");
			TsType consciousType = env.DeclareType("Consciousness");
			TsType facingType = env.DeclareType("FacingDirection");
			TsType soundType = env.DeclareType("Sound");
			TsType musicType = env.DeclareType("Music");
			TsType textDisplayStyleType = env.DeclareType("TextPopupStyle");
			
			TsType buffDebuffType = env.DeclareType("BuffDebuffType");

			TsType majorMinorSaveType = env.DeclareType("MajorMinorSaveType");
			TsType sceneDimensionType = env.DeclareType("SceneDimension");
			TsType animStateType = env.DeclareType("AnimationState");
			TsType animModifierType = env.DeclareType("AnimationModifiers");
			TsType animType = env.DeclareType("Animation");
			TsType animTypeType = env.DeclareType("AnimationType");
			TsType imageFileNameType = env.DeclareType("ImageFileName");
			// This type connects two op families: "Get Previous Story Variable" ops return it, and
			// "Get Dependent Story Variable" ops take it as their first input together with a
			// typed default.
			TsType prevStoryVarType = env.DeclareType("PreviousStoryVariable");
			TsType attackStyleType = env.DeclareType("AIAttackStyle");
			TsType teleportMethodType = env.DeclareType("TeleportMethod", intType);
			TsType runSpeedMethodType = env.DeclareType("RunSpeedMethod", intType);
			TsType vulnerabilityTypeType = env.DeclareType("VulnerabilityType", intType);
			TsType vulnerabilityLevelType = env.DeclareType("VulnerabilityLevel", intType);
			TsType entitlementType = env.DeclareType("EntitlementType", intType);

			TsType popupType = env.DeclareType("PopupType", intType);
			TsType metricType = env.DeclareType("MetricType", intType);
			TsType stanceType = env.DeclareType("StanceType", intType);
			// The script-side type for the private SimGameScope enum; its preset below is filled
			// from the enum so script values and handler switch cases share numbers.
			TsType simGameScope = env.DeclareType("SimGameScope", intType);
			TsType simGameAddRemove = env.DeclareType("SimGameAddRemove", intType);
			TsType simGameFadeValues = env.DeclareType("SimGameFadeValues", intType);



			// DECLARE PRESETS //
			#region Preset Init
			TsPreset CONDITION_CONSCIOUSNESS = env.DeclarePreset("Preset Values", "Consciousness", consciousType);
			// Each preset is declared under the "Preset Values" category with a preset name and
			// its type. Each DeclareValue gives an identifying name, the stored value and a
			// display label; for most entries the first and third strings match.
			CONDITION_CONSCIOUSNESS.DeclareValue("Unconscious", 0, "Unconscious");
			CONDITION_CONSCIOUSNESS.DeclareValue("Conscious", 1, "Conscious");

			TsPreset MISSION_GOAL_STATUS = env.DeclarePreset("Preset Values", "GoalStatus", goalStatusType);
			// Goal status values are 0 to 3 in the order Hidden, Started, Success, Failure; they
			// are the values used by the goal status inputs of "Evaluate Goal" and "Set Goal
			// Status".
			MISSION_GOAL_STATUS.DeclareValue("Hidden", 0, "Hidden");
			MISSION_GOAL_STATUS.DeclareValue("Started", 1, "Started");
			MISSION_GOAL_STATUS.DeclareValue("Success", 2, "Success");
			MISSION_GOAL_STATUS.DeclareValue("Failure", 3, "Failure");

			TsPreset ON_OFF = env.DeclarePreset("Preset Values", "EnableOrDisable", enabledType);
			// Enable is 0 and Disable is 1, the reverse of a true/false reading. Code that
			// compares an EnableOrDisable value to 1 is testing for Disable.
			ON_OFF.DeclareValue("Enable", 0, "Enable");
			ON_OFF.DeclareValue("Disable", 1, "Disable");

			TsPreset BASE_OR_CURRENT = env.DeclarePreset("Preset Values", "BaseOrCurrent", baseType);
			BASE_OR_CURRENT.DeclareValue("base", 0, "base");
			BASE_OR_CURRENT.DeclareValue("current", 1, "current");

			TsPreset DEAD_OR_ALIVE = env.DeclarePreset("Preset Values", "DeadOrAlive", deadType);
			DEAD_OR_ALIVE.DeclareValue("Dead", 0, "Dead");
			DEAD_OR_ALIVE.DeclareValue("Alive", 1, "Alive");

			TsPreset PRIOR_OR_SEC = env.DeclarePreset("Preset Values", "PrimaryOrSecondary", priorsecType);
			PRIOR_OR_SEC.DeclareValue("Primary", 0, "Primary");
			PRIOR_OR_SEC.DeclareValue("Secondary", 1, "Secondary");

			TsPreset HACKIND_STATUS = env.DeclarePreset("Preset Values", "HackIndicatorStatus", hackindType);
			// Four hack states numbered 0 to 3; they are used by the hack status effect ops on
			// matrix node objects and dummy matrix labels.
			HACKIND_STATUS.DeclareValue("hacked", 0, "hacked");
			HACKIND_STATUS.DeclareValue("not hacked", 1, "not hacked");
			HACKIND_STATUS.DeclareValue("locked", 2, "locked");
			HACKIND_STATUS.DeclareValue("disconnected", 3, "disconnected");


			TsPreset ATTACK_TYPE = env.DeclarePreset("Preset Values", "AIAttackStyle", attackStyleType);
			ATTACK_TYPE.DeclareValue("Best Only", 0, "Best Only");
			ATTACK_TYPE.DeclareValue("All Equal", 1, "All Equal");
			ATTACK_TYPE.DeclareValue("Any NonZero", 2, "Any NonZero");
			ATTACK_TYPE.DeclareValue("Cycle All", 3, "Cycle All");
			ATTACK_TYPE.DeclareValue("Random All", 4, "Random All");

			TsPreset ATTRIBUTE = env.DeclarePreset("Preset Values", "ActorAttributes", attributeType);
			// Attribute codes are not contiguous: 1 to 8, then 11 to 17, then 101 to 107. Numbers
			// in the gaps, such as 9, 10 or 18, are not declared values of this preset.
			ATTRIBUTE.DeclareValue("Body", 1, "Body");
			ATTRIBUTE.DeclareValue("Quickness", 2, "Quickness");
			ATTRIBUTE.DeclareValue("Strength", 3, "Strength");
			ATTRIBUTE.DeclareValue("Charisma", 4, "Charisma");
			ATTRIBUTE.DeclareValue("Intelligence", 5, "Intelligence");
			ATTRIBUTE.DeclareValue("Willpower", 6, "Willpower");
			ATTRIBUTE.DeclareValue("Essence", 7, "Essence");
			ATTRIBUTE.DeclareValue("Magic", 8, "Magic");
			ATTRIBUTE.DeclareValue("HP", 11, "HP");
			ATTRIBUTE.DeclareValue("AP", 12, "AP");
			ATTRIBUTE.DeclareValue("Armor", 13, "Armor");
			ATTRIBUTE.DeclareValue("Force", 14, "Force");
			ATTRIBUTE.DeclareValue("Move Speed", 15, "Move Speed");
			ATTRIBUTE.DeclareValue("Magic Essence", 16, "Magic Essence");

			// Custom attributes
			ATTRIBUTE.DeclareValue("Max HP", 17, "Max HP");

			// This block continues the numbering at 101, well away from the lower codes.
			ATTRIBUTE.DeclareValue("Authority", 101, "Authority");
			ATTRIBUTE.DeclareValue("Discipline", 102, "Discipline");
			ATTRIBUTE.DeclareValue("Morale", 103, "Morale");
			ATTRIBUTE.DeclareValue("Awareness", 104, "Awareness");
			ATTRIBUTE.DeclareValue("Perception", 105, "Perception");
			ATTRIBUTE.DeclareValue("Protect Tether Range", 106, "Protect Tether Range");
			ATTRIBUTE.DeclareValue("Fearless", 107, "Fearless");
			
			
			
			TsPreset SKILL = env.DeclarePreset("Preset Values", "ActorSkills", skillType);
			// Skill codes are sparse: 1 to 5, 20 and 21, 30 and 31, 35, 50, 61 and 62, and the
			// etiquette group from 100 to 108 with 103 and 105 left out.
			SKILL.DeclareValue("Ranged Combat", 1, "Ranged Combat");
			SKILL.DeclareValue("Close Combat", 2, "Close Combat");
			SKILL.DeclareValue("Throwing Weapons", 3, "Throwing Weapons");
			SKILL.DeclareValue("Spellcasting", 4, "Spellcasting");
			SKILL.DeclareValue("Chi Casting", 5, "Chi Casting");
			SKILL.DeclareValue("Decking", 20, "Decking");
			SKILL.DeclareValue("Deck Build/Repair", 21, "Deck Build/Repair");
			SKILL.DeclareValue("Conjuring", 30, "Conjuring");
			SKILL.DeclareValue("Summoning", 31, "Summoning");
			SKILL.DeclareValue("Drain Resistance", 35, "Drain Resistance");
			SKILL.DeclareValue("Drone Control", 50, "Drone Control");
			SKILL.DeclareValue("Biotech", 61, "Biotech");
			SKILL.DeclareValue("Dodge", 62, "Dodge");

			// Custom skills
			SKILL.DeclareValue("Etiquette: Corporate", 100, "Etiquette: Corporate");
			SKILL.DeclareValue("Etiquette: Security", 101, "Etiquette: Security");
			SKILL.DeclareValue("Etiquette: Gang", 102, "Etiquette: Gang");
			SKILL.DeclareValue("Etiquette: Socialite", 104, "Etiquette: Socialite");
			SKILL.DeclareValue("Etiquette: Shadowrunner", 106, "Etiquette: Shadowrunner");
			SKILL.DeclareValue("Etiquette: Street", 107, "Etiquette: Street");
			SKILL.DeclareValue("Etiquette: Academic", 108, "Etiquette: Academic");

			TsPreset SPECIALIZATION = env.DeclarePreset("Preset Values", "ActorSpecializations", specializationType);
			// Specialization codes are sparse (4 to 7, 21, 23, 83, 90, 100); the same numbers are
			// stored and compared by the specialization inputs.
			SPECIALIZATION.DeclareValue("Pistol", 4, "Pistol");
			SPECIALIZATION.DeclareValue("Rifle", 5, "Rifle");
			SPECIALIZATION.DeclareValue("Shotgun", 6, "Shotgun");
			SPECIALIZATION.DeclareValue("SMG", 7, "SMG");
			SPECIALIZATION.DeclareValue("Edged", 21, "Edged");
			SPECIALIZATION.DeclareValue("Unarmed", 23, "Unarmed");
			SPECIALIZATION.DeclareValue("ESP Control", 83, "ESP Control");
			SPECIALIZATION.DeclareValue("Spirit Control", 90, "Spirit Control");
			SPECIALIZATION.DeclareValue("Drone Combat", 100, "Drone Combat");

			TsPreset ITEM_TYPE = env.DeclarePreset("Preset Values", "ItemType", itemtypeType);
			// Unlike attributes and skills, item types run contiguously from None at 0 to
			// AttackSpell at 24. ItemType is declared without a linked base type.
			ITEM_TYPE.DeclareValue("None", 0, "None");
			ITEM_TYPE.DeclareValue("Pistol", 1, "Pistol");
			ITEM_TYPE.DeclareValue("Rifle", 2, "Rifle");
			ITEM_TYPE.DeclareValue("Shotgun", 3, "Shotgun");
			ITEM_TYPE.DeclareValue("Melee1H", 4, "Melee1H");
			ITEM_TYPE.DeclareValue("Melee2H", 5, "Melee2H");
			ITEM_TYPE.DeclareValue("Unarmed", 6, "Unarmed");
			ITEM_TYPE.DeclareValue("Thrown", 7, "Thrown");
			ITEM_TYPE.DeclareValue("Spell", 8, "Spell");
			ITEM_TYPE.DeclareValue("Consumable", 9, "Consumable");
			ITEM_TYPE.DeclareValue("Shaman", 10, "Shaman");
			ITEM_TYPE.DeclareValue("Rigger", 11, "Rigger");
			ITEM_TYPE.DeclareValue("Adept", 12, "Adept");
			ITEM_TYPE.DeclareValue("Samurai", 13, "Samurai");
			ITEM_TYPE.DeclareValue("Decker", 14, "Decker");
			ITEM_TYPE.DeclareValue("DeckerProgram", 15, "DeckerProgram");
			ITEM_TYPE.DeclareValue("ShamanTotem", 16, "ShamanTotem");
			ITEM_TYPE.DeclareValue("SMG", 17, "SMG");
			ITEM_TYPE.DeclareValue("Outfit", 18, "Outfit");
			ITEM_TYPE.DeclareValue("Cyberware", 19, "Cyberware");
			ITEM_TYPE.DeclareValue("Disguise", 20, "Disguise");
			ITEM_TYPE.DeclareValue("QuestItem", 21, "QuestItem");
			ITEM_TYPE.DeclareValue("QuestNote", 22, "QuestNote");
			ITEM_TYPE.DeclareValue("DeckerESP", 23, "DeckerESP");
			ITEM_TYPE.DeclareValue("AttackSpell", 24, "AttackSpell");

			TsPreset RACE_TYPE = env.DeclarePreset("Preset Values", "Race", raceType);
			// Race values are numbered from Human at 0 upward, one number per declaration.
			RACE_TYPE.DeclareValue("Human", 0, "Human");
			RACE_TYPE.DeclareValue("Dwarf", 1, "Dwarf");
			RACE_TYPE.DeclareValue("Elf", 2, "Elf");
			RACE_TYPE.DeclareValue("Ork", 3, "Ork");
			RACE_TYPE.DeclareValue("Troll", 4, "Troll");
			RACE_TYPE.DeclareValue("Dragon", 5, "Dragon");
			RACE_TYPE.DeclareValue("Ghoul", 6, "Ghoul");
			RACE_TYPE.DeclareValue("Spirit", 7, "Spirit");
			RACE_TYPE.DeclareValue("Drone", 8, "Drone");
			RACE_TYPE.DeclareValue("Object", 9, "Object");
			RACE_TYPE.DeclareValue("Creature", 10, "Creature");
			RACE_TYPE.DeclareValue("Bug", 11, "Bug");
			RACE_TYPE.DeclareValue("Free Spirit", 12, "Free Spirit");
			RACE_TYPE.DeclareValue("Free Drone", 13, "Free Drone");
			RACE_TYPE.DeclareValue("Matrix ESP", 14, "Matrix");
			RACE_TYPE.DeclareValue("Matrix ESP", 15, "Matrix ESP");
			
			TsPreset GENDER = env.DeclarePreset("Preset Values", "Gender", genderType);
			GENDER.DeclareValue("None", 0, "None");
			GENDER.DeclareValue("Male", 1, "Male");
			GENDER.DeclareValue("Female", 2, "Female");

			TsPreset THREAT_TYPE = env.DeclarePreset("Preset Values", "ThreatType", threatType);
			// The first three threat values name a relation alone; values 3 to 5 repeat them with
			// a "Visible|" prefix, so each relation has a base code n and a visible code n + 3
			// (Enemy 0 and 3, Friendly 1 and 4, Neutral 2 and 5).
			THREAT_TYPE.DeclareValue("ThreatType-Enemy", 0, "ThreatType-Enemy");
			THREAT_TYPE.DeclareValue("ThreatType-Friendly", 1, "ThreatType-Friendly");
			THREAT_TYPE.DeclareValue("ThreatType-Neutral", 2, "ThreatType-Neutral");
			THREAT_TYPE.DeclareValue("ThreatType-Visible|Enemy", 3, "ThreatType-Visible|Enemy");
			THREAT_TYPE.DeclareValue("ThreatType-Visible|Friendly", 4, "ThreatType-Visible|Friendly");
			THREAT_TYPE.DeclareValue("ThreatType-Visible|Neutral", 5, "ThreatType-Visible|Neutral");

			TsPreset HPORAP = env.DeclarePreset("Preset Values", "HPOrAP", hporapType);
			HPORAP.DeclareValue("HP", 0, "HP");
			HPORAP.DeclareValue("AP", 1, "AP");

			TsPreset INOROUT = env.DeclarePreset("Preset Values", "InOrOut", inoroutType);
			INOROUT.DeclareValue("In", 0, "In");
			INOROUT.DeclareValue("Out", 1, "Out");

			TsPreset TARGET_PREF = env.DeclarePreset("Preset Values", "TargetPreference", targetPrefType);
			// Target preferences are numbered 0 to 7; "Order Actor to Set Target Preference" takes
			// this preset as its target input.
			TARGET_PREF.DeclareValue("Closest", 0, "Closest");
			TARGET_PREF.DeclareValue("Optimum Range", 1, "Optimum Range");
			TARGET_PREF.DeclareValue("Most Dangerous", 2, "Most Dangerous");
			TARGET_PREF.DeclareValue("Most Wounded", 3, "Most Wounded");
			TARGET_PREF.DeclareValue("Least Wounded", 4, "Least Wounded");
			TARGET_PREF.DeclareValue("Jacked Decker", 5, "Jacked Decker");
			TARGET_PREF.DeclareValue("Mage", 6, "Mage");
			TARGET_PREF.DeclareValue("Shaman", 7, "Shaman");

			// Unlike the other yes/no presets, this one stores real C# bool values rather than 0
			// and 1, and it is bound to the built-in bool type.
			TsPreset TRUE_FALSE = env.DeclarePreset("Preset Values", "bool", boolType);
			TRUE_FALSE.DeclareValue("false", false, "false");
			TRUE_FALSE.DeclareValue("true", true, "true");

			TsPreset AI_ATTITUDE = env.DeclarePreset("Preset Values", "AIAttitude", aiAttitudeType);
			// AI attitudes start at 1, so 0 is not a declared attitude.
			AI_ATTITUDE.DeclareValue("Cautious", 1, "Cautious");
			AI_ATTITUDE.DeclareValue("Aggressive", 2, "Aggressive");
			AI_ATTITUDE.DeclareValue("Boss", 3, "Boss");
			AI_ATTITUDE.DeclareValue("Furious", 4, "Furious");

			TsPreset IS_OR_ISNOT = env.DeclarePreset("Preset Values", "IsOrIsNot", isornotType);
			// The yes/no presets (IsOrIsNot, AreOrAreNot, HasOrHasNot, DoesOrDoesNot, WaitOrNot,
			// WithOrWithout) all give the negative form 0 and the positive form 1.
			IS_OR_ISNOT.DeclareValue("is not", 0, "is not");
			IS_OR_ISNOT.DeclareValue("is", 1, "is");

			TsPreset ARE_OR_ARENOT = env.DeclarePreset("Preset Values", "AreOrAreNot", aroarenotType);
			ARE_OR_ARENOT.DeclareValue("are not", 0, "are not");
			ARE_OR_ARENOT.DeclareValue("are", 1, "are");

			TsPreset HAS_OR_HASNOT = env.DeclarePreset("Preset Values", "HasOrHasNot", hasornotType);
			HAS_OR_HASNOT.DeclareValue("does not have", 0, "does not have");
			HAS_OR_HASNOT.DeclareValue("has", 1, "has");

			TsPreset DOES_OR_DOESNT = env.DeclarePreset("Preset Values", "DoesOrDoesNot", doesordoesntType);
			DOES_OR_DOESNT.DeclareValue("does not", 0, "does not");
			DOES_OR_DOESNT.DeclareValue("does", 1, "does");

			TsPreset DETAIN_METHOD = env.DeclarePreset("Preset Values", "DetainMethod", detainType);
			// Detain methods run from Freedom at 0 to Automatic Detainment at 2.
			DETAIN_METHOD.DeclareValue("Freedom", 0, "Freedom");
			DETAIN_METHOD.DeclareValue("Manual Detainment", 1, "Manual Detainment");
			DETAIN_METHOD.DeclareValue("Automatic Detainment", 2, "Automatic Detainment");

			TsPreset DEATH_METHOD = env.DeclarePreset("Preset Values", "DeathMethod", deathType);
			// Death methods 0 to 3; the Kill Actor ops take this as their method input.
			DEATH_METHOD.DeclareValue("Default", 0, "Default");
			DEATH_METHOD.DeclareValue("Downed", 1, "Downed");
			DEATH_METHOD.DeclareValue("Permanently Dead", 2, "Permanently Dead");
			DEATH_METHOD.DeclareValue("Vanish", 3, "Vanish");

			TsPreset TURNTYPE = env.DeclarePreset("Preset Values", "TurnBasedOrFreeMove", turnModeType);
			// Turn-Based is 0 and Freemove 1, used by "Evaluate Turn Mode".
			TURNTYPE.DeclareValue("Turn-Based", 0, "Turn-Based");
			TURNTYPE.DeclareValue("Freemove", 1, "Freemove");

			TsPreset ALLORANY = env.DeclarePreset("Preset Values", "AllOrAny", allOrAnyType);
			// All is 0 and Any is 1. This number is what the actor-list handlers store in
			// PilotList.allOrAny; the fallbacks in ToPilotList and the "null" tag path store 0,
			// which is All.
			ALLORANY.DeclareValue("All", 0, "All");
			ALLORANY.DeclareValue("Any", 1, "Any");

			TsPreset WAIT = env.DeclarePreset("Preset Values", "WaitOrNot", waitType);
			WAIT.DeclareValue("don't wait", 0, "don't wait");
			WAIT.DeclareValue("wait", 1, "wait");

			TsPreset ENTRANCES = env.DeclarePreset("Preset Values", "EnterOrExit", enterOrExitType);
			ENTRANCES.DeclareValue("Enter", 0, "Enter");
			ENTRANCES.DeclareValue("Exit", 1, "Exit");

			TsPreset WITHWITHOUT = env.DeclarePreset("Preset Values", "WithOrWithout", withoutType);
			WITHWITHOUT.DeclareValue("without", 0, "without");
			WITHWITHOUT.DeclareValue("with", 1, "with");

			TsPreset PLAYERAI = env.DeclarePreset("Preset Values", "PlayerOrAI", persoaiType);
			PLAYERAI.DeclareValue("Player", 0, "Player");
			PLAYERAI.DeclareValue("AI", 1, "AI");

			TsPreset TEAM_ALLIANCE = env.DeclarePreset("Preset Values", "TeamAlliance", allianceType);
			// Only two alliances are declared, Neutral at 0 and Enemy at 1; "Set Team Alliance"
			// takes this as its affiliation input.
			TEAM_ALLIANCE.DeclareValue("Neutral", 0, "Neutral");
			TEAM_ALLIANCE.DeclareValue("Enemy", 1, "Enemy");

			TsPreset STATUS = env.DeclarePreset("Preset Values", "StatusCondition", conType);

			// Status condition codes fall into bands: 1 to 14 for conditions, 50 to 55 for cover
			// (plain, then magic), and 60 to 62 for mage enhancement.
			STATUS.DeclareValue("Blind", 1, "Blind");
			STATUS.DeclareValue("Deaf", 2, "Deaf");
			STATUS.DeclareValue("Rooted", 3, "Rooted");
			STATUS.DeclareValue("Silence", 4, "Silence");
			STATUS.DeclareValue("Disarmed", 5, "Disarmed");
			STATUS.DeclareValue("Petrified", 6, "Petrified");
			STATUS.DeclareValue("Confused", 7, "Confused");
			STATUS.DeclareValue("Mind Wiped", 8, "Mind Wiped");
			STATUS.DeclareValue("Invisible", 9, "Invisible");
			STATUS.DeclareValue("Half Visibility", 10, "Half Visibility");
			STATUS.DeclareValue("Dispelled", 11, "Dispelled");
			STATUS.DeclareValue("Paralyzed", 12, "Paralyzed");
			STATUS.DeclareValue("Killing Hands", 13, "Killing Hands");
			STATUS.DeclareValue("Mage Aura", 14, "Mage Aura");
			STATUS.DeclareValue("Light Cover", 50, "Light Cover");
			STATUS.DeclareValue("Medium Cover", 51, "Medium Cover");
			STATUS.DeclareValue("Heavy Cover", 52, "Heavy Cover");
			STATUS.DeclareValue("Magic Cover Light", 53, "Magic Cover Light");
			STATUS.DeclareValue("Magic Cover Medium", 54, "Magic Cover Medium");
			STATUS.DeclareValue("Magic Cover Heavy", 55, "Magic Cover Heavy");
			STATUS.DeclareValue("Mage Enhancement: Light", 60, "Mage Enhancement: Light");
			STATUS.DeclareValue("Mage Enhancement: Medium", 61, "Mage Enhancement: Medium");
			STATUS.DeclareValue("Mage Enhancement: Heavy", 62, "Mage Enhancement: Heavy");


			TsPreset FACING = env.DeclarePreset("Preset Values", "FacingDirection", facingType);
			// Facing codes start at East = 0 and rise clockwise: South East 1, South 2, South West
			// 3, West 4, North West 5, North 6, North East 7. The declaration order starts at
			// North, so the numbers read 6, 7, 0, 1 and so on. No Facing is -1, outside the 0 to 7
			// ring.
			FACING.DeclareValue("No Facing", -1, "No Facing");
			FACING.DeclareValue("North", 6, "North");
			FACING.DeclareValue("North East", 7, "North East");
			FACING.DeclareValue("East", 0, "East");
			FACING.DeclareValue("South East", 1, "South East");
			FACING.DeclareValue("South", 2, "South");
			FACING.DeclareValue("South West", 3, "South West");
			FACING.DeclareValue("West", 4, "West");
			FACING.DeclareValue("North West", 5, "North West");

			TsPreset COVER = env.DeclarePreset("Preset Values", "CoverAmount", coverType);
			// Cover amounts rise with the amount of cover (None 0 to Heavy 3), so a comparison op
			// such as the one in "Evaluate Cover Between Actors" can order them numerically.
			COVER.DeclareValue("None", 0, "None");
			COVER.DeclareValue("Light", 1, "Light");
			COVER.DeclareValue("Medium", 2, "Medium");
			COVER.DeclareValue("Heavy", 3, "Heavy");

			TsPreset COORD = env.DeclarePreset("Preset Values", "VectorComponent", vectorType);
			// X, Y and Z are 0, 1 and 2, the same numbers that GetPointComponentInt and
			// GetPointComponentFloat switch on.
			COORD.DeclareValue("X", 0, "X");
			COORD.DeclareValue("Y", 1, "Y");
			COORD.DeclareValue("Z", 2, "Z");

			// A string-valued preset typed as plain string; no EnvironmentalEffects TsType is
			// declared. The stored values are effect names, and one carries a colon-separated
			// prefix, the same shape GetMapItemAnimationType produces.
			TsPreset FXPICK = env.DeclarePreset("Preset Values", "EnvironmentalEffects", stringType);
			FXPICK.DeclareValue("rain", "Weather_Rain", "rain");
			FXPICK.DeclareValue("unused_fog", "Weather_Fog", "unused_fog");
			FXPICK.DeclareValue("unused_lowClouds", "Weather_LowClouds", "unused_lowClouds");
			FXPICK.DeclareValue("snow", "berlin:Weather_Snow", "snow");

			TsPreset TXTSTYLE = env.DeclarePreset("Preset Values", "TextPopupStyle", textDisplayStyleType);
			// Text popup styles 0 to 2; every "Display Text" op takes this as its style input.
			TXTSTYLE.DeclareValue("Speech Bubble", 0, "Speech Bubble");
			TXTSTYLE.DeclareValue("GM Text", 1, "GM Text");
			TXTSTYLE.DeclareValue("Action Text", 2, "Action Text");

			TsPreset BUFF_DEBUFF_STYLE = env.DeclarePreset("Preset Values", "BuffDebuffType", buffDebuffType);
			// Buff kinds 0 to 2; the status effect ops take this as their buffType input.
			BUFF_DEBUFF_STYLE.DeclareValue("Innate", 0, "Innate");
			BUFF_DEBUFF_STYLE.DeclareValue("Buff", 1, "Buff");
			BUFF_DEBUFF_STYLE.DeclareValue("Debuff", 2, "Debuff");

			TsPreset MAJOR_MINOR_SAVE = env.DeclarePreset("Preset Values", "MajorMinorSaveType", majorMinorSaveType);
			// Major is 0 and Minor 1; "Save Game" takes this preset type as its only input.
			MAJOR_MINOR_SAVE.DeclareValue("Major", 0, "Major");
			MAJOR_MINOR_SAVE.DeclareValue("Minor", 1, "Minor");

			TsPreset ANIM_STATE = env.DeclarePreset("Preset Values", "AnimationState", animStateType);
			// Animation states store strings: the stored value uses underscores where the display
			// name uses spaces, for example "idle alert" stores "idle_alert".
			ANIM_STATE.DeclareValue("idle alert", "idle_alert", "idle alert");
			ANIM_STATE.DeclareValue("idle calm", "idle_calm", "idle calm");
			ANIM_STATE.DeclareValue("idle cower", "idle_cower", "idle cower");

			TsPreset TELEPORT = env.DeclarePreset("Preset Values", "TeleportMethod", teleportMethodType);
			// Teleport methods 0 to 3; the three Teleport Actor ops take this as their method
			// input.
			TELEPORT.DeclareValue("Warp Teleport", 0, "Warp Teleport");
			TELEPORT.DeclareValue("Warp FAST", 1, "Warp FAST");
			TELEPORT.DeclareValue("Warp MEDIUM", 2, "Warp MEDIUM");
			TELEPORT.DeclareValue("Warp SLOW", 3, "Warp SLOW");

			TsPreset RUN_SPEED = env.DeclarePreset("Preset Values", "RunSpeedMethod", runSpeedMethodType);
			// Default is 5, not 0; 0 is Teleport Speed.
			RUN_SPEED.DeclareValue("Teleport Speed", 0, "Teleport Speed");
			RUN_SPEED.DeclareValue("Sprint Speed", 1, "Sprint Speed");
			RUN_SPEED.DeclareValue("Normal Speed", 2, "Normal Speed");
			RUN_SPEED.DeclareValue("Walk Speed", 3, "Walk Speed");
			RUN_SPEED.DeclareValue("Super Speed", 4, "Super Speed");
			RUN_SPEED.DeclareValue("Default", 5, "Default");

			TsPreset VULNTYPE = env.DeclarePreset("Preset Values", "VulnerabilityType", vulnerabilityTypeType);
			// Vulnerability types run contiguously from 0 to 19 and pair with the level preset
			// below in "Set Actor Vulnerability Level".
			VULNTYPE.DeclareValue("Normal", 0, "Normal");
			VULNTYPE.DeclareValue("Magic", 1, "Magic");
			VULNTYPE.DeclareValue("Repair", 2, "Repair");
			VULNTYPE.DeclareValue("Heal", 3, "Heal");
			VULNTYPE.DeclareValue("Insecticide", 4, "Insecticide");
			VULNTYPE.DeclareValue("Fire", 5, "Fire");
			VULNTYPE.DeclareValue("Death", 6, "Death");
			VULNTYPE.DeclareValue("Buff", 7, "Buff");
			VULNTYPE.DeclareValue("Debuff", 8, "Debuff");
			VULNTYPE.DeclareValue("Stun", 9, "Stun");
			VULNTYPE.DeclareValue("Crit", 10, "Crit");
			VULNTYPE.DeclareValue("PermaDeath", 11, "PermaDeath");
			VULNTYPE.DeclareValue("Bleed", 12, "Bleed");
			VULNTYPE.DeclareValue("ActionPoints", 13, "ActionPoints");
			VULNTYPE.DeclareValue("Movement", 14, "Movement");
			VULNTYPE.DeclareValue("Disarm", 15, "Disarm");
			VULNTYPE.DeclareValue("Poison", 16, "Poison");
			VULNTYPE.DeclareValue("Shock", 17, "Shock");
			VULNTYPE.DeclareValue("Drain", 18, "Drain");
			VULNTYPE.DeclareValue("Mental", 19, "Mental");

			TsPreset VULNLEVEL = env.DeclarePreset("Preset Values", "VulnerabilityLevel", vulnerabilityLevelType);
			// Default Vulnerable is 0 and Immune 1; Less, Normal and More Vulnerable follow as 2,
			// 3 and 4 in rising order.
			VULNLEVEL.DeclareValue("Default Vulnerable", 0, "Default Vulnerable");
			VULNLEVEL.DeclareValue("Immune", 1, "Immune");
			VULNLEVEL.DeclareValue("Less Vulnerable", 2, "Less Vulnerable");
			VULNLEVEL.DeclareValue("Normal Vulnerable", 3, "Normal Vulnerable");
			VULNLEVEL.DeclareValue("More Vulnerable", 4, "More Vulnerable");

			// The only preset declared under "Entitlement Values" rather than "Preset Values"; it
			// feeds "Get User Entitlement (string)".
			TsPreset ENTITLEMENT = env.DeclarePreset("Entitlement Values", "EntitlementType", entitlementType);
			ENTITLEMENT.DeclareValue("EarlyAccess", 0, "EarlyAccess");
			ENTITLEMENT.DeclareValue("DocWagon", 1, "DocWagon");
			ENTITLEMENT.DeclareValue("Special", 2, "Special");
			ENTITLEMENT.DeclareValue("Level", 3, "Level");
			ENTITLEMENT.DeclareValue("ID", 4, "ID");

			TsPreset POPUPTYPE = env.DeclarePreset("Preset Values", "PopupType", popupType);
			// Popup types 0 and 1; the three "Display ... In Popup" ops take this as their
			// popupType input.
			POPUPTYPE.DeclareValue("Generic", 0, "Generic");
			POPUPTYPE.DeclareValue("CenterImage", 1, "CenterImage");

			TsPreset METRICTYPE = env.DeclarePreset("Preset Values", "MetricType", metricType);
			// Metric types run contiguously from 0 to 22 and feed the three "Get Measurement" ops.
			METRICTYPE.DeclareValue("UserSaves", 0, "UserSaves");
			METRICTYPE.DeclareValue("MissionsComplete", 1, "MissionsComplete");
			METRICTYPE.DeclareValue("ElapsedTime", 2, "ElapsedTime");
			METRICTYPE.DeclareValue("MissionAttempts", 3, "MissionAttempts");
			METRICTYPE.DeclareValue("GoodCombatTime", 4, "GoodCombatTime");
			METRICTYPE.DeclareValue("GoodFriendlyTime", 5, "GoodFriendlyTime");
			METRICTYPE.DeclareValue("LostCombatTime", 6, "LostCombatTime");
			METRICTYPE.DeclareValue("LostFriendlyTime", 7, "LostFriendlyTime");
			METRICTYPE.DeclareValue("Rounds", 8, "Rounds");
			METRICTYPE.DeclareValue("Kills", 9, "Kills");
			METRICTYPE.DeclareValue("Deaths", 10, "Deaths");
			METRICTYPE.DeclareValue("DiceCount", 11, "DiceCount");
			METRICTYPE.DeclareValue("DiceSum", 12, "DiceSum");
			METRICTYPE.DeclareValue("DiceSuccess", 13, "DiceSuccess");
			METRICTYPE.DeclareValue("DamageSent", 14, "DamageSent");
			METRICTYPE.DeclareValue("DamageReceived", 15, "DamageReceived");
			METRICTYPE.DeclareValue("DamageMatrixSent", 16, "DamageMatrixSent");
			METRICTYPE.DeclareValue("DamageMatrixReceived", 17, "DamageMatrixReceived");
			METRICTYPE.DeclareValue("StunSent", 18, "StunSent");
			METRICTYPE.DeclareValue("StunReceived", 19, "StunReceived");
			METRICTYPE.DeclareValue("HealItem", 20, "HealItem");
			METRICTYPE.DeclareValue("HealSpell", 21, "HealSpell");
			METRICTYPE.DeclareValue("CheatsUsed", 22, "CheatsUsed");

			TsPreset STANCE = env.DeclarePreset("Preset Values", "StanceType", stanceType);
			// Stances run from Standing at 0 to Dying at 6; "Set Animation Stance" takes this as
			// its stance input.
			STANCE.DeclareValue("Standing", 0, "Standing");
			STANCE.DeclareValue("Crouch", 1, "Crouch");
			STANCE.DeclareValue("Decking", 2, "Decking");
			STANCE.DeclareValue("Rigging", 3, "Rigging");
			STANCE.DeclareValue("SpiritControl", 4, "SpiritControl");
			STANCE.DeclareValue("Downed", 5, "Downed");
			STANCE.DeclareValue("Dying", 6, "Dying");

			TsPreset DECL_SIMSCOPE = env.DeclarePreset("Preset Values", "SimGameScope", simGameScope);
			// Values come from casting the private enum, so a script value of Company arrives in
			// the handlers as 1 and matches case (int)SimGameScope.Company without any translation
			// table.
			DECL_SIMSCOPE.DeclareValue("Company", (int)SimGameScope.Company, "Company");
			DECL_SIMSCOPE.DeclareValue("Commander", (int)SimGameScope.Commander, "Commander");
			DECL_SIMSCOPE.DeclareValue("System", (int)SimGameScope.System, "System");
			DECL_SIMSCOPE.DeclareValue("Flashpoint", (int)SimGameScope.Flashpoint, "Flashpoint");

			TsPreset DECL_SIMADDREMOVE = env.DeclarePreset("Preset Values", "SimGameAddRemove", simGameAddRemove);
			// Add is 1 and Remove is -1. SetBattleTechTag adds only when the value is greater than
			// 0, so Remove, or any value of 0 or below, takes the removal branch.
			DECL_SIMADDREMOVE.DeclareValue("Add", 1, "Add");
			DECL_SIMADDREMOVE.DeclareValue("Remove", -1, "Remove");

			TsPreset DECL_SIMFADEVALUES = env.DeclarePreset("Preset Values", "SimGameFadeValues", simGameFadeValues);
			// FadeToBlack is 1 and FadeFromBlack -1; SetBattleTechConversationFade hands the
			// number unchanged to the conversation manager.
			DECL_SIMFADEVALUES.DeclareValue("FadeToBlack", 1, "FadeToBlack");
			DECL_SIMFADEVALUES.DeclareValue("FadeFromBlack", -1, "FadeFromBlack");

			// These two presets are fetched, not declared, so they must already exist in the
			// environment. They are then used in place of a type for the "op" and "comparison"
			// inputs below.
			TsPreset ARITH_OP_TYPES = env.GetPreset("Arithmetic Ops");
			TsPreset COMP_OP_TYPES = env.GetPreset("Comparison Ops");

			#endregion


			// DECLARE OPS //

			env.DeclareOp("ConditionFunction", "No Condition", boolType, NoConditionFunction);

			// The op variable is reused for every declaration that has inputs. DeclareInput calls
			// add inputs in sequence, and a handler reads them back in that order as inputs[0],
			// inputs[1] and so on. Reordering DeclareInput lines for an op with a real handler
			// changes which value each index holds. Ops with no inputs call DeclareOp without
			// keeping the result.
			TsOp op = null;

			#region Evaluation Ops

			// Condition ops return boolType and sit in the ConditionFunction category; their
			// inputs are other bool-valued expressions or values typed by the presets above.
			op = env.DeclareOp("ConditionFunction", "AND", boolType, NoConditionFunction);
			op.DeclareInput("cond1", boolType);
			op.DeclareInput("cond2", boolType);

			op = env.DeclareOp("ConditionFunction", "OR", boolType, NoConditionFunction);
			op.DeclareInput("cond1", boolType);
			op.DeclareInput("cond2", boolType);

			op = env.DeclareOp("ConditionFunction", "Comparison (Actor)", boolType, NoConditionFunction);
			op.DeclareInput("actorA", actorType);
			op.DeclareInput("isisnot", isornotType);
			op.DeclareInput("actorB", actorType);

			// Team-based inputs are always given as a FactionList name plus a SceneDimension, so
			// the same team name can refer to teams in different dimensions.
			op = env.DeclareOp("ConditionFunction", "Compare Actor Team", boolType, NoConditionFunction);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("isisnot", isornotType);
			op.DeclareInput("team", factionType);
			op.DeclareInput("dimName", sceneDimensionType);

			op = env.DeclareOp("ConditionFunction", "Compare Actor Race", boolType, NoConditionFunction);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("isisnot", isornotType);
			op.DeclareInput("team", raceType);

			op = env.DeclareOp("ConditionFunction", "Compare Actor Gender", boolType, NoConditionFunction);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("isisnot", isornotType);
			op.DeclareInput("team", genderType);

			// The Compare Actor/Team Attribute, Skill and Specialization ops are declared under
			// DataFunctions with an int return type, unlike the bool-returning Comparison ops
			// above. Each takes a BaseOrCurrent selector, the stat code, a comparison op from the
			// fetched preset and an int.
			op = env.DeclareOp("DataFunctions", "Compare Actor Attribute", intType, NoConditionFunction);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("baseorcurrent", baseType);
			op.DeclareInput("attribute", attributeType);
			op.DeclareInput("op", COMP_OP_TYPES);
			op.DeclareInput("b", intType);

			op = env.DeclareOp("DataFunctions", "Compare Actor Skill", intType, NoConditionFunction);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("baseorcurrent", baseType);
			op.DeclareInput("attribute", skillType);
			op.DeclareInput("op", COMP_OP_TYPES);
			op.DeclareInput("b", intType);

			op = env.DeclareOp("DataFunctions", "Compare Actor Specialization", intType, NoConditionFunction);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("baseorcurrent", baseType);
			op.DeclareInput("attribute", specializationType);
			op.DeclareInput("op", COMP_OP_TYPES);
			op.DeclareInput("b", intType);

			op = env.DeclareOp("DataFunctions", "Compare Team Attribute", intType, NoConditionFunction);
			op.DeclareInput("team", factionType);
			op.DeclareInput("dimName", sceneDimensionType);
			op.DeclareInput("baseorcurrent", baseType);
			op.DeclareInput("attribute", attributeType);
			op.DeclareInput("op", COMP_OP_TYPES);
			op.DeclareInput("b", intType);

			op = env.DeclareOp("DataFunctions", "Compare Team Skill", intType, NoConditionFunction);
			op.DeclareInput("team", factionType);
			op.DeclareInput("dimName", sceneDimensionType);
			op.DeclareInput("baseorcurrent", baseType);
			op.DeclareInput("attribute", skillType);
			op.DeclareInput("op", COMP_OP_TYPES);
			op.DeclareInput("b", intType);

			op = env.DeclareOp("DataFunctions", "Compare Team Specialization", intType, NoConditionFunction);
			op.DeclareInput("team", factionType);
			op.DeclareInput("dimName", sceneDimensionType);
			op.DeclareInput("baseorcurrent", baseType);
			op.DeclareInput("attribute", specializationType);
			op.DeclareInput("op", COMP_OP_TYPES);
			op.DeclareInput("b", intType);

			op = env.DeclareOp("ConditionFunction", "Compare Hire-able Actor Skill", boolType, NoConditionFunction);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("skill", skillType);
			op.DeclareInput("op", COMP_OP_TYPES);
			op.DeclareInput("value", intType);

			op = env.DeclareOp("ConditionFunction", "Compare Hire-able Has Cyberdeck", boolType, NoConditionFunction);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("comp", hasornotType);

			op = env.DeclareOp("ConditionFunction", "Compare Hire-able Actor Attribute", boolType, NoConditionFunction);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("attribute", attributeType);
			op.DeclareInput("op", COMP_OP_TYPES);
			op.DeclareInput("value", intType);

			op = env.DeclareOp("ConditionFunction", "Compare Hire-able Actor Tag", boolType, NoConditionFunction);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("comp", hasornotType);
			op.DeclareInput("tagName", tagType);

			op = env.DeclareOp("ConditionFunction", "Comparison (Prop)", boolType, NoConditionFunction);
			op.DeclareInput("propA", propType);
			op.DeclareInput("isisnot", isornotType);
			op.DeclareInput("propB", propType);

			op = env.DeclareOp("ConditionFunction", "Comparison (Skill)", boolType, NoConditionFunction);
			op.DeclareInput("skillA", skillType);
			op.DeclareInput("isisnot", isornotType);
			op.DeclareInput("skillB", skillType);

			op = env.DeclareOp("ConditionFunction", "Comparison (Attribute)", boolType, NoConditionFunction);
			op.DeclareInput("attributeA", attributeType);
			op.DeclareInput("isisnot", isornotType);
			op.DeclareInput("attributeB", attributeType);

			op = env.DeclareOp("ConditionFunction", "Comparison (Specialization)", boolType, NoConditionFunction);
			op.DeclareInput("specializationA", specializationType);
			op.DeclareInput("isisnot", isornotType);
			op.DeclareInput("specializationB", specializationType);

			op = env.DeclareOp("ConditionFunction", "Evaluate Actor Consciousness", boolType, NoConditionFunction);
			// ActorList inputs: handlers that read such an input through ToPilotList accept either
			// a PilotList or a single Pilot, which is wrapped into a one-element list.
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("isVal", isornotType);

			op = env.DeclareOp("ConditionFunction", "Evaluate Actor Cover", boolType, NoConditionFunction);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("isVal", isornotType);

			op = env.DeclareOp("ConditionFunction", "Evaluate Cover Between Actors", boolType, NoConditionFunction);
			op.DeclareInput("baseActor", actorType);
			op.DeclareInput("comparison", COMP_OP_TYPES);
			op.DeclareInput("coverAmount", coverType);
			op.DeclareInput("targetActor", actorListType);

			op = env.DeclareOp("ConditionFunction", "Evaluate Actor ThreatType to Actor", boolType, NoConditionFunction);
			op.DeclareInput("targetActor", actorListType);
			op.DeclareInput("isVal", isornotType);
			op.DeclareInput("threat", threatType);
			op.DeclareInput("baseActor", actorType);

			op = env.DeclareOp("ConditionFunction", "Evaluate Team Survival Percentage", boolType, NoConditionFunction);
			op.DeclareInput("comparison", COMP_OP_TYPES);
			op.DeclareInput("val", intType);
			op.DeclareInput("team", factionType);
			op.DeclareInput("dimName", sceneDimensionType);

			op = env.DeclareOp("ConditionFunction", "Evaluate Tagged Actor Survival Percentage", boolType, NoConditionFunction);
			op.DeclareInput("comparison", COMP_OP_TYPES);
			op.DeclareInput("val", intType);
			op.DeclareInput("tagName", tagType);

			op = env.DeclareOp("ConditionFunction", "Evaluate Tag for Actor", boolType, NoConditionFunction);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("comp", hasornotType);
			op.DeclareInput("tagName", tagType);

			// The first condition op with a working handler. Its input order (comp, then tagName)
			// is exactly the inputs[0] and inputs[1] that EvaluateTagForCommander reads; the
			// company and flashpoint ops below use the same order.
			op = env.DeclareOp("ConditionFunction", "Evaluate Tag for Commander", boolType, EvaluateTagForCommander);
			op.DeclareInput("comp", hasornotType);
			op.DeclareInput("tagName", tagType);

			op = env.DeclareOp("ConditionFunction", "Evaluate Tag for Company", boolType, EvaluateTagForCompany);
			op.DeclareInput("comp", hasornotType);
			op.DeclareInput("tagName", tagType);

			op = env.DeclareOp("ConditionFunction", "Evaluate Tag for Flashpoint", boolType, EvaluateTagForFlashpoint);
			op.DeclareInput("comp", hasornotType);
			op.DeclareInput("tagName", tagType);

			// Ownership uses the DoesOrDoesNot preset and a plain string ID, not the tag type;
			// EvaluateUserOwnsDLC reads them as inputs[0] and inputs[1].
			op = env.DeclareOp("ConditionFunction", "Evaluate User Owns DLC", boolType, EvaluateUserOwnsDLC);
			op.DeclareInput("comp", doesordoesntType);
			op.DeclareInput("dlcID", stringType);

			// A single IsOrIsNot input, read as inputs[0] by EvaluateUserInCareerMode.
			op = env.DeclareOp("ConditionFunction", "Evaluate User In Career Mode", boolType, EvaluateUserInCareerMode);
			op.DeclareInput("comp", isornotType);

			op = env.DeclareOp("ConditionFunction", "Evaluate Tag Pattern for Actor", boolType, NoConditionFunction);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("comp", hasornotType);
			op.DeclareInput("tagPattern", stringType);

			op = env.DeclareOp("ConditionFunction", "Evaluate Tag for Prop", boolType, NoConditionFunction);
			op.DeclareInput("prop", propType);
			op.DeclareInput("comp", hasornotType);
			op.DeclareInput("tagName", tagType);

			op = env.DeclareOp("ConditionFunction", "Evaluate Tag Pattern for Prop", boolType, NoConditionFunction);
			op.DeclareInput("prop", propType);
			op.DeclareInput("comp", hasornotType);
			op.DeclareInput("tagPattern", stringType);

			op = env.DeclareOp("ConditionFunction", "Evaluate If Actor Has Item", boolType, NoConditionFunction);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("comp", hasornotType);
			op.DeclareInput("itemName", itemDefType);

			op = env.DeclareOp("ConditionFunction", "Evaluate If Stash Has Item", boolType, NoConditionFunction);
			op.DeclareInput("comp", hasornotType);
			op.DeclareInput("itemName", itemDefType);

			op = env.DeclareOp("ConditionFunction", "Evaluate If Actor Has Item Holstered", boolType, NoConditionFunction);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("comp", hasornotType);

			op = env.DeclareOp("ConditionFunction", "Evaluate If Team Has Cyberdeck", boolType, NoConditionFunction);
			op.DeclareInput("team", factionType);
			op.DeclareInput("comp", hasornotType);
			op.DeclareInput("dimName", sceneDimensionType);

			op = env.DeclareOp("ConditionFunction", "Evaluate If Actor Has Temp Body", boolType, NoConditionFunction);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("comp", hasornotType);

			op = env.DeclareOp("ConditionFunction", "Evaluate If Actor Is Downed", boolType, NoConditionFunction);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("comp", isornotType);

			op = env.DeclareOp("ConditionFunction", "Evaluate If Actor is Inside Region", boolType, NoConditionFunction);
			op.DeclareInput("actors", actorListType);
			op.DeclareInput("comp", aroarenotType);
			op.DeclareInput("regionName", regionType);

			op = env.DeclareOp("ConditionFunction", "Evaluate Prop Is Closed Door", boolType, NoConditionFunction);
			op.DeclareInput("prop", propType);
			op.DeclareInput("isisnot", isornotType);

			op = env.DeclareOp("ConditionFunction", "Evaluate Turn Mode", boolType, NoConditionFunction);
			op.DeclareInput("turnmode", turnModeType);

			op = env.DeclareOp("ConditionFunction", "Evaluate Alarm State", boolType, NoConditionFunction);
			op.DeclareInput("alarmState", isornotType);

			op = env.DeclareOp("ConditionFunction", "Evaluate Goal", boolType, NoConditionFunction);
			op.DeclareInput("goalName", goalType);
			op.DeclareInput("goalStatus", goalStatusType);
			op.DeclareInput("isisnot", isornotType);

			op = env.DeclareOp("ConditionFunction", "Evaluate Nuyen", boolType, NoConditionFunction);
			op.DeclareInput("comparison", COMP_OP_TYPES);
			op.DeclareInput("val", intType);

			op = env.DeclareOp("ConditionFunction", "Goal Is Primary", boolType, NoConditionFunction);
			op.DeclareInput("goalName", goalType);
			op.DeclareInput("isisnot", isornotType);

			op = env.DeclareOp("ConditionFunction", "Actor Has Status Condition", boolType, NoConditionFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("hashasnot", hasornotType);
			op.DeclareInput("cond", conType);

			op = env.DeclareOp("ConditionFunction", "Actor Has Run Speed", boolType, NoConditionFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("hashasnot", hasornotType);
			op.DeclareInput("runspeed", runSpeedMethodType);

			op = env.DeclareOp("ConditionFunction", "Actor Is A Controlled Spirit Or Drone", boolType, NoConditionFunction);
			op.DeclareInput("actorName", actorType);
			op.DeclareInput("isisnot", isornotType);

			#endregion

			#region Effect Ops

			// Effect ops return voidType. Their handlers, including NoEffectFunction, return null
			// as the call's result.
			env.DeclareOp("EffectFunctions", "No Effect", voidType, NoEffectFunction);
			env.DeclareOp("EffectFunctions", "Retain Trigger", voidType, NoEffectFunction);

			op = env.DeclareOp("EffectFunctions", "Set Retain Trigger", voidType, NoEffectFunction);
			op.DeclareInput("enables", boolType);

			op = env.DeclareOp("EffectFunctions", "Set Retain Other Trigger", voidType, NoEffectFunction);
			op.DeclareInput("enables", boolType);
			op.DeclareInput("triggerVal", triggerType);

			op = env.DeclareOp("EffectFunctions", "Enable/Disable Trigger", voidType, NoEffectFunction);
			op.DeclareInput("enables", enabledType);
			op.DeclareInput("triggerVal", triggerType);

			// These trigger ops take no inputs, so they are declared without keeping the returned
			// op.
			env.DeclareOp("EffectFunctions", "Trigger: Wait Until Triggered Again", voidType, NoEffectFunction);
			env.DeclareOp("EffectFunctions", "Trigger: Wait for Motion", voidType, NoEffectFunction);
			env.DeclareOp("EffectFunctions", "Trigger: Wait for Triggers", voidType, NoEffectFunction);

			op = env.DeclareOp("EffectFunctions", "Trigger: Wait for Event", voidType, NoEffectFunction);
			op.DeclareInput("event", eventType);

			op = env.DeclareOp("EffectFunctions", "Trigger: Wait for Rounds", voidType, NoEffectFunction);
			op.DeclareInput("rounds", intType);
			op.DeclareInput("dimName", sceneDimensionType);

			// Run Alternate Trigger takes the trigger, then three yes/no inputs: two WithOrWithout
			// values around a WaitOrNot value. The "By Name" variant below keeps the same order
			// but takes the trigger's name as a string.
			op = env.DeclareOp("EffectFunctions", "Trigger: Run Alternate Trigger", voidType, NoEffectFunction);
			op.DeclareInput("triggerVal", triggerType);
			op.DeclareInput("withCondition", withoutType);
			op.DeclareInput("waitornot", waitType);
			op.DeclareInput("withArgs", withoutType);

			op = env.DeclareOp("EffectFunctions", "Trigger: Run Alternate Trigger By Name", voidType, NoEffectFunction);
			op.DeclareInput("altName", stringType);
			op.DeclareInput("withCondition", withoutType);
			op.DeclareInput("waitornot", waitType);
			op.DeclareInput("withArgs", withoutType);

			op = env.DeclareOp("EffectFunctions", "Set Region Enabled", voidType, NoEffectFunction);
			op.DeclareInput("enables", enabledType);
			op.DeclareInput("regionName", regionType);

			op = env.DeclareOp("EffectFunctions", "Set Region Visible", voidType, NoEffectFunction);
			op.DeclareInput("visible", enabledType);
			op.DeclareInput("regionName", regionType);

			// Colours throughout are four separate float inputs, r, g, b and a, declared in that
			// order before any target input.
			op = env.DeclareOp("EffectFunctions", "Set Region Color", voidType, NoEffectFunction);
			op.DeclareInput("r", floatType);
			op.DeclareInput("g", floatType);
			op.DeclareInput("b", floatType);
			op.DeclareInput("a", floatType);
			op.DeclareInput("regionName", regionType);

			op = env.DeclareOp("EffectFunctions", "Set Region Color and Visibility", voidType, NoEffectFunction);
			op.DeclareInput("visible", enabledType);
			op.DeclareInput("r", floatType);
			op.DeclareInput("g", floatType);
			op.DeclareInput("b", floatType);
			op.DeclareInput("a", floatType);
			op.DeclareInput("regionName", regionType);

			op = env.DeclareOp("EffectFunctions", "Open Named Scene", voidType, NoEffectFunction);
			op.DeclareInput("sceneName", stringType);

			op = env.DeclareOp("EffectFunctions", "Open Scene", voidType, NoEffectFunction);
			op.DeclareInput("sceneName", stringType);

			op = env.DeclareOp("EffectFunctions", "Open Starting Scene", voidType, NoEffectFunction);

			op = env.DeclareOp("EffectFunctions", "End Story With Epilogue", voidType, NoEffectFunction);
			op.DeclareInput("epilogue", stringType);

			op = env.DeclareOp("EffectFunctions", "Modify Constant", voidType, NoEffectFunction);
			op.DeclareInput("constant", stringType);
			op.DeclareInput("constantval", stringType);

			op = env.DeclareOp("EffectFunctions", "Modify Zoom Constraint", voidType, NoEffectFunction);
			op.DeclareInput("min", floatType);
			op.DeclareInput("max", floatType);

			op = env.DeclareOp("EffectFunctions", "Send Event", voidType, NoEffectFunction);
			op.DeclareInput("event", eventType);

			op = env.DeclareOp("EffectFunctions", "Send Event After Delay", voidType, NoEffectFunction);
			op.DeclareInput("event", eventType);
			op.DeclareInput("delay", floatType);

			op = env.DeclareOp("EffectFunctions", "Send Achievement Event", voidType, NoEffectFunction);
			op.DeclareInput("text", stringType);

			op = env.DeclareOp("EffectFunctions", "Set Alarm State", voidType, NoEffectFunction);
			op.DeclareInput("state", boolType);
			

			op = env.DeclareOp("EffectFunctions", "Modify Dimension Heat", voidType, NoEffectFunction);
			op.DeclareInput("dimension", sceneDimensionType);
			op.DeclareInput("amount", floatType);


			op = env.DeclareOp("EffectFunctions", "Add Tag to Actor", voidType, NoEffectFunction);
			op.DeclareInput("tagName", tagType);
			op.DeclareInput("actor", actorListType);

			op = env.DeclareOp("EffectFunctions", "Remove Tag from Actor", voidType, NoEffectFunction);
			op.DeclareInput("tagName", tagType);
			op.DeclareInput("actor", actorListType);

			op = env.DeclareOp("EffectFunctions", "Add Tag to Prop", voidType, NoEffectFunction);
			op.DeclareInput("tagName", tagType);
			op.DeclareInput("actor", actorType);

			op = env.DeclareOp("EffectFunctions", "Remove Tag from Prop", voidType, NoEffectFunction);
			op.DeclareInput("tagName", tagType);
			op.DeclareInput("actor", actorType);


			op = env.DeclareOp("EffectFunctions", "Add Item to Actor", voidType, NoEffectFunction);
			op.DeclareInput("itemName", itemDefType);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("notify", withoutType);
			
			op = env.DeclareOp("EffectFunctions", "Add Item to Team", voidType, NoEffectFunction);
			op.DeclareInput("itemName", itemDefType);
			op.DeclareInput("targetTeam", factionType);
			op.DeclareInput("notify", withoutType);
			op.DeclareInput("dimName", sceneDimensionType);

			op = env.DeclareOp("EffectFunctions", "Add Item to Stash", voidType, NoEffectFunction);
			op.DeclareInput("itemName", itemDefType);
			op.DeclareInput("notify", withoutType);

			op = env.DeclareOp("EffectFunctions", "Remove Item from Actor", voidType, NoEffectFunction);
			op.DeclareInput("itemName", itemDefType);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("notify", withoutType);
			
			op = env.DeclareOp("EffectFunctions", "Remove Item from Actor by Skill", voidType, NoEffectFunction);
			op.DeclareInput("skill", skillType);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("notify", withoutType);
			
			op = env.DeclareOp("EffectFunctions", "Remove Item from Actor by Item Type", voidType, NoEffectFunction);
			op.DeclareInput("itemType", itemtypeType);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("notify", withoutType);
			
			op = env.DeclareOp("EffectFunctions", "Remove Item from Team", voidType, NoEffectFunction);
			op.DeclareInput("itemName", itemDefType);
			op.DeclareInput("targetTeam", factionType);
			op.DeclareInput("notify", withoutType);
			op.DeclareInput("dimName", sceneDimensionType);

			op = env.DeclareOp("EffectFunctions", "Remove Item from Stash", voidType, NoEffectFunction);
			op.DeclareInput("itemName", itemDefType);
			op.DeclareInput("notify", withoutType);

			op = env.DeclareOp("EffectFunctions", "Stash Item from Actor", voidType, NoEffectFunction);
			op.DeclareInput("itemName", itemDefType);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("notify", withoutType);

			op = env.DeclareOp("EffectFunctions", "Stash All Items from Actor", voidType, NoEffectFunction);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("notify", withoutType);

			op = env.DeclareOp("EffectFunctions", "Stash Item from Actor By Item Type", voidType, NoEffectFunction);
			op.DeclareInput("itemType", itemtypeType);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("notify", withoutType);

			op = env.DeclareOp("EffectFunctions", "Select Item on Actor", voidType, NoEffectFunction);
			op.DeclareInput("itemName", itemDefType);
			op.DeclareInput("actor", actorListType);

			op = env.DeclareOp("EffectFunctions", "Set Item AI priority weight", voidType, NoEffectFunction);
			op.DeclareInput("actors", actorListType);
			op.DeclareInput("itemName", itemDefType);
			op.DeclareInput("weight", intType);

			env.DeclareOp("EffectFunctions", "Show Help Screen Popup", voidType, NoEffectFunction);

			op = env.DeclareOp("EffectFunctions", "Set Goal Status", voidType, NoEffectFunction);
			op.DeclareInput("goalName", goalType);
			op.DeclareInput("goalStatus", goalStatusType);
			op.DeclareInput("notify", withoutType);

			op = env.DeclareOp("EffectFunctions", "Add Nuyen", voidType, NoEffectFunction);
			op.DeclareInput("amount", intType);

			op = env.DeclareOp("EffectFunctions", "Remove Nuyen", voidType, NoEffectFunction);
			op.DeclareInput("amount", intType);

			op = env.DeclareOp("EffectFunctions", "Force-Use Interactable Object (Basic)", voidType, NoEffectFunction);
			op.DeclareInput("objectName", intobjType);

			op = env.DeclareOp("EffectFunctions", "Force-Use Interactable Object (with Actor)", voidType, NoEffectFunction);
			op.DeclareInput("objectName", intobjType);
			op.DeclareInput("actor", actorType);

			op = env.DeclareOp("EffectFunctions", "Enable/Disable Interactable Object", voidType, NoEffectFunction);
			op.DeclareInput("enables", enabledType);
			op.DeclareInput("objectName", intobjType);

			op = env.DeclareOp("EffectFunctions", "Set Hack Status On Matrix Node Object", voidType, NoEffectFunction);
			op.DeclareInput("hacked", hackindType);
			op.DeclareInput("objectName", intobjType);

			op = env.DeclareOp("EffectFunctions", "Set Hack Status On Dummy Matrix Label", voidType, NoEffectFunction);
			op.DeclareInput("hacked", hackindType);
			op.DeclareInput("objectName", intobjType);

			op = env.DeclareOp("EffectFunctions", "Enable/Disable Hack Indicator On Matrix Node Object", voidType, NoEffectFunction);
			op.DeclareInput("enables", enabledType);
			op.DeclareInput("objectName", intobjType);

			// Set Variable ops take a CustomProperty-typed variable first and the new value
			// second. Their handlers convert the first input with ToTsVariant, update the variant
			// and copy the value into a company stat named by the variant's reference.
			op = env.DeclareOp("EffectFunctions", "Set Variable (int)", voidType, SetVariableInt);
			op.DeclareInput("intVar", customType);
			op.DeclareInput("val", intType);

			op = env.DeclareOp("EffectFunctions", "Set Variable (bool)", voidType, SetVariableBool);
			op.DeclareInput("boolVar", customType);
			op.DeclareInput("val", intType);

			op = env.DeclareOp("EffectFunctions", "Set Variable (float)", voidType, SetVariableFloat);
			op.DeclareInput("floatVar", customType);
			op.DeclareInput("val", floatType);

			op = env.DeclareOp("EffectFunctions", "Set Variable (string)", voidType, SetVariableString);
			op.DeclareInput("stringVar", customType);
			op.DeclareInput("val", stringType);

			// Add To Variable ops follow the same variable-then-value order; AddToInt and
			// AddToFloat add the second input to the variant and write the sum to the company
			// stat.
			op = env.DeclareOp("Math", "Add To Variable (int)", intType, AddToInt);
			op.DeclareInput("a", customType);
			op.DeclareInput("b", intType);

			op = env.DeclareOp("Math", "Add To Variable (float)", floatType, AddToFloat);
			op.DeclareInput("a", customType);
			op.DeclareInput("b", floatType);

			op = env.DeclareOp("EffectFunctions", "Attach Region to Actor", voidType, NoEffectFunction);
			op.DeclareInput("regionName", regionType);
			op.DeclareInput("actorName", actorType);

			op = env.DeclareOp("EffectFunctions", "Detach Region", voidType, NoEffectFunction);
			op.DeclareInput("regionName", regionType);

			op = env.DeclareOp("EffectFunctions", "Adjust Region Size", voidType, NoEffectFunction);
			op.DeclareInput("regionName", regionType);
			op.DeclareInput("width", intType);
			op.DeclareInput("depth", intType);

			op = env.DeclareOp("EffectFunctions", "Move Region to Point", voidType, NoEffectFunction);
			op.DeclareInput("regionName", regionType);
			op.DeclareInput("destination", pointType);

			op = env.DeclareOp("EffectFunctions", "Change Actor Team", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("orderTarget", factionType);
			op.DeclareInput("dimName", sceneDimensionType);

			op = env.DeclareOp("EffectFunctions", "Change Actor Attack Style", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("orderTarget", attackStyleType);

			op = env.DeclareOp("EffectFunctions", "Change Actor Control", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("playerai", persoaiType);


			op = env.DeclareOp("EffectFunctions", "Set Team Alliance", voidType, NoEffectFunction);
			op.DeclareInput("baseTeam", factionType);
			op.DeclareInput("affiliation", allianceType);
			op.DeclareInput("targetTeam", factionType);
			op.DeclareInput("dimName", sceneDimensionType);


			op = env.DeclareOp("EffectFunctions", "Attack Actor With Weapon", voidType, NoEffectFunction);
			op.DeclareInput("attacker", actorListType);
			op.DeclareInput("target", actorType);

			op = env.DeclareOp("EffectFunctions", "Reload Weapon", voidType, NoEffectFunction);
			op.DeclareInput("attacker", actorListType);

			op = env.DeclareOp("EffectFunctions", "Enter/Exit Cover", voidType, NoEffectFunction);
			op.DeclareInput("attacker", actorListType);
			op.DeclareInput("enterexit", enterOrExitType);


			op = env.DeclareOp("EffectFunctions", "Order Actor to Patrol", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("orderTarget", patrolRouteType);
			op.DeclareInput("withwithout", withoutType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Face Direction", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("facing", facingType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Face Point", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("facingPoint", pointType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Move To (Point)", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("orderTarget", pointType);
			op.DeclareInput("facing", facingType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Move To (Actor)", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("orderTarget", actorType);
			op.DeclareInput("facing", facingType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Move To (Prop)", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("orderTarget", propType);
			op.DeclareInput("facing", facingType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Move To (Region)", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("orderTarget", regionType);
			op.DeclareInput("facing", facingType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Move To (ThreatType)", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("orderTarget", threatType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Move To (Start Position)", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("facing", facingType);

			op = env.DeclareOp("EffectFunctions", "Set Actor Behavior", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("behavior", aiAttitudeType);

			op = env.DeclareOp("EffectFunctions", "Set Actor AI Script", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("text", stringType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Protect (Point)", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("orderTarget", pointType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Protect (Actor)", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("orderTarget", actorType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Protect (Prop)", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("orderTarget", propType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Protect (Team)", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("orderTarget", factionType);
			op.DeclareInput("dimName", sceneDimensionType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Protect (Region)", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("orderTarget", regionType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Protect (ThreatType)", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("orderTarget", threatType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Seek And Destroy (Team)", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorType);
			op.DeclareInput("orderTarget", factionType);
			op.DeclareInput("dimName", sceneDimensionType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Seek And Destroy (ThreatType)", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("orderTarget", threatType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Hunt And Destroy (Team)", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorType);
			op.DeclareInput("orderTarget", factionType);
			op.DeclareInput("dimName", sceneDimensionType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Hunt And Destroy (ThreatType)", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("orderTarget", threatType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to become a Non-Combatant", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Set Target Preference", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("orderTarget", targetPrefType);
			
			op = env.DeclareOp("EffectFunctions", "Order Actor to Set Priority Target", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("orderTarget", actorType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Clear ThreatList", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Interact with Object", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("orderTarget", intobjType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Communicate", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("text", stringType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Call for help", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);

			op = env.DeclareOp("EffectFunctions", "Order Actor to Flee", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);

			op = env.DeclareOp("EffectFunctions", "Enforce Actor Current Orders", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);
			op.DeclareInput("enabled", enabledType);

			op = env.DeclareOp("EffectFunctions", "Clear Actor Orders", voidType, NoEffectFunction);
			op.DeclareInput("actorName", actorListType);

			op = env.DeclareOp("EffectFunctions", "Set Waypoint on Point", voidType, NoEffectFunction);
			op.DeclareInput("style", priorsecType);
			op.DeclareInput("target", pointType);

			op = env.DeclareOp("EffectFunctions", "Clear Waypoint from Point", voidType, NoEffectFunction);
			op.DeclareInput("target", pointType);

			op = env.DeclareOp("EffectFunctions", "Set Waypoint on Actor", voidType, NoEffectFunction);
			op.DeclareInput("style", priorsecType);
			op.DeclareInput("target", actorType);

			op = env.DeclareOp("EffectFunctions", "Clear Waypoint from Actor", voidType, NoEffectFunction);
			op.DeclareInput("target", actorType);

			op = env.DeclareOp("EffectFunctions", "Set Waypoint on Prop", voidType, NoEffectFunction);
			op.DeclareInput("style", priorsecType);
			op.DeclareInput("target", propType);

			op = env.DeclareOp("EffectFunctions", "Clear Waypoint from Prop", voidType, NoEffectFunction);
			op.DeclareInput("target", propType);

			op = env.DeclareOp("EffectFunctions", "Clear All Waypoints", voidType, NoEffectFunction);


			// The text display ops share one input sequence after the target: style, text, four
			// colour channels, then display time, fade time and delay time, all floats.
			op = env.DeclareOp("EffectFunctions", "Display Text over Actor", voidType, NoEffectFunction);
			op.DeclareInput("target", actorType);
			op.DeclareInput("style", textDisplayStyleType);
			op.DeclareInput("text", stringType);
			op.DeclareInput("r", floatType);
			op.DeclareInput("g", floatType);
			op.DeclareInput("b", floatType);
			op.DeclareInput("a", floatType);
			op.DeclareInput("time", floatType);
			op.DeclareInput("fadeTime", floatType);
			op.DeclareInput("delayTime", floatType);

			op = env.DeclareOp("EffectFunctions", "Display Text over Prop", voidType, NoEffectFunction);
			op.DeclareInput("target", propType);
			op.DeclareInput("style", textDisplayStyleType);
			op.DeclareInput("text", stringType);
			op.DeclareInput("r", floatType);
			op.DeclareInput("g", floatType);
			op.DeclareInput("b", floatType);
			op.DeclareInput("a", floatType);
			op.DeclareInput("time", floatType);
			op.DeclareInput("fadeTime", floatType);
			op.DeclareInput("delayTime", floatType);

			op = env.DeclareOp("EffectFunctions", "Display Text over Point", voidType, NoEffectFunction);
			op.DeclareInput("target", pointType);
			op.DeclareInput("style", textDisplayStyleType);
			op.DeclareInput("text", stringType);
			op.DeclareInput("r", floatType);
			op.DeclareInput("g", floatType);
			op.DeclareInput("b", floatType);
			op.DeclareInput("a", floatType);
			op.DeclareInput("time", floatType);
			op.DeclareInput("fadeTime", floatType);
			op.DeclareInput("delayTime", floatType);

			// The screen-position variant drops the target and inserts x and y between the text
			// and the colour channels.
			op = env.DeclareOp("EffectFunctions", "Display Text at Screen Position", voidType, NoEffectFunction);
			op.DeclareInput("style", textDisplayStyleType);
			op.DeclareInput("text", stringType);
			op.DeclareInput("x", floatType);
			op.DeclareInput("y", floatType);
			op.DeclareInput("r", floatType);
			op.DeclareInput("g", floatType);
			op.DeclareInput("b", floatType);
			op.DeclareInput("a", floatType);
			op.DeclareInput("time", floatType);
			op.DeclareInput("fadeTime", floatType);
			op.DeclareInput("delayTime", floatType);


			op = env.DeclareOp("EffectFunctions", "Set Screen Label", voidType, NoEffectFunction);
			op.DeclareInput("name", stringType);
			op.DeclareInput("text", stringType);

			op = env.DeclareOp("EffectFunctions", "Set Screen Label Progress Bar (int)", voidType, NoEffectFunction);
			op.DeclareInput("name", stringType);
			op.DeclareInput("text", stringType);
			op.DeclareInput("x", intType);
			op.DeclareInput("y", intType);

			op = env.DeclareOp("EffectFunctions", "Remove Screen Label", voidType, NoEffectFunction);
			op.DeclareInput("name", stringType);


			op = env.DeclareOp("EffectFunctions", "Play Animation", voidType, NoEffectFunction);
			op.DeclareInput("target", actorType);
			op.DeclareInput("text", stringType);

			op = env.DeclareOp("EffectFunctions", "Play Animation From Manifest", voidType, NoEffectFunction);
			op.DeclareInput("target", actorType);
			op.DeclareInput("anim", animType);

			op = env.DeclareOp("EffectFunctions", "Play Animation From Type", voidType, NoEffectFunction);
			op.DeclareInput("target", actorType);
			op.DeclareInput("anim", animTypeType);

			op = env.DeclareOp("EffectFunctions", "Set Animation State Of Actor To Animation Modifier", voidType, NoEffectFunction);
			op.DeclareInput("animState", animStateType);
			op.DeclareInput("target", actorType);
			op.DeclareInput("animMod", animModifierType);

			op = env.DeclareOp("DataFunctions", "Set Animation Stance", intType, NoEffectFunction);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("stance", stanceType);


			op = env.DeclareOp("EffectFunctions", "Set Camera Post Process Effect", voidType, SetCameraPostProcessEffect);
			op.DeclareInput("effect", intType);
			
			op = env.DeclareOp("EffectFunctions", "Apply Camera Shake", voidType, ApplyCameraShake);
			op.DeclareInput("intensity", floatType);
			op.DeclareInput("time", floatType);

			op = env.DeclareOp("EffectFunctions", "Apply Camera Zoom", voidType, NoEffectFunction);
			op.DeclareInput("factor", floatType);

			op = env.DeclareOp("EffectFunctions", "Teleport Camera To Point", voidType, TeleportCameraToPosition);
			op.DeclareInput("point", pointType);

			op = env.DeclareOp("EffectFunctions", "Teleport Camera To Actor", voidType, TeleportCameraToPlayer);
			op.DeclareInput("actor", actorType);

			op = env.DeclareOp("EffectFunctions", "Fade Camera Out", voidType, FadeCameraOut);
			op.DeclareInput("time", floatType);
			op.DeclareInput("delay", floatType);

			op = env.DeclareOp("EffectFunctions", "Fade Camera In", voidType, FadeCameraIn);
			op.DeclareInput("time", floatType);
			op.DeclareInput("delay", floatType);

			op = env.DeclareOp("EffectFunctions", "Add Camera Point of Interest (Actors)", voidType, NoEffectFunction);
			op.DeclareInput("target", actorListType);
			op.DeclareInput("time", floatType);

			op = env.DeclareOp("EffectFunctions", "Add Camera Point of Interest (Point)", voidType, NoEffectFunction);
			op.DeclareInput("target", pointType);
			op.DeclareInput("time", floatType);

			op = env.DeclareOp("EffectFunctions", "Remove Camera Point of Interest (Actors)", voidType, NoEffectFunction);
			op.DeclareInput("target", actorListType);

			op = env.DeclareOp("EffectFunctions", "Remove Camera Point of Interest (Point)", voidType, NoEffectFunction);
			op.DeclareInput("target", pointType);

			env.DeclareOp("EffectFunctions", "Clear Camera Points of Interest", voidType, NoEffectFunction);


			op = env.DeclareOp("EffectFunctions", "Spawn Prop", voidType, NoEffectFunction);
			op.DeclareInput("prop", propType);
			op.DeclareInput("pos", pointType);

			op = env.DeclareOp("EffectFunctions", "Clone Prop", voidType, NoEffectFunction);
			op.DeclareInput("prop", propType);
			op.DeclareInput("pos", pointType);

			op = env.DeclareOp("EffectFunctions", "Delete Prop", voidType, NoEffectFunction);
			op.DeclareInput("prop", propType);

			op = env.DeclareOp("EffectFunctions", "Delete Props by Tag", voidType, NoEffectFunction);
			op.DeclareInput("tagName", tagType);
			op.DeclareInput("radius", floatType);
			op.DeclareInput("center", pointType);

			op = env.DeclareOp("EffectFunctions", "Set Prop Visible", voidType, NoEffectFunction);
			op.DeclareInput("prop", propType);
			op.DeclareInput("enables", boolType);
			op.DeclareInput("includeInteractions", doesordoesntType);

			op = env.DeclareOp("EffectFunctions", "Set Prop Visible by Tag", voidType, NoEffectFunction);
			op.DeclareInput("tagName", tagType);
			op.DeclareInput("enables", boolType);
			op.DeclareInput("radius", floatType);
			op.DeclareInput("center", pointType);
			op.DeclareInput("includeInteractions", doesordoesntType);
			
			op = env.DeclareOp("EffectFunctions", "Move Prop", voidType, NoEffectFunction);
			op.DeclareInput("prop", propType);
			op.DeclareInput("pos", pointType);

			op = env.DeclareOp("EffectFunctions", "Set Prop Velocity", voidType, NoEffectFunction);
			op.DeclareInput("prop", propType);
			op.DeclareInput("pos", pointType);

			op = env.DeclareOp("EffectFunctions", "Move Prop with Speed", voidType, NoEffectFunction);
			op.DeclareInput("prop", propType);
			op.DeclareInput("pos", pointType);
			op.DeclareInput("speed", floatType);

			op = env.DeclareOp("EffectFunctions", "Light Transition", voidType, NoEffectFunction);
			op.DeclareInput("prop", propType);
			op.DeclareInput("script", stringType);


			op = env.DeclareOp("EffectFunctions", "Activate Actor Spawner", voidType, NoEffectFunction);
			op.DeclareInput("unspawnedActor", actorRefType);
			op.DeclareInput("withwithout", withoutType);

			op = env.DeclareOp("EffectFunctions", "Activate Actor Spawner By Tag", voidType, NoEffectFunction);
			op.DeclareInput("tagName", tagType);
			op.DeclareInput("withwithout", withoutType);

			op = env.DeclareOp("EffectFunctions", "Spawn Actor", voidType, NoEffectFunction);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("pos", pointType);

			op = env.DeclareOp("EffectFunctions", "Clone Actor", voidType, NoEffectFunction);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("pos", pointType);

			op = env.DeclareOp("EffectFunctions", "Detain Actor", voidType, NoEffectFunction);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("method", detainType);

			op = env.DeclareOp("EffectFunctions", "Kill Actor", voidType, NoEffectFunction);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("method", deathType);
			op.DeclareInput("facing", facingType);
			op.DeclareInput("withcritfx", withoutType);

			op = env.DeclareOp("EffectFunctions", "Kill Actor Followers", voidType, NoEffectFunction);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("method", deathType);
			op.DeclareInput("withdrones", withoutType);
			op.DeclareInput("withindep", withoutType);

			op = env.DeclareOp("EffectFunctions", "Teleport Actor", voidType, NoEffectFunction);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("pos", pointType);
			op.DeclareInput("facing", facingType);
			op.DeclareInput("method", teleportMethodType);

			op = env.DeclareOp("EffectFunctions", "Teleport Actor near Actor", voidType, NoEffectFunction);
			op.DeclareInput("actor0", actorListType);
			op.DeclareInput("radius", intType);
			op.DeclareInput("actor1", actorType);
			op.DeclareInput("facing", facingType);
			op.DeclareInput("method", teleportMethodType);

			op = env.DeclareOp("EffectFunctions", "Teleport Actor near Point", voidType, NoEffectFunction);
			op.DeclareInput("actor0", actorListType);
			op.DeclareInput("radius", intType);
			op.DeclareInput("pos", pointType);
			op.DeclareInput("facing", facingType);
			op.DeclareInput("method", teleportMethodType);

			op = env.DeclareOp("EffectFunctions", "Play FX at Point", voidType, NoEffectFunction);
			op.DeclareInput("scriptName", stringType);
			op.DeclareInput("pos", pointType);

			op = env.DeclareOp("EffectFunctions", "Remove FX at Point", voidType, NoEffectFunction);
			op.DeclareInput("scriptName", stringType);
			op.DeclareInput("pos", pointType);

			op = env.DeclareOp("EffectFunctions", "Play FX on Actor", voidType, NoEffectFunction);
			op.DeclareInput("scriptName", stringType);
			op.DeclareInput("target", actorListType);

			op = env.DeclareOp("EffectFunctions", "Remove FX From Actor", voidType, NoEffectFunction);
			op.DeclareInput("scriptName", stringType);
			op.DeclareInput("target", actorListType);

			op = env.DeclareOp("EffectFunctions", "Play FX at Point With Target Point", voidType, NoEffectFunction);
			op.DeclareInput("scriptName", stringType);
			op.DeclareInput("pos", pointType);
			op.DeclareInput("target", pointType);

			op = env.DeclareOp("EffectFunctions", "Play FX at Point With Target Actor", voidType, NoEffectFunction);
			op.DeclareInput("scriptName", stringType);
			op.DeclareInput("pos", pointType);
			op.DeclareInput("target", actorListType);

			op = env.DeclareOp("EffectFunctions", "Cause Damage", voidType, NoEffectFunction);
			op.DeclareInput("actors", actorListType);
			op.DeclareInput("damage", intType);
			op.DeclareInput("hporap", hporapType);
			op.DeclareInput("withwithout", withoutType);

			op = env.DeclareOp("EffectFunctions", "Cause Damage Over Time", voidType, NoEffectFunction);
			op.DeclareInput("actors", actorListType);
			op.DeclareInput("damage", intType);
			op.DeclareInput("hporap", hporapType);
			op.DeclareInput("rounds", intType);

			op = env.DeclareOp("EffectFunctions", "Heal Actor", voidType, NoEffectFunction);
			op.DeclareInput("actors", actorListType);
			op.DeclareInput("damage", intType);
			op.DeclareInput("hporap", hporapType);
			op.DeclareInput("withwithout", withoutType);

			op = env.DeclareOp("EffectFunctions", "Heal Actor Over Time", voidType, NoEffectFunction);
			op.DeclareInput("actors", actorListType);
			op.DeclareInput("damage", intType);
			op.DeclareInput("hporap", hporapType);
			op.DeclareInput("rounds", intType);

			op = env.DeclareOp("EffectFunctions", "Revive Actor", voidType, NoEffectFunction);
			op.DeclareInput("actors", actorListType);
			op.DeclareInput("percent", intType);
			op.DeclareInput("withwithout", withoutType);

			op = env.DeclareOp("EffectFunctions", "Set Actor Run Speed", voidType, NoEffectFunction);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("method", runSpeedMethodType);

			op = env.DeclareOp("EffectFunctions", "Set Actor Wander Range", voidType, NoEffectFunction);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("amount", intType);

			op = env.DeclareOp("EffectFunctions", "Set Actor In Passive Mode", voidType, NoEffectFunction);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("isisnot", isornotType);

			op = env.DeclareOp("EffectFunctions", "Set Actor Ignored by Camera", voidType, NoEffectFunction);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("isisnot", isornotType);

			op = env.DeclareOp("EffectFunctions", "Set Actor Ignored by AI", voidType, NoEffectFunction);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("isisnot", isornotType);

			op = env.DeclareOp("EffectFunctions", "Set Actor Floaties", voidType, NoEffectFunction);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("hashasnot", hasornotType);

			op = env.DeclareOp("EffectFunctions", "Set Actor Revivable", voidType, NoEffectFunction);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("isisnot", isornotType);

			op = env.DeclareOp("EffectFunctions", "Set Actor Uninjurable", voidType, NoEffectFunction);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("isisnot", isornotType);

			op = env.DeclareOp("EffectFunctions", "Set Actor Unkillable", voidType, NoEffectFunction);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("isisnot", isornotType);

			op = env.DeclareOp("EffectFunctions", "Set Actor Vulnerability", voidType, NoEffectFunction);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("isisnot", isornotType);
			op.DeclareInput("vuln", vulnerabilityTypeType);

			op = env.DeclareOp("EffectFunctions", "Set Actor Vulnerability Level", voidType, NoEffectFunction);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("level", vulnerabilityLevelType);
			op.DeclareInput("vuln", vulnerabilityTypeType);

			op = env.DeclareOp("EffectFunctions", "Set Actor Dead Body Persists", voidType, NoEffectFunction);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("isisnot", isornotType);
			
			op = env.DeclareOp("EffectFunctions", "Set Actor Display Name", voidType, NoEffectFunction);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("displayName", stringType);
			
			op = env.DeclareOp("EffectFunctions", "Apply Condition Status Effect to Actor", voidType, NoEffectFunction);
			op.DeclareInput("actors", actorListType);
			op.DeclareInput("cond", conType);
			op.DeclareInput("effectName", stringType);
			op.DeclareInput("buffType", buffDebuffType);
			op.DeclareInput("rounds", intType);

			op = env.DeclareOp("EffectFunctions", "Apply Attribute Status Effect to Actor", voidType, NoEffectFunction);
			op.DeclareInput("actors", actorListType);
			op.DeclareInput("amount", intType);
			op.DeclareInput("cond", attributeType);
			op.DeclareInput("effectName", stringType);
			op.DeclareInput("buffType", buffDebuffType);
			op.DeclareInput("rounds", intType);

			op = env.DeclareOp("EffectFunctions", "Apply Skill Status Effect to Actor", voidType, NoEffectFunction);
			op.DeclareInput("actors", actorListType);
			op.DeclareInput("amount", intType);
			op.DeclareInput("cond", skillType);
			op.DeclareInput("effectName", stringType);
			op.DeclareInput("buffType", buffDebuffType);
			op.DeclareInput("rounds", intType);

			op = env.DeclareOp("EffectFunctions", "Apply Specialization Status Effect to Actor", voidType, NoEffectFunction);
			op.DeclareInput("actors", actorListType);
			op.DeclareInput("amount", intType);
			op.DeclareInput("cond", specializationType);
			op.DeclareInput("effectName", stringType);
			op.DeclareInput("buffType", buffDebuffType);
			op.DeclareInput("rounds", intType);

			op = env.DeclareOp("EffectFunctions", "Remove Status Effect from Actor", voidType, NoEffectFunction);
			op.DeclareInput("actors", actorListType);
			op.DeclareInput("effectName", stringType);

			op = env.DeclareOp("EffectFunctions", "Remove All Status Effects from Actor", voidType, NoEffectFunction);
			op.DeclareInput("actors", actorListType);
			op.DeclareInput("withEffects", withoutType);
			op.DeclareInput("withBuffs", withoutType);

			op = env.DeclareOp("EffectFunctions", "Set Actor Base Attribute", voidType, NoEffectFunction);
			op.DeclareInput("actors", actorListType);
			op.DeclareInput("amount", intType);
			op.DeclareInput("stat", attributeType);

			op = env.DeclareOp("EffectFunctions", "Set Actor Base Skill", voidType, NoEffectFunction);
			op.DeclareInput("actors", actorListType);
			op.DeclareInput("amount", intType);
			op.DeclareInput("stat", skillType);

			op = env.DeclareOp("EffectFunctions", "Set Actor Base Specialization", voidType, NoEffectFunction);
			op.DeclareInput("actors", actorListType);
			op.DeclareInput("amount", intType);
			op.DeclareInput("stat", specializationType);

			op = env.DeclareOp("EffectFunctions", "Add Actor AP", voidType, NoEffectFunction);
			op.DeclareInput("actors", actorListType);
			op.DeclareInput("amount", intType);

			op = env.DeclareOp("EffectFunctions", "Add Actor Karma", voidType, NoEffectFunction);
			op.DeclareInput("actors", actorListType);
			op.DeclareInput("amount", intType);

			op = env.DeclareOp("EffectFunctions", "Start Conversation", voidType, NoEffectFunction);
			op.DeclareInput("conversationName", conversationType);
			op.DeclareInput("target", actorType);
			op.DeclareInput("turnToFace", withoutType);

			op = env.DeclareOp("EffectFunctions", "Start Conversation Between Actors", voidType, NoEffectFunction);
			op.DeclareInput("conversationName", conversationType);
			op.DeclareInput("player", actorType);
			op.DeclareInput("target", actorType);
			op.DeclareInput("turnToFace", withoutType);

			op = env.DeclareOp("EffectFunctions", "Assign Conversation to Actor", voidType, NoEffectFunction);
			op.DeclareInput("conversationName", conversationType);
			op.DeclareInput("player", actorType);
			op.DeclareInput("withwithout", withoutType);
			op.DeclareInput("enabled", enabledType);

			env.DeclareOp("EffectFunctions", "End Current Actor Turn", voidType, NoEffectFunction);
			env.DeclareOp("EffectFunctions", "End Current Team Round", voidType, NoEffectFunction);

			op = env.DeclareOp("EffectFunctions", "Enable/Disable Manual Turn Mode", voidType, NoEffectFunction);
			op.DeclareInput("enable", enabledType);

			op = env.DeclareOp("EffectFunctions", "Enable/Disable Line of Sight Turn Mode", voidType, NoEffectFunction);
			op.DeclareInput("enable", enabledType);

			op = env.DeclareOp("EffectFunctions", "Isolated Team Turn", voidType, NoEffectFunction);
			op.DeclareInput("team", factionType);
			op.DeclareInput("dimension", sceneDimensionType);
			op.DeclareInput("rounds", intType);
			
			op = env.DeclareOp("EffectFunctions", "Interrupt Team's Movement", voidType, NoEffectFunction);
			op.DeclareInput("team", factionType);
			op.DeclareInput("dimension", sceneDimensionType);
			op.DeclareInput("withorwithout", withoutType);

			op = env.DeclareOp("EffectFunctions", "Enable/Disable Team's Turn", voidType, NoEffectFunction);
			op.DeclareInput("team", factionType);
			op.DeclareInput("enable", enabledType);
			op.DeclareInput("dimension", sceneDimensionType);
			
			op = env.DeclareOp("EffectFunctions", "Suspend Team's Turn", voidType, NoEffectFunction);
			op.DeclareInput("team", factionType);
			op.DeclareInput("rounds", intType);
			op.DeclareInput("dimension", sceneDimensionType);

			// Sound and music inputs take values of the Sound and Music types; the matching Get
			// Map Item ops return those values as plain name strings.
			op = env.DeclareOp("EffectFunctions", "Play Sound", voidType, PlaySound);
			op.DeclareInput("soundName", soundType);
			op.DeclareInput("volume", floatType);
			op.DeclareInput("looping", boolType);

			op = env.DeclareOp("EffectFunctions", "Play Music", voidType, PlayMusic);
			op.DeclareInput("musicName", musicType);
			op.DeclareInput("volume", floatType);
			op.DeclareInput("looping", boolType);

			op = env.DeclareOp("EffectFunctions", "Stop Sound", voidType, StopSound);
			op.DeclareInput("soundName", soundType);

			env.DeclareOp("EffectFunctions", "Stop Music", voidType, StopMusic);


			env.DeclareOp("EffectFunctions", "Open Character Creation Screen", voidType, NoEffectFunction);

			env.DeclareOp("EffectFunctions", "Open Hiring Screen", voidType, NoEffectFunction);
			op = env.DeclareOp("EffectFunctions", "Open Hiring Screen and Open Scene", voidType, NoEffectFunction);
			op.DeclareInput("sceneName", stringType);
			op.DeclareInput("confirmationText", stringType);

			env.DeclareOp("EffectFunctions", "Open Equip Screen", voidType, NoEffectFunction);
			op = env.DeclareOp("EffectFunctions", "Open Store Screen From Actor", voidType, NoEffectFunction);
			op.DeclareInput("actor", actorType);
			op = env.DeclareOp("EffectFunctions", "Open Cyberware Screen From Actor", voidType, NoEffectFunction);
			op.DeclareInput("actor", actorType);

			op = env.DeclareOp("EffectFunctions", "Save Game", voidType, SaveGame);
			op.DeclareInput("majorSaveType", majorMinorSaveType);

			env.DeclareOp("EffectFunctions", "Autosave Game", voidType, AutosaveGame);

			env.DeclareOp("EffectFunctions", "Load Game", voidType, NoEffectFunction);

			op = env.DeclareOp("EffectFunctions", "Set Ambient Light Color", voidType, NoEffectFunction);
			op.DeclareInput("r", floatType);
			op.DeclareInput("g", floatType);
			op.DeclareInput("b", floatType);
			op.DeclareInput("a", floatType);
			op.DeclareInput("seconds", floatType);
			op.DeclareInput("region", cameraRegionType);

			op = env.DeclareOp("EffectFunctions", "Set Directional Light Color", voidType, NoEffectFunction);
			op.DeclareInput("r", floatType);
			op.DeclareInput("g", floatType);
			op.DeclareInput("b", floatType);
			op.DeclareInput("a", floatType);
			op.DeclareInput("x", floatType);
			op.DeclareInput("y", floatType);
			op.DeclareInput("z", floatType);
			op.DeclareInput("seconds", floatType);
			op.DeclareInput("region", cameraRegionType);

			op = env.DeclareOp("EffectFunctions", "Set Environmental Effect Amount", voidType, NoEffectFunction);
			op.DeclareInput("fxName", stringType);
			op.DeclareInput("amount", intType);

			op = env.DeclareOp("EffectFunctions", "Set Spotlight", voidType, NoEffectFunction);
			op.DeclareInput("isisnot", isornotType);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("r", floatType);
			op.DeclareInput("g", floatType);
			op.DeclareInput("b", floatType);
			op.DeclareInput("a", floatType);

			op = env.DeclareOp("EffectFunctions", "Set Floating Effect", voidType, NoEffectFunction);
			op.DeclareInput("isisnot", isornotType);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("r", floatType);
			op.DeclareInput("g", floatType);
			op.DeclareInput("b", floatType);
			op.DeclareInput("a", floatType);

			op = env.DeclareOp("EffectFunctions", "Display Image In Popup", voidType, DisplayImageInPopup);
			op.DeclareInput("imageName", imageFileNameType);
			op.DeclareInput("popupType", popupType);
			op.DeclareInput("title", stringType);

			op = env.DeclareOp("EffectFunctions", "Display Image With Caption In Popup", voidType, DisplayImageWithCaptionInPopup);
			op.DeclareInput("imageName", imageFileNameType);
			op.DeclareInput("caption", stringType);
			op.DeclareInput("popupType", popupType);
			op.DeclareInput("title", stringType);

			op = env.DeclareOp("EffectFunctions", "Display Text In Popup", voidType, DisplayTextInPopup);
			op.DeclareInput("caption", stringType);
			op.DeclareInput("popupType", popupType);
			op.DeclareInput("title", stringType);

			op = env.DeclareOp("EffectFunctions", "Clear Persistent Dead Bodies", voidType, NoEffectFunction);
			op.DeclareInput("regionName", regionType);

			op = env.DeclareOp("EffectFunctions", "Set Actor Independence", voidType, NoEffectFunction);
			op.DeclareInput("actor0", actorListType);
			op.DeclareInput("isisnot", isornotType);

			op = env.DeclareOp("EffectFunctions", "Set Actor Body Prefab", voidType, NoEffectFunction);
			op.DeclareInput("actor0", actorListType);
			op.DeclareInput("actorRef", actorRefType);

			op = env.DeclareOp("EffectFunctions", "Revert Actor Body Prefab", voidType, NoEffectFunction);
			op.DeclareInput("actor0", actorListType);

			// SIMSTATE

			op = env.DeclareOp("EffectFunctions", "Set BattleTech String", voidType, SetBattleTechString);
			// The sim-state ops read scope from inputs[0], the stat name from inputs[1] and the
			// value from inputs[2], so these three DeclareInput lines fix those indexes.
			op.DeclareInput("scope", simGameScope);
			op.DeclareInput("param", stringType);
			op.DeclareInput("value", stringType);

			op = env.DeclareOp("EffectFunctions", "Add BattleTech Float", voidType, AddBattleTechFloat);
			op.DeclareInput("scope", simGameScope);
			op.DeclareInput("param", stringType);
			op.DeclareInput("value", floatType);

			op = env.DeclareOp("EffectFunctions", "Add BattleTech Int", voidType, AddBattleTechInt);
			op.DeclareInput("scope", simGameScope);
			op.DeclareInput("param", stringType);
			op.DeclareInput("value", intType);

			// Here the add/remove flag comes first and the scope second, unlike the stat ops
			// above; SetBattleTechTag reads inputs[0] as the flag and inputs[1] as the scope.
			op = env.DeclareOp("EffectFunctions", "Set BattleTech Tag", voidType, SetBattleTechTag);
			op.DeclareInput("addRemove", simGameAddRemove);
			op.DeclareInput("scope", simGameScope);
			op.DeclareInput("tag", stringType);

			op = env.DeclareOp("EffectFunctions", "Play BattleTech Audio Event", voidType, PlayBattleTechAudioEvent);
			op.DeclareInput("eventName", stringType);

			op = env.DeclareOp("EffectFunctions", "Set BattleTech Viewscreen Image", voidType, SetBattleTechViewscreenImage);
			op.DeclareInput("imageName", stringType);

			// Takes one SimGameFadeValues input, 1 or -1, which SetBattleTechConversationFade
			// forwards as an int.
			op = env.DeclareOp("EffectFunctions", "Set BattleTech Fade", voidType, SetBattleTechConversationFade);
			op.DeclareInput("fadeIn", simGameFadeValues);

			op = env.DeclareOp("EffectFunctions", "Set BattleTech Camera Lock", voidType, SetBattleTechConversationCameraLock);
			op.DeclareInput("target", stringType);

			#endregion


			#region Data Ops
			// Data ops below are bound either to fallback handlers, which return null, false or 0
			// for their return type, or to the working handlers further down.
			env.DeclareOp("DataFunctions", "Nothing Selected", voidType, NothingSelectedFunction);
			op = env.DeclareOp("DataFunctions", "Current General Round", intType, FailedIntCheck);
			op.DeclareInput("dimName", sceneDimensionType);

			op = env.DeclareOp("DataFunctions", "Current Battle Round", intType, FailedIntCheck);
			op.DeclareInput("dimName", sceneDimensionType);

			env.DeclareOp("DataFunctions", "Active Alarm Count", intType, FailedIntCheck);

			op = env.DeclareOp("DataFunctions", "Trigger Execution Count", intType, FailedIntCheck);
			op.DeclareInput("triggerVal", triggerType);

			op = env.DeclareOp("DataFunctions", "Get Region Enabled", boolType, FailedBoolCheck);
			op.DeclareInput("regionName", regionType);

			op = env.DeclareOp("DataFunctions", "Prop Can Be Interacted With", boolType, FailedBoolCheck);
			op.DeclareInput("object", intobjType);
			op.DeclareInput("isisnot", isornotType);


			op = env.DeclareOp("DataFunctions", "Get Percentage of Team Living or Dead", floatType, FailedIntCheck);
			op.DeclareInput("team", factionType);
			op.DeclareInput("deadoralive", deadType);
			op.DeclareInput("dimName", sceneDimensionType);

			op = env.DeclareOp("DataFunctions", "Get Count of Alive Actors", floatType, FailedIntCheck);
			op.DeclareInput("actors", actorListType);

			op = env.DeclareOp("DataFunctions", "Get Actor Health Percentage", floatType, FailedIntCheck);
			op.DeclareInput("actor", actorType);

			op = env.DeclareOp("DataFunctions", "Actor is Player Controlled", boolType, FailedBoolCheck);
			op.DeclareInput("actor", actorListType);
			op.DeclareInput("isisnot", isornotType);

			op = env.DeclareOp("DataFunctions", "Ammo for Weapon", intType, FailedIntCheck);
			op.DeclareInput("baseorcurrent", baseType);
			op.DeclareInput("actor", actorType);

			op = env.DeclareOp("DataFunctions", "Ammo Percentage for Weapon", floatType, FailedIntCheck);
			op.DeclareInput("actor", actorType);


			op = env.DeclareOp("DataFunctions", "Get Actor Karma Level", intType, FailedIntCheck);
			op.DeclareInput("actor", actorType);

			op = env.DeclareOp("DataFunctions", "Get Actor Unspent Karma", intType, FailedIntCheck);
			op.DeclareInput("actor", actorType);

			op = env.DeclareOp("DataFunctions", "Get Actor Attribute", intType, FailedIntCheck);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("baseorcurrent", baseType);
			op.DeclareInput("attribute", attributeType);

			op = env.DeclareOp("DataFunctions", "Get Actor Skill", intType, FailedIntCheck);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("baseorcurrent", baseType);
			op.DeclareInput("skill", skillType);

			op = env.DeclareOp("DataFunctions", "Get Actor Specialization", intType, FailedIntCheck);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("baseorcurrent", baseType);
			op.DeclareInput("spec", specializationType);

			op = env.DeclareOp("DataFunctions", "Get Random Actor on Team", actorType, NothingSelectedFunction);
			op.DeclareInput("team", factionType);
			op.DeclareInput("dimName", sceneDimensionType);

			op = env.DeclareOp("DataFunctions", "Get Actor's Persona", actorType, NothingSelectedFunction);
			op.DeclareInput("actor", actorType);

			op = env.DeclareOp("DataFunctions", "Get Persona's Host", actorType, NothingSelectedFunction);
			op.DeclareInput("actor", actorType);

			op = env.DeclareOp("DataFunctions", "Get Tile Distance To Actor", intType, FailedIntCheck);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("actor", actorType);

			op = env.DeclareOp("DataFunctions", "Actor is a Persona", boolType, FailedBoolCheck);
			op.DeclareInput("Actor", actorType);
			op.DeclareInput("isisnot", isornotType);

			op = env.DeclareOp("DataFunctions", "Actor is Jacked in", boolType, FailedBoolCheck);
			op.DeclareInput("Actor", actorType);
			op.DeclareInput("isisnot", isornotType);

			op = env.DeclareOp("DataFunctions", "Actor is Jacked in to Matrix Dimension", boolType, FailedBoolCheck);
			op.DeclareInput("Actor", actorType);
			op.DeclareInput("isisnot", isornotType);
			op.DeclareInput("dimension", sceneDimensionType);

			op = env.DeclareOp("DataFunctions", "Get Actor's Matrix Prop", propType, NothingSelectedFunction);
			op.DeclareInput("actor", actorType);


			op = env.DeclareOp("DataFunctions", "Get Random Actor within Area", actorType, NothingSelectedFunction);
			op.DeclareInput("area", areaType);

			op = env.DeclareOp("DataFunctions", "Get Random ThreatType of Actor within Area", actorType, NothingSelectedFunction);
			op.DeclareInput("threat", threatType);
			op.DeclareInput("baseActor", actorType);
			op.DeclareInput("area", areaType);

			env.DeclareOp("DataFunctions", "Active Actor", actorType, NothingSelectedFunction);

			op = env.DeclareOp("DataFunctions", "Last Attacker of Actor", actorType, NothingSelectedFunction);
			op.DeclareInput("baseActor", actorType);

			// Get Actor ID, Get Actor Name and Get Actor From ID share the string "null" as their
			// "no actor" marker, so the ID of a missing actor fed back into Get Actor From ID
			// yields null instead of a lookup.
			op = env.DeclareOp("DataFunctions", "Get Actor ID", stringType, GetActorID);
			op.DeclareInput("actor", actorType);

			op = env.DeclareOp("DataFunctions", "Get Actor Name", stringType, GetActorName);
			op.DeclareInput("actor", actorType);

			op = env.DeclareOp("DataFunctions", "Get Actor From ID", actorType, GetActorFromID);
			op.DeclareInput("id", stringType);

			env.DeclareOp("DataFunctions", "Triggering Actor", actorType, NothingSelectedFunction);
			env.DeclareOp("DataFunctions", "Triggering Target Actor", actorType, NothingSelectedFunction);

			env.DeclareOp("DataFunctions", "Triggering Target Point", pointType, NothingSelectedFunction);

			env.DeclareOp("DataFunctions", "Triggering Prop", propType, NothingSelectedFunction);
			env.DeclareOp("DataFunctions", "Triggering Target Prop", propType, NothingSelectedFunction);


			env.DeclareOp("DataFunctions", "Triggering Item", itemDefType, NothingSelectedFunction);

			op = env.DeclareOp("DataFunctions", "Get Item ID", stringType, NothingSelectedFunction);
			op.DeclareInput("item", itemDefType);

			op = env.DeclareOp("DataFunctions", "Get Item Skill", skillType, NothingSelectedFunction);
			op.DeclareInput("item", itemDefType);

			op = env.DeclareOp("DataFunctions", "Get Item Attribute", attributeType, NothingSelectedFunction);
			op.DeclareInput("item", itemDefType);

			op = env.DeclareOp("DataFunctions", "Get Item Specialization", specializationType, NothingSelectedFunction);
			op.DeclareInput("item", itemDefType);

			op = env.DeclareOp("DataFunctions", "Get Item Type", itemtypeType, NothingSelectedFunction);
			op.DeclareInput("item", itemDefType);


			env.DeclareOp("DataFunctions", "Last Created Prop", propType, NothingSelectedFunction);
			env.DeclareOp("DataFunctions", "Last Created Actor", actorType, NothingSelectedFunction);
			env.DeclareOp("DataFunctions", "Last Created Persona", actorType, NothingSelectedFunction);

			env.DeclareOp("DataFunctions", "Last Teleported Actor", actorType, NothingSelectedFunction);
			env.DeclareOp("DataFunctions", "Last Teleported Persona", actorType, NothingSelectedFunction);

			op = env.DeclareOp("DataFunctions", "Actor's Current Target", actorType, NothingSelectedFunction);
			op.DeclareInput("actor", actorType);

			env.DeclareOp("DataFunctions", "Nothing Actor", actorType, GetNothing);
			env.DeclareOp("DataFunctions", "Everywhere", pointType, NothingSelectedFunction);


			env.DeclareOp("DataFunctions", "Player Team", factionType, NothingSelectedFunction);
			env.DeclareOp("DataFunctions", "Active Team", factionType, NothingSelectedFunction);

			op = env.DeclareOp("DataFunctions", "Team of Actor", factionType, NothingSelectedFunction);
			op.DeclareInput("actor", actorType);

			env.DeclareOp("DataFunctions", "Triggering Region", regionType, NothingSelectedFunction);


			op = env.DeclareOp("DataFunctions", "Current Location of Actor", pointType, NothingSelectedFunction);
			op.DeclareInput("actor", actorType);

			op = env.DeclareOp("DataFunctions", "Current Rotation of Actor", intType, NothingSelectedFunction);
			op.DeclareInput("actor", actorType);

			op = env.DeclareOp("DataFunctions", "Current Location of Prop", pointType, NothingSelectedFunction);
			op.DeclareInput("prop", propType);

			// The operator sits between the two points, so PointArithmetic reads the points from
			// inputs[0] and inputs[2] and the operator code from inputs[1].
			op = env.DeclareOp("DataFunctions", "Arithmetic (Point)", pointType, PointArithmetic);
			op.DeclareInput("p0", pointType);
			op.DeclareInput("op", ARITH_OP_TYPES);
			op.DeclareInput("p1", pointType);

			// The component selector uses the VectorComponent preset, whose X, Y and Z values 0 to
			// 2 are the cases the component handlers switch on.
			op = env.DeclareOp("DataFunctions", "Point Component (int)", intType, GetPointComponentInt);
			op.DeclareInput("p0", pointType);
			op.DeclareInput("op", vectorType);

			op = env.DeclareOp("DataFunctions", "Point Component (float)", floatType, GetPointComponentFloat);
			op.DeclareInput("p0", pointType);
			op.DeclareInput("op", vectorType);

			op = env.DeclareOp("DataFunctions", "Point Sqr Magnitude (float)", floatType, NothingSelectedFunction);
			op.DeclareInput("p0", pointType);

			op = env.DeclareOp("DataFunctions", "Specified Point (3D)", pointType, NothingSelectedFunction);
			op.DeclareInput("xVal", floatType);
			op.DeclareInput("yVal", floatType);
			op.DeclareInput("zVal", floatType);

			op = env.DeclareOp("DataFunctions", "Specified Point (2D)", pointType, NothingSelectedFunction);
			op.DeclareInput("xVal", floatType);
			op.DeclareInput("zVal", floatType);

			op = env.DeclareOp("DataFunctions", "Get Offset Point", pointType, NothingSelectedFunction);
			op.DeclareInput("basePoint", pointType);
			op.DeclareInput("offsetPoint", pointType);

			op = env.DeclareOp("DataFunctions", "Center of Region", pointType, NothingSelectedFunction);
			op.DeclareInput("regionName", regionType);

			op = env.DeclareOp("DataFunctions", "Get Random Point Within Region", pointType, NothingSelectedFunction);
			op.DeclareInput("regionName", regionType);

			op = env.DeclareOp("DataFunctions", "Get Point Within Region Toward Direction", pointType, NothingSelectedFunction);
			op.DeclareInput("regionName", regionType);
			op.DeclareInput("regionDirection", facingType);

			op = env.DeclareOp("DataFunctions", "Nearest Tagged Actor to Actor", actorType, NothingSelectedFunction);
			op.DeclareInput("tagName", tagType);
			op.DeclareInput("actor", actorType);

			op = env.DeclareOp("DataFunctions", "Nearest Tagged Actor to Prop", actorType, NothingSelectedFunction);
			op.DeclareInput("tagName", tagType);
			op.DeclareInput("prop", propType);

			op = env.DeclareOp("DataFunctions", "Nearest Tagged Prop to Actor", propType, NothingSelectedFunction);
			op.DeclareInput("tagName", tagType);
			op.DeclareInput("actor", actorType);

			op = env.DeclareOp("DataFunctions", "Nearest Tagged Prop to Prop", propType, NothingSelectedFunction);
			op.DeclareInput("tagName", tagType);
			op.DeclareInput("prop", propType);


			env.DeclareOp("DataFunctions", "Area: Entire Map", areaType, NothingSelectedFunction);

			op = env.DeclareOp("DataFunctions", "Area: Region", areaType, NothingSelectedFunction);
			op.DeclareInput("region", regionType);

			op = env.DeclareOp("DataFunctions", "Area: Radius Arount Point", areaType, NothingSelectedFunction);
			op.DeclareInput("radius", intType);
			op.DeclareInput("point", pointType);


			// The AllOrAny input is last for All Actors, With Tag, With Tag Pattern and Specific
			// Actor, but first for Except Some, Which Overlap and Including Some; each handler
			// reads the index that matches its own op.
			op = env.DeclareOp("DataFunctions", "All Actors", actorListType, GetActorListAllActors);
			op.DeclareInput("allorany", allOrAnyType);

			op = env.DeclareOp("DataFunctions", "All Actors With Tag", actorListType, GetActorListAllActorsWithTag);
			op.DeclareInput("tag", tagType);
			op.DeclareInput("allorany", allOrAnyType);

			op = env.DeclareOp("DataFunctions", "All Actors With Tag Pattern", actorListType, GetActorListAllActorsWithTagPattern);
			op.DeclareInput("tagPattern", stringType);
			op.DeclareInput("allorany", allOrAnyType);

			op = env.DeclareOp("DataFunctions", "All Actors on Team", actorListType, NothingSelectedFunction);
			op.DeclareInput("cam", factionType);
			op.DeclareInput("allorany", allOrAnyType);
			op.DeclareInput("dimName", sceneDimensionType);

			op = env.DeclareOp("DataFunctions", "All Actors on Team With Independence", actorListType, NothingSelectedFunction);
			op.DeclareInput("cam", factionType);
			op.DeclareInput("allorany", allOrAnyType);
			op.DeclareInput("dimName", sceneDimensionType);

			op = env.DeclareOp("DataFunctions", "All Actors Within Area", actorListType, NothingSelectedFunction);
			op.DeclareInput("area", areaType);
			op.DeclareInput("allorany", allOrAnyType);

			// The set ops take two ActorList inputs after the AllOrAny flag. Their handlers keep
			// the order of baseList and filter it by, or extend it with, the second list.
			op = env.DeclareOp("DataFunctions", "All Actors Except Some", actorListType, GetActorListExceptSome);
			op.DeclareInput("allorany", allOrAnyType);
			op.DeclareInput("baseList", actorListType);
			op.DeclareInput("exclude", actorListType);

			op = env.DeclareOp("DataFunctions", "All Actors Which Overlap", actorListType, GetActorListWhichOverlap);
			op.DeclareInput("allorany", allOrAnyType);
			op.DeclareInput("baseList", actorListType);
			op.DeclareInput("overlap", actorListType);

			op = env.DeclareOp("DataFunctions", "All Actors Including Some", actorListType, GetActorListIncludingSome);
			op.DeclareInput("allorany", allOrAnyType);
			op.DeclareInput("baseList", actorListType);
			op.DeclareInput("moreList", actorListType);

			op = env.DeclareOp("DataFunctions", "All Actors on Team of Race", actorListType, NothingSelectedFunction);
			op.DeclareInput("cam", factionType);
			op.DeclareInput("allorany", allOrAnyType);
			op.DeclareInput("dimName", sceneDimensionType);
			op.DeclareInput("raceName", raceType);

			op = env.DeclareOp("DataFunctions", "All ThreatTypes of Actor", actorListType, NothingSelectedFunction);
			op.DeclareInput("threat", threatType);
			op.DeclareInput("baseActor", actorType);
			op.DeclareInput("allorany", allOrAnyType);

			op = env.DeclareOp("DataFunctions", "All ThreatTypes of Actor in Area", actorListType, NothingSelectedFunction);
			op.DeclareInput("threat", threatType);
			op.DeclareInput("baseActor", actorType);
			op.DeclareInput("area", areaType);
			op.DeclareInput("allorany", allOrAnyType);

			// Wraps one Actor into an ActorList so that single actors can be passed where a list
			// is expected.
			op = env.DeclareOp("DataFunctions", "Specific Actor", actorListType, GetActorListSpecificActor);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("allorany", allOrAnyType);

			// Converts a string into the tag type; the result is still the same string.
			op = env.DeclareOp("DataFunctions", "Tag From String", tagType, GetTagFromString);
			op.DeclareInput("str", stringType);

			op = env.DeclareOp("DataFunctions", "Get Measurement Overall", intType, FailedIntCheck);
			op.DeclareInput("mtype", metricType);

			op = env.DeclareOp("DataFunctions", "Get Measurement for Current Level", intType, FailedIntCheck);
			op.DeclareInput("mtype", metricType);

			op = env.DeclareOp("DataFunctions", "Get Measurement for Player", intType, FailedIntCheck);
			op.DeclareInput("actor", actorType);
			op.DeclareInput("mtype", metricType);
			#endregion

			#region Value Getters

			// Value getters sit in their own category and take a string index or name; the four
			// typed "Get Variable" ops share that single-input shape.
			op = env.DeclareOp("ValueGetterFunctions", "Get Variable (int)", intType, GetVariableInt);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Variable (float)", floatType, GetVariableFloat);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Variable (bool)", boolType, GetVariableBool);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Variable (string)", stringType, GetVariableString);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Topic Variable (int)", intType, GetTopicVariableInt);
			op.DeclareInput("topicName", stringType);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Topic Variable (float)", floatType, GetTopicVariableFloat);
			op.DeclareInput("topicName", stringType);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Topic Variable (bool)", boolType, GetTopicVariableBool);
			op.DeclareInput("topicName", stringType);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Topic Variable (string)", stringType, GetTopicVariableString);
			op.DeclareInput("topicName", stringType);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Story Variable (int)", intType, GetStoryVariableInt);
			op.DeclareInput("storyName", stringType);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Story Variable (float)", floatType, GetStoryVariableFloat);
			op.DeclareInput("storyName", stringType);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Story Variable (bool)", boolType, GetStoryVariableBool);
			op.DeclareInput("storyName", stringType);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Story Variable (string)", stringType, GetStoryVariableString);
			op.DeclareInput("storyName", stringType);
			op.DeclareInput("index", stringType);

			// Previous Story Variable ops return the intermediate PreviousStoryVariable type
			// rather than a primitive; a Dependent op unwraps it and supplies a typed default.
			op = env.DeclareOp("ValueGetterFunctions", "Get Previous Story Variable (int)", prevStoryVarType, GetPreviousStoryVariableInt);
			op.DeclareInput("storyName", stringType);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Previous Story Variable (float)", prevStoryVarType, GetPreviousStoryVariableFloat);
			op.DeclareInput("storyName", stringType);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Previous Story Variable (bool)", prevStoryVarType, GetPreviousStoryVariableBool);
			op.DeclareInput("storyName", stringType);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Previous Story Variable (string)", prevStoryVarType, GetPreviousStoryVariableString);
			op.DeclareInput("storyName", stringType);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Dependent Story Variable (int)", intType, GetDependentStoryVariableInt);
			op.DeclareInput("val", prevStoryVarType);
			op.DeclareInput("default", intType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Dependent Story Variable (float)", floatType, GetDependentStoryVariableFloat);
			op.DeclareInput("val", prevStoryVarType);
			op.DeclareInput("default", floatType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Dependent Story Variable (bool)", boolType, GetDependentStoryVariableBool);
			op.DeclareInput("val", prevStoryVarType);
			op.DeclareInput("default", boolType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Dependent Story Variable (string)", stringType, GetDependentStoryVariableString);
			op.DeclareInput("val", prevStoryVarType);
			op.DeclareInput("default", stringType);

			// Get Map Item ops map a name or index to an object of the declared return type; the
			// CameraRegion variant below reuses GetMapItemRegion with a different return type.
			op = env.DeclareOp("ValueGetterFunctions", "Get Map Item (Actor)", actorType, GetMapItemActor);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Map Item (Actor Reference)", actorRefType, GetMapItemActorReference);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Map Item (Player)", actorType, GetMapItemPlayer);
			op.DeclareInput("index", intType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Map Item (Trigger)", triggerType, GetMapItemTrigger);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Map Item (Prop)", propType, GetMapItemProp);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Map Item (Scene)", stringType, GetMapItemScene);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Map Item (SceneDimension)", propType, GetMapItemSceneDimension);
			op.DeclareInput("index", stringType);
			
			op = env.DeclareOp("ValueGetterFunctions", "Get Map Item (InteractableObject)", propType, GetMapItemInteractableObject);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Map Item (Region)", regionType, GetMapItemRegion);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Map Item (CameraRegion)", cameraRegionType, GetMapItemRegion);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Map Item (PatrolRoute)", patrolRouteType, GetMapItemPatrolRoute);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Map Item (Event)", eventType, GetMapItemEvent);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Map Item (Item)", itemDefType, GetMapItemItem);
			op.DeclareInput("itemName", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Map Item (Conversation)", conversationType, GetMapItemConversation);
			op.DeclareInput("itemName", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Map Item (SenseTagList)", tagType, GetMapItemSenseTagList);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Map Item (Goal)", goalType, GetMapItemGoal);
			op.DeclareInput("index", stringType);

			// Sound and Music take a bundle name and an index, but their handlers return only the
			// second input as the name string.
			op = env.DeclareOp("ValueGetterFunctions", "Get Map Item (Sound)", stringType, GetMapItemSound);
			op.DeclareInput("bundleName", stringType);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Map Item (Music)", stringType, GetMapItemMusic);
			op.DeclareInput("bundleName", stringType);
			op.DeclareInput("index", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Map Item (AnimationModifiers)", stringType, GetMapItemAnimationModifiers);
			op.DeclareInput("animName", stringType);
			op.DeclareInput("animMod", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Map Item (Animation)", stringType, GetMapItemAnimation);
			op.DeclareInput("animName", stringType);

			// AnimationType takes a bundle group and an animation name, which
			// GetMapItemAnimationType joins with a colon.
			op = env.DeclareOp("ValueGetterFunctions", "Get Map Item (AnimationType)", stringType, GetMapItemAnimationType);
			op.DeclareInput("bundleGroup", stringType);
			op.DeclareInput("animName", stringType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Map Item (ImageFileName)", stringType, GetMapItemImageFileName);
			op.DeclareInput("fileName", stringType);
			
			// Preset value getters take the preset name as a string and an int index, and return
			// whatever the named preset's getValue gives for that index; the int, float and string
			// variants run identical code.
			op = env.DeclareOp("ValueGetterFunctions", "Get Preset Value (int)", intType, GetPresetValueInt);
			op.DeclareInput("typeName", stringType);
			op.DeclareInput("index", intType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Preset Value (float)", floatType, GetPresetValueFloat);
			op.DeclareInput("typeName", stringType);
			op.DeclareInput("index", intType);

			op = env.DeclareOp("ValueGetterFunctions", "Get Preset Value (string)", stringType, GetPresetValueString);
			op.DeclareInput("typeName", stringType);
			op.DeclareInput("index", intType);

			// Reads a user entitlement selected by the EntitlementType preset and returns a
			// string.
			op = env.DeclareOp("DataFunctions", "Get User Entitlement (string)", stringType, GetUserEntitlement);
			op.DeclareInput("pref", entitlementType);

			#endregion
		}

		/**
		* CONVERSION HELPER METHODS
		*/

		public static Vector3 ToPoint(TsEnvironment env, object val)
		{
			// Every To* helper runs env.Eval on the raw input before testing its C# type, so the
			// type test sees the evaluated value rather than the raw input.
			val = env.Eval(val);
			// Starting from the sentinel means any non-Vector3 result, including null, returns
			// ErrorVector instead of a zero vector, which is a valid point.
			Vector3 result = ErrorVector;

			if (val is Vector3)
			{
				result = (Vector3)val;
			}
			else
			{
				// The only logged conversion failure; the other helpers return their fallback
				// silently.
				logTrig.LogWarning("TsOpsShadowrun::ToPoint - Could not find point");
			}

			return result;
		}

		/// <summary>
		/// Returns null for anything that is not a Pilot, including a PilotList, so list-valued
		/// inputs must go through ToPilotList instead.
		/// </summary>
		public static Pilot ToPilot(TsEnvironment env, object val)
		{
			val = env.Eval(val);
			if (val is Pilot)
			{
				return (Pilot)val;
			}
			return null;
		}

		/// <summary>
		/// Run-time value of the ActorList type: the pilots plus the AllOrAny code (0 All, 1 Any)
		/// chosen in the script. Because it is a struct, copying a PilotList copies the reference
		/// to the same List, so two copies share one underlying list.
		/// </summary>
		public struct PilotList
		{
			/// <summary>
			/// The pilots in list order; the set handlers keep base-list order when they build new
			/// lists.
			/// </summary>
			public List<Pilot> actorList;
			/// <summary>
			/// The AllOrAny preset value as an int. The handlers in this class only store it and
			/// never read it.
			/// </summary>
			public int allOrAny;
			/// <summary>
			/// Stores the caller's list itself, not a copy, so later changes to that list show
			/// through this struct.
			/// </summary>
			public PilotList(List<Pilot> newList, int allorany)
			{
				this.actorList = newList;
				this.allOrAny = allorany;
			}
		}

		/// <summary>
		/// Accepts three shapes: a PilotList is returned as is, a single Pilot becomes a
		/// one-element list, and anything else, including null, becomes an empty list. The last two
		/// cases set allOrAny to 0 (All). Callers can always read actorList without a null test.
		/// </summary>
		public static PilotList ToPilotList(TsEnvironment env, object val)
		{
			val = env.Eval(val);
			if (val is PilotList)
			{
				return (PilotList)val;
			}
			if (val is Pilot)
			{
				// A fresh list per call, so the wrapped pilot's list is never shared with another
				// caller.
				List<Pilot> list = new List<Pilot>();
				list.Add((Pilot)val);
				return new PilotList(list, 0);
			}
			return new PilotList(new List<Pilot>(), 0);
		}

		/// <summary>
		/// Same evaluate-then-test pattern as ToPilot: the evaluated value is returned when it has
		/// the requested type, and null otherwise. ToItem, ToConversation, ToIsoProp, ToTsVariant,
		/// ToCustomProperty, ToSceneGoal and ToSceneDimension below work the same way.
		/// </summary>
		public static TsTrigger ToTrigger(TsEnvironment env, object val)
		{
			val = env.Eval(val);
			if (val is TsTrigger)
			{
				return (TsTrigger)val;
			}
			return null;
		}

		public static ItemDef ToItem(TsEnvironment env, object val)
		{
			val = env.Eval(val);
			if (val is ItemDef)
			{
				return (ItemDef)val;
			}
			return null;
		}

		public static Conversation ToConversation(TsEnvironment env, object val)
		{
			val = env.Eval(val);
			if (val is Conversation)
			{
				return (Conversation)val;
			}
			return null;
		}

		public static PropInstance ToIsoProp(TsEnvironment env, object val)
		{
			val = env.Eval(val);
			if (val is PropInstance)
			{
				return (PropInstance)val;
			}
			return null;
		}
		
		/// <summary>
		/// Rect is a struct and cannot be null, so a failed conversion returns a zero-size Rect at
		/// the origin; callers detect failure by its zero width and height.
		/// </summary>
		public static Rect ToArea(TsEnvironment env, object val)
		{
			val = env.Eval(val);
			if (val is Rect)
			{
				return (Rect)val;
			}
			return new Rect(0, 0, 0, 0);
		}

		/// <summary>
		/// Used by the Set Variable and Add To Variable handlers; their null test on the result is
		/// what skips the update when the input is not a variant.
		/// </summary>
		public static TsVariant ToTsVariant(TsEnvironment env, object val)
		{
			val = env.Eval(val);
			if (val is TsVariant)
			{
				return (TsVariant)val;
			}
			return null;
		}

		public static CustomProperty ToCustomProperty(TsEnvironment env, object val)
		{
			val = env.Eval(val);
			if (val is CustomProperty)
			{
				return (CustomProperty)val;
			}
			return null;
		}

		public static SceneGoal ToSceneGoal(TsEnvironment env, object val)
		{
			val = env.Eval(val);
			if (val is SceneGoal)
			{
				return (SceneGoal)val;
			}
			return null;
		}

		public static DimensionInformation ToSceneDimension(TsEnvironment env, object val)
		{
			val = env.Eval(val);
			if (val is DimensionInformation)
			{
				return (DimensionInformation)val;
			}
			return null;
		}

		/**
		* DATA OP DECLARATION
		*/

		public static object GetVariableInt(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetVariableFloat(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetVariableBool(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetVariableString(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetTopicVariableInt(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetTopicVariableFloat(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetTopicVariableBool(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetTopicVariableString(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetStoryVariableInt(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetStoryVariableFloat(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetStoryVariableBool(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetStoryVariableString(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetPreviousStoryVariableInt(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetPreviousStoryVariableFloat(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetPreviousStoryVariableBool(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetPreviousStoryVariableString(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetDependentStoryVariableInt(TsEnvironment env, object[] inputs)
		{
			// This is a direct cast rather than a type test: a null evaluation gives null and
			// selects the default, but a non-null value of any other type throws
			// InvalidCastException instead of falling back.
			TsVariant val = (TsVariant)env.Eval(inputs[0]);
			// The default is converted before the null test, so it is evaluated even when the
			// variant's value is returned.
			int defVal = env.ToInt(inputs[1]);
			if (val != null)
			{
				// A present variant always wins, even when its int field was never set explicitly;
				// the default is used only when the variant itself is null.
				return val.int_value;
			}

			return defVal;
		}

		/// <summary>
		/// Same cast and fallback rule as the int version, returning the variant's float field or
		/// the float default.
		/// </summary>
		public static object GetDependentStoryVariableFloat(TsEnvironment env, object[] inputs)
		{
			TsVariant val = (TsVariant)env.Eval(inputs[0]);
			float defVal = env.ToFloat(inputs[1]);
			if (val != null)
			{
				return val.float_value;
			}
			return defVal;
		}

		/// <summary>
		/// Same rule, returning the variant's bool field or the bool default.
		/// </summary>
		public static object GetDependentStoryVariableBool(TsEnvironment env, object[] inputs)
		{
			TsVariant val = (TsVariant)env.Eval(inputs[0]);
			bool defVal = env.ToBool(inputs[1]);
			if (val != null)
			{
				return val.bool_value;
			}
			return defVal;
		}

		/// <summary>
		/// Same rule, returning the variant's string field or the string default.
		/// </summary>
		public static object GetDependentStoryVariableString(TsEnvironment env, object[] inputs)
		{
			TsVariant val = (TsVariant)env.Eval(inputs[0]);
			string defVal = env.ToString(inputs[1]);
			if (val != null)
			{
				return val.string_value;
			}
			return defVal;
		}

		public static object GetMapItemActor(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetMapItemPlayer(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetMapItemActorReference(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetMapItemTrigger(TsEnvironment env, object[] inputs)
		{
			// Looks up a trigger by its name string in the environment; the result is the found
			// trigger or null, so a wrong name yields null rather than an error.
			TsTrigger rval = env.GetTrigger(env.ToString(inputs[0]));
			if (rval != null)
			{
				return rval;
			}
			
			return null;
		}

		public static object GetMapItemProp(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetMapItemScene(TsEnvironment env, object[] inputs)
		{
			// always return the scene name as a string
			string sceneName = env.ToString(inputs[0]);
			return sceneName;
		}

		public static object GetMapItemSceneDimension(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetMapItemInteractableObject(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetMapItemRegion(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetMapItemPatrolRoute(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetMapItemFlag(TsEnvironment env, object[] inputs)
		{
			return null;
		}


		public static object GetMapItemEvent(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetMapItemItem(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetMapItemConversation(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetMapItemSenseTagList(TsEnvironment env, object[] inputs)
		{
			// get a string
			string tagName = env.ToString(inputs[0]);

			// no matter the string we just want it to work
			return tagName;
		}

		public static object GetMapItemGoal(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object GetMapItemSound(TsEnvironment env, object[] inputs)
		{
			// inputs[0] holds the bundle name declared for this op; only the index at inputs[1] is
			// read and returned.
			string soundName = env.ToString(inputs[1]);

			return soundName;
		}

		public static object GetMapItemMusic(TsEnvironment env, object[] inputs)
		{
			// As with sounds, the bundle name in inputs[0] is not read; the music value is just
			// the index string.
			string musicName = env.ToString(inputs[1]);

			return musicName;
		}

		public static object GetMapItemAnimationModifiers(TsEnvironment env, object[] inputs)
		{
			// Returns the modifier name from inputs[1]; the animation name in inputs[0] is not
			// read.
			string modName = env.ToString(inputs[1]);

			return modName;
		}

		public static object GetMapItemAnimation(TsEnvironment env, object[] inputs)
		{
			// The animation value is its name string from the op's single input.
			string animName = env.ToString(inputs[0]);

			return animName;
		}

		public static object GetMapItemAnimationType(TsEnvironment env, object[] inputs)
		{
			// Joins the two inputs as "bundle:name"; for example "combat" and "reload" give
			// "combat:reload". An empty bundle still yields a leading colon.
			string bundleName = env.ToString(inputs[0]);
			string animName = env.ToString(inputs[1]);

			return bundleName + ":" + animName;
		}

		public static object GetMapItemImageFileName(TsEnvironment env, object[] inputs)
		{
			// The image file name travels as the given string.
			string imageName = env.ToString(inputs[0]);

			return imageName;
		}

		public static object GetPresetValueInt(TsEnvironment env, object[] inputs)
		{
			// Looks up the preset by the string in inputs[0], then asks it for the value at the
			// int index in inputs[1]; the value comes back in whatever type the preset stored.
			return env.GetPreset(env.ToString(inputs[0])).getValue(env.ToInt(inputs[1]));
		}

		public static object GetPresetValueFloat(TsEnvironment env, object[] inputs)
		{
			return env.GetPreset(env.ToString(inputs[0])).getValue(env.ToInt(inputs[1]));
		}

		public static object GetPresetValueString(TsEnvironment env, object[] inputs)
		{
			return env.GetPreset(env.ToString(inputs[0])).getValue(env.ToInt(inputs[1]));
		}

		public static object GetUserEntitlement(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		/**
		* EFFECT OP DECLARATION
		*/
		public static object NoEffectFunction(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		/// <summary>
		/// Writes in two places: first the variant's int field, then a company stat named by the
		/// variant's variable reference. Precondition: variableref_value must be set on the
		/// variant, since its name is read after the null test on the variant itself.
		/// </summary>
		public static object SetVariableInt(TsEnvironment env, object[] inputs)
		{
			
			TsVariant val = ToTsVariant(env, inputs[0]);
			if (val != null)
			{
				int newVal = env.ToInt(inputs[1]);
				val.int_value = newVal;
				// Passes the value just stored on the variant, so the variant and the company stat
				// hold the same number after the call.
				BattleTechGame.Simulation.SetCompanyStat(val.variableref_value.name, val.int_value);
			}
			
			return null;
		}

		/// <summary>
		/// Same two-step write as the int version, with inputs[1] converted to bool although the op
		/// declares that input as int.
		/// </summary>
		public static object SetVariableBool(TsEnvironment env, object[] inputs)
		{
			TsVariant val = ToTsVariant(env, inputs[0]);
			if (val != null)
			{
				val.bool_value = env.ToBool(inputs[1]);
				BattleTechGame.Simulation.SetCompanyStat(val.variableref_value.name, val.bool_value);
			}
			
			return null;
		}

		/// <summary>
		/// Same two-step write with a float value.
		/// </summary>
		public static object SetVariableFloat(TsEnvironment env, object[] inputs)
		{
			TsVariant val = ToTsVariant(env, inputs[0]);
			if (val != null)
			{
				val.float_value = env.ToFloat(inputs[1]);
				BattleTechGame.Simulation.SetCompanyStat(val.variableref_value.name, val.float_value);
			}
			
			return null;
		}

		/// <summary>
		/// Same two-step write with a string value.
		/// </summary>
		public static object SetVariableString(TsEnvironment env, object[] inputs)
		{
			TsVariant val = ToTsVariant(env, inputs[0]);
			if (val != null)
			{
				val.string_value = env.ToString(inputs[1]);
				BattleTechGame.Simulation.SetCompanyStat(val.variableref_value.name, val.string_value);
			}
			
			return null;
		}

		/*
		* Math Op Variables
		*/
		public static object AddToInt(TsEnvironment env, object[] inputs)
		{
			// Adds inputs[1] to the variant's current int field and writes the sum back to both
			// places; for example a variant at 5 with an addend of 3 stores 8 on the variant and
			// sends 8 to SetCompanyStat. The addition is unchecked, so it wraps past int.MaxValue.
			TsVariant val = ToTsVariant(env, inputs[0]);
			if (val != null)
			{
				val.int_value = val.int_value + env.ToInt(inputs[1]);
				// Unlike the Set Variable handlers, this call passes a third argument of true to
				// SetCompanyStat.
				BattleTechGame.Simulation.SetCompanyStat(val.variableref_value.name, val.int_value, true);
			}
			
			return null;
		}

		public static object AddToFloat(TsEnvironment env, object[] inputs)
		{			
			TsVariant val = ToTsVariant(env, inputs[0]);
			if (val != null)
			{
				// Float counterpart: the addend is added to the variant's float field and the sum
				// goes to SetCompanyStat with the same trailing true.
				val.float_value = val.float_value + env.ToFloat(inputs[1]);
				BattleTechGame.Simulation.SetCompanyStat(val.variableref_value.name, val.float_value, true);
			}
			
			return null;
		}


		public static object SetCameraPostProcessEffect(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object ApplyCameraShake(TsEnvironment env, object[] inputs)
		{
			float intensity = env.ToFloat(inputs[0]);
			float time = env.ToFloat(inputs[1]);
			
			return null;
		}

		public static object TeleportCameraToPlayer(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object TeleportCameraToPosition(TsEnvironment env, object[] inputs)
		{			
			return null;
		}

		public static object FadeCameraOut(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object FadeCameraIn(TsEnvironment env, object[] inputs)
		{
			return null;
		}
		
		
		
		public static object PlaySound(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object PlayMusic(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object StopSound(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object StopMusic(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object SaveGame(TsEnvironment env, object[] inputs)
		{			
			return null;
		}

		public static object AutosaveGame(TsEnvironment env, object[] inputs)
		{			
			return null;
		}

		public static object DisplayImageInPopup(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object DisplayImageWithCaptionInPopup(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		public static object DisplayTextInPopup(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		/// <summary>
		/// Stores a string stat in the collection picked by the scope code. The switch picks the
		/// collection, and the stat is then either modified or created. An unknown scope, or the
		/// Flashpoint scope with no active flashpoint, returns before any stat is touched.
		/// </summary>
		public static object SetBattleTechString(TsEnvironment env, object[] inputs)
		{			
			// The scope arrives as the int value of the SimGameScope preset, which is why the
			// switch cases cast the enum.
			var scopeName = env.ToInt(inputs[0]);
			var argName = env.ToString(inputs[1]);
			var store = env.ToString(inputs[2]);

			StatCollection stats;
			switch (scopeName)
			{
				case (int)SimGameScope.Company:
					stats = BattleTechGame.Simulation.CompanyStats;
					break;
				case (int)SimGameScope.Commander:
					stats = BattleTechGame.Simulation.CommanderStats;
					break;
				case (int)SimGameScope.System:
					stats = BattleTechGame.Simulation.CurSystem.Stats;
					break;
				case (int)SimGameScope.Flashpoint:
					// Checked before reading Stats so that a missing flashpoint ends the call
					// instead of throwing.
					if(BattleTechGame.Simulation.ActiveFlashpoint == null) return null;
					stats = BattleTechGame.Simulation.ActiveFlashpoint.Stats;
					break;
				// Any scope number outside 1 to 4 leaves every stat collection unchanged.
				default:
					return null;
			}

			// An existing stat is changed through ModifyStat with the Set operation; a missing one
			// is created holding the string, so the first call creates the stat and later calls
			// overwrite it.
			if (stats.ContainsStatistic(argName))
			{
				// The first argument passes "Conversation.Event" as the source text for this
				// change; the value written is the string from inputs[2].
				stats.ModifyStat<String>("Conversation.Event", 0, argName,
					StatCollection.StatOperation.Set, store, -1, true);
			}
			else
			{
				stats.AddStatistic(argName, store);
			}

			return null;
		}

		/// <summary>
		/// Float counterpart of SetBattleTechString with the same scope switch and early returns.
		/// An existing stat is modified with the Int_Add operation and the float value; a missing
		/// stat is created holding the value, so the first call with 2.5 on a missing stat leaves
		/// it at 2.5.
		/// </summary>
		public static object AddBattleTechFloat(TsEnvironment env, object[] inputs)
		{			
			var scopeName = env.ToInt(inputs[0]);
			var argName = env.ToString(inputs[1]);
			var store = env.ToFloat(inputs[2]);
			
			StatCollection stats;
			switch(scopeName) 
			{
				case (int)SimGameScope.Company:
					stats = BattleTechGame.Simulation.CompanyStats;
					break;
				case (int)SimGameScope.Commander:
					stats = BattleTechGame.Simulation.CommanderStats;
					break;
				case (int)SimGameScope.System:
					stats = BattleTechGame.Simulation.CurSystem.Stats;
					break;
				case (int)SimGameScope.Flashpoint:
					if (BattleTechGame.Simulation.ActiveFlashpoint == null) return null;
					stats = BattleTechGame.Simulation.ActiveFlashpoint.Stats;
					break;
				default:
					return null;
			}

			if (stats.ContainsStatistic(argName))
			{
				// Uses the Int_Add operation with a float type argument; the explicit (float) cast
				// on store changes nothing, since store is already a float.
				stats.ModifyStat<float>("Conversation.Event", 0, argName, 
					StatCollection.StatOperation.Int_Add, (float)store, -1, true);
			} 
			else 
			{
				stats.AddStatistic(argName, store);
			}

			return null;
		}

		/// <summary>
		/// Int counterpart: the same scope selection and early returns, Int_Add on an existing
		/// stat, and creation with the value on a missing one. The first call with 3 on a missing
		/// stat leaves it at 3, and later calls go through ModifyStat.
		/// </summary>
		public static object AddBattleTechInt(TsEnvironment env, object[] inputs)
		{			
			var scopeName = env.ToInt(inputs[0]);
			var argName = env.ToString(inputs[1]);
			var store = env.ToInt(inputs[2]);
			
			StatCollection stats;
			switch (scopeName)
			{
				case (int)SimGameScope.Company:
					stats = BattleTechGame.Simulation.CompanyStats;
					break;
				case (int)SimGameScope.Commander:
					stats = BattleTechGame.Simulation.CommanderStats;
					break;
				case (int)SimGameScope.System:
					stats = BattleTechGame.Simulation.CurSystem.Stats;
					break;
				case (int)SimGameScope.Flashpoint:
					if (BattleTechGame.Simulation.ActiveFlashpoint == null) return null;
					stats = BattleTechGame.Simulation.ActiveFlashpoint.Stats;
					break;
				default:
					return null;
			}
			
			if (stats.ContainsStatistic(argName))
			{
				stats.ModifyStat<Int32>("Conversation.Event", 0, argName, 
					StatCollection.StatOperation.Int_Add, store, -1, true);
			} 
			else 
			{
				stats.AddStatistic(argName, store);
			}
			return null;
		}

		/// <summary>
		/// Adds or removes a tag in the tag set picked by the scope. The flag in inputs[0] decides
		/// the direction: greater than 0 adds, anything else removes. An unknown scope, or the
		/// Flashpoint scope with no active flashpoint, returns without changing any set.
		/// </summary>
		public static object SetBattleTechTag(TsEnvironment env, object[] inputs)
		{
			var addRemove = env.ToInt(inputs[0]);
			var scopeName = env.ToInt(inputs[1]);
			var argName = env.ToString(inputs[2]);

			TagSet tags;
			switch (scopeName)
			{
				case (int)SimGameScope.Company:
					tags = BattleTechGame.Simulation.CompanyTags;
					break;
				case (int)SimGameScope.Commander:
					// The Commander scope writes to the commander pilot's own PilotTags, reached
					// through Commander.pilotDef.
					tags = BattleTechGame.Simulation.Commander.pilotDef.PilotTags;
					break;
				case (int)SimGameScope.System:
					tags = BattleTechGame.Simulation.CurSystem.Tags;
					break;
				case (int)SimGameScope.Flashpoint:
					if (BattleTechGame.Simulation.ActiveFlashpoint == null) return null;
					tags = BattleTechGame.Simulation.ActiveFlashpoint.Tags;
					break;
				default:
					return null;
			}

			// Add is called whether or not the tag is already present; the removal branch tests
			// Contains first, so removing an absent tag does nothing.
			if (addRemove > 0)
			{
				tags.Add(argName);
			}
			else if (tags.Contains(argName))
			{
				tags.Remove(argName);
			}

			return null;
		}

		public static object PlayBattleTechAudioEvent(TsEnvironment env, object[] inputs)
		{			
			var eventName = env.ToString(inputs[0]);
			// Plays the named event using the conversation manager's audioEventDefID, passing null
			// for the last two arguments.
			AudioEventManager.PlayAudioEvent(BattleTechGame.Simulation.ConversationManager.audioEventDefID, eventName, null, null);
			
			return null;
		}

		public static object SetBattleTechViewscreenImage(TsEnvironment env, object[] inputs)
		{			
			var imageName = env.ToString(inputs[0]);
			// Forwards the image name to the conversation manager unchanged; what counts as a
			// valid name is decided there.
			BattleTechGame.Simulation.ConversationManager.SetViewscreenImage(imageName);
			
			return null;
		}

		public static object SetBattleTechConversationFade(TsEnvironment env, object[] inputs)
		{			
			var fadeType = env.ToInt(inputs[0]);
			// The int is 1 or -1 when it comes from the SimGameFadeValues preset, but any int
			// converted from the input is forwarded as is.
			BattleTechGame.Simulation.ConversationManager.SetConversationFade(fadeType);
			
			return null;
		}

		public static object SetBattleTechConversationCameraLock(TsEnvironment env, object[] inputs)
		{			
			var lockTarget = env.ToString(inputs[0]);
			// Forwards the lock target string to the conversation manager unchanged.
			BattleTechGame.Simulation.ConversationManager.SetCameraLockTarget(lockTarget);
			
			return null;
		}

		/**
		* DATA OP DECLARATION
		*/
		public static object NothingSelectedFunction(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		/// <summary>
		/// Fallback for bool-returning data ops: they always yield false.
		/// </summary>
		public static object FailedBoolCheck(TsEnvironment env, object[] inputs)
		{
			return false;
		}

		/// <summary>
		/// Fallback for numeric data ops: it returns boxed int 0, also for ops declared with a
		/// float return type.
		/// </summary>
		public static object FailedIntCheck(TsEnvironment env, object[] inputs)
		{
			return 0;
		}

		/// <summary>
		/// Returns the pilot's Description.Id, or the marker string "null" when the input does not
		/// evaluate to a Pilot.
		/// </summary>
		public static object GetActorID(TsEnvironment env, object[] inputs)
		{
			Pilot actor = ToPilot(env, inputs[0]);
			if (actor != null)
			{
				return actor.Description.Id;
			}
			return "null";
		}

		/// <summary>
		/// Returns the pilot's Name, or the marker string "null" when there is no pilot.
		/// </summary>
		public static object GetActorName(TsEnvironment env, object[] inputs)
		{
			Pilot actor = ToPilot(env, inputs[0]);
			if (actor != null)
			{
				return actor.Name;
			}
			return "null";
		}

		/// <summary>
		/// Searches the pilot roster in order and returns the first pilot whose ID matches; it
		/// returns null when nothing matches or when the input is the "null" marker from
		/// GetActorID.
		/// </summary>
		public static object GetActorFromID(TsEnvironment env, object[] inputs)
		{
			string index = env.ToString(inputs[0]);
			// The marker test skips the roster scan, so the "null" string can never match a pilot
			// ID.
			if (index != "null")
			{
				SimGameState sim = BattleTechGame.Simulation;
				for (int i = 0; i < sim.PilotRoster.Count; i++)
				{
					Pilot actor = sim.PilotRoster[i];
					// String.CompareTo is a culture-sensitive comparison; 0 means the two IDs
					// compare equal under the current culture.
					if (actor.Description.Id.CompareTo(index) == 0)
					{
						return actor;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Backs the "Nothing Actor" op: an explicit null actor for scripts that need to pass "no
		/// actor".
		/// </summary>
		public static object GetNothing(TsEnvironment env, object[] inputs)
		{
			return null;
		}

		/// <summary>
		/// Evaluates both points through ToPoint, so a missing point becomes ErrorVector and still
		/// takes part in the calculation. The operator code in inputs[1] selects the operation; an
		/// unmatched code returns null.
		/// </summary>
		public static object PointArithmetic(TsEnvironment env, object[] inputs)
		{
			Vector3 a = ToPoint(env, inputs[0]);
			Vector3 b = ToPoint(env, inputs[2]);
			switch (env.ToInt(inputs[1]))
			{
				case 0:
					return a + b;
				case 1:
					return a - b;
				case 2:
					// Returns a float scalar, not a Vector3; for a = (1,0,0) and b = (0,2,0) the
					// result is 0.
					return Vector3.Dot(a, b);
				case 3:
					// Unity's cross product: for a = (1,0,0) and b = (0,2,0) it gives (0,0,2).
					return Vector3.Cross(a, b);
				case 4:
					// Code 4 discards a and returns the second point.
					return b;
				case 5:
					// Returns the longer point by squared length. On a tie the test is false, so b
					// is returned; for a = (1,0,0) and b = (0,2,0), 1 < 4 gives b.
					return (a.sqrMagnitude > b.sqrMagnitude) ? a : b;
				case 6:
					// Returns the shorter point; a tie also returns b. For the same a and b, 1 < 4
					// gives a.
					return (a.sqrMagnitude < b.sqrMagnitude) ? a : b;
				default:
					return null;
			}
		}

		public static object GetPointComponentInt(TsEnvironment env, object[] inputs)
		{
			// The component code comes from the VectorComponent preset, so 0, 1 and 2 select x, y
			// and z.
			Vector3 a = ToPoint(env, inputs[0]);
			int coord = env.ToInt(inputs[1]);
			int result = 0;
			// Any other code leaves result at 0, which cannot be told apart from a real zero
			// component.
			switch (coord)
			{
				case 0:
					// The int cast truncates toward zero, so 3.9 becomes 3 and -2.7 becomes -2.
					result = (int)a.x;
					break;
				case 1:
					result = (int)a.y;
					break;
				case 2:
					result = (int)a.z;
					break;
			}
			return result;
		}

		/// <summary>
		/// Same selection as the int version without truncation; an unknown code also returns 0.
		/// </summary>
		public static object GetPointComponentFloat(TsEnvironment env, object[] inputs)
		{
			Vector3 a = ToPoint(env, inputs[0]);
			int coord = env.ToInt(inputs[1]);
			float result = 0;
			switch (coord)
			{
				case 0:
					result = a.x;
					break;
				case 1:
					result = a.y;
					break;
				case 2:
					result = a.z;
					break;
			}
			return result;
		}

		public static object GetActorListAllActors(TsEnvironment env, object[] inputs)
		{
			List<Pilot> list = new List<Pilot>();
			SimGameState sim = BattleTechGame.Simulation;
			// AddRange copies the roster's entries into a new list, so later set ops building on
			// this list never change the roster itself.
			list.AddRange(sim.PilotRoster);
			int allorany = env.ToInt(inputs[0]);
							
			return new PilotList(list, allorany);
		}


		/// <summary>
		/// Keeps roster order and adds each pilot whose PilotTags contain the exact tag; the
		/// AllOrAny flag is read from inputs[1].
		/// </summary>
		public static object GetActorListAllActorsWithTag(TsEnvironment env, object[] inputs)
		{
			List<Pilot> list = new List<Pilot>();
			string tagName = env.ToString(inputs[0]);

			// The "null" marker returns an empty list with allOrAny 0, without reading the
			// AllOrAny input.
			if (tagName == "null")
			{
				return new PilotList(list, 0);
			}

			SimGameState sim = BattleTechGame.Simulation;

			for (int i = 0; i < sim.PilotRoster.Count; i++)
			{
				Pilot actor = sim.PilotRoster[i];
				if (actor.pilotDef.PilotTags.Contains(tagName))
				{
					list.Add(actor);
				}
			}
			int allorany = env.ToInt(inputs[1]);
			return new PilotList(list, allorany);
		}

		/// <summary>
		/// A pilot is kept when any of its tags matches the wildcard pattern; each pilot is added
		/// at most once.
		/// </summary>
		public static object GetActorListAllActorsWithTagPattern(TsEnvironment env, object[] inputs)
		{
			List<Pilot> list = new List<Pilot>();
			string tagPattern = env.ToString(inputs[0]);

			SimGameState sim = BattleTechGame.Simulation;

			for (int i = 0; i < sim.PilotRoster.Count; i++)
			{
				Pilot actor = sim.PilotRoster[i];
				foreach (string tag in actor.pilotDef.PilotTags)
				{
					// The wildcard regex is built from tagPattern with a second argument of true
					// and tested against each tag in turn.
					if (Utilities.WildcardRegex(tagPattern, true).IsMatch(tag))
					{
						list.Add(actor);
						// Stops at the first matching tag, so a pilot with several matching tags
						// is still added only once.
						break;
					}
				}
			}

			int allorany = env.ToInt(inputs[1]);
			return new PilotList(list, allorany);
		}

		/// <summary>
		/// Returns the entries of baseList not found in the exclude list, in baseList order.
		/// Duplicates in baseList survive, and Contains uses the list's default equality for Pilot.
		/// A missing input becomes an empty list through ToPilotList, so excluding nothing returns
		/// a copy of the base list.
		/// </summary>
		public static object GetActorListExceptSome(TsEnvironment env, object[] inputs)
		{
			List<Pilot> list = new List<Pilot>();
			PilotList baseList = ToPilotList(env, inputs[1]);
			PilotList excludeList = ToPilotList(env, inputs[2]);

			SimGameState sim = BattleTechGame.Simulation;
			for (int i = 0; i < baseList.actorList.Count; i++)
			{
				Pilot actor = baseList.actorList[i];
				if (!excludeList.actorList.Contains(actor))
				{
					list.Add(actor);
				}
			}
			// The AllOrAny flag is read last although it is the op's first input, so it comes from
			// inputs[0] and not from either list.
			int allorany = env.ToInt(inputs[0]);
			return new PilotList(list, allorany);
		}

		/// <summary>
		/// Keeps the baseList entries that also appear in the overlap list, in baseList order. For
		/// base [A, B, C] and overlap [C, A] the result is [A, C].
		/// </summary>
		public static object GetActorListWhichOverlap(TsEnvironment env, object[] inputs)
		{
			List<Pilot> list = new List<Pilot>();
			PilotList baseList = ToPilotList(env, inputs[1]);
			PilotList overlapList = ToPilotList(env, inputs[2]);

			SimGameState sim = BattleTechGame.Simulation;
			for (int i = 0; i < baseList.actorList.Count; i++)
			{
				Pilot actor = baseList.actorList[i];
				if (overlapList.actorList.Contains(actor))
				{
					list.Add(actor);
				}
			}
			int allorany = env.ToInt(inputs[0]);
			return new PilotList(list, allorany);
		}

		/// <summary>
		/// Copies baseList as is, duplicates included, then appends each entry of moreList that is
		/// not already in the growing list. For base [A, B] and more [B, C, C] the result is [A, B,
		/// C]: B is already present, and the second C is skipped because the first was just added.
		/// </summary>
		public static object GetActorListIncludingSome(TsEnvironment env, object[] inputs)
		{
			List<Pilot> list = new List<Pilot>();
			PilotList baseList = ToPilotList(env, inputs[1]);
			PilotList moreList = ToPilotList(env, inputs[2]);

			for (int i = 0; i < baseList.actorList.Count; i++)
			{
				Pilot actor = baseList.actorList[i];
				list.Add(actor);
			}
			for (int k = 0; k < moreList.actorList.Count; k++)
			{
				Pilot actor = moreList.actorList[k];
				if (!list.Contains(actor))
				{
					list.Add(actor);
				}
			}
			int allorany = env.ToInt(inputs[0]);
			return new PilotList(list, allorany);
		}

		/// <summary>
		/// Wraps a single pilot into a list. A non-Pilot input gives an empty list but keeps the
		/// requested AllOrAny value from inputs[1].
		/// </summary>
		public static object GetActorListSpecificActor(TsEnvironment env, object[] inputs)
		{
			List<Pilot> list = new List<Pilot>();
			Pilot actor = ToPilot(env, inputs[0]);
			if (actor != null)
			{
				list.Add(actor);
			}
			int allorany = env.ToInt(inputs[1]);
			return new PilotList(list, allorany);
		}


		public static object GetTagFromString(TsEnvironment env, object[] inputs)
		{
			// strings don't have a gameobject so we just return the string
			string tagName = env.ToString(inputs[0]);
			// The result is the same string the tag conditions later read with env.ToString, so a
			// tag made here can be passed straight to EvaluateTagForCompany and the other tag
			// checks.
			return tagName;
		}
	}
}
