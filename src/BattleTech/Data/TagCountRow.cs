/*
 * Pairs a tag name with an integer count as a data row.
 */
using System;
using Random = UnityEngine.Random;

namespace BattleTech.Data
{
	public class TagCountRow
	{
		public string tagName;

		public int tagCount;
	}
}
