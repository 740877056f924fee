/*
 * Chooses a prefab name for each component on a mech by matching the component's prefab identifier
 * against the chassis hardpoint data, which holds per-location weapon groups, blanks and mounting
 * points. Callers share one usedPrefabNames list across calls. Each successful pick appends its
 * name, and any group that already holds a used name is skipped, so the order in which components
 * are resolved decides which hardpoints they receive. Weapons pass through category filtering, a
 * substring match on an ideal name, category fallbacks, then the lowest trailing slot digit. Misc
 * components take the first matching name in an unused group. The last two methods derive the
 * visible blanks and a mounting point from the names chosen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZENVORIA.Logging;

namespace BattleTech
{
    public class MechHardpointRules
    {
        /// <summary>
        /// Shared by all methods here for warnings when no suitable prefab is found.
        /// </summary>
        private static ILog logger = Logger.GetLogger("MechLab");

        /// <summary>
        /// Entry point per component. Weapons and everything else share the same used-name list but
        /// use different matching rules.
        /// </summary>
        public static string GetComponentPrefabName(HardpointDataDef hardpointDataDef, BaseComponentRef componentRef,
            string prefabBase, string location, ref List<string> usedPrefabNames)
        {
            // A null or empty identifier yields "" and reserves nothing in usedPrefabNames.
            if (string.IsNullOrEmpty(componentRef.Def.PrefabIdentifier))
            {
                return "";
            }

            if (componentRef.Def.ComponentType == ComponentType.Weapon)
            {
                return GetWeaponPrefabName(hardpointDataDef, componentRef, prefabBase, location, ref usedPrefabNames);
            }
            else
            {
                return GetMiscComponentPrefabName(hardpointDataDef, componentRef, prefabBase, location,
                    ref usedPrefabNames);
            }
        }

        public static string GetWeaponPrefabName(HardpointDataDef hardpointDataDef, BaseComponentRef componentRef,
            string prefabBase, string location, ref List<string> usedPrefabNames)
        {
            // Identifiers that already start with a full prefab prefix (checked
            // case-insensitively) are returned unchanged and are not added to usedPrefabNames.
            if (componentRef.Def.PrefabIdentifier.StartsWith("chrPrfWeap", true, CultureInfo.InvariantCulture) ||
                componentRef.Def.PrefabIdentifier.StartsWith("chrPrfComp", true, CultureInfo.InvariantCulture))
            {
                return componentRef.Def.PrefabIdentifier;
            }

            WeaponDef weaponDef = componentRef.Def as WeaponDef;
            WeaponCategoryValue weaponCategoryValue = WeaponCategoryEnumeration.GetNotSetValue();
            WeaponSubType weaponSubType = WeaponSubType.NotSet;

            string desiredPrefabName = "";
            string prefabIdentifierToLower = componentRef.Def.PrefabIdentifier.ToLower();
            string hardpointStr = "";
            if (weaponDef != null)
            {
                weaponCategoryValue = weaponDef.WeaponCategoryValue;
                hardpointStr = weaponDef.WeaponCategoryValue.HardpointPrefabText;
                weaponSubType = weaponDef.WeaponSubType;
                // When the category's hardpoint text is not a suffix, that text is itself the
                // prefab name and is returned without reserving anything.
                if (!weaponCategoryValue.UseHardpointPrefabTextAsSuffix)
                {
                    return weaponCategoryValue.HardpointPrefabText;
                }

                // Example: prefabBase "base", location "la", identifier "x5" and hardpoint text
                // "_h" give "chrPrfWeap_base_la_x5_h". Candidates are later kept if they contain
                // this string.
                desiredPrefabName = string.Format("chrPrfWeap_{0}_{1}_{2}{3}", prefabBase, location,
                    prefabIdentifierToLower, hardpointStr);
            }
            else
            {
                logger.LogWarning("GetWeaponPrefabName had a null weaponDef for " + componentRef.Def.Description.Id);
                return "";
            }
            List<string> potentialWeaponNames = new List<string>();
            // Empty placeholder so the later checks on location_hardpoints.weapons work when no
            // entry matches the location.
            HardpointDataDef._WeaponHardpointData location_hardpoints = new HardpointDataDef._WeaponHardpointData("",
                new string[0][], new string[0], new string[0]);
            // Only the first entry whose location string equals the argument is scanned. A group's
            // names become candidates only if none of them is already in usedPrefabNames, so one
            // used name blocks its whole group.
            for (int i = 0; i < hardpointDataDef.HardpointData.Length; i++)
            {
                if (hardpointDataDef.HardpointData[i].location == location)
                {
                    location_hardpoints = hardpointDataDef.HardpointData[i];
                    for (int j = 0; j < location_hardpoints.weapons.Length; j++)
                    {
                        List<string> hardointStrings =
                            new List<string>(location_hardpoints.weapons[j]);
                        bool add = true;
                        for (int k = 0; k < usedPrefabNames.Count; k++)
                        {
                            if (hardointStrings.Contains(usedPrefabNames[k]))
                            {
                                add = false;
                                break;
                            }
                        }

                        if (add)
                        {
                            potentialWeaponNames.AddRange(hardointStrings);
                        }
                    }

                    break;
                }
            }

            // Support weapons keep names with their hardpoint text or one of three fixed tags.
            // Every other category must contain its hardpoint text. Contains is case-sensitive
            // here.
            if (weaponCategoryValue.IsSupport)
            {
                potentialWeaponNames.RemoveAll(x =>
                    x.Contains(hardpointStr) == false && x.Contains("_laser_eh") == false &&
                    x.Contains("_flamer_eh") == false && x.Contains("_mg_bh") == false);
            }
            else
            {
                potentialWeaponNames.RemoveAll(x => x.Contains(hardpointStr) == false);
            }

            List<string> matchingNames = new List<string>(potentialWeaponNames);
            // Works on a copy so potentialWeaponNames stays available for the later fallbacks. A
            // trailing slot digit after the ideal name still matches.
            matchingNames.RemoveAll(x => x.Contains(desiredPrefabName) == false);
            // With no substring match, each category narrows by its own rule. A category that is
            // none of the four leaves matchingNames empty.
            if (matchingNames.Count < 1)
            {
                if (weaponCategoryValue.IsBallistic)
                {
                    matchingNames = GetFallbackBallisticNames(potentialWeaponNames, prefabIdentifierToLower,
                        hardpointStr);
                }
                else if (weaponCategoryValue.IsEnergy)
                {
                    matchingNames =
                        GetFallbackEnergyNames(potentialWeaponNames, prefabIdentifierToLower, hardpointStr);
                }
                else if (weaponCategoryValue.IsMissile)
                {
                    matchingNames =
                        GetFallbackMissileNames(potentialWeaponNames, prefabIdentifierToLower, hardpointStr);
                }
                else if (weaponCategoryValue.IsSupport)
                {
                    matchingNames = GetFallbackSmallNames(potentialWeaponNames, weaponSubType,
                        prefabIdentifierToLower, hardpointStr);
                }
            }

            // The last character of each name is parsed as its slot number and the smallest wins.
            // For names ending in 3 and 1 the one ending in 1 is chosen, and with equal slots the
            // earlier name in list order is kept.
            int minHP = int.MaxValue;
            for (int l = 0; l < matchingNames.Count; l++)
            {
                int slotNumber = int.Parse(matchingNames[l].Substring(matchingNames[l].Length - 1));
                if (slotNumber < minHP)
                {
                    desiredPrefabName = matchingNames[l];
                    minHP = slotNumber;
                }
            }

            // minHP still equals int.MaxValue only when matchingNames was empty.
            if (minHP < 2147483647)
            {
                usedPrefabNames.Add(desiredPrefabName);
                return desiredPrefabName;
            }

            // Otherwise the first category-filtered candidate from an unblocked group is used.
            if (potentialWeaponNames.Count > 0)
            {
                usedPrefabNames.Add(potentialWeaponNames[0]);
                return potentialWeaponNames[0];
            }

            // Next comes the location's first name, even if another component already uses it. It
            // is recorded only once, so the list gains no duplicate.
            if (location_hardpoints.weapons.Length != 0 && location_hardpoints.weapons[0].Length != 0)
            {
                if (!usedPrefabNames.Contains(location_hardpoints.weapons[0][0]))
                {
                    usedPrefabNames.Add(location_hardpoints.weapons[0][0]);
                }

                return location_hardpoints.weapons[0][0];
            }
            // If the location was not found or has no groups, the first name of the first
            // hardpoint entry is returned and not recorded. This needs at least one entry with one
            // non-empty group.
            logger.LogWarning(
                "GetWeaponPrefabName failed to find a prefab name for unit " + prefabBase + " and component " +
                componentRef.Def.Description.Id + ", ideal match name was: " + desiredPrefabName +
                ", falling back to default item");
            return hardpointDataDef.HardpointData[0].weapons[0][0];
        }

        /// <summary>
        /// Misc components pass through the same prefix check, then take the first name containing
        /// their identifier. Both sides are lowercased, so the match ignores case. The requested
        /// location is searched first, then every location.
        /// </summary>
        public static string GetMiscComponentPrefabName(HardpointDataDef hardpointDataDef, BaseComponentRef componentRef,
            string prefabBase, string location, ref List<string> usedPrefabNames)
        {
            if (componentRef.Def.PrefabIdentifier.StartsWith("chrPrfWeap", true, CultureInfo.InvariantCulture) ||
                componentRef.Def.PrefabIdentifier.StartsWith("chrPrfComp", true, CultureInfo.InvariantCulture))
            {
                return componentRef.Def.PrefabIdentifier;
            }

            string prefabIdentifierToLower = componentRef.Def.PrefabIdentifier.ToLower();

            for (int i = 0; i < hardpointDataDef.HardpointData.Length; i++)
            {
                if (hardpointDataDef.HardpointData[i].location == location)
                {
                    // Same group-blocking rule as for weapons: a group with any used name is
                    // skipped entirely.
                    HardpointDataDef._WeaponHardpointData locationHardpoints = hardpointDataDef.HardpointData[i];
                    for (int j = 0; j < locationHardpoints.weapons.Length; j++)
                    {
                        List<string> hardpointStrings =
                            new List<string>(locationHardpoints.weapons[j]);
                        bool add = true;
                        for (int k = 0; k < usedPrefabNames.Count; k++)
                        {
                            if (hardpointStrings.Contains(usedPrefabNames[k]))
                            {
                                add = false;
                                break;
                            }
                        }

                        if (add)
                        {
                            for (int l = 0; l < hardpointStrings.Count; l++)
                            {
                                if (hardpointStrings[l].ToLower().Contains(prefabIdentifierToLower))
                                {
                                    // The chosen name is reserved before returning, so later calls
                                    // skip this whole group.
                                    usedPrefabNames.Add(hardpointStrings[l]);
                                    return hardpointStrings[l];
                                }
                            }
                        }
                    }

                    break;
                }
            }

            // Second pass over every location in data order. The entry already searched above
            // yields nothing new, since usedPrefabNames has not changed since then.
            for (int m = 0; m < hardpointDataDef.HardpointData.Length; m++)
            {
                HardpointDataDef._WeaponHardpointData hardpoints = hardpointDataDef.HardpointData[m];
                for (int n = 0; n < hardpoints.weapons.Length; n++)
                {
                    List<string> hardpointStrings =
                        new List<string>(hardpoints.weapons[n]);
                    bool add = true;
                    for (int usedIndex = 0; usedIndex < usedPrefabNames.Count; usedIndex++)
                    {
                        if (hardpointStrings.Contains(usedPrefabNames[usedIndex]))
                        {
                            add = false;
                            break;
                        }
                    }

                    if (add)
                    {
                        for (int nameIndex = 0; nameIndex < hardpointStrings.Count; nameIndex++)
                        {
                            if (hardpointStrings[nameIndex].ToLower().Contains(prefabIdentifierToLower))
                            {
                                usedPrefabNames.Add(hardpointStrings[nameIndex]);
                                return hardpointStrings[nameIndex];
                            }
                        }
                    }
                }
            }

            // No match anywhere gives "" and reserves nothing.
            return "";
        }

        /// <summary>
        /// Ballistic fallback keeps names containing "_ac". If that leaves nothing, the caller's
        /// list itself is returned rather than a copy.
        /// </summary>
        public static List<string> GetFallbackBallisticNames(List<string> availableNames, string prefabIdentifier,
            string hardpointStr)
        {
            List<string> potentialWeaponNames = new List<string>(availableNames);
            potentialWeaponNames.RemoveAll(x => x.Contains("_ac") == false);
            if (potentialWeaponNames.Count > 0)
            {
                return potentialWeaponNames;
            }

            return availableNames;
        }

        /// <summary>
        /// Energy fallback keeps names containing "_laser", or returns the input list when none do.
        /// </summary>
        public static List<string> GetFallbackEnergyNames(List<string> availableNames, string prefabIdentifier,
            string hardpointStr)
        {
            List<string> potentialWeaponNames = new List<string>(availableNames);
            potentialWeaponNames.RemoveAll(x => x.Contains("_laser") == false);
            if (potentialWeaponNames.Count > 0)
            {
                return potentialWeaponNames;
            }
            return availableNames;
        }

        /// <summary>
        /// Missile fallback keeps names containing "_lrm10", or returns the input list when none
        /// do.
        /// </summary>
        public static List<string> GetFallbackMissileNames(List<string> availableNames, string prefabIdentifier,
            string hardpointStr)
        {
            List<string> potentialWeaponNames = new List<string>(availableNames);
            potentialWeaponNames.RemoveAll(x => x.Contains("_lrm10") == false);
            if (potentialWeaponNames.Count > 0)
            {
                return potentialWeaponNames;
            }
            return availableNames;
        }

        /// <summary>
        /// Small laser variants, machine guns and flamers narrow to their tag. Any other sub-type
        /// leaves the copy unfiltered, so all names come back. An empty narrowed list also returns
        /// the input list.
        /// </summary>
        public static List<string> GetFallbackSmallNames(List<string> availableNames, WeaponSubType wpnSubType,
            string prefabIdentifier, string hardpointStr)
        {
            List<string> narrowedNames = new List<string>(availableNames);
            string apLaserStr = "_laser_eh";
            string apFlamerStr = "_flamer_eh";
            string apMGStr = "_mg_bh";
            switch (wpnSubType)
            {
                case WeaponSubType.SmallLaser:
                case WeaponSubType.SmallLaserPulse:
                case WeaponSubType.SmallLaserER:
                    narrowedNames.RemoveAll(x => x.Contains(apLaserStr) == false);
                    break;
                case WeaponSubType.MachineGun:
                    narrowedNames.RemoveAll(x => x.Contains(apMGStr) == false);
                    break;
                case WeaponSubType.Flamer:
                    narrowedNames.RemoveAll(x => x.Contains(apFlamerStr) == false);
                    break;
            }

            if (narrowedNames.Count > 0)
            {
                return narrowedNames;
            }
            return availableNames;
        }

        /// <summary>
        /// Gathers blank prefab names for one location, or for every location when passed All, and
        /// marks each weapon group holding a used name as occupied.
        /// </summary>
        public static List<string> GetComponentBlankNames(List<string> usedPrefabNames, MechDef mechDef,
            ChassisLocations location)
        {
            List<string> blankNames = new List<string>();
            // The lowercased enum name must equal the data's location string exactly for that
            // entry to be included.
            string term = location.ToString().ToLower();
            List<string> occupiedNames = new List<string>();
            for (int i = 0; i < mechDef.Chassis.HardpointDataDef.HardpointData.Length; i++)
            {
                if (mechDef.Chassis.HardpointDataDef.HardpointData[i].location == term ||
                    location == ChassisLocations.All)
                {
                    for (int j = 0; j < mechDef.Chassis.HardpointDataDef.HardpointData[i].weapons.Length; j++)
                    {
                        List<string> groupNames = new List<string>();
                        bool isGroupUsed = false;
                        for (int k = 0;
                            k < mechDef.Chassis.HardpointDataDef.HardpointData[i].weapons[j].Length;
                            k++)
                        {
                            string weaponName =
                                mechDef.Chassis.HardpointDataDef.HardpointData[i].weapons[j][k];
                            groupNames.Add(weaponName);
                            if (usedPrefabNames.Contains(weaponName))
                            {
                                isGroupUsed = true;
                            }
                        }

                        // All names of a group with at least one used name go into occupiedNames,
                        // not only the used one.
                        if (isGroupUsed)
                        {
                            occupiedNames.AddRange(groupNames);
                        }
                    }

                    for (int l = 0; l < mechDef.Chassis.HardpointDataDef.HardpointData[i].blanks.Length; l++)
                    {
                        blankNames.Add(mechDef.Chassis.HardpointDataDef.HardpointData[i].blanks[l]);
                    }
                }
            }

            // With All, or when the location has no blanks, blanks are returned without removing
            // any for occupied groups.
            if (location == ChassisLocations.All || blankNames.Count < 1)
            {
                return blankNames;
            }

            using (List<string>.Enumerator enumerator = occupiedNames.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    // Each occupied name is split on '_'. Its third segment is taken as the
                    // location and its last as the hardpoint slot. Blanks containing that location
                    // and ending with that slot are dropped. Example: "chrPrfWeap_base_la_x5_h2"
                    // removes any blank containing "la" and ending in "h2".
                    string[] array = enumerator.Current.Split(new char[]
                    {
                        '_'
                    });
                    string prefabLocation = array[2];
                    string prefabHardpoint = array[array.Length - 1];
                    blankNames.RemoveAll(x => x.Contains(prefabLocation) && x.EndsWith(prefabHardpoint));
                }
            }

            return blankNames;
        }

        /// <summary>
        /// Maps a mounted component to a mounting point by taking the last '_' segment of its
        /// prefab name. The first mounting point in the mounted location that ends with that
        /// segment is returned, or "" when none does.
        /// </summary>
        public static string GetComponentMountingPointPrefabName(MechDef mechDef, MechComponentRef componentRef)
        {
            string[] array = componentRef.prefabName.Split(new char[]
            {
                '_'
            });
            string slotSuffix = array[array.Length - 1];
            string term = componentRef.MountedLocation.ToString().ToLower();
            // There is no break after the location matches, so every entry with that location
            // string is scanned until a mounting point matches.
            for (int i = 0; i < mechDef.Chassis.HardpointDataDef.HardpointData.Length; i++)
            {
                if (mechDef.Chassis.HardpointDataDef.HardpointData[i].location == term)
                {
                    for (int j = 0; j < mechDef.Chassis.HardpointDataDef.HardpointData[i].mountingPoints.Length;
                        j++)
                    {
                        string mountingPoint = mechDef.Chassis.HardpointDataDef.HardpointData[i].mountingPoints[j];
                        if (mountingPoint.EndsWith(slotSuffix))
                        {
                            return mountingPoint;
                        }
                    }
                }
            }

            return "";
        }
    }
}
