/*
 * Provides static helpers for the manifest: its file path under streaming assets, CSV load and
 * save for manifests and addendums, version numbering, and UTC timestamp text.
 */
using System;
using System.IO;
using BattleTech.ModSupport;
using UnityEngine;

namespace BattleTech
{
    public static class VersionManifestUtilities
    {
        public static string MANIFEST_FILEPATH
        {
            get
            {
                return Path.Combine(UnityEngine.Application.streamingAssetsPath, "data/VersionManifest.csv");
            }
        }

        public static VersionManifest LoadDefaultManifest()
        {
            VersionManifest manifest = ManifestFromCSV(MANIFEST_FILEPATH);

            //find all manifest addendums in current manifest
            var addendums = manifest.FindAll(x => x.IsAddendum);

            //for each addendum, load addendum
            foreach(var addendum in addendums)
            {
                // Only addendum entries that are plain file assets and whose file name is not
                // already an applied addendum name get loaded.
                if (!manifest.ContainsAddendum(addendum.Name) && addendum.IsFileAsset)
                {
                    var data = AddendumFromCSV(addendum.FilePath);

                    manifest.ApplyAddendum(data);
                }
            }

            // When the mod loader holds a cached manifest, that one is returned, and the manifest
            // just read is discarded.
            if (ModLoader.CachedVersionManifest != null)
                return ModLoader.CachedVersionManifest;

            return manifest;
        }

        public static void SaveDefaultManifest(VersionManifest manifest)
        {
            ManifestToCSV(manifest, MANIFEST_FILEPATH);
        }

        public static VersionManifest ManifestFromCSV(string path)
        {
            VersionManifest result = new VersionManifest();
            result.LoadFromCSV(new CSVReader(path, ','));
            return result;
        }

        public static void ManifestToCSV(VersionManifest manifest, string path)
        {
            CSVWriter writer = new CSVWriter(path, ",");
            manifest.SaveToCSV(writer);
            writer.Close();
        }

        public static VersionManifestAddendum AddendumFromCSV(string path)
        {
            var result = new VersionManifestAddendum();
            result.LoadFromCSV(new CSVReader(path, ','));
            return result;
        }

        public static void AddendumToCSV(VersionManifestAddendum addendum, string path)
        {
            CSVWriter writer = new CSVWriter(path, ",");
            addendum.SaveToCSV(writer);
            writer.Close();
        }

        /// <summary>
        /// Equal dates keep the version: 5 stays "5". A later current date bumps it, so 5 becomes
        /// "6". An initial date after current resets it to "0".
        /// </summary>
        public static string GenerateVersionNumber(DateTime initial, DateTime current, long currentVersion)
        {
            if (initial > current) // should never happen, but set this to the earliest possible version
                return "0";

            if (current > initial) // it was updated
                return (currentVersion + 1).ToString();

            //added this run
            return currentVersion.ToString();
        }

        public static string DateTimeToString(DateTime source)
        {
            // The time is converted to UTC and written in round-trip form, with a trailing "Z", so
            // StringToDateTime can read it back exactly.
            return DateTime.SpecifyKind(source.ToUniversalTime(), DateTimeKind.Utc).ToString("O");
        }

        public static DateTime StringToDateTime(string source)
        {
            // RoundtripKind keeps the UTC kind from the trailing "Z" instead of converting the
            // value to local time.
            return DateTime.ParseExact(source, "O", null, global::System.Globalization.DateTimeStyles.RoundtripKind);
        }
    }
}
