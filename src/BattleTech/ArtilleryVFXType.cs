/*
 * Lists artillery visual effect kinds. None is set to -1, so default(ArtilleryVFXType), which is
 * 0, is INVALID_UNSET, and the remaining members run from 1 to 6.
 */
using System.Runtime.CompilerServices;
using BattleTech;
using BattleTech.Serialization;
using ProtoBuf;
using UnityEngine;

namespace BattleTech
{
	[SerializableEnum("ArtilleryVFXType")]
	public enum ArtilleryVFXType
	{
		None = -1,
		INVALID_UNSET,
		ArtilleryShellSingle,
		ArtilleryShellBarrage,
		Explosion,
		OrbitalPPC,
		ElectricTransformerExplosion,
		CoolantExplosion
	}
}
