/*
 * Stores up to 1023 transform matrices and their inverses in parallel lists at matching indices,
 * and widens a bounding box around each matrix's position as it is added.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.Rendering.Trees
{
	internal class QuadTreeArray
	{
		internal Bounds bounds;
		internal List<Matrix4x4> trsList { get; private set; }
		internal List<Matrix4x4> trsListInv { get; private set; }
		internal int count { get { return trsList.Count; } }

		static internal readonly int maxCount =  1023;

		internal QuadTreeArray ()
		{
			trsList = new List<Matrix4x4>(maxCount);
			trsListInv = new List<Matrix4x4>(maxCount);
		}

		internal bool Add(Matrix4x4 trs)
		{
			if(count == maxCount)
			{
				return false;
			}
			trsList.Add(trs);
			trsListInv.Add(trs.inverse);
			// The bounds start as a zero-size box at the origin, so the result also encloses the
			// origin.
			bounds.Encapsulate(new Bounds(trs.MultiplyPoint3x4(Vector3.zero), new Vector3(10.0f, 10.0f, 10.0f)));
			return true;
		}
	}
}
