/*
 * Tags for objects a game context can hold, from units and teams through contract values to result
 * objects, numbered 0 to 44 in declaration order. None is declared last with -1, so
 * default(GameContextObjectTagEnum) is CurrentUnit, not None, and an unset field reads as
 * CurrentUnit.
 */
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableEnum("GameContextObjectTagEnum")]
	public enum GameContextObjectTagEnum
	{
		CurrentUnit,
		CurrentTeam,
		TargetUnit,
		Objective,
		EscortTarget,
		TeamPlayer1,
		TeamPlayer2,
		TeamEmployer,
		TeamEmployersAlly,
		TeamTarget,
		TeamTargetsAlly,
		TeamNeutralToAll,
		TeamHostileToAll,
		Company,
		TargetMechWarrior,
		Commander,
		TargetStarSystem,
		SecondaryUnit,
		SecondaryMechWarrior,
		RandomUnit,
		TertiaryMechWarrior,
		ContractBaseReward,
		ContractBonusRewardFlat,
		ContractBonusRewardPct,
		ContractBaseEmployerReputation,
		ContractBonusEmployerReputation,
		ContractBonusTargetReputation,
		ContractNegotiatedRewardPct,
		ContractNegotiatedSalvagePct,
		ContractNegotiatedReputationPct,
		ContractDifficulty,
		DeadMechWarrior,
		DataManager,
		TagDataStructFetcher,
		ResultValue,
		ResultMechWarrior,
		ResultMech,
		ResultObject,
		ResultDuration,
		ResultSystem,
		KilledByUnit,
		KilledByWeapon,
		TargetFlashpoint,
		FlashpointEmployer,
		ResultFaction,
		None = -1
	}
}
