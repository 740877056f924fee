/*
 * Bundles a save's travel state: the stored int cast to SimGameTravelStatus, the path list and the
 * index. HasPathData is true when the path is non-null, and HasTravelStatus when the status is not
 * UNKNOWN.
 */
using System.Collections.Generic;

namespace BattleTech.Save
{
    public class SaveTravelData
    {
		public SimGameTravelStatus TravelStatus { get; private set; }
		public List<string> Path { get; private set; }
		public int TravelIndex { get; private set; }

		public bool HasPathData { get { return Path != null; } }
		public bool HasTravelStatus { get { return TravelStatus != SimGameTravelStatus.UNKNOWN; } }

		public SaveTravelData(int travelStatus, List<string> path, int travelIndex)
		{
			// The cast does no range check, so an int that is not a defined member becomes an
			// unnamed enum value.
			this.TravelStatus = (SimGameTravelStatus)travelStatus;
			this.Path = path;
			this.TravelIndex = travelIndex;
		}
    }
}
