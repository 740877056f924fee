/*
 * Holds a position, rotation and scale as plain public fields; the parameterless constructor gives
 * the identity transform.
 */
using UnityEngine;

namespace BattleTech.Rendering.Trees
{
	public class QuadTreeTransform
	{
		public QuadTreeTransform()
		{
			this.position = Vector3.zero;
			this.rotation = Quaternion.identity;
			this.scale = Vector3.one;
		}

		public QuadTreeTransform(Vector3 pos, Quaternion rot, Vector3 sca)
		{
			this.position = pos;
			this.rotation = rot;
			this.scale = sca;
		}

		public Vector3 position;

		public Quaternion rotation;

		public Vector3 scale;
	}
}
