/*
 * Directed edge to a neighbouring node, carrying a float cost.
 */
using UnityEngine;

namespace ZENVORIA.Nav
{
	public class Connection<TNode> {
		public TNode node;
		public float cost;
	}
}
