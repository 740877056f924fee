/*
 * Holds one unit slot of a contract override: the configured unit and pilot, given as concrete def
 * ids or as sentinel ids, plus the tag sets used for tagged picks. The sentinels mean none, pick
 * by tags, or take the value from the lance. GenerateUnit turns the sentinels into the selected*
 * fields and queues blind loads for the chosen unit and pilot defs in one shared load request.
 * ValidateLancesAndUnits does the same resolution into a separate UnitOverrideValidationResult and
 * leaves this object unchanged. Both paths use SelectTaggedUnitDef and SelectTaggedPilotDef, which
 * query the metadata database and pick a random match. Placeholders in the tag sets are
 * substituted only by RunMadLib, so tagged picks made before it see the raw tag text.
 */
using BattleTech.Common;
using BattleTech.Data;
using fastJSON;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using System;
using System.Collections.Generic;
using System.Text;

namespace BattleTech.Framework
{
    [Serializable]
    public class UnitSpawnPointOverride : ICopyable<UnitSpawnPointOverride>
    {
        public string customUnitName;
        public string customHeraldryDefId;

        /// <summary>
        /// Configured type and ids; unitDefId and pilotDefId may hold one of the
        /// UnitSpawnPointGameLogic sentinel ids or UseLance instead of a real def id.
        /// </summary>
        public UnitType unitType;
        public string unitDefId;
        public string pilotDefId;

        /// <summary>
        /// GenerateUnit fills these, through RequestUnit and RequestPilot, with the concrete ids it
        /// actually loads; ValidateLancesAndUnits never writes them.
        /// </summary>
        [ReadOnly]
        public UnitType selectedUnitType;
        [ReadOnly]
        public string selectedUnitDefId;
        [ReadOnly]
        public string selectedPilotDefId;

        public UnitSpawnPointRef unitSpawnPoint = new UnitSpawnPointRef();
        /// <summary>
        /// Required and excluded unit tags, read only when unitDefId is a tagged sentinel;
        /// RunMadLib may append the dynamic faction tags and substitutes placeholders in them.
        /// </summary>
        public TagSet unitTagSet = new TagSet(BattletechConstants.UnitTags);
        public TagSet unitExcludedTagSet = new TagSet(BattletechConstants.UnitTags);
        public TagSet spawnEffectTags = new TagSet(BattletechConstants.SpawnEffectTags);
        /// <summary>
        /// Pilot counterparts of the unit tag sets, read only when pilotDefId is the tagged
        /// sentinel.
        /// </summary>
        [ReadOnlyAttribute]
        public TagSet pilotTagSet = new TagSet(BattletechConstants.PilotTags);
        [ReadOnlyAttribute]
        public TagSet pilotExcludedTagSet = new TagSet(BattletechConstants.PilotTags);
        [NonSerialized]
        [JsonIgnore]
        private static readonly ILog logger = Logger.GetLogger("EncounterLogic.ContractOverride");

        /// <summary>
        /// Sentinel accepted in both unitDefId and pilotDefId, meaning the value is taken from the
        /// matching unit of the selected lance.
        /// </summary>
        [JsonIgnore]
        public static readonly string UseLance = "UseLance";

        /// <summary>
        /// Kept from the most recent GenerateUnit call.
        /// </summary>
        private DataManager dataManager;

        /// <summary>
        /// Used by GetFallbackUnitList: no exclusions, and only units carrying the unit_fallback
        /// tag.
        /// </summary>
        private static ZENVORIA.Collections.TagSet emptyTagSet = new ZENVORIA.Collections.TagSet();
        [JsonIgnore]
        private static ZENVORIA.Collections.TagSet fallbackUnitTagSet = new ZENVORIA.Collections.TagSet(new string[] { "unit_fallback" });


        /// <summary>
        /// Empty until RunMadLib sets them from the contract's current team faction; the AddDynamic
        /// methods add whatever these hold at the time they run.
        /// </summary>
        private string dynamicFactionTagText = "";
        private string dynamicNotFactionTagText = "";

        public UnitSpawnPointOverride()
        {
            this.unitSpawnPoint = new UnitSpawnPointRef();
        }

        /// <summary>
        /// Binds the override to a spawn point through a UnitSpawnPointRef built from that game
        /// logic.
        /// </summary>
        public UnitSpawnPointOverride(UnitSpawnPointGameLogic unitSpawnPointGameLogic)
        {
            this.unitSpawnPoint = new UnitSpawnPointRef(unitSpawnPointGameLogic);
        }

        /// <summary>
        /// Empty string when there is no spawn point reference, otherwise the referenced encounter
        /// object's guid.
        /// </summary>
        public string GUID
        {
            get
            {
                if (unitSpawnPoint == null)
                {
                    return string.Empty;
                }

                return unitSpawnPoint.EncounterObjectGuid;

            }
        }


        /// <summary>
        /// True for a null or empty id as well as for each type's None sentinel; GenerateUnit then
        /// skips loading entirely.
        /// </summary>
        public bool IsUnitDefNone
        {
            get
            {
                return string.IsNullOrEmpty(this.unitDefId) ||
                        unitDefId == UnitSpawnPointGameLogic.MechDef_None ||
                        unitDefId == UnitSpawnPointGameLogic.VehicleDef_None ||
                        unitDefId == UnitSpawnPointGameLogic.TurretDef_None;
            }
        }

        /// <summary>
        /// Tagged means the unit is chosen from the metadata database by unitTagSet and
        /// unitExcludedTagSet instead of by id.
        /// </summary>
        public bool IsUnitDefTagged
        {
            get
            {
                return unitDefId == UnitSpawnPointGameLogic.MechDef_Tagged ||
                        unitDefId == UnitSpawnPointGameLogic.VehicleDef_Tagged ||
                        unitDefId == UnitSpawnPointGameLogic.TurretDef_Tagged;
            }
        }

        /// <summary>
        /// UseLance counts here alongside the type-specific InheritLance sentinels, and the pilot
        /// check accepts it too.
        /// </summary>
        public bool DoesUnitInheritLance
        {
            get
            {
                return unitDefId == UnitSpawnPointGameLogic.MechDef_InheritLance ||
                        unitDefId == UnitSpawnPointGameLogic.VehicleDef_InheritLance ||
                        unitDefId == UnitSpawnPointGameLogic.TurretDef_InheritLance ||
                        unitDefId == UseLance;
            }
        }

        public bool IsPilotDefTagged
        {
            get
            {
                return pilotDefId == UnitSpawnPointGameLogic.PilotDef_Tagged;
            }
        }

        public bool DoesPilotInheritLance
        {
            get
            {
                return pilotDefId == UnitSpawnPointGameLogic.PilotDef_InheritLance ||
                       pilotDefId == UseLance;
            }
        }

        /// <summary>
        /// True when either the unit or the pilot takes its value from the lance.
        /// </summary>
        public bool DoesInheritLance
        {
            get
            {
                return DoesUnitInheritLance || DoesPilotInheritLance;
            }
        }

        #region Unity Inspector Components
        public void ExportContractFromEditor()
        {
        }
        #endregion

        #region World metadata database

        public class SelectedUnit
        {
            public string unitDefId;
            public UnitType unitType;
        }

        /// <summary>
        /// Appends a labelled, indented report of this unit to stringBuilder and returns its cost
        /// as an int, truncating the database cost. A selected id the database does not know
        /// contributes 0. Tag lines appear only for tagged units. The id reported and priced is
        /// selectedUnitDefId, so the report reflects what GenerateUnit chose.
        /// </summary>
        internal int GetSelectedUnitData(MetadataDatabase mdd, StringBuilder stringBuilder, int indentLevel, int unitIndex)
        {
            int totalCost = 0;
            ContractOverride.AppendLabeledLine(stringBuilder, "Unit", unitIndex, indentLevel);
            // Lines after the Unit header are indented one level deeper; the caller's indent is
            // unaffected because the int is passed by value.
            indentLevel += 1;
            ContractOverride.AppendLabeledLine(stringBuilder, "Configured Unit Type", unitType, indentLevel);
            ContractOverride.AppendLabeledLine(stringBuilder, "Configured Unit Def Id", unitDefId, indentLevel);
            if(IsUnitDefTagged)
            {
                ContractOverride.AppendLabeledLine(stringBuilder, "Tags", this.unitTagSet.ToString(), indentLevel);
                ContractOverride.AppendLabeledLine(stringBuilder, "Excluded Tags", this.unitExcludedTagSet.ToString(), indentLevel);
            }
            ContractOverride.AppendLabeledLine(stringBuilder, "Selected Unit Type", this.selectedUnitType.ToString(), indentLevel);
            ContractOverride.AppendLabeledLine(stringBuilder, "Selected Unit Def Id", selectedUnitDefId, indentLevel);
            
            UnitDef_MDD unitDefByUnitDefID = mdd.GetUnitDefByUnitDefID(selectedUnitDefId);
            if (unitDefByUnitDefID != null)
            {
                totalCost += (int)unitDefByUnitDefID.Cost;
            }
            // N formatting adds group separators and the culture's decimal places, e.g. 1234567
            // gives 1,234,567.00 under en-US.
            ContractOverride.AppendLabeledLine(stringBuilder, "Unit Cost", totalCost.ToString("N"), indentLevel);
            return totalCost;
        }

        /// <summary>
        /// Dry run of unit and pilot resolution for a given lance def. It fills a fresh result with
        /// what would be requested and what would be chosen, leaving this override's fields
        /// unchanged. unitIndex selects the lance unit to inherit from when UseLance applies.
        /// </summary>
        public UnitOverrideValidationResult ValidateLancesAndUnits(MetadataDatabase mdd, LanceDef selectedLanceDef, string lanceName, int unitIndex)
        {
            UnitOverrideValidationResult unitResult = new UnitOverrideValidationResult();
            unitResult.unitIndex = unitIndex;
            unitResult.unitType = this.unitType;
            unitResult.originalUnitDefId = this.unitDefId;

            // New TagSet objects are built so the result does not hold this override's own TagSet
            // instances.
            unitResult.unitTagSet = new TagSet(this.unitTagSet);
            unitResult.unitExcludedTagSet = new TagSet(this.unitExcludedTagSet);

            //  If we need to use the Lance data to use for the unit to spawn, there some shenanigans to take care of here
            if (this.DoesUnitInheritLance)
            {
                unitResult.useLance = true;
                // A lance with no unit at unitIndex cannot supply one; e.g. index 3 on a
                // three-unit lance takes the else branch, warns, and resolves to a Mech with
                // MechDef_None.
                if (selectedLanceDef.LanceUnits.Length > unitIndex)
                {
                    LanceDef.Unit selectedUnit = selectedLanceDef.LanceUnits[unitIndex];
                    
                    unitResult.unitType = selectedUnit.unitType;
                    unitResult.originalUnitDefId = selectedUnit.unitId;

                    unitResult.unitTagSet = new TagSet(selectedUnit.unitTagSet);
                    unitResult.unitExcludedTagSet = new TagSet(selectedUnit.excludedUnitTagSet);
                }
                else
                {
                    logger.LogWarning("UseLance was specified, but the selected lance didn't have a unit defined.");
                    unitResult.unitType = UnitType.Mech;
                    unitResult.originalUnitDefId = UnitSpawnPointGameLogic.MechDef_None;
                }
            }

            // Resolution by id: None sentinels leave selectedUnitDef null, tagged sentinels pick
            // from the database, and any other id is looked up directly, which may also yield
            // null.
            if (unitResult.originalUnitDefId == UnitSpawnPointGameLogic.MechDef_None
                || unitResult.originalUnitDefId == UnitSpawnPointGameLogic.VehicleDef_None
                || unitResult.originalUnitDefId == UnitSpawnPointGameLogic.TurretDef_None)
            {
                // nothing to do here
            }
            else if (unitResult.originalUnitDefId == UnitSpawnPointGameLogic.MechDef_Tagged
                    || unitResult.originalUnitDefId == UnitSpawnPointGameLogic.VehicleDef_Tagged
                    || unitResult.originalUnitDefId == UnitSpawnPointGameLogic.TurretDef_Tagged)
            {
                unitResult.taggedUnit = true;
                // No current date or company tags are passed here, unlike the call GenerateUnit
                // makes through RequestUnit.
                unitResult.selectedUnitDef = SelectTaggedUnitDef(mdd, 
                                                                unitResult.unitTagSet, 
                                                                unitResult.unitExcludedTagSet, 
                                                                selectedLanceDef.Description.Id, 
                                                                lanceName, 
                                                                unitIndex,
                                                                null, 
                                                                null);
            }
            else
            {
                //  get the unit information based just on the mech def passed in
                unitResult.selectedUnitDef = mdd.GetUnitDefByUnitDefID(unitResult.originalUnitDefId);
            }

            // Pilot resolution mirrors the unit one, using pilot tag sets from this override or,
            // with UseLance, from the lance unit at unitIndex.
            unitResult.originalPilotDefId = this.pilotDefId;
            unitResult.pilotTagSet = new TagSet(this.pilotTagSet);
            unitResult.pilotExcludedTagSet = new TagSet(this.pilotExcludedTagSet);

            if (this.DoesPilotInheritLance)
            {
                unitResult.pilotUseLance = true;
                if (selectedLanceDef.LanceUnits.Length > unitIndex)
                {
                    LanceDef.Unit selectedUnit = selectedLanceDef.LanceUnits[unitIndex];
                    unitResult.originalPilotDefId = selectedUnit.pilotId;
                    unitResult.pilotTagSet = new TagSet(selectedUnit.pilotTagSet);
                    unitResult.pilotExcludedTagSet = new TagSet(selectedUnit.excludedPilotTagSet);
                }
                else
                {
                    logger.LogWarning("UseLance was specified, but the selected lance didn't have a unit defined for the pilot.");
                    // With no lance unit to inherit from, the pilot falls back to the default
                    // pilot def id.
                    unitResult.originalPilotDefId = UnitSpawnPointGameLogic.PilotDef_Default;
                }
            }

            if (unitResult.originalPilotDefId == UnitSpawnPointGameLogic.PilotDef_Tagged)
            {
                unitResult.taggedPilot = true;
                unitResult.selectedPilotDef = SelectTaggedPilotDef(mdd, unitResult.pilotTagSet, unitResult.pilotExcludedTagSet, lanceName, unitIndex);
            }
            else
            {
                // Non-tagged ids, including the Commander sentinel and an empty id, go straight to
                // an id lookup here, whereas RequestPilot maps those two to the default pilot.
                unitResult.selectedPilotDef = mdd.GetPilotDefByPilotDefID(unitResult.originalPilotDefId);
            }

            return unitResult;
        }

        /// <summary>
        ///  I wrapped this to both ensure that the ContractOverrideEditor (contract viewer)
        ///  is using the same method as the game. Also, it makes it easier to change this periodically
        /// </summary>
        public static UnitDef_MDD SelectTaggedUnitDef(MetadataDatabase mdd, TagSet unitTagSet, TagSet unitExcludedTagSet, string lanceName, string lanceDefId, int unitIndex, DateTime? currentDate, TagSet companyTags)
        {
            // Queries units matching the include and exclude tags, passing the date and company
            // tags through to the query. With no matches it logs an error and switches to every
            // unit tagged unit_fallback. Returns null, with an error logged, only when the
            // fallback list is empty as well.
            UnitDef_MDD unitDef = null;
            List<UnitDef_MDD> matchingUnitDefs = mdd.GetMatchingUnitDefs(unitTagSet, unitExcludedTagSet, true, currentDate, companyTags);

            int timesAdjusted = 0;
            if (matchingUnitDefs.Count == 0)
            {
                string msg = $"LanceDefID: [{lanceDefId}]\r\nUnit spawner {lanceName}[{unitIndex}]\r\n could not find a unit to match these tags: [{unitTagSet}] and these excluded tags [{unitExcludedTagSet}]. Picking a random unit marked with unit_fallback tag (currently just a cicada)!";
                logger.LogError(msg);
                matchingUnitDefs = GetFallbackUnitList(mdd);
            }

            if (matchingUnitDefs.Count > 0)
            {
                // Shuffle reorders the list so that SelectUnitDefFromList, which takes index 0,
                // returns a random match.
                Utilities.Shuffle(matchingUnitDefs);

                unitDef = SelectUnitDefFromList(matchingUnitDefs);

                if (unitDef != null)
                {
                    if (timesAdjusted > 1)
                    {
                        string msg = $"Unit spawner {lanceName}.[{unitIndex}] had to adjust difficulty by +/- [{timesAdjusted}]";
                        logger.LogWarning(msg);
                    }
                    string selectedMsg = $"Unit spawner {lanceName}.[{unitIndex}] selected this unit: [{unitDef.UnitDefID}] match these tags: [{unitTagSet}] and these excluded tags [{unitExcludedTagSet}]";
                    logger.Log(selectedMsg);
                }
            }

            if (unitDef == null)
            {
                string msg = $"Something is really wrong. No units were found. You probably need to rebuild your manifest and/or re collect Lances and Units for the MDD.";
                logger.LogError(msg);
            }

            return unitDef;
        }

        /// <summary>
        /// Same query as a normal pick, but with the fixed fallback tag, no exclusions, and no date
        /// or company tags.
        /// </summary>
        private static List<UnitDef_MDD> GetFallbackUnitList(MetadataDatabase mdd)
        {
           return mdd.GetMatchingUnitDefs(fallbackUnitTagSet, emptyTagSet, true, null, null);
        }

        /// <summary>
        /// Returns the first row, or null for an empty list; the callers shuffle beforehand to make
        /// the pick random.
        /// </summary>
        private static UnitDef_MDD SelectUnitDefFromList(List<UnitDef_MDD> unitDefRowList)
        {
            UnitDef_MDD unitDefRow = null;

            if (unitDefRowList.Count > 0)
            {
                unitDefRow = unitDefRowList[0];
            }

            return unitDefRow;
        }

        /// <summary>
        /// Resolves and loads this slot for play. A None unit copies the configured ids into the
        /// selected fields and returns without any load, leaving selectedUnitType at its previous
        /// value. Otherwise the unit and the pilot each add a blind load for their def to one
        /// shared request, and the request is processed only after both are queued. unitName is
        /// built as lanceName-unitIndex, e.g. Lance1-2.
        /// </summary>
        public void GenerateUnit(MetadataDatabase mdd, DataManager dataManager, int contractDifficulty, string lanceName, string lanceDefId, int unitIndex, DateTime? currentDate, TagSet companyTags)
        {
            this.dataManager = dataManager;
            String unitName = $"{lanceName}-{unitIndex}";

            if (IsUnitDefNone)
            {
                selectedUnitDefId = this.unitDefId;
                selectedPilotDefId = this.pilotDefId;
                return;
            }

            LoadRequest request = dataManager.CreateLoadRequest(null, false);

            RequestUnit(request, mdd, lanceName, lanceDefId, unitName, unitIndex, currentDate, companyTags);
            RequestPilot(request, mdd, lanceName, unitIndex);
            request.ProcessRequests(1000u);

        }

        /// <summary>
        /// Tagged units come from SelectTaggedUnitDef with the contract's date and company tags; if
        /// nothing at all is found, the slot becomes a Mech with MechDef_None. Any other id and
        /// type are used as configured. The selected type decides the resource type of the blind
        /// load.
        /// </summary>
        private void RequestUnit(LoadRequest request, MetadataDatabase mdd, string lanceName, string lanceDefId, string unitName, int unitIndex, DateTime? currentDate, TagSet companyTags)
        {
            BattleTechResourceType resourceType;
            if (IsUnitDefTagged)
            {
                UnitDef_MDD unitDef = SelectTaggedUnitDef(mdd, unitTagSet, unitExcludedTagSet, lanceName, lanceDefId, unitIndex, currentDate, companyTags);
                if (unitDef == null)
                {
                    selectedUnitDefId = UnitSpawnPointGameLogic.MechDef_None;
                    selectedUnitType = UnitType.Mech;
                }
                else
                {
                    selectedUnitDefId = unitDef.UnitDefID;
                    selectedUnitType = unitDef.UnitType;
                }
            }
            else
            {
                selectedUnitDefId = this.unitDefId;
                selectedUnitType = this.unitType;
            }

            resourceType = GetResourceType(selectedUnitType);

            request.AddBlindLoadRequest(resourceType, selectedUnitDefId, false);
        }


        /// <summary>
        /// Picks a random pilot matching the tags by shuffling the list and taking the first. With
        /// no match it logs an error and returns the database entry for the default pilot id
        /// instead.
        /// </summary>
        public static PilotDef_MDD SelectTaggedPilotDef(MetadataDatabase mdd, TagSet pilotTagSet, TagSet pilotExcludedTagSet, string lanceName, int unitIndex)
        {
            PilotDef_MDD unitDef = null;
            List<PilotDef_MDD> matchingPilotDefs = mdd.GetMatchingPilotDefs(pilotTagSet, pilotExcludedTagSet, true);

            if (matchingPilotDefs.Count > 0)
            {
                Utilities.Shuffle(matchingPilotDefs);
                unitDef = matchingPilotDefs[0];
            }
            else
            {
                string msg = $"{lanceName}.[{unitIndex}] could not find a pilot to match these tags: [{pilotTagSet}] and these excluded tags [{pilotExcludedTagSet}]";
                logger.LogError(msg);
                unitDef = mdd.GetPilotDefByPilotDefID(UnitSpawnPointGameLogic.PilotDef_Default);
            }
            return unitDef;
        }

        /// <summary>
        /// Commander and null or empty ids resolve to the default pilot, the tagged sentinel to a
        /// random tagged pilot, and any other id is used as given. The result is queued as a
        /// PilotDef blind load.
        /// </summary>
        public void RequestPilot(LoadRequest request, MetadataDatabase mdd, string lanceName, int unitIndex)
        {
            if (this.pilotDefId == UnitSpawnPointGameLogic.PilotDef_Commander || string.IsNullOrEmpty(pilotDefId))
            {
                selectedPilotDefId = UnitSpawnPointGameLogic.PilotDef_Default;
            }
            else if (this.pilotDefId == UnitSpawnPointGameLogic.PilotDef_Tagged)
            {
                PilotDef_MDD pilotDef = SelectTaggedPilotDef(mdd, pilotTagSet, pilotExcludedTagSet, lanceName, unitIndex);
                selectedPilotDefId = pilotDef.PilotDefID;
            }
            else
            {
                selectedPilotDefId = this.pilotDefId;
            }

            request.AddBlindLoadRequest(BattleTechResourceType.PilotDef, selectedPilotDefId, false);
        }

        /// <summary>
        /// Maps the unit type to its def resource type; any type other than Vehicle or Turret
        /// yields MechDef.
        /// </summary>
        private BattleTechResourceType GetResourceType(UnitType unitType)
        {
            BattleTechResourceType resourceType = BattleTechResourceType.MechDef;
            switch (unitType)
            {
                case UnitType.Mech:
                    resourceType = BattleTechResourceType.MechDef;
                    break;
                case UnitType.Vehicle:
                    resourceType = BattleTechResourceType.VehicleDef;
                    break;
                case UnitType.Turret:
                    resourceType = BattleTechResourceType.TurretDef;
                    break;
            }
            
            return resourceType;
        }
        #endregion


        /// <summary>
        /// Adds the dynamic faction tag to the required unit tags and its Not-prefixed form to the
        /// excluded unit tags, each only when its debug flag is on.
        /// </summary>
        public void AddDynamicTagsToUnitIfEnabled()
        {
            if (DebugBridge.AddDynamicFactionTagForUnits)
            {
                this.unitTagSet.Add(dynamicFactionTagText);
            }

            if (DebugBridge.AddDynamicNotFactionTagForUnits)
            {
                this.unitExcludedTagSet.Add(dynamicNotFactionTagText);
            }
        }

        /// <summary>
        /// Pilot counterpart of AddDynamicTagsToUnitIfEnabled, driven by separate debug flags.
        /// </summary>
        public void AddDaynamicTagsToPilotIfEnabled()
        {
            if (DebugBridge.AddDynamicFactionTagForPilots)
            {
                this.pilotTagSet.Add(dynamicFactionTagText);
            }

            if (DebugBridge.AddDynamicNotFactionTagForPilots)
            {
                this.pilotExcludedTagSet.Add(dynamicNotFactionTagText);
            }
        }
        #region ExecuteMadLibs

        /// <summary>
        /// The faction text is set first because both AddDynamic methods read it, and the tag sets
        /// are substituted after those tags are added. For a current team faction of Foo, the texts
        /// become Foo and NotFoo.
        /// </summary>
        public void RunMadLib(Contract contract)
        {
            dynamicFactionTagText = contract.RunMadLib("{CUR_TEAM.faction}");
            dynamicNotFactionTagText = $"Not{dynamicFactionTagText}";

            AddDynamicTagsToUnitIfEnabled();
            AddDaynamicTagsToPilotIfEnabled();

            // Heraldry is substituted only when set; a null or empty id stays as it is.
            if (!string.IsNullOrEmpty(this.customHeraldryDefId))
            {
                this.customHeraldryDefId = contract.RunMadLib(this.customHeraldryDefId);
            }

            contract.RunMadLib(unitTagSet);
            contract.RunMadLib(unitExcludedTagSet);
            contract.RunMadLib(pilotTagSet);
            contract.RunMadLib(pilotExcludedTagSet);
        }
        #endregion

        /// <summary>
        /// Builds a new override with fresh TagSet objects for all five tag sets but the same
        /// unitSpawnPoint reference. dataManager and the dynamic tag text are not carried over, so
        /// the copy starts with empty dynamic text.
        /// </summary>
        public UnitSpawnPointOverride Copy()
        {
            return new UnitSpawnPointOverride
            {
                unitSpawnPoint = unitSpawnPoint,
                customUnitName = customUnitName,
                customHeraldryDefId = customHeraldryDefId,
                unitType = unitType,
                unitDefId = unitDefId,
                unitTagSet = new TagSet(unitTagSet),
                unitExcludedTagSet = new TagSet(unitExcludedTagSet),
                spawnEffectTags = new TagSet(spawnEffectTags),
                pilotTagSet = new TagSet(pilotTagSet),
                pilotExcludedTagSet = new TagSet(pilotExcludedTagSet),
                pilotDefId = pilotDefId,
                selectedUnitType = selectedUnitType,
                selectedUnitDefId = selectedUnitDefId,
                selectedPilotDefId = selectedPilotDefId

            };
        }
    }

    /// <summary>
    /// Outcome of ValidateLancesAndUnits for one slot: what was requested, whether it came from the
    /// lance or from tags, and which defs were picked. The selected defs are null when nothing was
    /// resolved.
    /// </summary>
    public class UnitOverrideValidationResult
    {
        public int unitIndex;
        public bool useLance;
        public string originalUnitDefId;
        public UnitType unitType;
        public bool taggedUnit;
        public TagSet unitTagSet;
        public TagSet unitExcludedTagSet;

        public UnitDef_MDD selectedUnitDef;


        public bool pilotUseLance;
        public string originalPilotDefId;
        public bool taggedPilot;
        public TagSet pilotTagSet;
        public TagSet pilotExcludedTagSet;
        public PilotDef_MDD selectedPilotDef;

        /// <summary>
        /// Writes a unit section and a pilot section, each indented four spaces and separated by a
        /// blank line. Tag lines and chosen-def lines appear only for tagged entries, and a banner
        /// line marks a tagged entry for which no def was chosen.
        /// </summary>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.AppendLine($"    Unit {unitIndex}");
            stringBuilder.AppendLine($"    Use Lance? {(useLance ? "Yes" : "No")}");
            stringBuilder.AppendLine($"    Req: {originalUnitDefId}");
            stringBuilder.AppendLine($"    Typ: {unitType}");
            if (taggedUnit)
            {
                stringBuilder.AppendLine($"    Tag: {unitTagSet}");
                stringBuilder.AppendLine($"    Exc: {unitExcludedTagSet}");
                if (selectedUnitDef != null)
                {
                    stringBuilder.AppendLine($"    Cho: {selectedUnitDef.UnitDefID}");
                    stringBuilder.AppendLine($"    Typ: {selectedUnitDef.UnitType}");
                }
                else
                {
                    stringBuilder.AppendLine($"***** NO VALID UNIT DEF CHOSEN!!! *****");
                }
            }
            stringBuilder.AppendLine();
            stringBuilder.AppendLine($"    Pilot {unitIndex}");
            stringBuilder.AppendLine($"    Use Lance? {(pilotUseLance ? "Yes" : "No")}");
            stringBuilder.AppendLine($"    Req: {originalPilotDefId}");

            if (taggedPilot)
            {
                stringBuilder.AppendLine($"    Tag: {pilotTagSet}");
                stringBuilder.AppendLine($"    Exc: {pilotExcludedTagSet}");

                if (selectedPilotDef != null)
                {
                    stringBuilder.AppendLine($"    Cho: {selectedPilotDef.PilotDefID}");
                }
                else
                {
                    stringBuilder.AppendLine($"***** NO VALID PILOT DEF CHOSEN!!! *****");
                }
            }
            return stringBuilder.ToString();
        }
    }
}
