/*
 * Lists aura effect kinds, with NotSet as 0, the default, followed by three kinds numbered 1 to 3.
 */
using BattleTech.Serialization;
using ProtoBuf;
using UnityEngine;
using BattleTech;

namespace BattleTech
{
	[SerializableEnum("AuraEffectType")]
	public enum AuraEffectType
	{
		NotSet,
		ECM_GENERAL,
		ECM_GHOST,
		ECM_COUNTER
	}
}
