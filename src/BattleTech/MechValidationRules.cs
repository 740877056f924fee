/*
 * Checks a mech's loadout against its chassis and the loaded data tables, and filters mechs,
 * pilots and lances for skirmish play by tag, tonnage and cost bracket. ValidateMechDef builds a
 * result dictionary with an empty list for each MechValidationType, then runs the checks chosen by
 * the validation level; each check appends localized messages under its type through
 * AddErrorMessage, and callers pull chosen types back out with GetValidationErrors.
 * ValidateSerializedMechs runs a smaller set of those checks on a saved mech and reduces the first
 * error category it finds to a single message. ValidateMechCanBeFielded uses separate boolean
 * checks that need no data manager. Only at the MechLab level, and only when a work order is
 * passed, do components and locations with matching repair or install sub-entries count as present
 * or get their damage check skipped. The skirmish helpers are independent static predicates over
 * tag sets, tonnage sums and cost values.
 */
using Localize;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BattleTech
{
    public class MechValidationRules
    {
        private static ZENVORIA.Logging.ILog logger = ZENVORIA.Logging.Logger.GetLogger("MechLab");

        #region Tags
        /// <summary>
        /// Lance tags: the release, skirmish and custom tags drive LanceIsValidForSkirmish, and the
        /// bracket tags are matched against cost values in DefaultLanceIndex, LanceWithinBracket,
        /// GetLanceBracketTag and GetTagsForCBillValue.
        /// </summary>
        public const string LanceTag_Custom = "lance_type_custom";
        public const string LanceTag_Released = "lance_release";
        public const string LanceTag_Skirmish = "lance_bracket_skirmish";
        public const string LanceTag_BracketLow = "lance_bracket_low";
        public const string LanceTag_BracketMed = "lance_bracket_med";
        public const string LanceTag_BracketHigh = "lance_bracket_high";
        public const string LanceTag_BracketUnlimited = "lance_bracket_unlimited";

        /// <summary>
        /// A pilot is accepted for skirmish only if its tag set holds this exact tag.
        /// </summary>
        public const string PilotTag_Released = "pilot_release_skirmish";

        /// <summary>
        /// MechIsValidForSkirmish requires the released tag; the custom tag disqualifies a mech
        /// only when custom mechs are excluded.
        /// </summary>
        public const string MechTag_Released = "unit_release";
        public const string MechTag_Custom = "unit_custom";
        public const string MechTag_Unlocked = "unit_unlocked";

        /// <summary>
        /// Component tags are declared here but not read by any method of this class.
        /// </summary>
        public const string ComponentTag_Stock = "component_type_stock";
        public const string ComponentTag_Variant = "component_type_variant";
        public const string ComponentTag_LosTech = "component_type_lostech";
        public const string ComponentTag_Debug = "component_type_debug";

        /// <summary>
        /// Any mech carrying this tag is rejected by MechIsValidForSkirmish, even if it also
        /// carries the released tag.
        /// </summary>
        public const string Tag_Blacklisted = "BLACKLISTED";
        #endregion

        #region Validation
        /// <summary>
        /// Returns every key seeded by InitializeValidationResults, so callers can index any of the
        /// twelve types without a ContainsKey check; an empty list under a key means that check
        /// passed or was not run.
        /// </summary>
        public static Dictionary<MechValidationType, List<Text>> ValidateMechDef(MechValidationLevel validationLevel,
            BattleTech.Data.DataManager dataManager, MechDef mechDef, WorkOrderEntry_MechLab baseWorkOrder)
        {
            // The dictionary is seeded up front because AddErrorMessage indexes it directly and
            // would throw on a missing key.
            Dictionary<MechValidationType, List<Text>> errorMessages = InitializeValidationResults();

            // Each level is a superset of a shared core of five checks: Full adds chassis
            // existence, slot and hardpoint limits and the prototype limit; FullStock also
            // requires a known non-custom variant and components found in the data tables. A level
            // not listed here returns all lists empty.
            switch (validationLevel)
            {
                // Basic and MechLab run the same checks; the difference is that MechLab passes its
                // level down so MechComponentUnderMaintenance and MechStructureUnderMaintenance
                // can excuse items with open work, while Basic never does.
                case MechValidationLevel.Basic:
                    ValidateMechTonnage(dataManager, mechDef, ref errorMessages);
                    ValidateMechStructure(mechDef, validationLevel, baseWorkOrder, ref errorMessages);
                    ValidateMechPosessesWeapons(dataManager, mechDef, validationLevel, baseWorkOrder, ref errorMessages);
                    ValidateMechHasAppropriateAmmo(dataManager, mechDef, validationLevel, baseWorkOrder, ref errorMessages);
                    ValidateMechJumpjetCount(dataManager, mechDef, ref errorMessages);
                    break;
                case MechValidationLevel.Full:
                    ValidateMechChassis(dataManager, mechDef, ref errorMessages);
                    ValidateMechInventorySlots(dataManager, mechDef, ref errorMessages);
                    ValidatePrototypeEquipment(mechDef, validationLevel, baseWorkOrder, ref errorMessages);
                    ValidateMechTonnage(dataManager, mechDef, ref errorMessages);
                    ValidateMechStructure(mechDef, validationLevel, baseWorkOrder, ref errorMessages);
                    ValidateMechPosessesWeapons(dataManager, mechDef, validationLevel, baseWorkOrder, ref errorMessages);
                    ValidateMechHasAppropriateAmmo(dataManager, mechDef, validationLevel, baseWorkOrder, ref errorMessages);
                    ValidateMechJumpjetCount(dataManager, mechDef, ref errorMessages);
                    break;
                case MechValidationLevel.FullStock:
                    ValidateMechChassis(dataManager, mechDef, ref errorMessages);
                    ValidateMechInventorySlots(dataManager, mechDef, ref errorMessages);
                    ValidatePrototypeEquipment(mechDef, validationLevel, baseWorkOrder, ref errorMessages);
                    ValidateMechIsStockMechDef(dataManager, mechDef, ref errorMessages);
                    ValidateMechHasStockComponents(dataManager, mechDef, ref errorMessages);
                    ValidateMechTonnage(dataManager, mechDef, ref errorMessages);
                    ValidateMechStructure(mechDef, validationLevel, baseWorkOrder, ref errorMessages);
                    ValidateMechPosessesWeapons(dataManager, mechDef, validationLevel, baseWorkOrder, ref errorMessages);
                    ValidateMechHasAppropriateAmmo(dataManager, mechDef, validationLevel, baseWorkOrder, ref errorMessages);
                    ValidateMechJumpjetCount(dataManager, mechDef, ref errorMessages);
                    break;
                case MechValidationLevel.MechLab:
                    ValidateMechTonnage(dataManager, mechDef, ref errorMessages);
                    ValidateMechStructure(mechDef, validationLevel, baseWorkOrder, ref errorMessages);
                    ValidateMechPosessesWeapons(dataManager, mechDef, validationLevel, baseWorkOrder, ref errorMessages);
                    ValidateMechHasAppropriateAmmo(dataManager, mechDef, validationLevel, baseWorkOrder, ref errorMessages);
                    ValidateMechJumpjetCount(dataManager, mechDef, ref errorMessages);
                    break;
            }

            // Messages are appended in check order, so within one type the earlier check's
            // messages come first.
            return errorMessages;
        }

        // used to identify if a serialized mech is abhorrant/corrupted.
        public static bool ValidateSerializedMechs(MechDef mechDef, BattleTech.Data.DataManager dataManager, out Text errorString)
        {
            // A missing mech, chassis or data manager fails validation but leaves errorString
            // null, so callers cannot tell this case apart by message.
            if (mechDef == null || mechDef.Chassis == null || dataManager == null)
            {
                errorString = null;
                return false;
            }

            // Only chassis, tonnage, jumpjet and slot checks run here; weapons, ammo and structure
            // damage do not affect whether a saved mech is considered corrupted.
            Dictionary<MechValidationType, List<Text>> errorMessages = InitializeValidationResults();

            // Any exception from the checks, such as a null component definition, is turned into a
            // failure whose message carries the exception text instead of propagating.
            try
            {
                ValidateMechChassis(dataManager, mechDef, ref errorMessages);
                ValidateMechTonnage(dataManager, mechDef, ref errorMessages);
                ValidateMechJumpjetCount(dataManager, mechDef, ref errorMessages);
                ValidateMechInventorySlots(dataManager, mechDef, ref errorMessages);
            }
            catch (Exception ex)
            {
                errorString = new Text("{0}: Has encountered exception during validation: {1}",  mechDef.Name, ex.ToString());
                return false;
            }

            // The categories are tested in a fixed priority order and only the first non-empty one
            // is reported; e.g. a mech both overweight and with too many jumpjets reports only the
            // tonnage message.
            if (errorMessages.ContainsKey(MechValidationType.ValidManifest) && errorMessages[MechValidationType.ValidManifest].Count > 0)
            {
                errorString = new Text("{0} : Has an Invalid Chassis", mechDef.Name);
                return false;
            }

            // Underweight is recorded by ValidateMechTonnage but never tested here, so an
            // underweight saved mech still passes.
            if (errorMessages.ContainsKey(MechValidationType.Overweight) && errorMessages[MechValidationType.Overweight].Count > 0)
            {
                errorString = new Text("{0} : Exceeds the Chassis Max Tonnage", mechDef.Name);
                return false;
            }

            if (errorMessages.ContainsKey(MechValidationType.InvalidJumpjets) && errorMessages[MechValidationType.InvalidJumpjets].Count > 0)
            {
                errorString = new Text("{0} : Exceeds it's Max Jumpjet Count", mechDef.Name);
                return false;
            }

            if (errorMessages.ContainsKey(MechValidationType.InvalidInventorySlots) && errorMessages[MechValidationType.InvalidInventorySlots].Count > 0)
            {
                errorString = new Text("{0} : Exceeds Max Inventory Slots Allowed for a Location", mechDef.Name);
                return false;
            }

            // ValidateMechInventorySlots can fill both slot and hardpoint categories; when both
            // are set, the slot message wins because it is tested first.
            if (errorMessages.ContainsKey(MechValidationType.InvalidHardpoints) && errorMessages[MechValidationType.InvalidHardpoints].Count > 0)
            {
                errorString = new Text("{0} : Exceeds Max Hardpoints Allowed for a Location", mechDef.Name);
                return false;
            }

            // Reaching here means all five tested categories are empty; the output message is
            // cleared so a true result always pairs with a null string.
            errorString = null;
            return true;
        }

        #region Validation Utils
        /// <summary>
        /// Seeds all twelve validation types with fresh lists; every MechValidationType passed to
        /// AddErrorMessage or GetValidationErrors must be one of these or the indexer throws.
        /// </summary>
        private static Dictionary<MechValidationType, List<Text>> InitializeValidationResults()
        {
            return new Dictionary<MechValidationType, List<Text>>()
            {
                { MechValidationType.ValidManifest, new List<Text>() },
                { MechValidationType.InMaintenance, new List<Text>() },
                { MechValidationType.Overweight, new List<Text>() },
                { MechValidationType.Underweight, new List<Text>() },
                { MechValidationType.WeaponsMissing, new List<Text>() },
                { MechValidationType.AmmoMissing, new List<Text>() },
                { MechValidationType.AmmoUnneeded, new List<Text>() },
                { MechValidationType.InvalidJumpjets, new List<Text>() },
                { MechValidationType.InvalidInventorySlots, new List<Text>() },
                { MechValidationType.InvalidHardpoints, new List<Text>() },
                { MechValidationType.StructureDamaged, new List<Text>() },
                { MechValidationType.StructureDestroyed, new List<Text>() }
            };
        }

        /// <summary>
        /// Appends one message under a key; duplicates are kept, so one check can add several
        /// messages of the same type.
        /// </summary>
        private static void AddErrorMessage(ref Dictionary<MechValidationType, List<Text>> errorMessages, MechValidationType key, Text val)
        {
            errorMessages[key].Add(val);
        }

        #endregion

        #region Validation Methods
        /// <summary>
        /// Concatenates the message lists for the requested types in the order the types are
        /// listed; a type listed twice has its messages copied twice, and an empty type list yields
        /// an empty result.
        /// </summary>
        public static List<Text> GetValidationErrors(Dictionary<MechValidationType, List<Text>> errorMessages, List<MechValidationType> validationTypes)
        {
            List<Text> runningErrors = new List<Text>();

            foreach (MechValidationType vType in validationTypes)
            {
                foreach (Text ex in errorMessages[vType])
                {
                    runningErrors.Add(ex);
                }
            }

            return runningErrors;
        }

        /// <summary>
        /// Fast fieldability test that uses no data manager: the mech must have no open work order,
        /// no location at zero internal structure and at least one non-destroyed weapon.
        /// </summary>
        public static bool ValidateMechCanBeFielded(SimGameState sim, MechDef mechDef)
        {
            if (mechDef == null)
                return false;

            // All three results are computed before combining, so each check runs even if an
            // earlier one already failed.
            bool notInMaintenance = ValidateSimGameMechNotInMaintenance(sim, mechDef);
            bool structureSimple = ValidateMechStructureSimple(mechDef);
            bool weaponsSimple = ValidateMechPosessesWeaponsSimple(mechDef);

            return notInMaintenance && structureSimple && weaponsSimple;
        }

        /// <summary>
        /// Runs the Basic checks with no work order, so maintenance never excuses anything, and
        /// keeps only the soft-warning types; errors of other types, such as Overweight or
        /// WeaponsMissing, are dropped from this list.
        /// </summary>
        public static List<Text> GetMechFieldableWarnings(BattleTech.Data.DataManager dataManager, MechDef mechDef)
        {
            List<Text> warnings = new List<Text>();

            // A null mech yields an empty list, which reads the same as a mech with no warnings.
            if (mechDef == null)
                return warnings;

            return GetValidationErrors(
                ValidateMechDef(MechValidationLevel.Basic, dataManager, mechDef, null),
                new List<MechValidationType>()
                { 
                    MechValidationType.Underweight,
                    MechValidationType.StructureDamaged,
                    MechValidationType.AmmoMissing,
                    MechValidationType.AmmoUnneeded
                });
        }
        #endregion

        #region MechDef Validation Methods
        /// <summary>
        /// Tests only that the chassis ID resolves in the data manager; the message reads the name
        /// from the mech's Chassis object, so Chassis must be non-null even when the ID is unknown.
        /// </summary>
        public static void ValidateMechChassis(BattleTech.Data.DataManager dataManager, MechDef mechDef, 
            ref Dictionary<MechValidationType, List<Text>> errorMessages)
        {
            if (!dataManager.ChassisDefs.Exists(mechDef.ChassisID))
            {
                AddErrorMessage(ref errorMessages, MechValidationType.ValidManifest, new Text("INVALID: 'Mech uses an invalid Chassis: {0}", mechDef.Chassis.Description.Name));
            }
        }

        /// <summary>
        /// Stock means the variant ID has no "CUSTOM" substring (case-sensitive) and exists in the
        /// MechDefs table; a custom ID is reported without the table lookup.
        /// </summary>
        public static void ValidateMechIsStockMechDef(BattleTech.Data.DataManager dataManager, MechDef mechDef,
            ref Dictionary<MechValidationType, List<Text>> errorMessages)
        {
            if (mechDef.Description.Id.Contains("CUSTOM"))
            {
                AddErrorMessage(ref errorMessages, MechValidationType.ValidManifest, new Text("NOT STOCK: 'Mech uses a Custom Variant: {0}", mechDef.Description.Name));
            }
            else
            {
                if (!dataManager.MechDefs.Exists(mechDef.Description.Id))
                {
                    AddErrorMessage(ref errorMessages, MechValidationType.ValidManifest, new Text("INVALID: 'Mech uses an invalid Variant: {0}", mechDef.Description.Name));
                }
            }
        }

        /// <summary>
        /// No sim state means there is no maintenance to block the mech, so it passes; otherwise
        /// any work order entry found for the mech counts as maintenance.
        /// </summary>
        public static bool ValidateSimGameMechNotInMaintenance(SimGameState sim, MechDef mechDef)
        {
            if (sim == null)
                return true;

            return sim.GetWorkOrderEntryForMech(mechDef) == null;
        }

        /// <summary>
        /// Sums the mech's loadout tonnage through MechStatisticsRules.CalculateTonnage and
        /// compares it with the chassis tonnage; the maxTonnage value handed back by that call is
        /// not used in the comparisons below.
        /// </summary>
        public static void ValidateMechTonnage(BattleTech.Data.DataManager dataManager, MechDef mechDef,
            ref Dictionary<MechValidationType, List<Text>> errorMessages)
        {
            float currentTonnage = 0;
            float maxTonnage = mechDef.Chassis.Tonnage;

            MechStatisticsRules.CalculateTonnage(mechDef, ref currentTonnage, ref maxTonnage);

            // An exact match within a small float tolerance is neither over nor under weight, so
            // the method stops early.
            if (Mathf.Abs(currentTonnage - mechDef.Chassis.Tonnage) < 0.0001)
                return;

            // Any excess is an error; e.g. chassis 50 tons and loadout 50.2 gives Overweight.
            if (currentTonnage > mechDef.Chassis.Tonnage)
            {
                AddErrorMessage(ref errorMessages, MechValidationType.Overweight, new Text("OVERWEIGHT: 'Mech weight exceeds maximum tonnage for the Chassis"));
            }

            // It's not overweight, but it's not tight enough either. 
            if (currentTonnage <= (mechDef.Chassis.Tonnage - 0.5f))
            {
                AddErrorMessage(ref errorMessages, MechValidationType.Underweight, new Text("UNDERWEIGHT: 'Mech has unused tonnage"));
            }
        }

        /// <summary>
        /// Each component is looked up by ID in the table for its type; anything that is not a
        /// weapon, ammo box, jumpjet or heat sink must be found in the upgrade table.
        /// </summary>
        public static void ValidateMechHasStockComponents(BattleTech.Data.DataManager dataManager, MechDef mechDef, 
            ref Dictionary<MechValidationType, List<Text>> errorMessages)
        {
            // Destroyed components are checked like any other, since the table lookups ignore
            // damage level.
            for (int i = 0; i < mechDef.Inventory.Length; i++)
            {
                MechComponentRef ci = mechDef.Inventory[i];

                if (ci.ComponentDefType == ComponentType.Weapon)
                {
                    if (!dataManager.WeaponDefs.Exists(ci.Def.Description.Id))
                    {
                        AddErrorMessage(ref errorMessages, MechValidationType.ValidManifest, new Text("INVALID: 'Mech uses an invalid Weapon: " + ci.Def.Description.Id));
                    }
                }
                else if (ci.ComponentDefType == ComponentType.AmmunitionBox)
                {
                    if (!dataManager.AmmoBoxDefs.Exists(ci.Def.Description.Id))
                    {
                        AddErrorMessage(ref errorMessages, MechValidationType.ValidManifest, new Text("INVALID: 'Mech uses an invalid Ammunition Type: " + ci.Def.Description.Id));
                    }
                }
                else if (ci.ComponentDefType == ComponentType.JumpJet)
                {
                    if (!dataManager.JumpJetDefs.Exists(ci.Def.Description.Id))
                    {
                        AddErrorMessage(ref errorMessages, MechValidationType.ValidManifest, new Text("INVALID: 'Mech uses an invalid Jumpjet: " + ci.Def.Description.Id));
                    }
                }
                else if (ci.ComponentDefType == ComponentType.HeatSink)
                {
                    if (!dataManager.HeatSinkDefs.Exists(ci.Def.Description.Id))
                    {
                        AddErrorMessage(ref errorMessages, MechValidationType.ValidManifest, new Text("INVALID: 'Mech uses an invalid Heat Sink: " + ci.Def.Description.Id));
                    }
                }
                else
                {
                    if (!dataManager.UpgradeDefs.Exists(ci.Def.Description.Id))
                    {
                        AddErrorMessage(ref errorMessages, MechValidationType.ValidManifest, new Text("INVALID: 'Mech uses an invalid 'Mech Upgrade: " + ci.Def.Description.Id));
                    }
                }
            }
        }

        /// <summary>
        /// The mech needs at least one weapon that is Functional or NonFunctional; a weapon at any
        /// other damage level counts only when MechComponentUnderMaintenance reports open work on
        /// it, which happens only at the MechLab level with a work order.
        /// </summary>
        public static void ValidateMechPosessesWeapons(BattleTech.Data.DataManager dataManager, MechDef mechDef, MechValidationLevel validationLevel, WorkOrderEntry_MechLab baseWorkOrder,
            ref Dictionary<MechValidationType, List<Text>> errorMessages)
        {
            bool hasWeapon = false;

            for (int i = 0; i < mechDef.Inventory.Length; i++)
            {
                MechComponentRef ci = mechDef.Inventory[i];

                if (ci.ComponentDefType == ComponentType.Weapon)
                {
                    if (ci.DamageLevel == ComponentDamageLevel.Functional || ci.DamageLevel == ComponentDamageLevel.NonFunctional
                        || MechComponentUnderMaintenance(ci, validationLevel, baseWorkOrder))
                    {
                        hasWeapon = true;
                        // One qualifying weapon is enough, so the scan stops at the first.
                        break;
                    }
                }
            }

            if (!hasWeapon)
            {
                AddErrorMessage(ref errorMessages, MechValidationType.WeaponsMissing, new Text("MISSING WEAPONS: This 'Mech must mount at least one functional Weapon"));
            }
        }

        /// <summary>
        /// Same weapon test as ValidateMechPosessesWeapons without the maintenance exception or
        /// message output, so it needs no level or work order.
        /// </summary>
        public static bool ValidateMechPosessesWeaponsSimple(MechDef mechDef)
        {
            bool hasWeapon = false;

            for (int i = 0; i < mechDef.Inventory.Length; i++)
            {
                MechComponentRef ci = mechDef.Inventory[i];

                if (ci.ComponentDefType == ComponentType.Weapon
                        && (ci.DamageLevel == ComponentDamageLevel.Functional || ci.DamageLevel == ComponentDamageLevel.NonFunctional))
                {
                    hasWeapon = true;
                    break;
                }
            }

            return hasWeapon;
        }

        /// <summary>
        /// Compares the set of external ammo categories the live weapons need with the set held in
        /// usable ammo boxes; a category in only one set gives one message per category.
        /// </summary>
        public static void ValidateMechHasAppropriateAmmo(BattleTech.Data.DataManager dataManager, MechDef mechDef, MechValidationLevel validationLevel, WorkOrderEntry_MechLab baseWorkOrder,
            ref Dictionary<MechValidationType, List<Text>> errorMessages)
        {
            // Plain lists used as sets: each category ID is added once, guarded by Contains.
            List<long> verifyAmmoCategories = new List<long>();
            List<long> verifyAmmoStorageCategories = new List<long>();

            for (int i = 0; i < mechDef.Inventory.Length; i++)
            {
                MechComponentRef ci = mechDef.Inventory[i];
                // The component definition is refreshed before Def is read and cast below, so the
                // type and ammo data come from the current definition.
                ci.RefreshComponentDef();

                if (ci.ComponentDefType == ComponentType.Weapon)
                {
                    if (ci.DamageLevel == ComponentDamageLevel.Functional || ci.DamageLevel == ComponentDamageLevel.NonFunctional || MechComponentUnderMaintenance(ci, validationLevel, baseWorkOrder))
                    {
                        WeaponDef wp = ci.Def as WeaponDef;
                        // Weapons with no ammo category or with internal ammo are left out, so
                        // they never cause a Missing Ammo message.
                        if (!wp.AmmoCategoryValue.Is_NotSet && !wp.AmmoCategoryValue.UsesInternalAmmo && !verifyAmmoCategories.Contains(wp.AmmoCategoryValue.AmmoCategoryID))
                        {
                            verifyAmmoCategories.Add(wp.AmmoCategoryValue.AmmoCategoryID);
                        }
                    }
                }
                else if (ci.ComponentDefType == ComponentType.AmmunitionBox)
                {
                    // Boxes are stricter than weapons: a NonFunctional box does not supply ammo,
                    // while a NonFunctional weapon still needs it.
                    if (ci.DamageLevel == ComponentDamageLevel.Functional || MechComponentUnderMaintenance(ci, validationLevel, baseWorkOrder))
                    {
                        AmmunitionBoxDef ammoDef = ci.Def as AmmunitionBoxDef;
                        // The box's Ammo reference is reloaded through the data manager before its
                        // category is read.
                        ammoDef.refreshAmmo(dataManager);

                        if (!verifyAmmoStorageCategories.Contains(ammoDef.Ammo.AmmoCategoryValue.AmmoCategoryID))
                        {
                            verifyAmmoStorageCategories.Add(ammoDef.Ammo.AmmoCategoryValue.AmmoCategoryID);
                        }
                    }
                }
            }

            // Example: weapons need categories A and B, boxes hold A and C; this loop reports B as
            // missing and the next loop reports C as unneeded.
            foreach (long l in verifyAmmoCategories)
            {
                // Category IDs are stored as long but looked up as int to get the display name.
                AmmoCategoryValue ammoType = AmmoCategoryEnumeration.GetAmmoCategoryByID((int)l);

                if (!verifyAmmoStorageCategories.Contains(l))
                {
                    AddErrorMessage(ref errorMessages, MechValidationType.AmmoMissing, new Text("MISSING AMMO: This 'Mech does not have an undamaged {0} Ammo Bin", ammoType.Name));
                }
            }

            foreach (long l in verifyAmmoStorageCategories)
            {
                AmmoCategoryValue ammoType = AmmoCategoryEnumeration.GetAmmoCategoryByID((int)l);

                if (!verifyAmmoCategories.Contains(l))
                {
                    AddErrorMessage(ref errorMessages, MechValidationType.AmmoUnneeded, new Text("EXTRA AMMO: This 'Mech carries unusable {0} Ammo", ammoType.Name));
                }
            }
        }

        /// <summary>
        /// Reports whether a component is being worked on by the current mech lab work order;
        /// outside the MechLab level, or with no work order, nothing is under maintenance.
        /// </summary>
        public static bool MechComponentUnderMaintenance(MechComponentRef item, MechValidationLevel validationLevel, WorkOrderEntry_MechLab baseWorkOrder)
        {
            if (validationLevel != MechValidationLevel.MechLab || baseWorkOrder == null)
                return false;

            // Sub-entries are matched by the component's sim-game UID, and the first match returns
            // true.
            for (int i = 0; i < baseWorkOrder.SubEntryCount; i++)
            {
                WorkOrderEntry_RepairComponent repair = baseWorkOrder.SubEntries[i] as WorkOrderEntry_RepairComponent;
                WorkOrderEntry_InstallComponent install = baseWorkOrder.SubEntries[i] as WorkOrderEntry_InstallComponent;
                // Each sub-entry is cast to both types, and at most one cast succeeds; a repair of
                // this component always counts.
                if (repair != null && repair.ComponentSimGameUID == item.SimGameUID)
                {
                    return true;
                }
                else if (install != null && install.ComponentSimGameUID == item.SimGameUID && install.DesiredLocation != ChassisLocations.None) { 
                    return true; // returns true if the install is a swap which requires removing the component
                }
            }

            return false;
        }

        /// <summary>
        /// Counts every mounted jumpjet, whatever its damage, against the chassis maximum, and
        /// separately flags any jumpjet whose tonnage range excludes the chassis; both messages can
        /// be added in one pass.
        /// </summary>
        public static void ValidateMechJumpjetCount(BattleTech.Data.DataManager dataManager, MechDef mechDef,
            ref Dictionary<MechValidationType, List<Text>> errorMessages)
        {
            int jumpjetCount = 0;
            bool badJumpjets = false;
            for (int i = 0; i < mechDef.Inventory.Length; i++)
            {
                MechComponentRef ci = mechDef.Inventory[i];
                if (ci.ComponentDefType == ComponentType.JumpJet)
                {
                    JumpJetDef jump = ci.Def as JumpJetDef;
                    jumpjetCount += 1;
                    // Don't i.continue if jumpjet is destroyed, it still counts. 

                    // Validate that the Chassis allows jumpjets of this weight class
                    if (mechDef.Chassis.Tonnage < jump.MinTonnage || mechDef.Chassis.Tonnage > jump.MaxTonnage)
                    {
                        // Found an incorrect jumpjet. 
                        badJumpjets = true;
                    }
                }
            }

            // Example: five jets on a chassis whose MaxJumpjets is 4 reports "5 out of 4".
            if (jumpjetCount > mechDef.Chassis.MaxJumpjets)
            {
                AddErrorMessage(ref errorMessages, MechValidationType.InvalidJumpjets, new Text("JUMPJETS: This 'Mech mounts too many jumpjets ({0} out of {1})", jumpjetCount, mechDef.Chassis.MaxJumpjets));
            }
            if (badJumpjets)
            {
                AddErrorMessage(ref errorMessages, MechValidationType.InvalidJumpjets, new Text("JUMPJETS: 'Mech mounts a jump jet for the wrong weight class"));
            }
        }

        /// <summary>
        /// Starts each of the eight locations with its free slot count and hardpoint counts,
        /// subtracts what each non-destroyed component uses, and reports any location whose count
        /// goes below zero.
        /// </summary>
        public static void ValidateMechInventorySlots(BattleTech.Data.DataManager dataManager, MechDef mechDef,
            ref Dictionary<MechValidationType, List<Text>> errorMessages)
        {
            // Only these eight locations are keys; a component whose MountedLocation is not one of
            // them would make the indexed subtraction below throw.
            Dictionary<ChassisLocations, int> inventorySlots = new Dictionary<ChassisLocations, int>();
            inventorySlots[ChassisLocations.Head] = mechDef.Chassis.Head.InventorySlots;
            inventorySlots[ChassisLocations.CenterTorso] = mechDef.Chassis.CenterTorso.InventorySlots;
            inventorySlots[ChassisLocations.LeftTorso] = mechDef.Chassis.LeftTorso.InventorySlots;
            inventorySlots[ChassisLocations.RightTorso] = mechDef.Chassis.RightTorso.InventorySlots;
            inventorySlots[ChassisLocations.LeftArm] = mechDef.Chassis.LeftArm.InventorySlots;
            inventorySlots[ChassisLocations.RightArm] = mechDef.Chassis.RightArm.InventorySlots;
            inventorySlots[ChassisLocations.LeftLeg] = mechDef.Chassis.LeftLeg.InventorySlots;
            inventorySlots[ChassisLocations.RightLeg] = mechDef.Chassis.RightLeg.InventorySlots;

            // Four hardpoint budgets per location, keyed the same way as the slot budget.
            Dictionary<ChassisLocations, int> inventoryBalMax = new Dictionary<ChassisLocations, int>();
            Dictionary<ChassisLocations, int> inventoryEnegMax = new Dictionary<ChassisLocations, int>();
            Dictionary<ChassisLocations, int> inventoryMissMax = new Dictionary<ChassisLocations, int>();
            Dictionary<ChassisLocations, int> inventorySmallMax = new Dictionary<ChassisLocations, int>();
            int ballistic = 0;
            int energy = 0;
            int missile = 0;
            int smallAmt = 0;
            #region ballistic limits
            MechStatisticsRules.GetHardpointCountForLocation(mechDef, ChassisLocations.Head, ref ballistic, ref energy, ref missile, ref smallAmt);
            inventoryBalMax[ChassisLocations.Head] = ballistic;
            inventoryEnegMax[ChassisLocations.Head] = energy;
            inventoryMissMax[ChassisLocations.Head] = missile;
            inventorySmallMax[ChassisLocations.Head] = smallAmt;

            // Counters are reset before each call so every location starts its hardpoint counts
            // from zero, whatever the callee does with the values it receives by ref.
            ballistic = 0;
            energy = 0;
            missile = 0;
            smallAmt = 0;
            MechStatisticsRules.GetHardpointCountForLocation(mechDef, ChassisLocations.CenterTorso, ref ballistic, ref energy, ref missile, ref smallAmt);
            inventoryBalMax[ChassisLocations.CenterTorso] = ballistic;
            inventoryEnegMax[ChassisLocations.CenterTorso] = energy;
            inventoryMissMax[ChassisLocations.CenterTorso] = missile;
            inventorySmallMax[ChassisLocations.CenterTorso] = smallAmt;

            ballistic = 0;
            energy = 0;
            missile = 0;
            smallAmt = 0;
            MechStatisticsRules.GetHardpointCountForLocation(mechDef, ChassisLocations.LeftTorso, ref ballistic, ref energy, ref missile, ref smallAmt);
            inventoryBalMax[ChassisLocations.LeftTorso] = ballistic;
            inventoryEnegMax[ChassisLocations.LeftTorso] = energy;
            inventoryMissMax[ChassisLocations.LeftTorso] = missile;
            inventorySmallMax[ChassisLocations.LeftTorso] = smallAmt;

            ballistic = 0;
            energy = 0;
            missile = 0;
            smallAmt = 0;
            MechStatisticsRules.GetHardpointCountForLocation(mechDef, ChassisLocations.RightTorso, ref ballistic, ref energy, ref missile, ref smallAmt);
            inventoryBalMax[ChassisLocations.RightTorso] = ballistic;
            inventoryEnegMax[ChassisLocations.RightTorso] = energy;
            inventoryMissMax[ChassisLocations.RightTorso] = missile;
            inventorySmallMax[ChassisLocations.RightTorso] = smallAmt;

            ballistic = 0;
            energy = 0;
            missile = 0;
            smallAmt = 0;
            MechStatisticsRules.GetHardpointCountForLocation(mechDef, ChassisLocations.LeftArm, ref ballistic, ref energy, ref missile, ref smallAmt);
            inventoryBalMax[ChassisLocations.LeftArm] = ballistic;
            inventoryEnegMax[ChassisLocations.LeftArm] = energy;
            inventoryMissMax[ChassisLocations.LeftArm] = missile;
            inventorySmallMax[ChassisLocations.LeftArm] = smallAmt;

            ballistic = 0;
            energy = 0;
            missile = 0;
            smallAmt = 0;
            MechStatisticsRules.GetHardpointCountForLocation(mechDef, ChassisLocations.RightArm, ref ballistic, ref energy, ref missile, ref smallAmt);
            inventoryBalMax[ChassisLocations.RightArm] = ballistic;
            inventoryEnegMax[ChassisLocations.RightArm] = energy;
            inventoryMissMax[ChassisLocations.RightArm] = missile;
            inventorySmallMax[ChassisLocations.RightArm] = smallAmt;

            ballistic = 0;
            energy = 0;
            missile = 0;
            smallAmt = 0;
            MechStatisticsRules.GetHardpointCountForLocation(mechDef, ChassisLocations.LeftLeg, ref ballistic, ref energy, ref missile, ref smallAmt);
            inventoryBalMax[ChassisLocations.LeftLeg] = ballistic;
            inventoryEnegMax[ChassisLocations.LeftLeg] = energy;
            inventoryMissMax[ChassisLocations.LeftLeg] = missile;
            inventorySmallMax[ChassisLocations.LeftLeg] = smallAmt;

            ballistic = 0;
            energy = 0;
            missile = 0;
            smallAmt = 0;
            MechStatisticsRules.GetHardpointCountForLocation(mechDef, ChassisLocations.RightLeg, ref ballistic, ref energy, ref missile, ref smallAmt);
            inventoryBalMax[ChassisLocations.RightLeg] = ballistic;
            inventoryEnegMax[ChassisLocations.RightLeg] = energy;
            inventoryMissMax[ChassisLocations.RightLeg] = missile;
            inventorySmallMax[ChassisLocations.RightLeg] = smallAmt;
            #endregion

            // Destroyed components take neither slots nor hardpoints, so a destroyed item never
            // causes an overfill error.
            for (int i = 0; i < mechDef.Inventory.Length; i++)
            {
                MechComponentRef ci = mechDef.Inventory[i];

                // Every other damage level counts, including NonFunctional.
                if (ci.DamageLevel != ComponentDamageLevel.Destroyed)
                {
                    // Locations are bit flags; a zero intersection means the mounted location is
                    // not among those the definition allows, and the component is then left out of
                    // slot and hardpoint counting.
                    if ((ci.MountedLocation & ci.Def.AllowedLocations) == ChassisLocations.None)
                    {
                        // Cannot be mounted in the location
                        AddErrorMessage(ref errorMessages, MechValidationType.InvalidInventorySlots, new Text("'Mech has a component installed in an invalid location: " + ci.Def.Description.UIName + ", Location: " + ci.MountedLocation.ToString()));
                    }
                    else
                    {
                        // Hardpoints
                        if (ci.ComponentDefType == ComponentType.Weapon)
                        {
                            WeaponDef wep = ci.Def as WeaponDef;
                            // Each weapon uses one hardpoint of its category; a weapon matching
                            // none of the four categories uses no hardpoint but still uses slots.
                            if (wep.WeaponCategoryValue.IsBallistic)
                            {
                                inventoryBalMax[ci.MountedLocation]--;
                            }
                            else if (wep.WeaponCategoryValue.IsEnergy)
                            {
                                inventoryEnegMax[ci.MountedLocation]--;
                            }
                            else if (wep.WeaponCategoryValue.IsMissile)
                            {
                                inventoryMissMax[ci.MountedLocation]--;
                            }
                            else if (wep.WeaponCategoryValue.IsSupport)
                            {
                                inventorySmallMax[ci.MountedLocation]--;
                            }
                        }

                        // Inventory Space
                        inventorySlots[ci.MountedLocation] -= ci.Def.InventorySize;
                    }
                }
            }

            // Validate the Inventory Space in each location
            foreach (ChassisLocations k in inventorySlots.Keys)
            {
                if (inventorySlots[k] < 0)
                {
                    AddErrorMessage(ref errorMessages, MechValidationType.InvalidInventorySlots, new Text("'Mech has too much equipment mounted in the {0}", k.ToString()));
                }
            }

            // Validate the Hardpoints in each location
            foreach (ChassisLocations k in inventoryBalMax.Keys)
            {
                if(inventoryBalMax[k] < 0)
                {
                    AddErrorMessage(ref errorMessages, MechValidationType.InvalidHardpoints, new Text("'Mech has too many Ballistic weapons mounted in the {0}", k.ToString()));
                }
            }
            foreach (ChassisLocations k in inventoryEnegMax.Keys)
            {
                if (inventoryEnegMax[k] < 0)
                {
                    AddErrorMessage(ref errorMessages, MechValidationType.InvalidHardpoints, new Text("'Mech has too many Energy weapons mounted in the {0}", k.ToString()));
                }
            }
            foreach (ChassisLocations k in inventoryMissMax.Keys)
            {
                if (inventoryMissMax[k] < 0)
                {
                    AddErrorMessage(ref errorMessages, MechValidationType.InvalidHardpoints, new Text("'Mech has too many Missile weapons mounted in the {0}", k.ToString()));
                }
            }
            foreach (ChassisLocations k in inventorySmallMax.Keys)
            {
                if (inventorySmallMax[k] < 0)
                {
                    AddErrorMessage(ref errorMessages, MechValidationType.InvalidHardpoints, new Text("'Mech has too many Small weapons mounted in the {0}", k.ToString()));
                }
            }
        }

        /// <summary>
        /// Limits the mech to one component per electronic warfare or prototype subtype; the level
        /// and work order parameters are not read, so damaged or in-repair components still count.
        /// </summary>
        public static void ValidatePrototypeEquipment(MechDef mechDef, MechValidationLevel validationLevel, WorkOrderEntry_MechLab baseWorkOrder,
            ref Dictionary<MechValidationType, List<Text>> errorMessages)
        {
            // items for save file validation.
            Dictionary<MechComponentType, int> componentCount = new Dictionary<MechComponentType, int>();
            // Counts start at zero for the four tracked subtypes, so an absent subtype reads as
            // zero instead of a missing key.
            componentCount[MechComponentType.ElectronicWarfare] = 0;
            componentCount[MechComponentType.Prototype_Generic] = 0;
            componentCount[MechComponentType.Prototype_Weapon] = 0;
            componentCount[MechComponentType.Prototype_ElectronicWarfare] = 0;

            for (int i = 0; i < mechDef.Inventory.Length; ++i)
            {
                MechComponentRef mechComponentRef = mechDef.Inventory[i];

                // The >= test relies on the prototype subtypes sitting at or after
                // Prototype_Generic in the enum order.
                if (mechComponentRef.Def.ComponentSubType == MechComponentType.ElectronicWarfare || mechComponentRef.Def.ComponentSubType >= MechComponentType.Prototype_Generic)
                {
                    componentCount[mechComponentRef.Def.ComponentSubType]++;
                }
            }

            // Standard and prototype electronic warfare are counted under separate keys, so one of
            // each passes; each key over one adds a single message, whether it holds two items or
            // more.
            foreach (MechComponentType key in componentCount.Keys)
            {
                if (componentCount[key] > 1)
                {
                    if (key == MechComponentType.ElectronicWarfare || key == MechComponentType.Prototype_ElectronicWarfare)
                    {
                        AddErrorMessage(ref errorMessages, MechValidationType.InvalidInventorySlots, new Text("ELECTRONIC WARFARE COMPONENT LIMIT: You can only equip one Electronic Warfare component on this 'Mech."));
                    }
                    else if (key == MechComponentType.Prototype_Weapon)
                    {
                        AddErrorMessage(ref errorMessages, MechValidationType.InvalidInventorySlots, new Text("ARTILLERY LIMIT: You can only equip one Artillery component on this 'Mech."));
                    }
                    else
                    {
                        // Prototype Generic
                        AddErrorMessage(ref errorMessages, MechValidationType.InvalidInventorySlots, new Text("COMPONENT LIMIT: You can only equip one {0} component on this 'Mech", key.ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// Checks all eight locations in turn; each one can add at most one message.
        /// </summary>
        public static void ValidateMechStructure(MechDef mechDef, MechValidationLevel validationLevel, WorkOrderEntry_MechLab baseWorkOrder,
            ref Dictionary<MechValidationType, List<Text>> errorMessages)
        {
            CheckMechStructureStatus(mechDef, ChassisLocations.Head, validationLevel, baseWorkOrder, ref errorMessages);
            CheckMechStructureStatus(mechDef, ChassisLocations.CenterTorso, validationLevel, baseWorkOrder, ref errorMessages);
            CheckMechStructureStatus(mechDef, ChassisLocations.LeftTorso, validationLevel, baseWorkOrder, ref errorMessages);
            CheckMechStructureStatus(mechDef, ChassisLocations.RightTorso, validationLevel, baseWorkOrder, ref errorMessages);
            CheckMechStructureStatus(mechDef, ChassisLocations.LeftArm, validationLevel, baseWorkOrder, ref errorMessages);
            CheckMechStructureStatus(mechDef, ChassisLocations.RightArm, validationLevel, baseWorkOrder, ref errorMessages);
            CheckMechStructureStatus(mechDef, ChassisLocations.LeftLeg, validationLevel, baseWorkOrder, ref errorMessages);
            CheckMechStructureStatus(mechDef, ChassisLocations.RightLeg, validationLevel, baseWorkOrder, ref errorMessages);
        }

        private static void CheckMechStructureStatus(MechDef mechDef, ChassisLocations loc, MechValidationLevel validationLevel, WorkOrderEntry_MechLab baseWorkOrder,
            ref Dictionary<MechValidationType, List<Text>> errorMessages)
        {
            // At the MechLab level a location with an open structure repair is skipped, so its
            // damage is not reported while repair is pending.
            if (!MechStructureUnderMaintenance(loc, validationLevel, baseWorkOrder))
            {
                // Destroyed is tested first so a destroyed location gets only the destroyed
                // message, not the damaged one as well.
                if (mechDef.IsLocationDestroyed(loc))
                {
                    AddErrorMessage(ref errorMessages, MechValidationType.StructureDestroyed, new Text("CHASSIS DAMAGED: This 'Mech's {0} cannot be Destroyed", loc.ToString()));
                }
                else if (mechDef.IsLocationDamaged(loc))
                {
                    AddErrorMessage(ref errorMessages, MechValidationType.StructureDamaged, new Text("'MECH DAMAGED: This 'Mech's {0} has Internal Structure damage", loc.ToString()));
                }
            }
        }

        /// <summary>
        /// Any location with less than one point of internal structure fails; partial damage above
        /// that passes, so this is looser than CheckMechStructureStatus.
        /// </summary>
        public static bool ValidateMechStructureSimple(MechDef mechDef)
        {
            // Can't use IsLocationDestroyed or IsLocationDamaged here, because they can trigger a massive dependency loop, resulting in a stack overflow.
            if (mechDef.Head.CurrentInternalStructure < 1)
                return false;
            if (mechDef.CenterTorso.CurrentInternalStructure < 1)
                return false;
            if (mechDef.LeftTorso.CurrentInternalStructure < 1)
                return false;
            if (mechDef.RightTorso.CurrentInternalStructure < 1)
                return false;
            if (mechDef.LeftArm.CurrentInternalStructure < 1)
                return false;
            if (mechDef.RightArm.CurrentInternalStructure < 1)
                return false;
            if (mechDef.LeftLeg.CurrentInternalStructure < 1)
                return false;
            if (mechDef.RightLeg.CurrentInternalStructure < 1)
                return false;

            return true;
        }

        /// <summary>
        /// Reports whether the work order holds an internal structure repair for this exact
        /// location; outside the MechLab level, or without a work order, it is always false.
        /// </summary>
        public static bool MechStructureUnderMaintenance(ChassisLocations loc, MechValidationLevel validationLevel, WorkOrderEntry_MechLab baseWorkOrder)
        {
            if (validationLevel != MechValidationLevel.MechLab || baseWorkOrder == null)
                return false;

            // Check if the selected mech already has an open internal repair
            for (int i = 0; i < baseWorkOrder.SubEntryCount; i++)
            {
                WorkOrderEntry_RepairMechStructure rep = baseWorkOrder.SubEntries[i] as WorkOrderEntry_RepairMechStructure;
                if (rep != null && rep.Location == loc)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region Skirmish Utilities
        /// <summary>
        /// A mech qualifies only with the released tag and without the blacklist tag; with
        /// includeCustomMechs false, the custom tag also disqualifies it. Tag matching is exact and
        /// case-sensitive.
        /// </summary>
        public static bool MechIsValidForSkirmish(MechDef def, bool includeCustomMechs)
        {
            ZENVORIA.Collections.TagSet mechTags = def.MechTags;
            bool isReleased = false;
            bool isValid = true;
            bool isStock = true;
            foreach (string tag in mechTags)
            {
                if (string.Compare(MechTag_Released, tag) == 0)
                {
                    isReleased = true;
                }
                else if (string.Compare(Tag_Blacklisted, tag) == 0)
                {
                    isValid = false;
                }
                else if (!includeCustomMechs && string.Compare(MechTag_Custom, tag) == 0)
                {
                    isStock = false;
                }
            }
            // Example: tags {released, custom} pass only when custom mechs are included; tags
            // {released, BLACKLISTED} never pass.
            if (isReleased && isValid && isStock)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True exactly when the pilot's tag set contains the skirmish release tag; the loop keeps
        /// scanning after a match, which does not change the result.
        /// </summary>
        public static bool PilotIsValidForSkirmish(PilotDef def)
        {
            ZENVORIA.Collections.TagSet pilotTags = def.PilotTags;
            bool isValid = false;
            foreach (string tag in pilotTags)
            {
                if (string.Compare(PilotTag_Released, tag) == 0)
                {
                    isValid = true;
                }
            }
            if (isValid)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A lance needs both the released and skirmish tags, and the custom tag rules it out
        /// unless custom lances are included; with requireFullLance, it also needs at least four
        /// units, each with a unit and pilot ID.
        /// </summary>
        public static bool LanceIsValidForSkirmish(LanceDef def, bool requireFullLance, bool includeCustomLances)
        {
            ZENVORIA.Collections.TagSet lanceTags = def.LanceTags;
            bool isReleased = false;
            bool isSkirmish = false;
            bool isStock = true;
            foreach (string tag in lanceTags)
            {
                if (string.Compare(LanceTag_Released, tag) == 0)
                {
                    isReleased = true;
                }
                else if (string.Compare(LanceTag_Skirmish, tag) == 0)
                {
                    isSkirmish = true;
                }
                else if (!includeCustomLances && string.Compare(LanceTag_Custom, tag) == 0)
                {
                    isStock = false;
                }
            }
            // The full-lance check can return false before the tag flags are evaluated; it runs
            // only when requested.
            if (requireFullLance)
            {
                // Lances with more than four units pass this count check; only fewer than four
                // fail.
                if (def.LanceUnits.Length < 4)
                {
                    return false;
                }
                foreach (LanceDef.Unit unit in def.LanceUnits)
                {
                    if (unit == null || string.IsNullOrEmpty(unit.unitId) || string.IsNullOrEmpty(unit.pilotId))
                    {
                        return false;
                    }
                }
            }
            if (isReleased && isSkirmish && isStock)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A lance counts as stock unless some unit's ID contains "CUSTOM" (case-sensitive); empty
        /// or null unit entries are ignored, so an empty unit array returns true while a null array
        /// returns false.
        /// </summary>
        public static bool LanceHasStockMechs(LanceDef lance)
        {
            if (lance.LanceUnits == null)
                return false;

            for (int i = 0; i < lance.LanceUnits.Length; i++)
            {
                LanceDef.Unit unit = lance.LanceUnits[i];
                if (unit != null && !string.IsNullOrEmpty(unit.unitId) && unit.unitId.Contains("CUSTOM"))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Tests chassis tonnage against inclusive bounds, where a negative bound means no limit on
        /// that side; a null mech fails.
        /// </summary>
        public static bool MechTonnageWithinRange(MechDef mech, float minTonnage, float maxTonnage)
        {
            if (mech == null)
                return false;

            // Optional when using this method - Negative numbers are treated as n/a.
            if (minTonnage < 0f && maxTonnage < 0f)
                return true;

            // Example: bounds 40 and 60 accept 40, 55 and 60 tons; min -1 with max 55 accepts
            // anything up to 55.
            if (minTonnage >= 0f && maxTonnage >= 0f)
            {
                return (mech.Chassis.Tonnage >= minTonnage && mech.Chassis.Tonnage <= maxTonnage);
            }
            else if (minTonnage >= 0f)
            {
                return (mech.Chassis.Tonnage >= minTonnage);
            }
            else if (maxTonnage >= 0f)
            {
                return (mech.Chassis.Tonnage <= maxTonnage);
            }
            return false;
        }

        /// <summary>
        /// Sums the chassis tonnage of the lance's mech units, loading each MechDef by ID, and
        /// checks the total against inclusive bounds; only a negative max skips the test.
        /// </summary>
        public static bool LanceTonnageWithinRange(LanceDef lance, float minTonnage, float maxTonnage)
        {
            if (lance.LanceUnits == null)
                return false;

            // Optional when using this method
            if (maxTonnage < 0f)
                return true;

            float fTonnageCount = 0;
            for (int i = 0; i < lance.LanceUnits.Length; i++)
            {
                LanceDef.Unit unit = lance.LanceUnits[i];
                // Units with no ID or the ID "Tagged" add nothing to the total.
                if (unit != null && !string.IsNullOrEmpty(unit.unitId) && unit.unitId != "Tagged")
                {
                    // Non-mech units are logged and skipped instead of failing the lance.
                    if (unit.unitType != UnitType.Mech)
                    {
                        Debug.LogError("Unit Type: " + unit.unitType + "is not a valid lance unit");
                        continue;
                    }

                    // A unit whose MechDef cannot be loaded also adds nothing, so a lance of
                    // unresolvable IDs totals zero tons.
                    MechDef mechDef = BattleTechResourceLoader.LoadDefFromId<MechDef>(unit.unitId, BattleTechResourceType.MechDef);
                    if (mechDef == null)
                        continue;

                    fTonnageCount += mechDef.Chassis.Tonnage;
                }
            }

            // A negative min is always met here. Example: units of 50, 55, 60 and 35 tons total
            // 200, which passes 180 to 220 but fails 210 to 240.
            return (fTonnageCount >= minTonnage && fTonnageCount <= maxTonnage);
        }

        /// <summary>
        /// Same as the LanceDef version but sums already loaded MechDefs, skipping null entries and
        /// null chassis, and treats each negative bound as no limit on its own side.
        /// </summary>
        public static bool LanceTonnageWithinRange(List<MechDef> mechs, float minTonnage, float maxTonnage)
        {
            if (mechs == null)
                return false;

            // Optional when using this method
            if (minTonnage < 0f && maxTonnage < 0f)
                return true;

            float fTonnageCount = 0;
            for (int i = 0; i < mechs.Count; i++)
            {
                MechDef def = mechs[i];
                if (def != null && def.Chassis != null)
                    fTonnageCount += def.Chassis.Tonnage;
            }

            // Example: mechs of 35, 45 and 60 tons total 140; min -1 with max 150 passes, min 160
            // with max -1 fails.
            if (minTonnage >= 0f && maxTonnage >= 0f)
            {
                return (fTonnageCount >= minTonnage && fTonnageCount <= maxTonnage);
            }
            else if (minTonnage >= 0f)
            {
                return fTonnageCount >= minTonnage;
            }
            else if (maxTonnage >= 0f)
            {
                return fTonnageCount <= maxTonnage;
            }

            return false;
        }

        public static bool ValidateTonnageRestrictions(float lanceMinTonnage, float lanceMaxTonnage, float[] slotMinTonnage, float[] slotMaxTonnage)
        {
            return false;
        }

        /// <summary>
        /// Picks the first lance, starting at index 1, whose tags match the bracket for the given
        /// cost cap; index 0 is never examined, and any other cap or no match returns 1.
        /// </summary>
        public static int DefaultLanceIndex(int maxCBills, List<LanceDef> lances)
        {
            for (int i = 1; i < lances.Count; i++)
            {
                // Only the three exact cap values map to tags; e.g. 20000000 looks for the medium
                // bracket tag, and 18000000 matches no case.
                switch (maxCBills)
                {
                    case 15000000:
                        if (lances[i].LanceTags.Contains(LanceTag_BracketLow))
                        {
                            return i;
                        }
                        break;
                    case 20000000:
                        if (lances[i].LanceTags.Contains(LanceTag_BracketMed))
                        {
                            return i;
                        }
                        break;
                    case 25000000:
                        if (lances[i].LanceTags.Contains(LanceTag_BracketHigh))
                        {
                            return i;
                        }
                        break;
                }
            }
            return 1;
        }

        /// <summary>
        /// A lance is within a cap when it carries that cap's bracket tag; 999999999 accepts any
        /// non-null lance with a tag set, and any cap not listed rejects every lance.
        /// </summary>
        public static bool LanceWithinBracket(LanceDef lance, int maxCBills)
        {
            // A null lance or null tag set is never within a bracket.
            if (lance == null || lance.LanceTags == null) { return false; }

            switch (maxCBills)
            {
                case 15000000:
                    if (lance.LanceTags.Contains(LanceTag_BracketLow))
                    {
                        return true;
                    }
                    break;
                case 20000000:
                    if (lance.LanceTags.Contains(LanceTag_BracketMed))
                    {
                        return true;
                    }
                    break;
                case 25000000:
                    if (lance.LanceTags.Contains(LanceTag_BracketHigh))
                    {
                        return true;
                    }
                    break;
                case 999999999:
                    // 'Unlimited'
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Bounds are inclusive: 15000000 is low, 18000000 and 20000000 are medium, 25000000 is
        /// high, and 25000001 or more is unlimited; zero and negative values fall in low.
        /// </summary>
        public static string GetLanceBracketTag(int lanceValue)
        {
            if (lanceValue <= 15000000) { return LanceTag_BracketLow; }
            if (lanceValue <= 20000000) { return LanceTag_BracketMed; }
            if (lanceValue <= 25000000) { return LanceTag_BracketHigh; }

            return LanceTag_BracketUnlimited;
        }

        /// <summary>
        /// Builds the tag set a lance may carry for a cost cap: an exact listed cap gives its
        /// single bracket tag, and any other value gives all four bracket tags, so every bracket
        /// matches.
        /// </summary>
        public static ZENVORIA.Collections.TagSet GetTagsForCBillValue(int maxCB)
        {
            ZENVORIA.Collections.TagSet cBillBracketTags = new ZENVORIA.Collections.TagSet();
            switch (maxCB)
            {
                // Low
                case (15000000):
                    cBillBracketTags.Add(LanceTag_BracketLow);
                    break;
                case (20000000):
                    cBillBracketTags.Add(LanceTag_BracketMed);
                    break;
                case (25000000):
                    cBillBracketTags.Add(LanceTag_BracketHigh);
                    break;
                // Values between the listed caps, such as 18000000, also fall here and get all
                // four tags, unlike GetLanceBracketTag, which would map them to one bracket.
                default:
                    cBillBracketTags.Add(LanceTag_BracketLow);
                    cBillBracketTags.Add(LanceTag_BracketMed);
                    cBillBracketTags.Add(LanceTag_BracketHigh);
                    cBillBracketTags.Add(LanceTag_BracketUnlimited);
                    break;
            }
            return cBillBracketTags;
        }
        #endregion

        #endregion
    }
}
