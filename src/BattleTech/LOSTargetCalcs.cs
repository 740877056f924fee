/*
 * Holds serializable X, Y and Z coordinate bounds under the contract name "LOSTargetCalcs"; only
 * an upper Y bound is stored.
 */
using System;
using BattleTech.Serialization;
using UnityEngine;
namespace BattleTech
{
	[Serializable, SerializableContract("LOSTargetCalcs")]
	public class LOSTargetCalcs
	{
		[SerializableMember(SerializationTarget.All)]
		public float minX = float.MaxValue;
		[SerializableMember(SerializationTarget.All)]
		public float maxX = float.MinValue;
		[SerializableMember(SerializationTarget.All)]
		public float maxY = float.MinValue;
		[SerializableMember(SerializationTarget.All)]
		public float minZ = float.MaxValue;
		[SerializableMember(SerializationTarget.All)]
		public float maxZ = float.MinValue;
	}
}
