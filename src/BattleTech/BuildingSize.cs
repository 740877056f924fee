/*
 * Orders building sizes from Small (1) to Mega (4), with INVALID_UNSET as 0, the default.
 */
using ProtoBuf;
using UnityEngine;
using BattleTech;

namespace BattleTech
{
	public enum BuildingSize
	{
		INVALID_UNSET,
		Small,
		Medium,
		Large,
		Mega
	}
}
