/*
 * Scans a directory for JSON files, guesses each file's resource type from its folder names, and
 * merges the results into the default version manifest. It also writes the supported types into
 * the metadata database, then clears the data manager and saves the manifest. GetNewEntries
 * produces entries grouped by type from GetCurrentVersionManifestEntries, which uses
 * GuessFileTypeFromPath and the lazily built folder-to-type map. It skips a file whose path below
 * the data folder already appears in the manifest under another type. HotReload then adds each
 * entry to the manifest and sends it to InstantiateResourceAndUpdateMDDB. The manifest is saved
 * only after the database updates, the clear and the prewarm.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BattleTech;
using BattleTech.Data;
using UnityEngine;



public  class VersionManifestHotReload
{
    /// <summary>
    /// PlayerPrefs key that HotReload sets to 1 after a reload.
    /// </summary>
    public const string HOT_RELOAD_PREF_KEY = "HotReloadOnNextStart";

    /// <summary>
    /// Built on first use by MakeDirectoryToResourceTypeMap and kept for the life of the process.
    /// The keys are lowercase folder names.
    /// </summary>
    static Dictionary<string, BattleTechResourceType> directoryToResourceTypeMap;

    public static void HotReload(DebugSettings settings)
    {
        // Type conflicts are settled inside GetNewEntries. That method loads its own copy of the
        // manifest for the comparison, while the vm loaded on the next line is the copy that gets
        // changed and saved.
        var entriesByType = GetNewEntries(settings.hotReloadAssetDirectory);
        VersionManifest vm = VersionManifestUtilities.LoadDefaultManifest();

        foreach (var tp in entriesByType.Keys) {
            var entries = entriesByType[tp];
            for (int i = 0; i < entries.Count; i++) {
                VersionManifestEntry e = entries[i];
                // Each entry is added or updated by Id and type in memory; nothing reaches disk
                // until SaveDefaultManifest at the end.
                vm.AddOrUpdate(e.Id, e.FilePath, e.Type, e.UpdatedOn);
                Debug.LogError($"created new entry of type {tp} for path {e.FilePath}");
            }
        }

        foreach (var tp in entriesByType.Keys) {
            foreach (var e in entriesByType[tp]) {
                Debug.LogFormat("instantiating {0} of type {1} from path {2}", e.FileName, tp, e.FilePath);
                // Every entry is passed on, but only the types handled in
                // InstantiateResourceAndUpdateMDDB change the database. The others are logged and
                // skipped there, though they stay in the manifest.
                InstantiateResourceAndUpdateMDDB(tp, e.FilePath, BattleTech.Data.MetadataDatabase.Instance);
            }
        }

        // Dispose of base game asset bundle
        UnityGameInstance.BattleTechGame.DataManager.Clear(true, false, true, true, true);

        // NOTE - this is basically useless at the moment, because we just cleared aggressively anything that might want to prewarm. But if we want to improve,
        // we can cache common things we wouldn't want to clear, like materials and whatnot
        UnityGameInstance.BattleTechGame.DataManager.ProcessPrewarmRequests(UnityGameInstance.BattleTechGame.ApplicationConstants.PrewarmRequests);

        // The flag is set before the manifest is saved, so if the save throws, the flag is already
        // stored.
        PlayerPrefs.SetInt(HOT_RELOAD_PREF_KEY, 1);

        VersionManifestUtilities.SaveDefaultManifest(vm);

    }

    /// <summary>
    /// Returns the scanned entries grouped by their parsed resource type, leaving out each file
    /// whose path matches a manifest entry of a different type.
    /// </summary>
    static Dictionary<BattleTechResourceType, List<VersionManifestEntry>> GetNewEntries(string directory)
    {
        var newEntriesByType = new Dictionary<BattleTechResourceType, List<VersionManifestEntry>>();
 
        VersionManifest vm = VersionManifestUtilities.LoadDefaultManifest();
        List<VersionManifestEntry> allEntries = GetCurrentVersionManifestEntries(directory);

        HashSet<string> manifestPaths = new HashSet<string>();
        Dictionary<string, string> pathToID = new Dictionary<string, string>();
        Dictionary<string, string> pathToType = new Dictionary<string, string>();
        // Keys every existing entry by its path below the last data folder, so the same file
        // matches even when the install root is different. If two entries share that path, the
        // later one's Id and type win.
        foreach (VersionManifestEntry e in vm) {
            var path = PathBelowData(e.FilePath);
            manifestPaths.Add(path);
            pathToID[path] = e.Id;
            pathToType[path] = e.Type;

        }

        int typeErrors = 0;
        foreach (var newEntry in allEntries) {
            var pathToFind = PathBelowData(newEntry.FilePath);
            // The Type string came from resourceType.ToString() during the scan, so parsing it
            // back always gives a defined enum value.
            var oldType = (BattleTechResourceType)Enum.Parse(typeof(BattleTechResourceType), newEntry.Type);
            if (manifestPaths.Contains(pathToFind)) {
                var id = pathToID[pathToFind];
                var type = pathToType[pathToFind];

                // The lookup uses the Id and type stored for that path, so vme is the manifest's
                // current entry for the same file.
                VersionManifestEntry vme = vm.Get(id, type);
                // A known path whose guessed type differs is counted and skipped. A known path
                // with the same type, and any new path, falls through and is kept.
                if (newEntry.Type != vme.Type) {
                    Debug.LogError("Type Disagreement");
                    Debug.LogError($"Current Type {vme.FilePath} {vme.Type}");
                    Debug.LogError($"New Type {newEntry.FilePath} {newEntry.Type}");
                    typeErrors++;
                    continue;
                }
            }
            // Creates the list for a type the first time a file of that type is kept.
            if (!newEntriesByType.ContainsKey(oldType)) newEntriesByType[oldType] = new List<VersionManifestEntry>();
            newEntriesByType[oldType].Add(newEntry);

        }

        Debug.LogError($"Found {typeErrors} type mismatches");

        return newEntriesByType;
    }

    /// <summary>
    /// Splits on both separator characters and searches from the end for a segment that is exactly
    /// "data". It returns the segments after it joined with the platform separator, so the result
    /// never begins with a separator. Example: a/data/x/data/mech/m.json gives mech/m.json from the
    /// last match. With no data segment the input comes back unchanged; a path ending in data gives
    /// an empty string.
    /// </summary>
    static string PathBelowData(string path)
    {
        var dirchars = new []{Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar};
        var dirs = path.Split(dirchars);
        for (int i = dirs.Length - 1; i >= 0; --i) {
            if (dirs[i] == "data") return JoinDirNames(dirs, i+1);
        }
        return path;
    }

    /// <summary>
    /// Joins dirNames from startIndex to the end with the platform separator and adds none after
    /// the last name. A startIndex at or past the end gives an empty string.
    /// </summary>
    static string JoinDirNames(string[] dirNames, int startIndex)
    {
        var outPath = "";
        for (int i = startIndex; i < dirNames.Length; ++i) {
            outPath += dirNames[i];
            if (i+1 < dirNames.Length) outPath += Path.DirectorySeparatorChar;
        }
        return outPath;
    }

    static List<VersionManifestEntry> GetCurrentVersionManifestEntries(string rootDirectory)
    {
        List<VersionManifestEntry> results = new List<VersionManifestEntry>();
        // Only files ending in .json are searched, in the root folder and every folder below it.
        var sourceBundles = new List<string> {"json"};

        // Every entry from one scan gets the same timestamp, taken once before the loop.
        DateTime now = DateTime.Now;

        int numFound = 0;
        int numSkipped = 0;
        foreach (string sourceBundle in sourceBundles)
        {
            foreach (string filePath in Directory.GetFiles(rootDirectory, "*." + sourceBundle, SearchOption.AllDirectories))
            {
                BattleTechResourceType resourceType;
                if (GuessFileTypeFromPath(filePath, out resourceType)) {
                    string fileName = Path.GetFileNameWithoutExtension(filePath);
                    // The file name without its extension becomes the entry Id, so two files with
                    // the same name in different folders get the same Id.
                    results.Add(new VersionManifestEntry(fileName, filePath, resourceType.ToString(), now, "HOT"));
                    numFound++;
                } else {
                    numSkipped++;
                }
            }
        }

        Debug.LogError($"Hot Reload Found {numFound} and Skipped {numSkipped}");

        return results;
    }

    static bool GuessFileTypeFromPath(string filePath, out BattleTechResourceType outResourceType)
    {
        // Only the folder part is lowercased. The file name keeps its case, so the constants
        // checks below match exact file names only.
        string fullPath = Path.GetFullPath(filePath);
        string baseName = Path.GetFileName(fullPath);
        string dirName = Path.GetDirectoryName(fullPath);
        dirName = dirName.ToLower();

        // Builds the map the first time any path is checked.
        if (directoryToResourceTypeMap == null ) MakeDirectoryToResourceTypeMap();

        // tgtDir is the lowercased name of the file's own folder, and it is tried against the map
        // first. Example: .../data/mech/x.json gives mech, which the map links to MechDef; mechs
        // works too through the plural key.
        var tgtDir = new DirectoryInfo(dirName).Name;
        if (directoryToResourceTypeMap.ContainsKey(tgtDir)) {
            outResourceType = directoryToResourceTypeMap[tgtDir];
            return true;
        }

        // Dumb case stuff
        if (tgtDir == "constants") {
            if (baseName == "ApplicationConstants.json") {
                outResourceType = BattleTechResourceType.ApplicationConstants;
                return true;
            }

            if (baseName == "AudioConstants.json") {
                outResourceType = BattleTechResourceType.AudioConstants;
                return true;
            }

            if (baseName == "CombatGameConstants.json") {
                outResourceType = BattleTechResourceType.CombatGameConstants;
                return true;
            }

            if (baseName == "MapLogicConstants.json") {
                outResourceType = BattleTechResourceType.MapLogicConstants;
                return true;
            }

            if (baseName == "SimGameConstants.json") {
                outResourceType = BattleTechResourceType.SimGameConstants; 
                return true;
            }

        }

        if (tgtDir == "simgameconstants" && baseName == "SimGameConstants.json") {
            outResourceType = BattleTechResourceType.SimGameConstants;
            return true;
        }

        // Guess based on FilePath
        if (SubdirectoryInFilePath(dirName, "contracts")) {
            outResourceType = BattleTechResourceType.ContractOverride;
            return true;
        }

        if (SubdirectoryInFilePath(dirName, "conversationbuckets")) {
            outResourceType = BattleTechResourceType.DialogBucketDef;
            return true;
        }

        if (SubdirectoryInFilePath(dirName, "conversations")) {
            outResourceType = BattleTechResourceType.ConversationContent;
            return true;
        }

        
        // On failure the out value is -1 cast to the enum, and callers go only by the false
        // return.
        outResourceType = (BattleTechResourceType)(-1); // Whatever, compiler.
        return false;
    }

    static bool SubdirectoryInFilePath(string path, string dirName)
    {
        // An empty path gives false without splitting. Otherwise a folder matches only if it
        // equals dirName exactly.
        if (path.Length == 0) return false;
        var dirchars = new []{Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar};
        var dirs = path.Split(dirchars);
        foreach (var d in dirs) {
            if (d == dirName) return true;
        }
        return false;
    }

    /// <summary>
    /// For every enum name ending in Def, the name without Def is lowercased and used as a key,
    /// once as it is and once with an s added. Example: WeaponDef gives weapon and weapons. A later
    /// assignment to the same key replaces the earlier one.
    /// </summary>
    static void MakeDirectoryToResourceTypeMap()
    {
        directoryToResourceTypeMap = new Dictionary<string, BattleTechResourceType>();

        var enumValues = (BattleTechResourceType[]) Enum.GetValues(typeof(BattleTechResourceType));                                                 
        foreach (BattleTechResourceType rtype in enumValues)
        {
            string resourceName = rtype.ToString();
            if (resourceName.EndsWith("Def")) {
                string baseName = resourceName.Substring(0, resourceName.Length - 3);

                baseName = baseName.ToLower();

                directoryToResourceTypeMap[baseName] = rtype;

                string pluralName = baseName + "s";
                directoryToResourceTypeMap[pluralName] = rtype;
            }
        }
        // Adds folder names the Def rule cannot produce, such as abilities, where the rule makes
        // only ability and abilitys. It also links behaviorvariables to BehaviorVariableScope,
        // whose name does not end in Def.
        directoryToResourceTypeMap["abilities"] = BattleTechResourceType.AbilityDef;
        directoryToResourceTypeMap["behaviorvariables"] = BattleTechResourceType.BehaviorVariableScope;
        directoryToResourceTypeMap["events"] = BattleTechResourceType.SimGameEventDef;
        directoryToResourceTypeMap["genderedoptions"] = BattleTechResourceType.GenderedOptionsListDef;
        directoryToResourceTypeMap["hardpoints"] = BattleTechResourceType.HardpointDataDef;
        directoryToResourceTypeMap["milestones"] = BattleTechResourceType.SimGameMilestoneDef;
        directoryToResourceTypeMap["movement"] = BattleTechResourceType.MovementCapabilitiesDef;
        directoryToResourceTypeMap["pathing"] = BattleTechResourceType.PathingCapabilitiesDef;


    }


    // NOTE - Much of this from MDD Extensions, but the specific cases being handled here
    // Couldn't be called from those. In the course of adding HotReload functionality,
    // we can significantly refactor metadatabase usage to provide this functionality.
    public static void InstantiateResourceAndUpdateMDDB(BattleTechResourceType resourceType, string resourcePath, MetadataDatabase mddb)
    {
        // The whole file is read as text and then parsed according to the resource type.
        string resourceJSON = File.ReadAllText(resourcePath); //assume text, all of them should be json
        switch (resourceType)
        {
            case BattleTechResourceType.ContractOverride:
                BattleTech.Framework.ContractOverride overrideDef = new BattleTech.Framework.ContractOverride();
                overrideDef.FromJSON(resourceJSON);
                // Contracts are fully rehydrated after parsing, and they are the only case that
                // also gives the file path to the database update.
                overrideDef.FullRehydrate();
                mddb.UpdateContract(resourcePath, overrideDef);
                break;
            case BattleTechResourceType.LanceDef:
                LanceDef lanceDef = new LanceDef();
                lanceDef.FromJSON(resourceJSON);
                mddb.UpdateLanceDef(lanceDef);
                break;

            case BattleTechResourceType.MechDef:
                MechDef mechDef = new MechDef();
                mechDef.FromJSON(resourceJSON);
                // Mech, turret and vehicle definitions all go through the same UpdateUnitDef call.
                mddb.UpdateUnitDef(mechDef);
                break;

            case BattleTechResourceType.PilotDef:
                PilotDef pilotDef = new PilotDef();
                pilotDef.FromJSON(resourceJSON);
                mddb.UpdatePilotDef(pilotDef);
                break;

            case BattleTechResourceType.SimGameEventDef:
                SimGameEventDef eventDef = new SimGameEventDef();
                eventDef.FromJSON(resourceJSON);
                mddb.UpdateEventDef(eventDef);
                break;

            case BattleTechResourceType.TurretDef:
                TurretDef turretDef = new TurretDef();
                turretDef.FromJSON(resourceJSON);
                mddb.UpdateUnitDef(turretDef);
                break;

            case BattleTechResourceType.VehicleDef:
                VehicleDef vehicleDef = new VehicleDef();
                vehicleDef.FromJSON(resourceJSON);
                mddb.UpdateUnitDef(vehicleDef);
                break;

            case BattleTechResourceType.WeaponDef:
                WeaponDef weaponDef = new WeaponDef();
                weaponDef.FromJSON(resourceJSON);
                mddb.UpdateWeaponDef(weaponDef);
                break;
            case BattleTechResourceType.UpgradeDef:
                UpgradeDef upgradeDef = new UpgradeDef();
                upgradeDef.FromJSON(resourceJSON);
                mddb.UpdateUpgradeDef(upgradeDef);
                break;
            default:
                // Any type not listed above is only logged, and the database is left unchanged.
                Debug.Log($"unhandled resource type: {resourceType} for {resourcePath}");
                break;

        }
    }

}
