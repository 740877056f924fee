/*
 * Ranks attack impact from Ineffective (-2) up to Solid (1), so numeric comparison follows that
 * order, and the default value 0 is Normal.
 */
using System.Runtime.CompilerServices;
using BattleTech.Serialization;
using ProtoBuf;
using UnityEngine;
using BattleTech;

namespace BattleTech
{
	[SerializableEnum("AttackImpactQuality")]
	public enum AttackImpactQuality
	{
		Ineffective = -2,
		Glancing = -1,
		Normal,
		Solid
	}
}
