using ProtoBuf;
using UnityEngine;
using BattleTech;

/// <summary>
/// Undefined is 0, and Move is pinned at 3, so JumpMove through ActiveProbe take the values 4 to
/// 15; no member has the value 1 or 2.
/// </summary>
public enum OrderType
{
	Undefined,
	Move = 3,
	JumpMove,
	SprintMove,
	Attack,
	Stand,
	StartUp,
	Brace,
	MultiTargetAttack,
	CalledShotAttack,
	ActiveAbility,
	ClaimInspiration,
	VentCoolant,
	ActiveProbe
}
