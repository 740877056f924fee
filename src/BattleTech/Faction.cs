/*
 * Identifies factions in numbered blocks: named factions from 0 to 18 ending with Unknown, a
 * second block from 50 to 75 that skips 71, a block from 100 to 105 whose names describe roles
 * such as employer and target, and Owner at 1000. Each block's explicit starting number keeps
 * later values fixed if an earlier block grows.
 */
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableEnum("Faction")]
	public enum Faction
	{
		INVALID_UNSET,
		NoFaction,
		Davion,
		Liao,
		Kurita,
		Marik,
		Steiner,
		TaurianConcordat,
		MagistracyOfCanopus,
		AuriganDirectorate,
		AuriganRestoration,
		ComStar,
		MercenaryReviewBoard,
		AuriganPirates,
		AuriganMercenaries,
		Player1sMercUnit,
		Player2sMercUnit,
		Locals,
		Unknown,
		MagistracyCentrella = 50,
		MajestyMetals,
		Nautilus,
		Betrayers,
		FlakJackals,
		LocalsBrockwayRefugees,
		SelfEmployed,
		MasonsMarauders,
		SteelBeast,
		KellHounds,
		RazorbackMercs,
		HostileMercenaries,
		EmeraldDawn,
		SianTriumphant,
		ProfHorvat,
		RedHareRegiment,
		EdCorbu,
		DuchyOfAndurien,
		BlackCalderaDefense,
		GrayDeathLegion,
		HouseNakano,
		SelfEmployed_Yang = 72,
		SecuritySolutionsInc,
		PaladinProtectionLLC,
		HouseKhulan,
		Faction_Employer = 100,
		Faction_Target,
		Faction_TargetsAlly,
		Faction_Neutral,
		Faction_Hostile,
		Faction_EmployersAlly,
		Owner = 1000
	}
}
