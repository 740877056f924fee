/*
 * Stores manifest entries in a list, identified by id and type and located by path. It supports
 * lookup, add or update, removal, set comparison and reflection-based CSV round-trips. Add does
 * not check for duplicates, so several entries may share an id and type. Get, Contains and removal
 * act on the first match in insertion order. The members are virtual so VersionManifest can widen
 * lookups to its addendums and the memory store can raise change events.
 */
using ZENVORIA;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace BattleTech
{
    public class VersionManifestBase : IEnumerable, ICSVTemplated
    {
        /// <summary>
        /// These flags are passed to the CSV helpers so they read and write the entry's non-public
        /// instance fields declared on the entry type itself.
        /// </summary>
        protected const BindingFlags privateFlags = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

        protected static ILog logger = ZENVORIA.Logging.Logger.GetLogger("VersionManifest");

        protected List<VersionManifestEntry> entries = new List<VersionManifestEntry>();

        public VersionManifestBase() : base() { }

        public virtual int Count
        {
            get
            {
                return entries.Count;
            }
        }

        public virtual void Clear()
        {
            entries.Clear();
        }

        public virtual IEnumerable<VersionManifestEntry> Entries
        {
            get
            {
                // Returns a copy, so changes to the returned list do not touch the manifest.
                return new List<VersionManifestEntry>(entries);
            }
        }

        public virtual void Add(VersionManifestEntry entry)
        {
            entries.Add(entry);
        }

        public virtual void AddRange(IEnumerable<VersionManifestEntry> collection)
        {
            entries.AddRange(collection);
        }

        /// <summary>
        /// TryGet is virtual, so in VersionManifest an existing addendum entry can be updated in
        /// place. For an existing entry, the version is bumped by the date check. Bundle info is
        /// replaced only when a non-empty name is given, with a null persistent flag meaning false.
        /// </summary>
        public void AddOrUpdate(string id, string path, string type, DateTime current, string assetBundleName = null, bool? assetBundlePersistent = null)
        {
            VersionManifestEntry found;

            if (TryGet(id, type, out found))
            {
                found.Update(VersionManifestUtilities.DateTimeToString(current), VersionManifestUtilities.GenerateVersionNumber(found.AddedOn, current, found.Version));
                found.SetPath(path);

                if (!String.IsNullOrEmpty(assetBundleName))
                    found.SetAssetBundleInfo(assetBundleName, assetBundlePersistent == null ? false : assetBundlePersistent.Value);
            }
            else
            {
                // A new entry gets version "0", because GenerateVersionNumber with equal dates
                // returns the version passed in.
                entries.Add(new VersionManifestEntry(id, path, type, current, VersionManifestUtilities.GenerateVersionNumber(current, current, 0L), assetBundleName, assetBundlePersistent));
            }
        }

        /// <summary>
        /// Only the first entry matching the id and type is removed.
        /// </summary>
        public virtual void Remove(string id, string type)
        {
            VersionManifestEntry found;

            if (TryGet(id, type, out found))
                entries.Remove(found);
        }

        public virtual bool RemoveByPath(string id, string type, string path)
        {
            VersionManifestEntry result = null;
            var all = GetAll(id, type);

            foreach (var entry in all)
                if (entry.GetRawPath() == path)
                {
                    result = entry;
                    break;
                }

            if (result == null)
                return false;

            return entries.Remove(result);
        }

        public virtual VersionManifestEntry Get(string id, string type)
        {
            return entries.Find(x => x.Id == id && x.Type == type);
        }

        public virtual List<VersionManifestEntry> GetAll(string id, string type)
        {
            return entries.FindAll(x => x.Id == id && x.Type == type);
        }

        public virtual bool TryGet(string id, string type, out VersionManifestEntry entry)
        {
            entry = Get(id, type);

            return entry != null;
        }

        /// <summary>
        /// This reads the list directly instead of calling the virtual Get, so a subclass override
        /// of Get does not change it.
        /// </summary>
        public virtual bool Contains(string id, string type)
        {
            VersionManifestEntry found = entries.Find(x => x.Id == id && x.Type == type);

            return found != null;
        }

        public virtual bool Contains(VersionManifestEntry entry)
        {
            return entries.Contains(entry);
        }

        /// <summary>
        /// Matches the id under any type.
        /// </summary>
        public virtual bool ContainsAny(string id)
        {
            VersionManifestEntry found = entries.Find(x => x.Id == id);

            return found != null;
        }

        public virtual VersionManifestEntry Find(Predicate<VersionManifestEntry> match)
        {
            return entries.Find(match);
        }

        public virtual List<VersionManifestEntry> FindAll(Predicate<VersionManifestEntry> match)
        {
            return entries.FindAll(match);
        }

        public virtual IEnumerator GetEnumerator()
        {
            return entries.GetEnumerator();
        }

        /// <summary>
        /// This is set equality under the entries' default equality, with counts ignored: a list of
        /// [a, a] equals [a]. It does not override object.Equals.
        /// </summary>
        public bool Equals(VersionManifestBase other)
        {
            return other != null &&
                !entries.Except(other.entries).Any() &&
                !other.entries.Except(entries).Any();
        }

        /// <summary>
        /// Writes the header and one row per entry with no trailing blank row. Callers add
        /// separators between blocks.
        /// </summary>
        public virtual void SaveToCSV(CSVWriter writer)
        {
            CSVTemplatingUtility.WriteFieldNamesToRow<VersionManifestEntry>(writer, privateFlags);
            writer.AdvanceRow();

            foreach (var entry in entries)
            {
                CSVSerializationUtility.WriteFieldValuesToRow(entry, writer, privateFlags);
                writer.AdvanceRow();
            }
        }

        /// <summary>
        /// Reads the header, then entry rows until a row with no values. That terminating row is
        /// consumed, so the reader is left just past it.
        /// </summary>
        public virtual void LoadFromCSV(CSVReader reader)
        {
            var fieldNames = reader.ReadRow();

            var row = reader.ReadRow();

            while(CSVHelper.HasValues(row))
            {
                VersionManifestEntry entry = new VersionManifestEntry();

                CSVSerializationUtility.SetFieldValues(fieldNames, row, entry, privateFlags);

                entry.Refresh();

                entries.Add(entry);

                row = reader.ReadRow();
            }
        }

        /// <summary>
        /// Writes an "Entries" label followed by the entry field names as one template row.
        /// </summary>
        public virtual void GenerateCSVTemplate(CSVWriter writer)
        {
            writer.WriteField("Entries", true, true);

            CSVTemplatingUtility.WriteFieldNamesToRow<VersionManifestEntry>(writer, privateFlags);

            writer.AdvanceRow();
        }
    }
}
