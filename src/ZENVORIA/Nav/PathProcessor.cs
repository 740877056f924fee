/*
 * Post-processing hook that receives a path's endpoints, its node list and its point list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZENVORIA.Nav
{
	public delegate void PathProcessor(Vector3 startPos, Vector3 endPos, IList<INavNode> nodes, IList<Vector3> points);
}
