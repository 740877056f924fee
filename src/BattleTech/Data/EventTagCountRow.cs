/*
 * Holds, for one tag, how many events and event options require, exclude, award or remove it, and
 * formats those counts as one fixed-width text line. GetHeaderRow and ToString use the same
 * rowFormat, so the titles line up over the values. Zero counts print as empty cells, which leaves
 * only non-zero entries visible in a table of rows.
 */
namespace BattleTech.Data
{
    public class EventTagCountRow
    {
        public Tag_MDD tag;
        public int eventsRequiringTagCount;
        public int eventsExcludedByTagCount;
        public int optionsRequiringTagCount;
        public int optionsExcludedByTagCount;
        public int eventsAwardingTagCount;
        public int eventsRemovingTagCount;

        /// <summary>
        /// The tag column is left-aligned and padded to 45 characters, and each of the six count
        /// columns to 30, with "| " between them. For a tag named "x" requiring 3 events, the row
        /// begins with "x", then 44 spaces, then "| 3" and 29 spaces.
        /// </summary>
        public static readonly string rowFormat = "{0,-45}| {1, -30}| {2, -30}| {3, -30}| {4, -30}| {5, -30}| {6, -30}";

        /// <summary>
        /// Starts all six counts at zero, so callers can increment the fields one by one as they
        /// scan.
        /// </summary>
        public EventTagCountRow(Tag_MDD tag) : this(tag, 0, 0, 0, 0, 0, 0)
        {
        }

        public EventTagCountRow(Tag_MDD tag, int eventsRequiringTagCount, int eventsExcludedByTagCount,
            int optionsRequiringTagCount, int optionsExcludedByTagCount, int potentialAwardedTagCount,
            int potentialRemovedTagCount)
        {
            this.tag = tag;
            this.eventsRequiringTagCount = eventsRequiringTagCount;
            this.eventsExcludedByTagCount = eventsExcludedByTagCount;
            this.optionsRequiringTagCount = optionsRequiringTagCount;
            this.optionsExcludedByTagCount = optionsExcludedByTagCount;
            // The last two parameters fill the awarding and removing fields, whatever their
            // parameter names.
            eventsAwardingTagCount = potentialAwardedTagCount;
            eventsRemovingTagCount = potentialRemovedTagCount;
        }

        public static string GetHeaderRow()
        {
            return string.Format(rowFormat, new object[] {
                "     TAG",
                "     EVENTS REQUIRING TAG",
                "     EVENTS EXCLUDED BY TAG",
                "     OPTIONS REQUIRING TAG",
                "     OPTIONS EXCLUDED BY TAG",
                "    EVENTS AWARDING TAG",
                "    EVENTS REMOVING TAG"
            });
        }

        public override string ToString()
        {
            return string.Format(rowFormat, new object[] {
                tag.Name,
                BlankIfZero(eventsRequiringTagCount),
                BlankIfZero(eventsExcludedByTagCount),
                BlankIfZero(optionsRequiringTagCount),
                BlankIfZero(optionsExcludedByTagCount),
                BlankIfZero(eventsAwardingTagCount),
                BlankIfZero(eventsRemovingTagCount)
            });
        }

        /// <summary>
        /// For example, 0 gives an empty string, 5 gives "5", and -2 still prints "-2".
        /// </summary>
        public string BlankIfZero(int number)
        {
            if (number == 0)
            {
                return string.Empty;
            }
            return number.ToString();
        }
    }
}
