/*
 * Turns event and contract JSON files into readable text reports for debugging. OnEnable fills two
 * dropdowns from the source data folders, then builds three copies of the simulation's context.
 * Each copy gets the same fake star system and five fake pilots of one gender. Exporting an event
 * renders it once per context, so pronoun and name interpolation can be compared across genders.
 * Exporting a contract renders it against the first context and the faction map that
 * RefreshContractsDropDown fills. Every export writes a .txt report, and a single-item export also
 * logs it to the Unity console.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using BattleTech;
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.UI;
using BattleTech.UI.Tooltips;
using BattleTech.UI.TMProWrapper;
using BattleTech.StringInterpolation;
using DG.Tweening;
using Harmony;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
	public class SGDebugReportsPanel : MonoBehaviour
	{
		/// <summary>
		/// These paths are relative to the process working directory. Directory.GetFiles returns
		/// entries prefixed with exactly this string, and the contract dropdown relies on that when
		/// it cuts the prefix back off.
		/// </summary>
		public static readonly string EVENT_PATH = "Assets\\StreamingAssetsSource\\data\\events\\";
		public static readonly string EVENT_REPORT_PATH = "Reports\\Events\\";
		public static readonly string CONTRACT_PATH = "Assets\\StreamingAssetsSource\\data\\contracts\\";
		public static readonly string CONTRACT_REPORT_PATH = "Reports\\Contracts\\";

		public Dropdown drpEvents;
		public Dropdown drpContracts;

		/// <summary>
		/// SetupContexts replaces these initial empty contexts. Until it has run, exports
		/// interpolate against contexts that hold no pilots or star system.
		/// </summary>
		private SimGameContext allBoysContext = new SimGameContext();
		private SimGameContext allGirlsContext = new SimGameContext();
		private SimGameContext allNeutersContext = new SimGameContext();


		/// <summary>
		/// The dropdowns are filled before the contexts. RefreshContractsDropDown also fills
		/// factionDict, which contract export needs. SetupContexts needs
		/// UnityGameInstance.BattleTechGame.Simulation to exist when the panel is enabled.
		/// </summary>
		void OnEnable() 
		{
			RefreshEventsDropdown();
			RefreshContractsDropDown();
			SetupContexts();
		}

		/// <summary>
		/// Each context starts as a copy of the live simulation context. Only the target star
		/// system and the five pilot roles are overridden here, so any other context objects still
		/// come from the running game.
		/// </summary>
		public void SetupContexts()
		{
			allBoysContext = new SimGameContext(UnityGameInstance.BattleTechGame.Simulation.Context);
			allGirlsContext = new SimGameContext(UnityGameInstance.BattleTechGame.Simulation.Context);
			allNeutersContext = new SimGameContext(UnityGameInstance.BattleTechGame.Simulation.Context);

			// Make home star system for the mechwarriors
			StarSystemDef starSystemDef = new StarSystemDef(
					new DescriptionDef("PlanetEcks", "Planet Ecks", "This is the famed Planet Ecks. Not to be confused with Planet Why", string.Empty, 0, 0, false, string.Empty, string.Empty, string.Empty),
					default(FakeVector3), new TagSet(), true, 2, "Davion",
					new List<string>() { "Davion" },
					new List<string>() { "Liao" },
					new List<StarSystemDef.SystemInfluenceDef>(), new List<RequirementDef>()
			);
			// One StarSystem instance is shared as TargetStarSystem by all three contexts. Only
			// the pilots differ between them.
			StarSystem starSystem = new StarSystem(starSystemDef, UnityGameInstance.BattleTechGame.Simulation);

			allBoysContext.SetObject(GameContextObjectTagEnum.TargetStarSystem, starSystem);
			// Commander
			Pilot commanderM = BuildPilot(allBoysContext, GameContextObjectTagEnum.Commander,   "EllavioTestM0", "Chris", "The Man", "Ellavio", Gender.Male);
			// MechWarrior 
			Pilot targetM = BuildPilot(allBoysContext, GameContextObjectTagEnum.TargetMechWarrior, "EllavioTestM1", "John", "Shooter", "Buck", Gender.Male);
			// MechWarrior 2
			Pilot secondM = BuildPilot(allBoysContext, GameContextObjectTagEnum.SecondaryMechWarrior, "EllavioTestM2", "Jim", "Number Two", "Stag", Gender.Male);
			// MechWarrior #3; KIA
			Pilot deadM = BuildPilot(allBoysContext, GameContextObjectTagEnum.DeadMechWarrior, "EllavioTestM3", "Justin", "Dead Meat", "McDeaderton", Gender.Male);
			// MechWarrior #4
			Pilot tertiaryM = BuildPilot(allBoysContext, GameContextObjectTagEnum.TertiaryMechWarrior, "EllavioTestM4", "Jake", "Lucky", "Randomstein", Gender.Male);

			allGirlsContext.SetObject(GameContextObjectTagEnum.TargetStarSystem, starSystem);
			// Commander
			Pilot commanderF = BuildPilot(allGirlsContext, GameContextObjectTagEnum.Commander,   "EllavioTestF0", "Christina", "The WO-Man", "Eckette", Gender.Female);
			// MechWarrior 
			Pilot targetF = BuildPilot(allGirlsContext, GameContextObjectTagEnum.TargetMechWarrior, "EllavioTestF1", "Jane", "Target", "Doe", Gender.Female);
			// MechWarrior 2
			Pilot secondF = BuildPilot(allGirlsContext, GameContextObjectTagEnum.SecondaryMechWarrior, "EllavioTestF2", "Jill", "Secondary", "Fawn", Gender.Female);
			// MechWarrior #3; KIA
			Pilot deadF = BuildPilot(allGirlsContext, GameContextObjectTagEnum.DeadMechWarrior, "EllavioTestF3", "Justine", "", "Fatalle", Gender.Female);
			// MechWarrior #4
			Pilot tertiaryF = BuildPilot(allGirlsContext, GameContextObjectTagEnum.TertiaryMechWarrior, "EllavioTestF4", "Jake", "Lucky", "Randomstein", Gender.Female);

			allNeutersContext.SetObject(GameContextObjectTagEnum.TargetStarSystem, starSystem);
			// Commander
			Pilot commanderN = BuildPilot(allNeutersContext, GameContextObjectTagEnum.Commander,   "EllavioTestN0", "Pat", "The Man", "Ellavio", Gender.NonBinary);
			// MechWarrior 
			Pilot targetN = BuildPilot(allNeutersContext, GameContextObjectTagEnum.TargetMechWarrior, "EllavioTestN1", "Adrian", "Bullet", "Calibre", Gender.NonBinary);
			// MechWarrior 2
			Pilot secondN = BuildPilot(allNeutersContext, GameContextObjectTagEnum.SecondaryMechWarrior, "EllavioTestN2", "Taylor", "Beta", "Walst", Gender.NonBinary);
			// MechWarrior #3; KIA
			Pilot deadN = BuildPilot(allNeutersContext, GameContextObjectTagEnum.DeadMechWarrior, "EllavioTestN3", "Jamie", "Turbo", "McFasty", Gender.NonBinary);
			// MechWarrior #4
			Pilot tertiaryN = BuildPilot(allNeutersContext, GameContextObjectTagEnum.TertiaryMechWarrior, "EllavioTestN4", "Max", "Overdrive", "Probability", Gender.NonBinary);
		}

		/// <summary>
		/// Builds a pilot with fixed stats: Davion faction, age 27, no portrait, aggressive AI
		/// personality. Id is used as both description id and pilot GUID. The pilot is registered
		/// in the context under the given role tag, and the variable name says commander even when
		/// the role is not.
		/// </summary>
		private static Pilot BuildPilot(SimGameContext simGameContext, GameContextObjectTagEnum objectType, string id, string firstName, string callsign, string lastName, Gender gender)
		{
			FactionValue faction = FactionEnumeration.GetFactionByName("Davion");

			Pilot commanderPilot = new Pilot(new PilotDef(new HumanDescriptionDef(
					id, id, firstName, lastName, callsign, gender, faction, 27, "Some Details about this mechwarrior.", string.Empty),
					2, 2, 2, 2, 0, 3, false, 100, string.Empty,
					new List<string>(), AIPersonality.Aggressive, 100, new TagSet(), 0, 0
			), id, false);
			// Setting the same role twice on one context keeps only the later pilot. Each role is
			// set once per context.
			simGameContext.SetObject(objectType, commanderPilot);
			return commanderPilot;
		}

		/// <summary>
		/// Maps fixed string keys to faction ids for SetupTestContract. It is rebuilt, with freshly
		/// shuffled factions, on every contract dropdown refresh.
		/// </summary>
		private Dictionary<string, int> factionDict = new Dictionary<string, int>();

		/// <summary>
		/// Index 0 is a "[Select One]" placeholder. Every later option is a file name without
		/// ".json", which ExportEvent appends again to find the file.
		/// </summary>
		public void RefreshEventsDropdown() 
		{
			drpEvents.ClearOptions();

			// gather json files from from events folder
			string[] eventDirectoryfiles = Directory.GetFiles(EVENT_PATH, "*.json", SearchOption.TopDirectoryOnly);
			List<Dropdown.OptionData> options = new List<Dropdown.OptionData>();
			options.Add(new Dropdown.OptionData("[Select One]"));
			foreach (string file in eventDirectoryfiles)
			{
				options.Add(new Dropdown.OptionData(Path.GetFileNameWithoutExtension(file)));
			}
			drpEvents.AddOptions(options);
		}

		/// <summary>
		/// Exports whatever option is selected. Picking the placeholder yields no matching file, so
		/// ExportEvent returns without writing anything.
		/// </summary>
		public void ExportThisEvent()
		{
			int val = drpEvents.value;
			string key = drpEvents.options[val].text;
			ExportEvent(key, true);
		}

		/// <summary>
		/// Returns silently when the JSON file is missing. Otherwise it writes one report holding
		/// three sections, one per gender context, each headed by its title.
		/// </summary>
		public void ExportEvent(string eventId, bool logToConsole)
		{
			string eventPath = Path.Combine(EVENT_PATH, eventId + ".json");
			if (!File.Exists(eventPath))
			{
				return;
			}

			string eventJson = File.ReadAllText(eventPath);
			string eventReport = string.Empty;

			eventReport += ExportEvent(eventJson, allBoysContext, "ALL BOYS");
			eventReport += ExportEvent(eventJson, allGirlsContext, "ALL GIRLS");
			eventReport += ExportEvent(eventJson, allNeutersContext, "ALL NEUTERS");

			// File.WriteAllText overwrites any older report but does not create folders.
			// Reports\Events must already exist under the working directory, or the write throws.
			string reportPath = Path.Combine(EVENT_REPORT_PATH, eventId + ".txt");

			// Optionally log to console
			if (logToConsole)
			{
				UnityEngine.Debug.Log(eventReport);
			}

			// Write out report file
			File.WriteAllText(reportPath, eventReport);
		}

		/// <summary>
		/// Parses into a fresh SimGameEventDef on every call, so interpolating for one context
		/// never leaks into the next call's output. With a null context the tokens are left
		/// uninterpolated, and with an empty title no header or trailing blank lines are added.
		/// </summary>
		public string ExportEvent(string fileJson, SimGameContext simGameContext = null, string title = "")
		{
			SimGameEventDef eventDef = new SimGameEventDef();
			eventDef.FromJSON(fileJson);
			if (simGameContext != null)
			{
				eventDef.InlineInterpolate(simGameContext);
			}
			StringBuilder stringBuilder = new StringBuilder();
			if (!string.IsNullOrEmpty(title))
			{
				stringBuilder.AppendLine(string.Format("----------------------- {0} -----------------------", title));
			}

			eventDef.ToEditorSummaryString(stringBuilder, 0);
			// ToEditorSummaryString emits RTF-style control words. "\line " becomes a real
			// newline, and bold and underline on/off markers are dropped so the plain-text report
			// stays readable.
			stringBuilder.Replace("\\line ", "\n");
			stringBuilder.Replace("\\b ", "");
			stringBuilder.Replace("\\b0 ", "");
			stringBuilder.Replace("\\ul ", "");
			stringBuilder.Replace("\\ul0 ", "");
			// The two blank lines separate the per-gender sections that the caller concatenates.
			if (!string.IsNullOrEmpty(title))
			{
				stringBuilder.AppendLine();
				stringBuilder.AppendLine();
			}

			return stringBuilder.ToString();
		}

		/// <summary>
		/// Loops over every option, the placeholder included, which is skipped because no such file
		/// exists. Console logging is off here, so a bulk run only writes files.
		/// </summary>
		public void ExportAllEvents()
		{
			foreach (Dropdown.OptionData option in drpEvents.options)
			{
				ExportEvent(option.text, false);
			}
		}

		/// <summary>
		/// Same dropdown scheme as events, plus a rebuild of factionDict with a newly shuffled
		/// faction list. Contract reports can therefore name different factions after each refresh.
		/// </summary>
		public void RefreshContractsDropDown() 
		{
			drpContracts.ClearOptions();

			// gather json files from contracts folder
			string[] eventDirectoryfiles = Directory.GetFiles(CONTRACT_PATH, "*.json", SearchOption.TopDirectoryOnly);
			List<Dropdown.OptionData> options = new List<Dropdown.OptionData>();
			options.Add(new Dropdown.OptionData("[Select One]"));
			foreach (string file in eventDirectoryfiles)
			{
				// Example: "Assets\StreamingAssetsSource\data\contracts\Foo.json" gives "Foo".
				// Replace removes every ".json" occurrence, not only the extension.
				string contractId = file.Replace(".json", "").Replace(CONTRACT_PATH, "");
				options.Add(new Dropdown.OptionData(contractId));
			}
			drpContracts.AddOptions(options);

			// Indexes 0 to 7 are read below, so ProceduralContractFactionList needs at least eight
			// entries or this throws.
			List<FactionValue> randomFactionList = FactionEnumeration.ProceduralContractFactionList.ToList();
			Utilities.Shuffle(randomFactionList);
			factionDict.Clear();
			// The first two keys always map to the two players' merc unit factions. The remaining
			// eight get distinct shuffled procedural factions.
			factionDict["bf40fd39-ccf9-47c4-94a6-061809681140"] = FactionEnumeration.GetPlayer1sMercUnitFactionValue().ID;
			factionDict["757173dd-b4e1-4bb5-9bee-d78e623cc867"] = FactionEnumeration.GetPlayer2sMercUnitFactionValue().ID;
			factionDict["ecc8d4f2-74b4-465d-adf6-84445e5dfc230"] = randomFactionList[0].ID;
			factionDict["be77cadd-e245-4240-a93e-b99cc98902a5"] = randomFactionList[1].ID;
			factionDict["31151ed6-cfc2-467e-98c4-9ae5bea784cf"] = randomFactionList[2].ID;
			factionDict["9ed02e70-beff-4131-952e-49d366e2f7cc"] = randomFactionList[3].ID;
			factionDict["ec3652ee-2f77-4a96-a9ee-55309fbf3d8d"] = randomFactionList[4].ID;
			factionDict["61612bb3-abf9-4586-952a-0559fa9dcd75"] = randomFactionList[5].ID;
			factionDict["3c9f3a20-ab03-4bcb-8ab6-b1ef0442bbf0"] = randomFactionList[6].ID;
			factionDict["70af7e7f-39a8-4e81-87c2-bd01dcb01b5e"] = randomFactionList[7].ID;
		}

		public void ExportThisContract()
		{
			int val = drpContracts.value;
			string key = drpContracts.options[val].text;
			ExportContract(key, true);
		}

		/// <summary>
		/// Like ExportEvent but with a single rendering. The report title is the contract id.
		/// </summary>
		public void ExportContract(string contractId, bool logToConsole)
		{
			string contractPath = Path.Combine(CONTRACT_PATH, contractId + ".json");
			if (!File.Exists(contractPath))
			{
				return;
			}

			string eventJson = File.ReadAllText(contractPath);
			string contractReport = string.Empty;

			contractReport += ExportContract(eventJson, contractId);

			// Any backslash in the id becomes an underscore, so the report is written directly
			// inside Reports\Contracts rather than a subfolder.
			string safeContractId = contractId.Replace(@"\", "_");
			string reportPath = Path.Combine(CONTRACT_REPORT_PATH, safeContractId + ".txt");

			// Optionally log to console
			if (logToConsole)
			{
				UnityEngine.Debug.Log(contractReport);
			}

			// Write out report file
			File.WriteAllText(reportPath, contractReport);
		}

		/// <summary>
		/// FullRehydrate runs right after parsing, before the override is used. A throwaway
		/// Contract is built with allBoysContext, so contract text always interpolates with the
		/// male pilot set. SetupTestContract then applies factionDict before ToMadLibReport writes
		/// the summary.
		/// </summary>
		public string ExportContract(string fileJson, string title = "")
		{
			ContractOverride contractOverride = new ContractOverride();
			contractOverride.FromJSON(fileJson);
			contractOverride.FullRehydrate();

			StringBuilder stringBuilder = new StringBuilder();
			if (!string.IsNullOrEmpty(title))
			{
				stringBuilder.AppendLine(string.Format("----------------------- {0} -----------------------", title));
			}

			Contract contract = new Contract(string.Empty, string.Empty, string.Empty, contractOverride.ContractTypeValue, UnityGameInstance.BattleTechGame, contractOverride, allBoysContext, false, -1, 0, null);
			contractOverride.SetupTestContract(0, contract, UnityGameInstance.BattleTechGame.DataManager, factionDict);
			contractOverride.ToMadLibReport(stringBuilder, 0);
			if (!string.IsNullOrEmpty(title))
			{
				stringBuilder.AppendLine();
				stringBuilder.AppendLine();
			}
			stringBuilder.Replace("\\line ", "\n");
			stringBuilder.Replace("\\b ", "");
			stringBuilder.Replace("\\b0 ", "");
			stringBuilder.Replace("\\ul ", "");
			stringBuilder.Replace("\\ul0 ", "");
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Includes the placeholder option, which is skipped because it has no file. Nothing is
		/// logged to the console.
		/// </summary>
		public void ExportAllContracts()
		{
			foreach (Dropdown.OptionData option in drpContracts.options)
			{
				ExportContract(option.text, false);
			}
		}

		/// <summary>
		/// Destroys the whole panel GameObject at once. Re-opening needs a new instance, whose
		/// OnEnable rebuilds dropdowns and contexts.
		/// </summary>
		public void Close()
		{
			DestroyImmediate(this.gameObject);
		}
	}
}
