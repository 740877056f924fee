/*
 * Pairs a flimsy object with a distance so that lists of them can be sorted by that distance.
 */
using System;

namespace BattleTech.Rendering.UrbanWarfare
{
	public class FlimsyDistance : IComparable<FlimsyDistance>
	{
		public float Distance;
        public DestructibleUrbanFlimsy Flimsy;

		/// <summary>
		/// Sorts by ascending Distance, and equal distances compare as 0. A null other throws
		/// NullReferenceException.
		/// </summary>
		public int CompareTo(FlimsyDistance other)
		{
            if (Distance.CompareTo(other.Distance) != 0)
                return Distance.CompareTo(other.Distance);
            else if (Distance.CompareTo(other.Distance) != 0)
                return Distance.CompareTo(other.Distance);
            else if (Distance.CompareTo(other.Distance) != 0)
                return Distance.CompareTo(other.Distance);

            return 0;
        }
    }
}
