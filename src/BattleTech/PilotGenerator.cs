/*
 * Builds randomized recruit pilots and techs for the sim game from data-driven lifepath nodes. A
 * pilot starts at an origin node, which is advanced more often at higher system difficulty, and
 * walks from node to node. Each node applies tags and skill gains, and picks a weighted ending
 * whose tags and requirements select the next node, until an end node, an age-based stop or a dead
 * end. The visited result sets become the biography. Callsigns, voices and portraits come from
 * shared discard piles on SimGameState, so recent picks are avoided until the pile grows large
 * enough to be recycled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BattleTech;
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.Portraits;

namespace BattleTech
{
	public class PilotGenerator
    {
        /// <summary>
        /// Order must match GenderWeights (female, male, non-binary), since the weighted index
        /// picks from this array.
        /// </summary>
        private static readonly Gender[] Genders = new Gender[] { Gender.Female, Gender.Male, Gender.NonBinary };

        /// <summary>
        /// Holds the biography text of the most recently generated pilot; Report writes it out.
        /// </summary>
        private System.Text.StringBuilder sb = new System.Text.StringBuilder();

        private List<LifepathNodeDef> lifepaths;
        private List<LifepathNodeDef> startingPaths;
        private List<LifepathNodeDef> advanceStartingPaths;
		private PilotNameGenerator pilotNameGenerator;
		private GenderedOptionsListDef voiceList;
		private const string START_NODE = "node_origin";
        private const string ADVANCED_START_NODE = "node_advanced_origin";
        
        private SimGameState Sim;
        private List<int> GenderWeights;


        public PilotGenerator(SimGameState sim, List<LifepathNodeDef> paths, List<SimGameStringList> nameLists)
        {
            Sim = sim;
            lifepaths = paths;
            // Lifepath nodes are sorted into the two origin pools by tag; a node carrying both
            // tags lands in whichever pool's tag comes first in its NodeTags, and nodes with
            // neither tag are only reachable as later steps.
            startingPaths = new List<LifepathNodeDef>();
            advanceStartingPaths = new List<LifepathNodeDef>();
            for (int i = 0; i < lifepaths.Count; i++)
            {
                int tagCount = lifepaths[i].NodeTags.Count;
                for (int j = 0; j < tagCount; j++)
                {
                    if (lifepaths[i].NodeTags[j] == START_NODE)
                    {
                        j = tagCount;
                        startingPaths.Add(lifepaths[i]);
                        break;
                    }
                    if (lifepaths[i].NodeTags[j] == ADVANCED_START_NODE)
                    {
                        j = tagCount;
                        advanceStartingPaths.Add(lifepaths[i]);
                        break;
                    }
                }
            }

			pilotNameGenerator = new PilotNameGenerator();

			GenderedOptionsListDef portraits = Sim.DataManager.GenderedOptionsListDefs.Get(Sim.Constants.Pilot.PilotPortraits);
			voiceList = Sim.DataManager.GenderedOptionsListDefs.Get(Sim.Constants.Pilot.PilotVoices);
        }

        private void GetNameAndGender(out string firstName, out string lastName, out Gender gender)
        {
            // Weights are read from constants once, on first use, and then cached for the life of
            // this generator.
            if(GenderWeights == null)
            {
                GenderWeights = new List<int> { Sim.Constants.Pilot.FemaleGenerationWeight, Sim.Constants.Pilot.MaleGenerationWeight, Sim.Constants.Pilot.NonBinaryGenerationWeight };
            }
            int index = SimGameState.GetWeightedResult(GenderWeights, Sim.NetworkRandom.Float(0f, 1f));
            gender = Genders[index];

			firstName = pilotNameGenerator.GetFirstName(gender);
			lastName = pilotNameGenerator.GetLastName();
        }

        /// <summary>
        /// Fills numPilots slots, each either a ronin or a generated pilot. Returns null, with
        /// roninList left null, when numPilots is zero or negative.
        /// </summary>
        public List<PilotDef> GeneratePilots(int numPilots, int systemDifficulty, float roninChance, out List<PilotDef> roninList)
        {
            roninList = null;
            if (numPilots <= 0)
            {
                return null;
            }
            roninList = new List<PilotDef>();

            roninChance = Mathf.Clamp01(roninChance);
            List<PilotDef> generatedPilots = new List<PilotDef>();
            for (int i = 0; i < numPilots; i++)
            {
                // Per-slot roll against the clamped chance; e.g. 0.25 sends roughly a quarter of
                // the slots to the ronin branch.
                if (Sim.NetworkRandom.Float(0f, 1f) <= roninChance)
                {
                    PilotDef ronin = Sim.GetUnusedRonin();
                    if (ronin != null)
                    {
                        roninList.Add(ronin);
                    }
                    else
                    {
                        // With no unused ronin left, the chance drops below any roll so later
                        // slots skip ronin entirely, and i-- repeats this slot so it is filled by
                        // a generated pilot; the two lists together still hold numPilots entries.
                        roninChance = -1f;
                        i--;
                    }
                }
                else
                {
                    generatedPilots.Add(GenerateRandomPilot(systemDifficulty));
                }
            }
            return generatedPilots;
        }

        /// <summary>
        /// Only these four stat names count as skills; any other stat from a result set maps to
        /// NotSet and is ignored for skills.
        /// </summary>
        private SkillType SkillStringToType(string s)
        {
            switch (s)
            {
                case "Gunnery": return SkillType.Gunnery;
                case "Guts": return SkillType.Guts;
                case "Tactics": return SkillType.Tactics;
                case "Piloting": return SkillType.Piloting;
                default: return SkillType.NotSet;
            }
        }

        private PilotDef GenerateRandomPilot(int systemDifficulty)
        {
            // The existing note in GenerateRandomTech shows NetworkRandom.Int excludes its
            // maximum, so this adds 1..StartingAgeRange; e.g. minimum 18 and range 10 gives 19..28
            // before node durations are added.
            int age = Sim.Constants.Pilot.MinimumPilotAge + Sim.NetworkRandom.Int(1, Sim.Constants.Pilot.StartingAgeRange + 1);

			Gender gender;
			string firstName;
			string lastName;
			GetNameAndGender(out firstName, out lastName, out gender);

            String callsign = null;

            List<string> allCallsigns = pilotNameGenerator.GetAllCallsigns();
            List<string> activeCallsigns = new List<string>();
            // Splits the callsign list into names already in the discard pile and names still
            // unused.
            for (int i = allCallsigns.Count - 1; i >= 0; i--)
            {
                if (Sim.pilotGenCallsignDiscardPile.Contains(allCallsigns[i]))
				{
					activeCallsigns.Add(allCallsigns[i]);
					allCallsigns.RemoveAt(i);
				}
			}
            // Recycles the whole list once used names reach the ratio times the unused ones; e.g.
            // ratio 1 with 50 used and 50 unused resets. When every name is used, the unused count
            // is 0, so the test passes and the pool is never left empty.
            if (activeCallsigns.Count >= allCallsigns.Count * Sim.Constants.Story.DiscardPileToActiveRatio)
            {
                allCallsigns.AddRange(activeCallsigns);
                Sim.pilotGenCallsignDiscardPile.Clear();
            }
            Utilities.Shuffle<string>(allCallsigns);
            callsign = allCallsigns[0];

            LifepathNodeDef nodeToTraverse = GetStartingNode(systemDifficulty);
            List<LifepathNodeDef> traversedNodes = new List<LifepathNodeDef>();
            // Scratch pilot with every skill at 1, used only to accumulate skill levels and
            // abilities while the lifepath is walked.
            PilotDef newPilot = new PilotDef(new HumanDescriptionDef(), 1, 1, 1, 1, 1, 1, false, 1, "", new List<string>(), AIPersonality.Undefined, 0, 0, 0);
			ZENVORIA.Collections.TagSet pilotTags = new ZENVORIA.Collections.TagSet();
			List<EndingPair> lifepathEndings = new List<EndingPair>();
			List<SimGameEventResultSet> traversedResultSets = new List<SimGameEventResultSet>();
			StatCollection pilotStats = null;
            while (nodeToTraverse != null)
            {
                traversedNodes.Add(nodeToTraverse);
                age += nodeToTraverse.Duration;
                SimGameEventResultSet resultSet = Sim.GetResultSet(nodeToTraverse.ResultSets);

				// Tag and skill changes are applied in result order, so a later result can remove
				// a tag an earlier one added.
				foreach (SimGameEventResult sgr in resultSet.Results)
				{
					if (sgr.AddedTags != null)
					{
						pilotTags.AddRange(sgr.AddedTags);
					}
					if (sgr.RemovedTags != null)
					{
						pilotTags.RemoveRange(sgr.RemovedTags);
					}
					if (sgr.Stats != null)
					{
						for (int i = 0; i < sgr.Stats.Length; i++)
						{
							SimGameStat sgs = sgr.Stats[i];
							float sgsValue = sgs.ToSingle();
							SkillType skill = SkillStringToType(sgs.name);
							if (skill != SkillType.NotSet)
							{
								int cValue = Mathf.RoundToInt(sgsValue);
								int bValue = newPilot.GetBaseSkill(skill);
								newPilot.AddBaseSkill(skill, cValue);
								// Unlocks abilities for every level newly reached; e.g. base 3
								// plus 2 visits levels 4 and 5. A zero or negative gain adds no
								// abilities.
								for (int j = bValue + 1; j <= bValue + cValue; j++)
								{
									SetPilotAbilities(newPilot, sgs.name, j);
								}
							}
						}
					}
				}

				traversedResultSets.Add(resultSet);
                List<LifepathNodeEnding> endings = new List<LifepathNodeEnding>();
                // Stats are refreshed after each node so ending requirements see the skills gained
                // so far.
                pilotStats = newPilot.GetStats();
                for (int i = 0; i < nodeToTraverse.Endings.Length; i++)
                {
                    RequirementDef req = nodeToTraverse.Endings[i].Requirements;
                    // An ending with no requirements is always eligible. If none are eligible,
                    // nextNode stays null and the walk ends.
                    if (req == null || SimGameState.MeetsRequirements(req.RequirementTags, req.ExclusionTags, req.RequirementComparisons, pilotTags, pilotStats, null))
                    {
                        endings.Add(nodeToTraverse.Endings[i]);
                    }
                }
                LifepathNodeDef nextNode = null;
                if (endings.Count > 0)
                {
                    List<int> weights = new List<int>();
                    for (int i = 0; i < endings.Count; i++)
                    {
                        weights.Add(endings[i].Weight);
                    }
                    int endingIndex = SimGameState.GetWeightedResult(weights, Sim.NetworkRandom.Float(0f, 1f));
                    LifepathNodeEnding endingSelected = endings[endingIndex];
					EndingPair lifepathEnding = new EndingPair();
					lifepathEnding.ending = endingSelected;
                    ZENVORIA.Collections.TagSet nextNodeTags = endingSelected.NextNodeTags;
					// Older pilots stop sooner; e.g. age 30 with a modifier of 1 stops when the
					// 0..99 roll is below 30, about 30% of the time. A ForceNode node never stops
					// this way.
					float stopChance = age * Sim.Constants.Pilot.AgeEndingModifier;
					bool lifepathStops = false;
					if (Sim.NetworkRandom.Int(0,100) < stopChance && !nodeToTraverse.ForceNode)
					{
						lifepathStops = true;
					}
                    if (!endingSelected.EndNode && !lifepathStops)
                    {
                        List<LifepathNodeDef> possibleNextNodes = new List<LifepathNodeDef>();
                        for (int i = 0; i < lifepaths.Count; i++)
                        {
                            // Null NextNodeTags accepts every node; otherwise a candidate must
                            // carry all of them and also meet its own requirements against the
                            // current tags and stats.
                            if (nextNodeTags != null && !lifepaths[i].NodeTags.ContainsAll(nextNodeTags))
                            {
                                continue;
                            }
							RequirementDef req = lifepaths[i].Requirements;
							if (req != null)
							{
								ZENVORIA.Collections.TagSet requirementTags = req.RequirementTags;
								ZENVORIA.Collections.TagSet exclusionTags = req.ExclusionTags;
								List<ComparisonDef> requirementComparisons = req.RequirementComparisons;
								if (!SimGameState.MeetsRequirements(requirementTags, exclusionTags, requirementComparisons, pilotTags, pilotStats, null))
								{
									continue;
								}
							}
							possibleNextNodes.Add(lifepaths[i]);
                        }
                        if (possibleNextNodes.Count > 0)
                        {
                            // Candidates are picked uniformly, unlike endings, which are weighted.
                            nextNode = possibleNextNodes[Sim.NetworkRandom.Int(0, possibleNextNodes.Count)];
							lifepathEnding.nextNode = nextNode;
						}
                        else
                        {
                            // A dead end only logs; the pilot keeps what it gained so far.
                            Debug.LogWarning("Unable to find new node from ending: " + endingSelected.Description.Id + " | " + nodeToTraverse.Description.Id);
                        }
                    }
					lifepathEndings.Add(lifepathEnding);
				}
                nodeToTraverse = nextNode;
            }
			sb = new System.Text.StringBuilder();
			foreach (SimGameEventResultSet ers in traversedResultSets)
			{
				if (ers.Description.Name != "")
				{
					// Format arguments are swapped on purpose: the bold heading is the result
					// set's Name ({1}) and the body is its Details ({0}). Result sets with an
					// empty name add nothing to the biography.
					sb.Append(string.Format("<b>{1}:</b> {0}\n\n", ers.Description.Details, ers.Description.Name));
				}
			}

            string id = GenerateID();
            Gender modGender = gender;
            // A non-binary pilot gets a male or female voice and portrait by coin flip, while the
            // description keeps the original gender.
            if (modGender == Gender.NonBinary)
            {
                if (Sim.NetworkRandom.Float(0f, 1f) < 0.5)
                {
                    modGender = Gender.Male;
                }
                else
                {
                    modGender = Gender.Female;
                }
            }
            string voice = GenerateVoiceForGender(modGender);
            HumanDescriptionDef description = new HumanDescriptionDef(id, callsign, firstName, lastName, callsign, gender, FactionEnumeration.GetNoFactionValue(), age, sb.ToString(), "");

            pilotStats = newPilot.GetStats();
            // Charges XP as if every skill above 1 had been bought.
            int spentXP = GetSpentXPPilot(pilotStats);
            List<string> blackListedIDs = new List<string>();
            // Portraits already used by the commander or anyone on the roster are excluded, so a
            // recruit never shares a face with them.
            if (Sim.Commander != null && Sim.Commander.pilotDef.PortraitSettings != null)
            {
                blackListedIDs.Add(Sim.Commander.pilotDef.PortraitSettings.Description.Id);
            }
            foreach (Pilot p in Sim.PilotRoster)
            {
                if (p.pilotDef.PortraitSettings != null)
                {
                    blackListedIDs.Add(p.pilotDef.PortraitSettings.Description.Id);
                }
            }
            PilotDef adventurer = new PilotDef(
				description, 
				newPilot.BaseGunnery, 
				newPilot.BasePiloting, 
				newPilot.BaseGuts, 
				newPilot.BaseTactics, 
				0, 
				Sim.CombatConstants.PilotingConstants.DefaultMaxInjuries, 
				false, 
				0, 
				voice, 
				newPilot.abilityDefNames, 
				AIPersonality.Undefined, 
				0, 
				pilotTags, 
				spentXP, 
				0
			)
			{
				DataManager = Sim.DataManager,
				PortraitSettings = GetPortraitForGenderAndAge(modGender, age, blackListedIDs)
            };
            adventurer.ForceRefreshAbilityDefs();
            // The callsign enters the discard pile only here, after the pilot is built, so later
            // pilots in the same batch avoid it.
            Sim.pilotGenCallsignDiscardPile.Add(adventurer.Description.Callsign);
            return adventurer;
        }

        /// <summary>
        /// Uses the same discard-pile recycling as callsigns, keyed on voice names for the given
        /// gender, but nothing here adds the chosen voice to that pile.
        /// </summary>
        private string GenerateVoiceForGender(Gender gender)
        {
            List<string> allVoices = voiceList.GetAllOptionsForGender(gender);
            List<string> activeVoices = new List<string>();

            for (int i = allVoices.Count - 1; i >= 0; i--)
            {
                if (Sim.pilotGenVoiceDiscardPile.Contains(allVoices[i]))
                {
                    activeVoices.Add(allVoices[i]);
                    allVoices.RemoveAt(i);
                }

            }
            if (activeVoices.Count >= allVoices.Count * Sim.Constants.Story.DiscardPileToActiveRatio)
            {
                allVoices.AddRange(activeVoices);
                Sim.pilotGenVoiceDiscardPile.Clear();
            }
            Utilities.Shuffle<string>(allVoices);
            return allVoices[0];
        }

		/// <summary>
		/// Builds candidates from every PortraitSettings manifest entry minus the blacklist, then
		/// narrows them by gender and age. Non-binary accepts any gender.
		/// </summary>
		private PortraitSettings GetPortraitForGenderAndAge(Gender gender, int age, List<string> blackListedIDs)
        {
            List<PortraitSettings> allPortraits = new List<PortraitSettings>();
			List<VersionManifestEntry> pilotPortraitEntries = new List<VersionManifestEntry>(Sim.DataManager.ResourceLocator.AllEntriesOfResource(BattleTechResourceType.PortraitSettings));
            for (int i = 0; i < pilotPortraitEntries.Count; i++)
            {
                if (!blackListedIDs.Contains(pilotPortraitEntries[i].Id))
                {
                    allPortraits.Add(Sim.DataManager.PortraitSettings.Get(pilotPortraitEntries[i].Id));
                }
            }

            List<PortraitSettings> matchingPortraits = allPortraits.FindAll(x => (gender == Gender.NonBinary || x.Gender == gender) && x.MatchesAge(age));
            if (matchingPortraits != null && matchingPortraits.Count > 0)
            {
                // If nothing matches, a warning is logged and the unfiltered, non-blacklisted list
                // is used instead.
                allPortraits = matchingPortraits;
            }
            else
            {
                Debug.LogWarning(string.Format("Cannot find any portrait settings to match Gender {0} and Age {1}", gender, age));
            }

            List<PortraitSettings> activePortraits = new List<PortraitSettings>();
            for (int i = allPortraits.Count - 1; i >= 0; i--)
            {
                if (Sim.pilotGenPortraitDiscardPile.Contains(allPortraits[i].Description.Id))
                {
                    activePortraits.Add(allPortraits[i]);
                    allPortraits.RemoveAt(i);
                }

            }
            if (activePortraits.Count >= allPortraits.Count * Sim.Constants.Story.DiscardPileToActiveRatio)
            {
                allPortraits.AddRange(activePortraits);
                Sim.pilotGenPortraitDiscardPile.Clear();
            }
            // The pick uses UnityEngine.Random rather than the sim's NetworkRandom, and its
            // exclusive integer maximum covers indices 0..Count-1.
            PortraitSettings newPilotPortraits = allPortraits[UnityEngine.Random.Range(0, allPortraits.Count)];
            Sim.pilotGenPortraitDiscardPile.Add(newPilotPortraits.Description.Id);
            return newPilotPortraits; ;
        }

        /// <summary>
        /// Sums the XP cost of all four skills.
        /// </summary>
        private int GetSpentXPPilot(StatCollection stats)
        {
            return this.GetSpentXPPilot(stats.GetValue<int>("Gunnery")) +
                this.GetSpentXPPilot(stats.GetValue<int>("Piloting")) +
                this.GetSpentXPPilot(stats.GetValue<int>("Guts")) +
                this.GetSpentXPPilot(stats.GetValue<int>("Tactics"));
        }

        /// <summary>
        /// Adds the cost of each level from baseLevel down to 2; e.g. level 4 costs
        /// GetLevelCost(4)+(3)+(2). Level 1 or lower costs 0.
        /// </summary>
        private int GetSpentXPPilot(int baseLevel)
        {
            int spentXP = 0;
            for (int i = baseLevel; i > 1; i--)
            {
                spentXP += Sim.GetLevelCost(i);
            }
            return spentXP;
        }

        private LifepathNodeDef GetStartingNode(int systemDifficulty)
        {
            List<LifepathNodeDef> nodePool;
            // Advanced chance grows linearly with difficulty; e.g. base 0.1 and step 0.05 at
            // difficulty 4 gives 0.3.
            if (Sim.Constants.Pilot.AdvancedPilotBaseChance + (systemDifficulty * Sim.Constants.Pilot.AdvancedPilotDifficultyStep) > Sim.NetworkRandom.Float(0f, 1f))
            {
                nodePool = advanceStartingPaths;
            }
            else
            {
                nodePool = startingPaths;
            }
            return nodePool[Sim.NetworkRandom.Int(0, nodePool.Count)];
        }

        /// <summary>
        /// Returns null for zero or negative counts, otherwise numTechs independent techs.
        /// </summary>
        public List<TechDef> GenerateTech(int numTechs, int systemDifficulty)
        {
            if (numTechs <= 0)
            {
                return null;
            }

            List<TechDef> generatedTechs = new List<TechDef>();
            for (int i = 0; i < numTechs; i++)
            {
                generatedTechs.Add(GenerateRandomTech(systemDifficulty));
            }
            return generatedTechs;
        }

        private void SetPilotAbilities(PilotDef pilot, string type, int value)
        {
            // Converts the 1-based skill level to a 0-based index into the ability tree, so level
            // 1 reads index 0. Unknown skill types and levels past the tree add nothing.
            value--;
            if (value < 0)
            {
                return;
            }
            if (!Sim.AbilityTree.ContainsKey(type))
            {
                return;
            }
            if (Sim.AbilityTree[type].Count <= value)
            {
                return;
            }

            List<AbilityDef> stuff = Sim.AbilityTree[type][value];
            // DataManager and refreshed ability defs are needed before CanPilotTakeAbility so
            // eligibility sees abilities already granted at earlier levels.
            pilot.DataManager = Sim.DataManager;
            pilot.ForceRefreshAbilityDefs();
            for (int i = 0; i < stuff.Count; i++)
            {
                if (Sim.CanPilotTakeAbility(pilot, stuff[i], false))
                {
                    pilot.abilityDefNames.Add(stuff[i].Description.Id);
                }
            }

            pilot.ForceRefreshAbilityDefs();
        }

        private TechDef GenerateRandomTech(int systemDifficulty)
        {
			Gender gender;
			string firstName;
			string lastName;
			GetNameAndGender(out firstName, out lastName, out gender);
			string id = GenerateID();

            // The tech's faction is drawn uniformly from factions that gain reputation.
            var randomTechs = FactionEnumeration.FactionList.FindAll((faction) => { return faction.DoesGainReputation; });
            int randIndex = Utilities.GetRandomIndex(randomTechs);
            FactionValue techFaction = randomTechs[randIndex];

            HumanDescriptionDef description = new HumanDescriptionDef(id, lastName, firstName, lastName, null, gender, techFaction, 20, "Tech", "");

            int difficultyFudgeAmount = 0;
            PilotConstantsDef Constants = Sim.Constants.Pilot;
            // Sums DifficultySkillFudge draws of -1, 0 or +1, so the offset stays within plus or
            // minus that count; e.g. difficulty 5 with draws +1, +1, 0 gives 7 before clamping to
            // SkillFloor..SkillCap.
            for (int i = 0; i < Constants.DifficultySkillFudge; ++i)
            {
                int fudgeIndex = Sim.NetworkRandom.Int(-1, 2); // -1, 0, 1
                difficultyFudgeAmount += fudgeIndex;
            }

            int difficulty = Mathf.Clamp(systemDifficulty + difficultyFudgeAmount, Constants.SkillFloor, Constants.SkillCap);
            return new TechDef(description, difficulty);
        }

        private string GenerateID()
        {
            // IDs are "PilotGen_" followed by the sim's next unique ID.
            return string.Format("{0}{1}", "PilotGen_", Sim.GenerateSimGameUID());
        }

        private void Report()
        {
            // Writes the last pilot's biography to Pilots.txt under StreamingAssets.
            System.IO.File.WriteAllText(Application.streamingAssetsPath + "/Pilots.txt", sb.ToString());
        }
    }
}
