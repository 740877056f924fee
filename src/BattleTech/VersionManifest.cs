/*
 * Is the top-level manifest, holding the inherited base entries, an ordered list of addendums and
 * a list of entries removed with a timestamp. Lookups and enumeration go through allEntries, a
 * cached merge of base entries followed by each addendum's entries in apply order.
 * ConcatenateAddendums rebuilds that cache lazily, and the addendum add, remove and clear methods
 * null it. Removal by id and type or by path tries the base list first and then falls back to the
 * first addendum holding a match. The CSV form is the base block, a blank row, the removed block,
 * a blank row, then each addendum followed by a blank row. Memory-store addendums are left out of
 * saving.
 */
using ZENVORIA;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BattleTech.ModSupport;


namespace BattleTech
{
    public class VersionManifest : VersionManifestBase
    {
        /// <summary>
        /// Holds entries taken out of the base list by the timestamped Remove overload, and
        /// LoadFromCSV restores them. Each id and type pair is recorded once.
        /// </summary>
        private List<VersionManifestEntry> removed = new List<VersionManifestEntry>();
        private List<VersionManifestAddendum> addendums = new List<VersionManifestAddendum>();

        /// <summary>
        /// This cache is null when stale. Every lookup that reads it calls ConcatenateAddendums
        /// first.
        /// </summary>
        private List<VersionManifestEntry> allEntries;

        public VersionManifestAddendum[] ActiveAddendums
        {
            get
            {
                // Returns a copy, so callers cannot reorder or change the list of applied
                // addendums through it.
                return addendums.ToArray();
            }
        }

        public bool ContainsAddendum(string name)
        {
            return addendums.Find(x => x.Name == name) != null;
        }

        public int RemovedCount
        {
            get
            {
                return removed.Count;
            }
        }

        public void ClearRemoved()
        {
            removed.Clear();
        }

        public IEnumerable<VersionManifestEntry> Removed
        {
            get
            {
                return removed;
            }
        }

        /// <summary>
        /// This sum is what ConcatenateAddendums compares against to notice entries added to or
        /// removed from an addendum after the cache was built.
        /// </summary>
        public int AddendumEntryCount
        {
            get
            {
                int count = 0;
                for(int i = 0; i < addendums.Count; i++)
                {
                    count += addendums[i].Count;
                }

                return count;
            }
        }

        public override int Count
        {
            get
            {
                ConcatenateAddendums();

                return allEntries.Count;
            }
        }

        public override IEnumerable<VersionManifestEntry> Entries
        {
            get
            {
                ConcatenateAddendums();

                // The cached list itself is returned, not a copy, unlike the base class.
                return allEntries;
            }
        }

        private void ConcatenateAddendums()
        {
            // The cache is rebuilt when cleared or when its size differs from base plus addendum counts. For
            // example, 10 base entries and addendums of 3 and 2 give 15; a cache already holding
            // 15 is reused as is.
            if(allEntries == null || allEntries.Count != (entries.Count + AddendumEntryCount))
            {
                // Base entries are copied first, so Get and Find return a base entry ahead of any
                // addendum entry with the same id and type.
                allEntries = new List<VersionManifestEntry>(entries);

                foreach (var addendum in addendums)
                    allEntries.AddRange(addendum.Entries);
            }
        }

        public void ApplyAddendum(VersionManifestAddendum addendum)
        {
            allEntries = null;
            // The same addendum can be applied more than once, and its entries then appear in the
            // merge once per application.
            addendums.Add(addendum);
        }

        public bool RemoveAddendum(VersionManifestAddendum addendum)
        {
            allEntries = null;
            // The cache is cleared even when the addendum was not present and false is returned.
            return addendums.Remove(addendum);
        }

        public void ClearAddendums()
        {
            allEntries = null;
            addendums.Clear();
        }

        public VersionManifestAddendum GetAddendumByName(string name)
        {
            return addendums.Find(x => x.Name == name);
        }

        public VersionManifestAddendum GetAddendumContainingEntry(string id, string type)
        {
            return addendums.Find(x => x.Contains(id, type));
        }

        public VersionManifestAddendum GetAddendumContainingEntry(string id, string type, out VersionManifestEntry entry)
        {
            // The entry is the first match inside the first addendum, in apply order, that
            // contains the id and type.
            var result = addendums.Find(x => x.Contains(id, type));

            entry = result.Get(id, type);

            return result;
        }

        public override void Remove(string id, string type)
        {
            VersionManifestEntry found;
            
            // TryGet searches the merged list, so found can be an addendum entry. Removing it from
            // the base list then fails, and found is reset so the addendum path below runs.
            if (TryGet(id, type, out found) && !entries.Remove(found))
                found = null;

            if(found == null)
            {
                // Called so the field cache exists before entries are removed from it below.
                ConcatenateAddendums();

                var foundInAddendum = GetAddendumContainingEntry(id, type);

                if (foundInAddendum == null)
                    return;

                // These are removed from the addendum and from the cache.
                var allEntries = foundInAddendum.GetAll(id, type);

                // Every entry with this id and type is removed from that one addendum and from the
                // cache. Later addendums holding the same pair are left alone.
                foreach (var entry in allEntries)
                {
                    foundInAddendum.Remove(entry.Id, entry.Type);
                    this.allEntries.Remove(entry);
                }
            }
        }

        /// <summary>
        /// The first search covers only base entries, matching the raw path exactly. If none match,
        /// the first addendum with the id and type is searched. The final result reports removal
        /// from the base list only, so a match found just in an addendum gives false after being
        /// removed from that addendum.
        /// </summary>
        public override bool RemoveByPath(string id, string type, string path)
        {
            VersionManifestEntry result = null;
            var all = GetAll(id, type);

            foreach (var entry in all)
                if (entry.GetRawPath() == path)
                {
                    result = entry;
                    break;
                }

            if(result == null)
            {
                ConcatenateAddendums();

                var addendum = GetAddendumContainingEntry(id, type);

                if (addendum == null)
                    return false;

                var addendumAll = addendum.GetAll(id, type);

                foreach(var entry in addendumAll)
                {
                    if(entry.GetRawPath() == path)
                    {
                        result = entry;
                        // The addendum removes the entry matching this path.
                        addendum.RemoveByPath(result.Id, result.Type, path);

                        break;
                    }
                }
            }

            if (result == null)
                return false;

            return entries.Remove(result);
        }

        /// <summary>
        /// Unlike Get, this searches base entries only, not addendums.
        /// </summary>
        public override List<VersionManifestEntry> GetAll(string id, string type)
        {
            return entries.FindAll(x => x.Id == id && x.Type == type);
        }

        public bool TryGetRemoved(string id, string type, out VersionManifestEntry entry)
        {
            entry = removed.Find(x => x.Id == id && x.Type == type);

            return entry != null;
        }

        public bool WasRemoved(string id, string type)
        {
            var rem = removed.Find(x => x.Id == id && x.Type == type);

            return rem != null;
        }

        /// <summary>
        /// Only base entries are considered. On a match the entry leaves the base list and is
        /// recorded in removed, unless an entry with the same id and type is already recorded. A
        /// repeat removal instead updates that older record.
        /// </summary>
        public bool Remove(string id, string type, DateTime current)
        {
            var entry = entries.Find(x => x.Id == id && x.Type == type);
            if(entry != null)
            {
                //remove original
                entries.Remove(entry);

                //check if we have record of previously removed;
                VersionManifestEntry removedEntry;
                if(TryGetRemoved(id, type, out removedEntry))
                {
                    logger.LogWarning($"{id} - {type} multiple removal");
                }
                else
                {
                    removedEntry = entry;

                    removed.Add(entry);
                }

                // The version is bumped from the entry's added date: added earlier with version 3,
                // it becomes "4". The record being marked may be the older one found by
                // TryGetRemoved.
                removedEntry.MarkRemoved(VersionManifestUtilities.DateTimeToString(current), VersionManifestUtilities.GenerateVersionNumber(entry.AddedOn, current, entry.Version));

                return true;
            }

            return false;
        }

        public override IEnumerator GetEnumerator()
        {
            return Entries.GetEnumerator();
        }

        public override VersionManifestEntry Get(string id, string type)
        {
            ConcatenateAddendums();

            return allEntries.Find(x => x.Id == id && x.Type == type);
        }

        public override bool TryGet(string id, string type, out VersionManifestEntry entry)
        {
            entry = Get(id, type);

            return entry != null;
        }

        public override bool Contains(string id, string type)
        {
            return Get(id, type) != null;
        }

        public override bool Contains(VersionManifestEntry entry)
        {
            ConcatenateAddendums();

            return allEntries.Contains(entry);
        }

        public override VersionManifestEntry Find(Predicate<VersionManifestEntry> match)
        {
            ConcatenateAddendums();

            return allEntries.Find(match);
        }

        public override List<VersionManifestEntry> FindAll(Predicate<VersionManifestEntry> match)
        {
            ConcatenateAddendums();

            return allEntries.FindAll(match);
        }

        public override void SaveToCSV(CSVWriter writer)
        {
            // Memory stores are detached before writing so they never reach the file. They are
            // reapplied afterwards, which moves them to the end of the addendum order.
            var memAddendums = addendums.FindAll(x => x is VersionManifestMemoryStore)
                .ConvertAll(x => x as VersionManifestMemoryStore);
            addendums.RemoveAll(x => x is VersionManifestMemoryStore);

            base.SaveToCSV(writer);

            // These blank rows end each block. LoadFromCSV relies on a row with no values to stop
            // reading entries and removed entries.
            writer.AdvanceRow();

            foreach(var entry in removed)
            {
                CSVSerializationUtility.WriteFieldValuesToRow(entry, writer, privateFlags);
                writer.AdvanceRow();
            }

            writer.AdvanceRow();

            foreach(var addendum in addendums)
            {
                addendum.SaveToCSV(writer);
                writer.AdvanceRow();
            }

            foreach(var mem in memAddendums)
            {
                ApplyAddendum(mem);
            }
        }

        public override void LoadFromCSV(CSVReader reader)
        {
            // A single header row names the columns for both the base entries and the removed
            // entries. The removed block has no header of its own.
            var fieldNames = reader.ReadRow();

            var row = reader.ReadRow();
            while(CSVHelper.HasValues(row))
            {
                VersionManifestEntry entry = new VersionManifestEntry();

                CSVSerializationUtility.SetFieldValues(fieldNames, row, entry, privateFlags);

                entries.Add(entry);

                entry.Refresh();

                
                row = reader.ReadRow();
            }

            // The entry loop already consumed the blank separator, so this read returns the first
            // removed entry.
            row = reader.ReadRow();

            while(CSVHelper.HasValues(row))
            {
                VersionManifestEntry entry = new VersionManifestEntry();

                CSVSerializationUtility.SetFieldValues(fieldNames, row, entry, privateFlags);

                entry.Refresh();

                removed.Add(entry);

                row = reader.ReadRow();
            }

            row = reader.ReadRow();

            while(CSVHelper.HasValues(row))
            {
                VersionManifestAddendum addendum = new VersionManifestAddendum();

                // The loop has just read the addendum's name row. Stepping back lets the
                // addendum's own LoadFromCSV read that name row first.
                reader.StepActiveRowBack(1);
                addendum.LoadFromCSV(reader);

                ApplyAddendum(addendum);

                row = reader.ReadRow();
            }
        }

        /// <summary>
        /// Writes the base "Entries" header row, then a "Removed" label with the same entry field
        /// names.
        /// </summary>
        public override void GenerateCSVTemplate(CSVWriter writer)
        {
            base.GenerateCSVTemplate(writer);

            writer.AdvanceRow();

            writer.WriteField("Removed", true, true);

            CSVTemplatingUtility.WriteFieldNamesToRow<VersionManifestEntry>(writer, privateFlags);
        }
    }
}
