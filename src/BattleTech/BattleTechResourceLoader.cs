/*
 * Loads defs from the JSON files listed in the manifest, through one shared static
 * BattleTechResourceLocator. Each Populate method asks the locator for every entry of one resource
 * type. LoadDefFromPath then reads each entry's file and fills a fresh def through FromJSON.
 * Refresh swaps in a new locator, which reloads the default manifest.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Pooling;
using ZENVORIA.Scripting;
using ZENVORIA.Util;
using Steamworks;
using UnityEngine;
using Random = UnityEngine.Random;

namespace BattleTech
{
    public static class BattleTechResourceLoader
    {
        private static BattleTechResourceLocator resourceLocator;

        static BattleTechResourceLoader()
        {

            // Runs once before the loader is first used, so resourceLocator is set before any
            // Populate call.
            resourceLocator = new BattleTechResourceLocator();
        }

        public static void Refresh()
        {
            if (resourceLocator != null)
            {
                resourceLocator = new BattleTechResourceLocator();
            }
        }

        public static Dictionary<string, DefType> PopulateDefDictionary<DefType>(BattleTechResourceType resourceType) where DefType : ZENVORIA.Util.IJsonTemplated, new()
        {
            VersionManifestEntry[] entriesOfType = resourceLocator.AllEntriesOfResource(resourceType);
            Dictionary<string, DefType> returnDictionary = new Dictionary<string, DefType>();
            for (int i = 0; i < entriesOfType.Length; i++)
            {
                // Dictionary.Add throws if two returned entries share an Id. A base entry and a
                // content-pack entry with the same id would therefore abort the whole load.
                returnDictionary.Add(entriesOfType[i].Id, LoadDefFromPath<DefType>(entriesOfType[i].FilePath));
            }

            return returnDictionary;
        }

        public static List<DefType> PopulateDefList<DefType>(BattleTechResourceType resourceType) where DefType : ZENVORIA.Util.IJsonTemplated, new()
        {
            VersionManifestEntry[] entriesOfType = resourceLocator.AllEntriesOfResource(resourceType);
            List<DefType> returnList = new List<DefType>();
            for (int i = 0; i < entriesOfType.Length; i++)
            {
                // Every file is read and parsed immediately. The list keeps the order the locator
                // returned.
                returnList.Add(LoadDefFromPath<DefType>(entriesOfType[i].FilePath));
            }
            return returnList;
        }

        public static List<string> PopulateDefIdList(BattleTechResourceType resourceType)
        {
            VersionManifestEntry[] entriesOfType = resourceLocator.AllEntriesOfResource(resourceType);
            List<string> returnList = new List<string>();
            for (int i = 0; i < entriesOfType.Length; i++)
            {
                returnList.Add(entriesOfType[i].Id);
            }
            return returnList;
        }

        /// <summary>
        /// Reads the whole file at once, so a missing or unreadable path throws here. The new()
        /// constraint lets an empty def be built before FromJSON fills it.
        /// </summary>
        public static DefType LoadDefFromPath<DefType>(string dataDefPath) where DefType : ZENVORIA.Util.IJsonTemplated, new()
        {
            string json = File.ReadAllText(dataDefPath);
            DefType returnObject = new DefType();
            returnObject.FromJSON(json);
            return returnObject;
        }

        // Old pre-manifest method, can't be considered very efficient and shouldn't be used.
        public static DefType LoadDefFromId<DefType>(string defId, BattleTechResourceType resourceType) where DefType : ZENVORIA.Util.IJsonTemplated, new()
        {
            // Linear scan over every entry of the type. When no id matches, the method returns
            // default(DefType), which is null for class defs.
            VersionManifestEntry[] entriesOfType = resourceLocator.AllEntriesOfResource(resourceType);
            for (int i = 0; i < entriesOfType.Length; i++)
            {
                if (defId == entriesOfType[i].Id)
                {
                    return LoadDefFromPath<DefType>(entriesOfType[i].FilePath);
                }
            }

            return default(DefType);
        }

        public static bool DefIdExists(string id, BattleTechResourceType resourceType)
        {
            // The ownership filter is left off. A content-pack entry therefore counts as existing
            // even when its pack is not owned.
            return resourceLocator.EntryByID(id, resourceType) != null;
        }
    }
}
