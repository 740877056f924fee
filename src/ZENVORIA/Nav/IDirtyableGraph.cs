/*
 * Graphs that are told when a region within given bounds becomes dirty.
 */
using UnityEngine;

namespace ZENVORIA.Nav
{
	public interface IDirtyableGraph
	{
		void RegionDirty(Bounds bounds);
	}
}
