/*
 * Picks and prepares the lance for one spawner in a contract, then pushes its units onto the
 * lance's spawn point overrides. A lance is manual, a fixed LanceDef id, or tagged; a tagged lance
 * uses SelectTaggedLanceDef to query the metadata database by tags and take the row closest to the
 * requested difficulty. RunMadLibs should run first so the tag sets are resolved. GenerateLance
 * then calls RequestLance, which loads the LanceDef through the DataManager, applies dynamic
 * difficulty and madlibs, and hands off to RequestLanceComplete. That step copies unit and pilot
 * data onto each UnitSpawnPointOverride and has it generate its unit, and IsRequestingUnits is
 * true in between.
 */
using ZENVORIA.Collections;
using Localize;
using fastJSON;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Serialization;
using BattleTech.Data;
using BattleTech.Common;
using ZENVORIA;

namespace BattleTech.Framework
{
    [System.Serializable]
    public class LanceOverride : BattleTech.Common.ICopyable<LanceOverride>
    {

        public LanceSpawnerRef lanceSpawner;
        public string name;
        public string lanceDefId;
        /// <summary>
        /// Used as the required tags for SelectTaggedLanceDef only when lanceDefId is the tagged
        /// marker; RunMadLibs resolves its placeholders before selection.
        /// </summary>
        public TagSet lanceTagSet = new TagSet(BattletechConstants.LanceTags);
        public TagSet lanceExcludedTagSet = new TagSet(BattletechConstants.LanceTags);
        /// <summary>
        /// Added to the contract difficulty before selection: a contract at 5 with an adjustment of
        /// -1 asks for a lance of difficulty 4.
        /// </summary>
        public int lanceDifficultyAdjustment;
        [ReadOnlyAttribute]
        public string selectedLanceDefId;
        [ReadOnlyAttribute]
        public int selectedLanceDifficulty;
        public TagSet spawnEffectTags = new TagSet(BattletechConstants.SpawnEffectTags);
        [ReadOnlyAttribute]
        public string overrideSpawnMethod;
        public List<UnitSpawnPointOverride> unitSpawnPointOverrideList = new List<UnitSpawnPointOverride>();

        [System.NonSerialized]
        [fastJSON.JsonIgnore]
        private static readonly ZENVORIA.Logging.ILog logger = ZENVORIA.Logging.Logger.GetLogger("EncounterLogic.ContractOverride");

        /// <summary>
        /// Slot marker that ApplyDynamicLanceDifficulty puts in its slot list for empty slots; a
        /// unit drawing it becomes the no-mech unit instead of receiving the tag.
        /// </summary>
        private readonly string unit_none = "unit_none";
        /// <summary>
        /// Path used by ValidateLancesAndUnits to load a LanceDef directly from a file path rather
        /// than through the DataManager that RequestLance uses.
        /// </summary>
        private static readonly string lanceDefPathFormat = "Assets/StreamingAssetsSource/data/lance/{0}.json";

        /// <summary>
        /// Kept so GetSelectedUnitData can report how a tagged lance was chosen; null until a
        /// tagged selection runs.
        /// </summary>
        private SelectTaggedLanceResult selectTaggedLanceResult;
        /// <summary>
        /// Set by RunMadLibs and reused when madlibs run on the loaded LanceDef, so CurrentTeam can
        /// be pointed back at this team.
        /// </summary>
        private TeamOverride teamOverride;

        private char[] tagSplit = new char[] { ',' };

        /// <summary>
        /// Shared by every spawn point that has no lance unit to inherit from.
        /// </summary>
        private static TagSet emptyTagSet = new TagSet();
        /// <summary>
        /// Number of widening steps SelectLanceDefFromList tries, divergences 0 through 9.
        /// </summary>
        private static int MAX_DIFF_DIVERGENCE = 10;
        /// <summary>
        /// LanceDef difficulty value marking a lance whose dynamic units take their weight classes
        /// from a DynamicLanceDifficulty row.
        /// </summary>
        private static int dynamicDifficulty = -1;

        /// <summary>
        /// Outcome of one tagged selection: the row picked or null, the difficulty asked for and
        /// the one used, how far the choice strayed, and messages for the unit report.
        /// </summary>
        public class SelectTaggedLanceResult
        {
            public LanceDef_MDD selectedLanceDef_MDD;
            public int requestedDifficulty;
            public int difficultyDivergence;
            public List<string> selectionMessageList = new List<string>();
            /// <summary>
            /// Equals the requested difficulty when the picked lance is dynamic, otherwise the
            /// row's own difficulty.
            /// </summary>
            public long selectedDifficulty;

            internal void GetSelectedUnitData(StringBuilder stringBuilder, int indentLevel)
            {
                ContractOverride.AppendLabeledLine(stringBuilder, "SelectionData", "", indentLevel);
                indentLevel++;
                ContractOverride.AppendLabeledLine(stringBuilder, "Requested Difficulty", requestedDifficulty, indentLevel);
                ContractOverride.AppendLabeledLine(stringBuilder, "Selected Difficulty", selectedDifficulty, indentLevel);
                for (int i = 0; i < selectionMessageList.Count; i++)
                {
                    ContractOverride.AppendLine(stringBuilder, selectionMessageList[i], indentLevel);
                }
            }
        }

        public LanceOverride()
        {
        }

        public LanceOverride(LanceSpawnerGameLogic lanceSpawnerGameLogic) : this()
        {
            this.lanceSpawner = new LanceSpawnerRef(lanceSpawnerGameLogic);
        }

        public string GUID
        {
            // Empty when no spawner is attached.
            get { return lanceSpawner == null ? string.Empty : lanceSpawner.EncounterObjectGuid; }
        }

        public void ExportContractFromEditor()
        {
        }

        public bool IsTaggedLance
        {
            get { return lanceDefId == LanceSpawnerGameLogic.LanceDef_Tagged; }
        }

        /// <summary>
        /// Dry run of selection for validation: picks and loads the lance much as RequestLance
        /// does, but leaves selectedLanceDefId and selectedLanceDifficulty untouched and returns a
        /// result holding one entry per spawn point.
        /// </summary>
        public LanceOverrideValidationResult ValidateLancesAndUnits(MetadataDatabase mdd, int validationDifficulty)
        {
            var lance = new LanceOverrideValidationResult();

            lance.lanceName = this.name;
            lance.adjustedDifficulty = this.lanceDifficultyAdjustment + validationDifficulty;

            lance.originalLanceDefId = this.lanceDefId;

            // Only logged here; unlike RequestLance, lanceDefId is not rewritten to manual.
            if (string.IsNullOrEmpty(this.lanceDefId))
            {
                logger.LogError("has a null or empty lanceDefId. Treating it as LanceDef_Manual.");
            }
            string selectedId;
            if (this.IsTaggedLance)
            {
                lance.taggedLance = true;

                lance.lanceTagSet = new TagSet(this.lanceTagSet);
                lance.lanceExcludedTagSet = new TagSet(this.lanceExcludedTagSet);

                // Replaces the result kept for GetSelectedUnitData.
                this.selectTaggedLanceResult = SelectTaggedLanceDef(mdd, this.lanceTagSet, this.lanceExcludedTagSet, this.name, this.lanceSpawner.EncounterObjectGuid, lance.adjustedDifficulty);
                LanceDef_MDD selectedRow = this.selectTaggedLanceResult.selectedLanceDef_MDD;
                selectedId = selectedRow == null ? null : selectedRow.LanceDefID;
            }
            else
            {
                selectedId = this.lanceDefId;
            }

            // Loads only when there is an id to load; manual lances and tagged lances with no
            // match leave selectedLanceDef null, and each unit is then validated against null.
            if (this.lanceDefId != LanceSpawnerGameLogic.LanceDef_Manual && !(this.IsTaggedLance && selectedId == null))
            {
                String selectedLanceDefPath = string.Format(lanceDefPathFormat, selectedId);
                lance.selectedLanceDef = BattleTechResourceLoader.LoadDefFromPath<LanceDef>(selectedLanceDefPath);
            }

            if (lance.selectedLanceDef != null && lance.selectedLanceDef.Difficulty == dynamicDifficulty)
            {
                ApplyDynamicLanceDifficulty(lance.selectedLanceDef, lance.adjustedDifficulty);
            }



            for (int i = 0; i < this.unitSpawnPointOverrideList.Count; i++)
            {
                UnitSpawnPointOverride unitSpawnPointOverride = this.unitSpawnPointOverrideList[i];

                // Passing i lets spawn point i be checked against lance unit i.
                UnitOverrideValidationResult unit = unitSpawnPointOverride.ValidateLancesAndUnits(mdd, lance.selectedLanceDef, this.name, i);
                lance.unitResultList.Add(unit);
            }



            return lance;
        }

        /// <summary>
        /// Fills the dynamic units of a lance from one random DynamicLanceDifficulty row for the
        /// difficulty, editing the passed LanceDef in place. The row's counts become an ordered
        /// slot list: assault 1, heavy 2, none 1 gives [unit_assault, unit_heavy, unit_heavy,
        /// unit_none]. Each dynamic unit takes the next slot and the index wraps, so a fifth
        /// dynamic unit would take unit_assault again. Units without the dynamic flag are skipped
        /// and use no slot.
        /// </summary>
        private void ApplyDynamicLanceDifficulty(LanceDef selectedLanceDef, int adjustedDifficulty)
        {
            List<DynamicLanceDifficulty_MDD> list = UnitsAndLances_MDDExtensions.GetDynamicLanceDifficultyListByDifficulty(MetadataDatabase.Instance, adjustedDifficulty);
            // Shuffling and then taking the first entry picks one matching row at random.
            Utilities.Shuffle(list);
            DynamicLanceDifficulty_MDD entry = list[0];

            List<String> unitTags = new List<string>();



            AddTags(unitTags, "unit_assault", entry.AssaultUnitCount);
            AddTags(unitTags, "unit_heavy", entry.HeavyUnitCount);
            AddTags(unitTags, "unit_medium", entry.MediumUnitCount);
            AddTags(unitTags, "unit_light", entry.LightUnitCount);
            AddTags(unitTags, unit_none, entry.NoUnitCount);

            // Parsed once and added to every dynamic unit that receives a weight tag.
            String[] pilotTags = GetTags(entry.PilotTags);

            String unitTag;
            int pilotTagIndex = 0;

            for (int i = 0; i < selectedLanceDef.LanceUnits.Length; i++)
            {
                LanceDef.Unit unit = selectedLanceDef.LanceUnits[i];

                if (unit.dynamicDifficulty)
                {
                    unitTag = unitTags[pilotTagIndex];
                    // An empty slot turns the unit into the no-mech unit with the default pilot
                    // and adds no tags.
                    if (unitTag == unit_none)
                    {
                        unit.unitType = UnitType.Mech;
                        unit.unitId = UnitSpawnPointGameLogic.MechDef_None;
                        unit.pilotId = UnitSpawnPointGameLogic.PilotDef_Default;
                    }
                    else
                    {
                        unit.unitTagSet.Add(unitTag);
                        unit.pilotTagSet.AddRange(pilotTags);
                    }
                    pilotTagIndex++;
                    // Wraps so lances with more dynamic units than slots reuse the list from the
                    // start.
                    pilotTagIndex %= unitTags.Count;
                }
            }

        }

        /// <summary>
        /// Splits a comma list into trimmed tags and drops empty pieces, so "a, b,,c" gives a, b
        /// and c; a piece made only of spaces survives the split and becomes an empty string after
        /// Trim.
        /// </summary>
        private String[] GetTags(String tagText)
        {
            String[] tags = tagText.Split(tagSplit, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < tags.Length; i++)
            {
                tags[i] = tags[i].Trim();
            }

            return tags;
        }

        /// <summary>
        /// Adds the tag count times; a count of zero or less adds nothing.
        /// </summary>
        private void AddTags(List<String> tags, String tag, long count)
        {
            for (int i = 0; i < count; i++)
            {
                tags.Add(tag);
            }
        }

        private void UpdateUnitSpawnPointOverrideList()
        {

        }

        /// <summary>
        /// Resolves madlib placeholders in the lance tag sets and in every spawn point. CurrentTeam
        /// is set first so placeholders resolve against this team, and the team is stored for
        /// RunMadLibsOnLanceDef, which runs later once the LanceDef has loaded.
        /// </summary>
        public void RunMadLibs(Contract contract, TeamOverride teamOverride)
        {

            this.teamOverride = teamOverride;

            contract.GameContext.SetObject(GameContextObjectTagEnum.CurrentTeam, teamOverride);



            contract.RunMadLib(this.lanceTagSet);
            contract.RunMadLib(this.lanceExcludedTagSet);

            for (int i = 0; i < unitSpawnPointOverrideList.Count; i++)
            {
                UnitSpawnPointOverride spawnPoint = unitSpawnPointOverrideList[i];
                spawnPoint.RunMadLib(contract);
            }
        }

        /// <summary>
        /// Resolves madlibs in a loaded LanceDef's lance tags and in each unit's four tag sets.
        /// CurrentTeam is set again because the load callback can run after other lances or teams
        /// have changed it. Nothing happens without a contract.
        /// </summary>
        private void RunMadLibsOnLanceDef(Contract contract, LanceDef lanceDef)
        {
            if (contract != null)
            {
                contract.GameContext.SetObject(GameContextObjectTagEnum.CurrentTeam, teamOverride);
                contract.RunMadLib(lanceDef.LanceTags);
                foreach (LanceDef.Unit unit in lanceDef.LanceUnits)
                {
                    unit.EnsureTagSets();
                    contract.RunMadLib(unit.unitTagSet);
                    contract.RunMadLib(unit.excludedUnitTagSet);
                    contract.RunMadLib(unit.pilotTagSet);
                    contract.RunMadLib(unit.excludedPilotTagSet);
                }
            }
            

        }

        private LanceDef loadedLanceDef;
        private DataManager dataManager;


        /// <summary>
        /// Per-lance entry point: stores the DataManager for RequestLanceComplete, clears any
        /// LanceDef from an earlier run so a manual lance ends with none, then requests the lance.
        /// </summary>
        public void GenerateLance(MetadataDatabase mdd, DataManager dataManager, int contractDifficulty, DateTime? currentDate, TagSet companyTags, Contract contract = null)
        {
            Debug.Log("GenerateLanceStart: " + this.name);

            this.dataManager = dataManager;
            loadedLanceDef = null;
            RequestLance(mdd, contractDifficulty,  currentDate, companyTags, contract);
        }

        /// <summary>
        /// True from the start of RequestLance until RequestLanceComplete finishes;
        /// TeamOverride.IsRequestingUnits polls this across all lances.
        /// </summary>
        private bool requestingLance = false;
        public bool IsRequestingUnits()
        {
            return requestingLance;
        }

        /// <summary>
        /// Chooses the lance id and difficulty, then either loads the LanceDef and finishes inside
        /// the load callback or, with nothing to load, finishes at once. For example, difficulty 5
        /// with an adjustment of +1 gives 6; a tagged pick of a row at 7 sets
        /// selectedLanceDifficulty to 7, while a dynamic row keeps 6.
        /// </summary>
        public void RequestLance(MetadataDatabase mdd, int requestedDifficulty, DateTime? currentDate, TagSet companyTags, Contract contract = null)
        {

            this.requestingLance = true;


         

            int adjustedDifficulty = requestedDifficulty + lanceDifficultyAdjustment;
            this.selectedLanceDifficulty = adjustedDifficulty;

            if (string.IsNullOrEmpty(this.lanceDefId))
            {
                LogError("has a null or empty lanceDefId. Treating it as LanceDef_Manual.");
                // Rewritten so the rest of this method and later calls treat the lance as manual.
                this.lanceDefId = LanceSpawnerGameLogic.LanceDef_Manual;
            }
            if (this.lanceDefId == LanceSpawnerGameLogic.LanceDef_Tagged)
            {
                this.selectTaggedLanceResult = SelectTaggedLanceDef(mdd, this.lanceTagSet, this.lanceExcludedTagSet, this.name, this.lanceSpawner.EncounterObjectGuid, adjustedDifficulty);
                LanceDef_MDD selectedLanceDefRow = this.selectTaggedLanceResult.selectedLanceDef_MDD;
                this.selectedLanceDefId = selectedLanceDefRow == null ? null : selectedLanceDefRow.LanceDefID;
                if (selectedLanceDefRow != null)
                {
                    this.selectedLanceDifficulty = (int)this.selectTaggedLanceResult.selectedDifficulty;
                }
            }
            else
            {
                this.selectedLanceDefId = this.lanceDefId;
            }

            
            // Manual lances, and tagged lances with no match, skip loading and complete straight
            // away with loadedLanceDef still null.
            if (this.lanceDefId != LanceSpawnerGameLogic.LanceDef_Manual && this.selectedLanceDefId != null)
            {

              
                LoadRequest req = dataManager.CreateLoadRequest(delegate (LoadRequest request)
                {
                   
                    // Edits below go to the result of Copy() rather than to the entry returned by
                    // dataManager.LanceDefs.
                    loadedLanceDef = dataManager.LanceDefs.Get(this.selectedLanceDefId).Copy();

                    // -1 is the same dynamic marker held in dynamicDifficulty.
                    if (loadedLanceDef.Difficulty == -1)
                    {
                        ApplyDynamicLanceDifficulty(loadedLanceDef, adjustedDifficulty);
                    }

                    if (contract != null)
                    {
                        RunMadLibsOnLanceDef(contract, loadedLanceDef);
                    }
                    RequestLanceComplete(mdd, currentDate, companyTags);
                }, false);

                // Queues the LanceDef by id; the callback passed to CreateLoadRequest does the
                // remaining work.
                req.AddBlindLoadRequest(BattleTechResourceType.LanceDef, this.selectedLanceDefId, new bool?(false));
                req.ProcessRequests(1000u);


            }
            else
            {
                this.RequestLanceComplete(mdd, currentDate, companyTags);
            }
        }


        /// <summary>
        /// Finds a LanceDef row for a tagged lance. Rows matching the tags are shuffled and scanned
        /// by difficulty. If no row matches the tags, it records an error and falls back to all
        /// rows with difficulty alone deciding. No row at all leaves selectedLanceDef_MDD null with
        /// a further error, and a divergence above 1 adds a warning.
        /// </summary>
        public static SelectTaggedLanceResult SelectTaggedLanceDef(MetadataDatabase mdd, TagSet lanceTagSet, TagSet lanceExcludedTagSet, string name, string guid, int requestedDifficulty)
        {
            var result = new SelectTaggedLanceResult();

            result.requestedDifficulty = requestedDifficulty;
            List<LanceDef_MDD> lanceDefRowList = mdd.GetMatchingLanceDefs(lanceTagSet, lanceExcludedTagSet, checkOwnership: true);

            int currentDivergence = 0;

            if (lanceDefRowList.Count == 0)
            {
                var message = string.Format("Lance spawner {0} - ({1}) could not find a lance to match these tags: [{2}] and these excluded tags [{3}]. Falling back to just a difficulty choice.", name, guid, lanceTagSet, lanceExcludedTagSet);
                logger.LogError(message);
                result.selectionMessageList.Add("ERROR: " + message);

                // Empty required and excluded tag sets, so only the ownership check and the
                // difficulty scan narrow the choice.
                lanceDefRowList = mdd.GetMatchingLanceDefs(new TagSet(), new TagSet(), checkOwnership: true);
            }

            if (lanceDefRowList.Count > 0)
            {
                // Shuffled so that, among rows that qualify at the same step, the pick is random.
                Utilities.Shuffle(lanceDefRowList);
                result.selectedLanceDef_MDD = SelectLanceDefFromList(lanceDefRowList, requestedDifficulty, out currentDivergence);
                result.difficultyDivergence = currentDivergence;

                if (result.selectedLanceDef_MDD != null)
                {
                    if (currentDivergence > 1)
                    {
                        var message = string.Format("Lance spawner {0} had to adjust difficulty by +/- [{1}]", name, currentDivergence);
                        logger.LogWarning(message);
                        result.selectionMessageList.Add("WARNING: " + message);
                    }
                    var info = string.Format("Lance spawner {0} selected this lance: [{2}] match these tags: [{3}] and these excluded tags [{4}] Requested difficulty: [{5}] Actual difficulty: [{6}]", name, guid, result.selectedLanceDef_MDD.LanceDefID, lanceTagSet, lanceExcludedTagSet, requestedDifficulty, result.selectedLanceDef_MDD.Difficulty);
                    logger.Log(info);
                    if (result.selectedLanceDef_MDD.Difficulty == dynamicDifficulty)
                    {
                        result.selectedDifficulty = requestedDifficulty;
                       
                    }
                    else
                    {
                        result.selectedDifficulty = result.selectedLanceDef_MDD.Difficulty;
                    }
                }
            }

            

            if (result.selectedLanceDef_MDD == null)
            {
                var message = "Something is really wrong. No lances were found. You probably need to rebuild your manifest and/or re collect Lances and Units for the MDD.";
                logger.LogError(message);
                result.selectionMessageList.Add("ERROR: " + message);
            }

            return result;
        }

        /// <summary>
        /// Widens the window one step at a time: at step d a row wins if its difficulty is
        /// requested+d, requested-d, or the dynamic marker. Rows are checked in list order and the
        /// first hit ends the search, so a dynamic row wins at step 0 unless an exact match comes
        /// before it. Requested 5 with rows at 8 and 4 finds nothing at step 0 and takes 4 at step
        /// 1. No match through step 9 returns null with curDivergence left at 9.
        /// </summary>
        private static LanceDef_MDD SelectLanceDefFromList(List<LanceDef_MDD> lanceDefRowList, int requestedDifficulty, out int curDivergence)
        {
            LanceDef_MDD selectedRow = null;

            curDivergence = 0;
            for (int i = 0; i < MAX_DIFF_DIVERGENCE && selectedRow == null; i++)
            {
                curDivergence = i;
                foreach (LanceDef_MDD lanceDefRow in lanceDefRowList)
                {
                    if (lanceDefRow.Difficulty == requestedDifficulty + curDivergence)
                    {
                        selectedRow = lanceDefRow;
                        break;
                    }

                    if (lanceDefRow.Difficulty == requestedDifficulty - curDivergence)
                    {
                        selectedRow = lanceDefRow;
                        break;
                    }

                    if (lanceDefRow.Difficulty == dynamicDifficulty)
                    {
                        selectedRow = lanceDefRow;
                        break;
                    }
                       
                }
            }

            return selectedRow;
        }

        /// <summary>
        /// Copies lance unit i onto spawn point i for each spawn point that inherits from the
        /// lance, then asks every spawn point to generate its unit and clears the requesting flag.
        /// Spawn points beyond the lance's unit count get the no-mech unit, the default pilot and
        /// the shared empty tag sets.
        /// </summary>
        public void RequestLanceComplete(MetadataDatabase mdd, DateTime? currentDate, TagSet companyTags)
        {
            // a manual lance has no lanceDef to apply
            if (loadedLanceDef != null)
            {
                // apply the lance def Units to the SpawnPoints, taking care to prepare the tagSets
                for (int i = 0; i < unitSpawnPointOverrideList.Count; i++)
                {

                    UnitSpawnPointOverride spawnPoint = unitSpawnPointOverrideList[i];
                    LanceDef.Unit lanceUnit = null;
                    if (i < loadedLanceDef.LanceUnits.Length)
                    {
                        lanceUnit = loadedLanceDef.LanceUnits[i];
                    }

                    if (spawnPoint.DoesUnitInheritLance)
                    {
                        if (lanceUnit != null)
                        {
                            spawnPoint.unitDefId = lanceUnit.unitId;
                            spawnPoint.unitType = lanceUnit.unitType;
                            spawnPoint.unitTagSet = lanceUnit.unitTagSet;
                            spawnPoint.unitExcludedTagSet = lanceUnit.excludedUnitTagSet;

                    
                        }
                        else
                        {
                            spawnPoint.unitDefId = UnitSpawnPointGameLogic.MechDef_None;
                            spawnPoint.unitType = UnitType.Mech;
                            spawnPoint.unitTagSet = LanceOverride.emptyTagSet;
                            spawnPoint.unitExcludedTagSet = LanceOverride.emptyTagSet;
                        }
                        spawnPoint.AddDynamicTagsToUnitIfEnabled();
                    }

                    if (spawnPoint.DoesPilotInheritLance)
                    {
                        if (lanceUnit != null)
                        {
                            spawnPoint.pilotDefId = lanceUnit.pilotId;
                            spawnPoint.pilotTagSet = lanceUnit.pilotTagSet;
                            spawnPoint.pilotExcludedTagSet = lanceUnit.excludedPilotTagSet;
                        }
                        else
                        {
                            spawnPoint.pilotDefId = UnitSpawnPointGameLogic.PilotDef_Default;
                            spawnPoint.pilotTagSet = LanceOverride.emptyTagSet;
                            spawnPoint.pilotExcludedTagSet = LanceOverride.emptyTagSet;
                        }

                        

                        spawnPoint.AddDaynamicTagsToPilotIfEnabled();
                    }




                }
            }

            // generate units for the spawnpoints
            for (int i = 0; i < unitSpawnPointOverrideList.Count; i++)
            {
                // Passes selectedLanceDifficulty, and "manual" as the lance id when no LanceDef
                // was loaded.
                unitSpawnPointOverrideList[i].GenerateUnit(mdd, dataManager, selectedLanceDifficulty, name, loadedLanceDef == null ? "manual" : loadedLanceDef.Description.Id, i, currentDate, companyTags);
            }

            // Cleared last, after every spawn point has been asked to generate.
            requestingLance = false;




        }

        /// <summary>
        /// Appends a report of the lance and returns its cost, the sum of what each spawn point's
        /// GetSelectedUnitData returns; TeamOverride adds these into a team total.
        /// </summary>
        internal int GetSelectedUnitData(MetadataDatabase mdd, StringBuilder stringBuilder, int indentLevel)
        {
            ContractOverride.AppendLabeledLine(stringBuilder, "Lance", this.name, indentLevel);
            indentLevel++;

            int lanceCost = 0;

            ContractOverride.AppendLabeledLine(stringBuilder, "Configured Lance Def Id", this.lanceDefId, indentLevel);
            if (this.IsTaggedLance)
            {
                ContractOverride.AppendLabeledLine(stringBuilder, "Tags", this.lanceTagSet, indentLevel);
                ContractOverride.AppendLabeledLine(stringBuilder, "Excluded Tags", this.lanceExcludedTagSet, indentLevel);
                // Null for a tagged lance that has not been selected yet.
                if (this.selectTaggedLanceResult != null)
                {
                    this.selectTaggedLanceResult.GetSelectedUnitData(stringBuilder, indentLevel);
                }
                
            }
            ContractOverride.AppendLabeledLine(stringBuilder, "Selected Lance Def Id", this.selectedLanceDefId, indentLevel);
            ContractOverride.AppendLabeledLine(stringBuilder, "Selected Difficulty", this.selectedLanceDifficulty.ToString(), indentLevel);

            for (int i = 0; i < this.unitSpawnPointOverrideList.Count; i++)
            {
                lanceCost += unitSpawnPointOverrideList[i].GetSelectedUnitData(mdd, stringBuilder, indentLevel, i);
            }

            ContractOverride.AppendLabeledLine(stringBuilder, "Lance Cost", lanceCost.ToString("N"), indentLevel);

            return lanceCost;
        }

        /// <summary>
        /// Copies configuration and selection results: tag sets are rebuilt, the spawn point list
        /// goes through CopyUtils.CopyList, and lanceSpawner is shared. Runtime fields such as
        /// loadedLanceDef, dataManager, teamOverride and selectTaggedLanceResult start empty in the
        /// copy.
        /// </summary>
        public LanceOverride Copy()
        {
            LanceOverride lanceOverride = new LanceOverride();

            lanceOverride.lanceSpawner = this.lanceSpawner;
            lanceOverride.name = this.name;
            lanceOverride.lanceDefId = this.lanceDefId;
            lanceOverride.lanceTagSet = new TagSet(this.lanceTagSet);
            lanceOverride.lanceExcludedTagSet = new TagSet(this.lanceExcludedTagSet);
            lanceOverride.spawnEffectTags = new TagSet(this.spawnEffectTags);
            lanceOverride.lanceDifficultyAdjustment = this.lanceDifficultyAdjustment;
            lanceOverride.selectedLanceDefId = this.selectedLanceDefId;
            lanceOverride.selectedLanceDifficulty = this.selectedLanceDifficulty;
            lanceOverride.overrideSpawnMethod = this.overrideSpawnMethod;
            lanceOverride.unitSpawnPointOverrideList = Utilities.CopyUtils.CopyList(this.unitSpawnPointOverrideList);

            return lanceOverride;
        }

        public void LogError(string message)
        {
            // Prefixes the lance name so the message can be traced to its spawner.
            var formattedMessage = string.Format("LanceOverride [{0}] - {1}", this.name, message);
            logger.LogError(formattedMessage);
        }

    }
}
