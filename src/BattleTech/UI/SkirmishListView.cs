/*
 * Drives the skirmish lance screen: it loads every MechDef, PilotDef and LanceDef in one
 * DataManager load request, keeps the ones whose tags match, and lets the player fill a player
 * lance and an opposition lance whose summed mech costs are checked against the menu's battle
 * value. Each loaded mech becomes a row in a sorted detail list. Accepted lances are grouped by
 * CBill cap once loading ends, and the dropdowns and slot swaps rebuild the slot lists and cost
 * totals. Init must run first and sets Ready when loading completes. SetSkirmishMenu must be
 * called before SelectInitialLances, UpdateBattleValues or CanPlay do anything useful. OnPooled
 * hands every spawned slot and row back to the pool.
 */
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using ZENVORIA.Data;
using ZENVORIA.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI {
	/// <summary>
	/// Names the prefab this module is built from.
	/// </summary>
	[UIModule.PrefabNameAttr("uixPrfPanl_SK_ListsView")]
	public class SkirmishListView : UIModule, IDetailSelectable {
		[Header("--- General Layers ---")]
		[SerializeField]
		public UnityEvent OnSelectionUpdate;

		[Header("--- Mech Selection ---")]
		[SerializeField]
		GameObject mechSelectionImageRoot;
		[SerializeField]
		RectTransform mechSelectionParent;
		[SerializeField]
		RectTransform chosenMechParent;

		[Header("--- Player Lance ---")]
		[SerializeField]
		RectTransform playerLanceParent;
		[SerializeField]
		LocalizableText playerLanceTitle;
		[SerializeField]
		Dropdown playerLanceDropdown;
		[SerializeField]
		Image playerLanceDropdownArrow;
		[SerializeField]
		HBSDOTweenButton savePlayerLanceBtn;
		[SerializeField]
		LocalizableText playerLanceValue;
		[SerializeField]
		LocalizableText playerLanceValueMax;
		[SerializeField]
		Text playerCurLanceTxt;

		/// <summary>
		/// Holds a lance display name, the key into lanceNameRefDict, not a LanceDef id.
		/// </summary>
		private string curPlayerLance;
		private bool curPlayerLanceCustom = false;
		/// <summary>
		/// Sum of Description.Cost over the player's filled slots, compared against the menu's
		/// BattleValue.
		/// </summary>
		private int playerLanceBV = 0;

		[Header("--- Opposition Lance ---")]
		[SerializeField]
		RectTransform opForLanceParent;
		[SerializeField]
		GameObject opForParent;
		[SerializeField]
		LocalizableText opForLanceTitle;
		[SerializeField]
		Dropdown opForLanceDropdown;
		[SerializeField]
		Image opForLanceDropdownArrow;
		[SerializeField]
		HBSDOTweenButton saveOpForLanceBtn;
		[SerializeField]
		LocalizableText opForLanceValue;
		[SerializeField]
		LocalizableText opForLanceValueMax;
		[SerializeField]
		Text opForCurLanceTxt;

		private string curOpForLance;
		private bool curOpForLanceCustom = false;
		private int opForLanceBV = 0;

		[Header("--- Opposition Status ---")]
		[SerializeField]
		GameObject opForStatusParent;
		[SerializeField]
		LocalizableText opForStatusText;
		[SerializeField]
		GameObject opForWaitSpinner;

		//cache
		private SkirmishMechEntry choseMechEntry = null;
		private List<SkirmishMechEntry> playerMechs = new List<SkirmishMechEntry>();
		private List<SkirmishMechEntry> opForMechs = new List<SkirmishMechEntry>();

		/// <summary>
		/// Both properties expose the live slot lists, not copies.
		/// </summary>
		public List<SkirmishMechEntry> PlayerLance { get { return playerMechs; } }
		public List<SkirmishMechEntry> OppositionLance { get { return opForMechs; } }

		private SkirmishMechEntry curMechSelected = null;
		private DataManager dm;

		private SkirmishMenu skirmishMenu;

		/// <summary>
		/// Keyed by MechDef id and filled as each def arrives; Dictionary.Add throws if the same id
		/// is delivered twice.
		/// </summary>
		Dictionary<string, MechDef> mechList = new Dictionary<string, MechDef>();
		/// <summary>
		/// LoadLance gives slot N the Nth accepted pilot, so pilot order decides who flies which
		/// slot.
		/// </summary>
		List<PilotDef> pilotList = new List<PilotDef>();
		/// <summary>
		/// Ids of lances carrying both required tags and exactly four units.
		/// </summary>
		List<string> lanceList = new List<string>();
		/// <summary>
		/// Maps a CBill cap to the display names of lances allowed under it; key 0 holds a single
		/// placeholder.
		/// </summary>
		Dictionary<int, List<string>> lanceGroupList = new Dictionary<int, List<string>>();
		/// <summary>
		/// When two lances share a display name, the first id seen is kept.
		/// </summary>
		Dictionary<string, string> lanceNameRefDict = new Dictionary<string, string>();
		/// <summary>
		/// Group for the menu's current battle value; dropdown indices are read as indices into
		/// this list.
		/// </summary>
		private List<string> currentLanceList;

		//constants and collections
		const string MECH_ENTRY = "uixPrfPanl_SK_MechSlot";
		const string DETAIL_ENTRY = "uixPrfPanl_SK_MechSlotDetails";
		const string betaValue = "private-beta";
		const string lanceBetaValue = "lance_release_ksbeta";
		const string unitBetaValue = "unit_release_ksbeta";
		const string pilotBetaValue = "pilot_release_ksbeta";
		const string skirmishValue = "skirmish-bracket";
		const string lanceSkirmishValue = "lance_bracket_skirmish";
		const string unitSkirmishValue = "unit_bracket_skirmish";
		const string pilotSkirmishValue = "pilot_bracket_skirmish";
		const string testMechTag = "test";
		/// <summary>
		/// Largest total armor seen so far, pushed to every detail row through SetMaxArmor.
		/// </summary>
		float maxArmor;

		List<SkirmishMenuDetailsEntry> detailEntryList = new List<SkirmishMenuDetailsEntry>();

		public bool Ready { get; protected set; }
		public UnityEvent<bool> ReadyStatusChange { get; private set; }

		public override void Init() {
			ReadyStatusChange = new UnityReadyEvent();
			OnSelectionUpdate = new UnityEvent();
			Ready = false;
			base.Init();
			// Both save buttons start hidden.
			savePlayerLanceBtn.gameObject.SetActive(false);
			saveOpForLanceBtn.gameObject.SetActive(false);
			SetState(UIState.Enabled);
			mechSelectionImageRoot.SetActive(false);

			dm = UnityGameInstance.Instance.Game.DataManager;
			// Spawns the preview slot once; OnPooled returns it, so each reuse of this module
			// needs Init again.
			var choseMechGO = dm.PooledInstantiate(MECH_ENTRY, BattleTechResourceType.UIModulePrefabs,
				null, null, chosenMechParent);
			choseMechGO.transform.SetParent(chosenMechParent);
			choseMechGO.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;

			choseMechEntry = choseMechGO.GetComponent<SkirmishMechEntry>();

			// The per-def delegates run for each asset, and OnAllLancesLoaded runs once all three
			// type requests have finished.
			LoadRequest loadRequest = dm.CreateLoadRequest(OnAllLancesLoaded);
			loadRequest.AddAllOfTypeLoadRequest<MechDef>(BattleTechResourceType.MechDef, MechDefLoaded);

			loadRequest.AddAllOfTypeLoadRequest<PilotDef>(BattleTechResourceType.PilotDef, delegate (string id, PilotDef def) {
				// A pilot is kept only if it has an icon and one of its tags equals pilotBetaValue
				// exactly.
				if (!string.IsNullOrEmpty(def.Description.Icon)) {
					bool pilotAccept = false;
					foreach (var pilotTag in def.PilotTags) {
						if (string.Compare(pilotBetaValue, pilotTag) == 0) {
							pilotAccept = true;
						}
					}

					if (pilotAccept) {
						pilotList.Add(def);
					}
				}
			});

			loadRequest.AddAllOfTypeLoadRequest<LanceDef>(BattleTechResourceType.LanceDef, delegate (string id, LanceDef def) {
				bool lanceAccept = false;
				bool lanceBracketSkirmish = false;
				foreach (var lanceTag in def.LanceTags) {
					if (string.Compare(lanceBetaValue, lanceTag) == 0) {
						lanceAccept = true;
					} else if (string.Compare(lanceSkirmishValue, lanceTag) == 0) {
						lanceBracketSkirmish = true;
					}
				}

				// Example: a lance with the beta tag but no skirmish tag, or with only three
				// units, is dropped.
				if (lanceAccept && lanceBracketSkirmish && def.LanceUnits.Length == 4) {
					lanceList.Add(id);
				}
			});

			loadRequest.ProcessRequests();
		}

		/// <summary>
		/// Runs once per loaded MechDef, so the detail list grows and is re-sorted one mech at a
		/// time.
		/// </summary>
		private void MechDefLoaded(string id, MechDef mdef) {
			mechList.Add(id, mdef);

			//create entry in detail list
			var detailGo = dm.PooledInstantiate(DETAIL_ENTRY, BattleTechResourceType.UIModulePrefabs,
				null, null, mechSelectionParent);
			var detailEntry = detailGo.GetComponent<SkirmishMenuDetailsEntry>();
			float mechArmor = GetMechArmor(mdef);
			if (mechArmor > maxArmor) {
				maxArmor = mechArmor;
			}

			//Sorting
			var listIndex = 0;
			for (listIndex = 0; listIndex < detailEntryList.Count; listIndex++) {
				if (mdef.Description.Cost > detailEntryList[listIndex].Def.Description.Cost ||
				(string.Compare(mdef.Description.Name, detailEntryList[listIndex].Def.Description.Name) < 0)) {
					break;
				}
			}

			//Hide test mechs
			for (var tagIndex = 0; tagIndex < mdef.MechTags.Count; tagIndex++) {
				if (mdef.MechTags[tagIndex].ToLowerInvariant() == testMechTag) {
					detailGo.SetActive(false);
					break;
				}
			}

			detailEntryList.Insert(listIndex, detailEntry);

			// Init happens after insertion, so the row is already counted in detailEntryList.
			detailEntry.Init(mdef, this, false, mechArmor);

			// Sibling order is reapplied every time so the hierarchy follows the sorted list, and
			// max armor is pushed to all rows because a later mech can raise it.
			for (int entryIndex = 0; entryIndex < detailEntryList.Count; entryIndex++) {
				detailEntryList[entryIndex].transform.SetAsLastSibling();
				detailEntryList[entryIndex].SetMaxArmor(maxArmor);
			}

			detailGo.transform.SetParent(mechSelectionParent);
		}

		/// <summary>
		/// Returns all spawned objects to the pool. lanceGroupList is rebuilt by
		/// PopulateLanceLists, while lanceNameRefDict keeps its entries and only gains names not
		/// yet present.
		/// </summary>
		public override void OnPooled() {
			base.OnPooled();
			Ready = false;
			curPlayerLanceCustom = false;
			curOpForLanceCustom = false;
			curPlayerLance = null;
			curOpForLance = null;
			skirmishMenu = null;
			lanceList.Clear();
			mechList.Clear();
			pilotList.Clear();

			for (int playerMechIndex = 0; playerMechIndex < opForMechs.Count; playerMechIndex++) {
				opForMechs[playerMechIndex].transform.SetParent(null);
				dm.PoolGameObject(MECH_ENTRY, opForMechs[playerMechIndex].gameObject);
			}
			opForMechs.Clear();

			for (int playerMechIndex = 0; playerMechIndex < playerMechs.Count; playerMechIndex++) {
				playerMechs[playerMechIndex].transform.SetParent(null);
				dm.PoolGameObject(MECH_ENTRY, playerMechs[playerMechIndex].gameObject);
			}
			playerMechs.Clear();

			choseMechEntry.transform.SetParent(null);
			dm.PoolGameObject(MECH_ENTRY, choseMechEntry.gameObject);

			for (int entryIndex = 0; entryIndex < detailEntryList.Count; entryIndex++) {
				detailEntryList[entryIndex].transform.SetParent(null);
				dm.PoolGameObject(DETAIL_ENTRY, detailEntryList[entryIndex].gameObject);
			}
			detailEntryList.Clear();
		}

		public void SetSkirmishMenu(SkirmishMenu menu) {
			skirmishMenu = menu;
		}

		/// <summary>
		/// Adds front and rear assigned armor over all eight locations.
		/// </summary>
		public static float GetMechArmor(MechDef def) {
			return 0f + def.Head.AssignedArmor + def.Head.AssignedRearArmor
				+ def.LeftArm.AssignedArmor + def.LeftArm.AssignedRearArmor
				+ def.RightArm.AssignedArmor + def.RightArm.AssignedRearArmor
				+ def.LeftLeg.AssignedArmor + def.LeftLeg.AssignedRearArmor
				+ def.RightLeg.AssignedArmor + def.RightLeg.AssignedRearArmor
				+ def.CenterTorso.AssignedArmor + def.CenterTorso.AssignedRearArmor
				+ def.LeftTorso.AssignedArmor + def.LeftTorso.AssignedRearArmor
				+ def.RightTorso.AssignedArmor + def.RightTorso.AssignedRearArmor;
		}

		/// <summary>
		/// An empty or unknown id logs an error and leaves the current slots untouched.
		/// </summary>
		void LoadLanceByID(string id, bool playerLance = true) {
			if (string.IsNullOrEmpty(id) || !dm.LanceDefs.Exists(id)) {
				Debug.LogError("Failure: " + id);
				return;
			}
			var def = dm.LanceDefs.Get(id);

			LoadLance(def, playerLance);
		}

		/// <summary>
		/// Adds the cost of each unit found in mechList; unknown units count as 0, and an unknown
		/// lance returns 0.
		/// </summary>
		int GetLanceBattleValueByID(string id) {
			int runningValue = 0;

			if (string.IsNullOrEmpty(id) || !dm.LanceDefs.Exists(id)) {
				return 0;
			}
			var def = dm.LanceDefs.Get(id);

			for (int unitIndex = 0; unitIndex < def.LanceUnits.Length; unitIndex++) {
				var unitId = def.LanceUnits[unitIndex].unitId;
				if (mechList.ContainsKey(unitId)) {
					runningValue = runningValue + (mechList[unitId].Description.Cost);
				}
			}

			return runningValue;
		}

		/// <summary>
		/// Returns the slot objects to the pool but leaves the list itself filled, so callers Clear
		/// it right after.
		/// </summary>
		void ClearLance(bool playerLance = true) {
			List<SkirmishMechEntry> list;
			if (playerLance) {
				list = playerMechs;
			} else {
				list = opForMechs;
			}
			for (int mechIndex = 0; mechIndex < list.Count; mechIndex++) {
				list[mechIndex].transform.SetParent(null);
				dm.PoolGameObject(MECH_ENTRY, list[mechIndex].gameObject);
			}
		}

		/// <summary>
		/// Loading a preset lance always clears that side's custom flag.
		/// </summary>
		void LoadLance(LanceDef def, bool playerLance = true) {
			RectTransform parent;
			List<SkirmishMechEntry> list;
			if (playerLance) {
				parent = playerLanceParent;
				list = playerMechs;
				curPlayerLanceCustom = false;
			} else {
				parent = opForLanceParent;
				list = opForMechs;
				curOpForLanceCustom = false;
			}

			ClearLance(playerLance);
			list.Clear();
			int runningCost = 0;

			// One slot per lance unit. A unit with no MechDef logs an error and still adds an
			// uninitialized slot, whose cost is not counted.
			for (int unitIndex = 0; unitIndex < def.LanceUnits.Length; unitIndex++) {
				var entryGO = dm.PooledInstantiate(MECH_ENTRY, BattleTechResourceType.UIModulePrefabs,
					null, null, parent);

				entryGO.transform.SetParent(parent);
				// Resets scale after reparenting.
				entryGO.transform.localScale = Vector2.one;

				var entry = entryGO.GetComponent<SkirmishMechEntry>();
				var id = def.LanceUnits[unitIndex].unitId;
				if (mechList.ContainsKey(id)) {
					entry.Init(mechList[id], pilotList[unitIndex], this, SkirmishMechEntry.EntryStatus.Filled);
					entry.isPlayer = playerLance;
					runningCost = runningCost + mechList[id].Description.Cost;
				} else {
					Debug.LogError("No Mech Def for Entry: " + id);
				}

				list.Add(entry);
			}
			// The total is stored before the labels are refreshed, so UpdateBattleValues reads the
			// new value.
			if (playerLance) {
				playerLanceBV = runningCost;
			} else {
				opForLanceBV = runningCost;
			}
			UpdateBattleValues();
		}

		/// <summary>
		/// Fills four opposition slots marked Unavailable with no mech, using the first four
		/// pilots, and zeroes the opposition cost.
		/// </summary>
		void LoadUnavaibleOpForLance() {
			ClearLance(false);
			opForMechs.Clear();

			for (int unitIndex = 0; unitIndex < 4; unitIndex++) {
				var entryGO = dm.PooledInstantiate(MECH_ENTRY, BattleTechResourceType.UIModulePrefabs,
					null, null, opForLanceParent);

				entryGO.transform.SetParent(opForLanceParent);
				entryGO.transform.localScale = Vector2.one;

				var entry = entryGO.GetComponent<SkirmishMechEntry>();
				entry.Init(null, pilotList[unitIndex], this, SkirmishMechEntry.EntryStatus.Unavailable);

				opForMechs.Add(entry);
			}
			opForLanceBV = 0;
			UpdateBattleValues();
		}

		/// <summary>
		/// Recomputes both totals from the slots, counting only entries that report IsValid; used
		/// after a single slot changes.
		/// </summary>
		private void UpdateLanceValues() {
			playerLanceBV = 0;
			opForLanceBV = 0;

			for (int unitIndex = 0; unitIndex < playerMechs.Count; unitIndex++) {
				if (playerMechs[unitIndex].IsValid()) {
					playerLanceBV = playerLanceBV + playerMechs[unitIndex].curMechDef.Description.Cost;
				}
			}

			for (int unitIndex = 0; unitIndex < opForMechs.Count; unitIndex++) {
				if (opForMechs[unitIndex].IsValid()) {
					opForLanceBV = opForLanceBV + opForMechs[unitIndex].curMechDef.Description.Cost;
				}
			}
		}

		//Tracking ready
		private void OnAllLancesLoaded(LoadRequest loadRequest) {
			PopulateLanceLists();
			playerLanceDropdown.onValueChanged.AddListener(OnPlayerLanceDropdown);
			opForLanceDropdown.onValueChanged.AddListener(OnOpForLanceDropdown);
			Ready = true;
		}

		/// <summary>
		/// BattleValue must already be a key of lanceGroupList, since the indexer here runs before
		/// any check.
		/// </summary>
		public void SelectInitialLances() {
			var battleValue = skirmishMenu.BattleValue;
			currentLanceList = lanceGroupList[battleValue];
			SelectInitialPlayerLance();
			SelectInitialOpForLance();
		}

		void SelectInitialPlayerLance() {
			var battleValue = skirmishMenu.BattleValue;
			if (!lanceGroupList.ContainsKey(battleValue)) {
				return;
			}

			// -1 means pick at random, int.MaxValue means custom (it falls past the list length),
			// and any other value is the kept lance's index.
			var selectedLanceIndex = -1;
			if (curPlayerLanceCustom) {
				selectedLanceIndex = int.MaxValue;
			} else if (currentLanceList.Contains(curPlayerLance)) {
				selectedLanceIndex = currentLanceList.IndexOf(curPlayerLance);
			}

			// A kept or custom lance that now costs too much is dropped. Example: a 20M lance
			// under a 15M cap resets the index to -1.
			if (selectedLanceIndex >= 0 && playerLanceBV > battleValue) {
				selectedLanceIndex = -1;
			}

			playerLanceDropdown.ClearOptions();
			playerLanceDropdown.AddOptions(currentLanceList);

			if (selectedLanceIndex < 0) {
				var randomIndex = UnityEngine.Random.Range(0, currentLanceList.Count);
				playerLanceDropdown.value = randomIndex;
				curPlayerLance = currentLanceList[randomIndex];
				// The dropdown shows display names, so the name is mapped back to a LanceDef id
				// before loading.
				LoadLanceByID(lanceNameRefDict[curPlayerLance]);
				playerLanceDropdown.RefreshShownValue();
			} else if (selectedLanceIndex < currentLanceList.Count) {
				playerLanceDropdown.value = selectedLanceIndex;
				playerLanceDropdown.RefreshShownValue();
			} else {
				playerLanceDropdown.RefreshShownValue();
				playerCurLanceTxt.text = "Custom";
			}
		}

		void SelectInitialOpForLance() {
			var battleValue = skirmishMenu.BattleValue;
			// A non-skirmish match uses key 0, whose only option is the placeholder.
			var isSkirmish = (skirmishMenu != null) && skirmishMenu.IsSkirmish;
			if (!isSkirmish) {
				battleValue = 0;
			}
			if (!lanceGroupList.ContainsKey(battleValue)) {
				return;
			}

			var selectedLanceIndex = -1;
			// Outside skirmish the index stays -1, so the random branch always runs and fills
			// unavailable slots.
			if (isSkirmish) {
				if (curOpForLanceCustom) {
					selectedLanceIndex = int.MaxValue;
				} else if (currentLanceList.Contains(curOpForLance)) {
					selectedLanceIndex = currentLanceList.IndexOf(curOpForLance);
				}
			}

			if (selectedLanceIndex >= 0) {
				// A kept opposition lance also needs a positive cap.
				if (opForLanceBV > battleValue || battleValue <= 0) {
					selectedLanceIndex = -1;
				}
			}

			opForLanceDropdown.ClearOptions();
			opForLanceDropdown.AddOptions(lanceGroupList[battleValue]);
			var randomIndex = UnityEngine.Random.Range(0, currentLanceList.Count);

			// This branch returns early and enables the dropdown only in skirmish; the later
			// branches always re-enable it.
			if (selectedLanceIndex < 0) {
				curOpForLance = currentLanceList[randomIndex];
				opForLanceDropdown.value = randomIndex;
				opForLanceDropdown.enabled = isSkirmish;
				opForLanceDropdown.captionText.color = isSkirmish ? SkirmishMenu.ACTIVE_COLOR : SkirmishMenu.UNAVAILABLE_RED;
				opForLanceDropdownArrow.color = isSkirmish ? SkirmishMenu.ACTIVE_ARROW_COLOR : SkirmishMenu.INACTIVE_COLOR;
				if (isSkirmish) {
					LoadLanceByID(lanceNameRefDict[curOpForLance], false);
				} else {
					LoadUnavaibleOpForLance();
				}
				opForLanceDropdown.RefreshShownValue();
				return;
			} else if (selectedLanceIndex < currentLanceList.Count) {
				opForLanceDropdown.value = selectedLanceIndex;
				opForLanceDropdown.RefreshShownValue();
			} else {
				opForLanceDropdown.RefreshShownValue();
				opForCurLanceTxt.text = "Custom";
			}
			opForLanceDropdown.enabled = true;
			opForLanceDropdown.captionText.color = isSkirmish ? SkirmishMenu.ACTIVE_COLOR : SkirmishMenu.UNAVAILABLE_RED;
			opForLanceDropdownArrow.color = isSkirmish ? SkirmishMenu.ACTIVE_ARROW_COLOR : SkirmishMenu.INACTIVE_COLOR;
		}

		/// <summary>
		/// Resolves accepted ids to defs, records name-to-id mappings, then builds one name group
		/// per default lance size definition.
		/// </summary>
		void PopulateLanceLists() {
			List<LanceDef> allLances = new List<LanceDef>();
			lanceGroupList.Clear();
			//get detailed refs to lances
			for (int lanceIndex = 0; lanceIndex < lanceList.Count; lanceIndex++) {
				if (dm.LanceDefs.Exists(lanceList[lanceIndex])) {
					var lanceRef = dm.LanceDefs.Get(lanceList[lanceIndex]);
					allLances.Add(lanceRef);
					if (!lanceNameRefDict.ContainsKey(lanceRef.Description.Name)) {
						lanceNameRefDict.Add(lanceRef.Description.Name, lanceList[lanceIndex]);
					}
				}
			}

			//make the lance groups up to the max battle value for easy switching
			for (int defIndex = 0; defIndex < MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions.Count; defIndex++) {
				// A lance joins a group if any of its tags matches a tag returned for that
				// definition's MaxCBills.
				var cbTags = MechValidationRules.GetTagsForCBillValue(MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions[defIndex].MaxCBills);
				var validLances = allLances.FindAll(x => x.LanceTags.ContainsAny(cbTags));
				var names = new List<string>();
				for (int i = 0; i < validLances.Count; i++) {
					names.Add(validLances[i].Description.Name);
				}
				lanceGroupList.Add(MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions[defIndex].MaxCBills, names);
			}
			// Key 0 is read by SelectInitialOpForLance when the match is not a skirmish.
			var rndList = new List<string>();
			rndList.Add("Determined by Map");
			lanceGroupList.Add(0, rndList);
		}

		/// <summary>
		/// val indexes currentLanceList, which must match the options shown in the dropdown.
		/// </summary>
		void OnPlayerLanceDropdown(int val) {
			LoadLanceByID(lanceNameRefDict[currentLanceList[val]]);
			if (OnSelectionUpdate != null) {
				OnSelectionUpdate.Invoke();
			}
		}

		/// <summary>
		/// Unlike the player dropdown, this one raises no selection event.
		/// </summary>
		void OnOpForLanceDropdown(int val) {
			LoadLanceByID(lanceNameRefDict[currentLanceList[val]], false);
		}

		/// <summary>
		/// Does nothing until SetSkirmishMenu has run. A total shows red when it is over the cap or
		/// when no slot on that side is valid.
		/// </summary>
		public void UpdateBattleValues() {
			if (skirmishMenu == null) {
				return;
			}
			bool playerVisible = false;
			bool enemyVisible = false;
			for (int i = 0; i < playerMechs.Count; i++) {
				if (playerMechs[i].IsValid()) {
					playerVisible = true;
				}
			}
			for (int i = 0; i < opForMechs.Count; i++) {
				if (opForMechs[i].IsValid()) {
					enemyVisible = true;
				}
			}

			var battleValue = skirmishMenu.BattleValue;

			// The two scaling commas divide by one million, so 12500000 shows as "12.50M".
			playerLanceValue.SetText("{0:0,,.00}M", playerLanceBV);

			if (playerLanceBV <= battleValue && playerVisible) {
				playerLanceValue.color = SkirmishMenu.ACTIVE_COLOR;
			} else {
				playerLanceValue.color = SkirmishMenu.UNAVAILABLE_RED;
			}

			playerLanceValueMax.SetText("{0:0,,.00}M", battleValue);
			if (skirmishMenu.IsSkirmish) {
				opForLanceValue.SetText("{0:0,,.00}M", opForLanceBV);
				if (opForLanceBV <= battleValue && enemyVisible) {
					opForLanceValue.color = SkirmishMenu.ACTIVE_COLOR;
				} else {
					opForLanceValue.color = SkirmishMenu.UNAVAILABLE_RED;
				}
				// Copies the already formatted cap text from the player side.
				opForLanceValueMax.SetText(playerLanceValueMax.text);
			} else {
				// Outside skirmish the opposition cost is hidden behind "???" and no cap is shown.
				opForLanceValue.color = SkirmishMenu.ACTIVE_COLOR;
				opForLanceValue.SetText("???");
				opForLanceValueMax.SetText("");
			}
		}

		/// <summary>
		/// Needs the menu to be set and at least one valid player slot; in skirmish also a valid
		/// opposition slot and an opposition total within the cap.
		/// </summary>
		public bool CanPlay() {
			if (skirmishMenu == null) return false;
			var battleValue = skirmishMenu.BattleValue;
			if (playerMechs.Count < 1) {
				return false;
			}

			bool hasValid = false;
			for (int i = 0; i < playerMechs.Count; i++) {
				if (playerMechs[i].IsValid()) {
					hasValid = true;
					break;
				}
			}
			if (!hasValid) {
				return false;
			}

			if (skirmishMenu.IsSkirmish) {
				if (opForMechs.Count < 1) {
					return false;
				}

				hasValid = false;
				for (int i = 0; i < opForMechs.Count; i++) {
					if (opForMechs[i].IsValid()) {
						hasValid = true;
						break;
					}
				}
				if (!hasValid) {
					return false;
				}

				if (opForLanceBV > battleValue) { 
					return false; 
				}
			}
			// Equal to the cap passes: a 15M lance under a 15M cap can play.
			return playerLanceBV <= battleValue;
		}

		/// <summary>
		/// Called after a slot changes; it recomputes totals, refreshes labels and asks the menu to
		/// re-check whether play is allowed.
		/// </summary>
		public void OnEntryUpdate() {
			UpdateLanceValues();
			UpdateBattleValues();
			if (skirmishMenu != null) {
				skirmishMenu.UpdatePlayable();
			}
		}

		public void OnCloseMechSelection() {
			SetState(UIState.Enabled);
			mechSelectionImageRoot.SetActive(false);
			curMechSelected = null;
		}

		public void HideOppositionLance(bool hide) {
			opForParent.SetActive(!hide);
			opForStatusParent.SetActive(hide);
		}

		/// <summary>
		/// Clicking the preview slot closes the picker. Any other slot is copied into the preview,
		/// the module is disabled, the picker is shown, and the slot is remembered for
		/// OnDetailSelected.
		/// </summary>
		public void OnEntrySelected(SkirmishMechEntry entry) {
			if (entry == choseMechEntry) {
				OnCloseMechSelection();
				return;
			}
			choseMechEntry.Init(entry.curMechDef, entry.curPilotDef, this, SkirmishMechEntry.EntryStatus.Filled);
			SetState(UIState.Disabled);
			mechSelectionImageRoot.SetActive(true);
			curMechSelected = entry;
		}

		/// <summary>
		/// Relies on curMechSelected set by OnEntrySelected. Picking the same mech id keeps the
		/// lance's preset status; any other mech marks that side as Custom. The slot keeps its
		/// pilot.
		/// </summary>
		public void OnDetailSelected(SkirmishMenuDetailsEntry entry) {
			//Hide details
			SetState(UIState.Enabled);
			mechSelectionImageRoot.SetActive(false);
			if (entry.Def.Description.Id != curMechSelected.curMechDef.Description.Id) {
				if (curMechSelected.isPlayer) {
					curPlayerLanceCustom = true;
					playerCurLanceTxt.text = "Custom";
				} else {
					curOpForLanceCustom = true;
					opForCurLanceTxt.text = "Custom";
				}
			}
			curMechSelected.Init(entry.Def, curMechSelected.curPilotDef, this, SkirmishMechEntry.EntryStatus.Filled);
			curMechSelected = null;
			UpdateLanceValues();
			OnEntryUpdate();
		}

		/// <summary>
		/// isLoading only toggles the spinner; the status text is always replaced.
		/// </summary>
		public void UpdateMultiplayerStatus(string newStatus, bool isLoading = true) {
			opForStatusText.SetText(newStatus);
			if (isLoading) {
				opForWaitSpinner.SetActive(true);
			} else {
				opForWaitSpinner.SetActive(false);
			}
		}
	}
}
