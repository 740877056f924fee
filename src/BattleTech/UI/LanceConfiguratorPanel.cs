/*
 * Runs a lance-building screen where the player drags mechs and pilots from two inventory lists
 * into a fixed array of loadout slots, then validates and confirms the result. SetData resets
 * state and configures each slot with its tonnage limits. It fills the mech list at once but fills
 * the pilot roster asynchronously, and only that roster callback marks the panel initialized, sets
 * a Sim or Skirmish selection state and loads any override or previous lance. Every add, remove,
 * grab and drop is refused until then, and again once confirmation sets Selection_Complete.
 * ValidateLance gathers budget, slot and tonnage errors into one text for the header. Confirming
 * runs validation, a mech-warning popup and a difficulty popup before calling the confirm
 * callback, possibly after an audio event finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Assetbundles;
using BattleTech.Data;
using BattleTech.StringInterpolation;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using ZENVORIA.Collections;
using Harmony;
using Localize;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Text = Localize.Text;

namespace BattleTech.UI
{
	/// <summary>
	/// The panel is the drop target for its own area and the parent drop target for both list
	/// widgets and every loadout slot, which receive it in SetData.
	/// </summary>
	[UIModule.PrefabNameAttr("uixPrfScrn_LC_LanceConfig-Screen")]
	public class LanceConfiguratorPanel : UIModule, IMechLabDropTarget, IDropHandler
	{
		/// <summary>
		/// Returns a placeholder LanceDef with four default units, built once at construction;
		/// nothing in this class assigns it again.
		/// </summary>
		public LanceDef CustomLance
		{
			get
			{
				return this.customLance;
			}
		}

		public MechLabDropTargetType dropTargetType
		{
			get
			{
				return MechLabDropTargetType.LanceConfigurator;
			}
		}

		/// <summary>
		/// The item currently being dragged, or null when no drag is in progress.
		/// </summary>
		public IMechLabDraggableItem DragItem
		{
			get
			{
				return this.dragItem;
			}
		}

		/// <summary>
		/// The panel is the top of its drop-target chain, so it returns itself.
		/// </summary>
		public IMechLabDropTarget ParentDropTarget
		{
			get
			{
				return this;
			}
		}

		/// <summary>
		/// Read through the game instance singleton on every access rather than cached.
		/// </summary>
		public DataManager dataManager
		{
			get
			{
				return LazySingletonBehavior<UnityGameInstance>.Instance.Game.DataManager;
			}
		}

		/// <summary>
		/// Found the first time it is read by searching upward from confirmBtnText, then cached in
		/// _confirmButton; confirmBtnText must be assigned first.
		/// </summary>
		private ZENVORIAButton confirmButton
		{
			get
			{
				if (this._confirmButton == null)
				{
					this._confirmButton = this.confirmBtnText.GetComponentInParent<ZENVORIAButton>();
				}
				return this._confirmButton;
			}
		}

		/// <summary>
		/// Formats currentLanceValue, which is only current after the last ValidateLance call.
		/// </summary>
		public Text currentLanceValueText
		{
			get
			{
				return UIHelpers.GetMoneyString(this.currentLanceValue);
			}
		}

		public Text maxLanceValueText
		{
			get
			{
				return UIHelpers.GetMoneyString(this.maxLanceValue);
			}
		}

		private int MaxLanceNameChars
		{
			get
			{
				return this.headerWidget.MaxLanceNameChars;
			}
		}

		/// <summary>
		/// Starts a new configuration session. It must run before any drag handling, because
		/// initialized and the active selection state are set only in the roster callback below.
		/// The sim argument decides sim or skirmish mode throughout the panel.
		/// </summary>
		public void SetData(SimGameState sim, Contract contract, string playerGUID, List<MechDef> mechs, List<Pilot> pilots, bool allowUnevenLances, bool allowDuplicateMechs, int maxValue, int maxUnits, bool showStock, LanceConfiguration overrideLance, LanceConfiguration lastLance, string overrideLanceName, UnityAction confirmCB = null, UnityAction cancelCB = null)
		{
			this.modified = false;
			this.playerGUID = playerGUID;
			this.sim = sim;
			this.activeContract = contract;
			// Selection_Loading sorts below Selection_Complete, so every drag handler refuses
			// input until the roster callback sets an active state.
			this.selectionState = LanceConfiguratorPanel.LanceSelectionState.Selection_Loading;
			// Tonnage limits are copied only when the contract has an Override; otherwise the
			// arrays keep the values they already hold, which are -1 on a fresh panel.
			if (this.activeContract != null && this.activeContract.Override != null)
			{
				this.lanceMinTonnage = contract.Override.lanceMinTonnage;
				this.lanceMaxTonnage = contract.Override.lanceMaxTonnage;
				// CopyTo writes into the four-element slot arrays and throws if an override array
				// holds more than four entries.
				contract.Override.mechMinTonnages.CopyTo(this.slotMinTonnages, 0);
				contract.Override.mechMaxTonnages.CopyTo(this.slotMaxTonnages, 0);
			}
			this.availableMechs = mechs;
			this.availablePilots = pilots;
			this.maxUnits = maxUnits;
			this.maxLanceValue = maxValue;
			this.allowDuplicateMechs = allowDuplicateMechs;
			this.allowUnevenLances = allowUnevenLances;
			this.showStock = showStock;
			this.oldLanceName = overrideLanceName;
			// The button reads "Deploy" when a sim state is given and "Save" in skirmish.
			this.confirmBtnText.SetText((sim != null) ? "Deploy" : "Save", new object[0]);
			this.confirmCB = confirmCB;
			this.cancelCB = cancelCB;
			this.currentLanceValue = 0;
			this.lanceValid = false;
			// A drag left over from an earlier session goes back to the data manager's pool under
			// the prefab name that matches its item type, before the reference is dropped.
			if (this.dragItem != null)
			{
				this.dataManager.PoolGameObject((this.dragItem.ItemType == MechLabDraggableItemType.Mech) ? "uixPrfPanl_LC_MechSlot" : "uixPrfPanl_SIM_mechWarriorSlot-Element", this.dragItem.GameObject);
			}
			this.dragItem = null;
			this.originalDragEventItem = null;
			// A slot is disabled when its index is at or above maxUnits or its max tonnage is
			// exactly 0. For example, with maxUnits 3, slot 3 is disabled, while a max of -1
			// leaves a slot open. Indexing the tonnage arrays needs loadoutSlots to have at most
			// four entries.
			for(int i = 0; i < this.loadoutSlots.Length; i++)
			{
                this.loadoutSlots[i].SetData(this, sim, this.dataManager, true, i >= maxUnits || slotMaxTonnages[i] == 0, slotMinTonnages[i], slotMaxTonnages[i]);
			}
			this.mechListWidget.ClearInventory();
			this.mechListWidget.SetData(this, this.dataManager, "uixPrfPanl_LC_MechSlot", this.IsSimGame, !this.IsSimGame, MechLabDraggableItemType.Mech);
			this.mechListWidget.InitInventory(this.availableMechs, true);
			// A mech counts as stock only when showStock is on and it lacks the "unit_custom" tag;
			// stock mechs get a gold frame and the stock icon, and all others get the disabled
			// color.
			foreach (LanceLoadoutMechItem lanceLoadoutMechItem in this.mechListWidget.inventory)
			{
				bool isStock = showStock && !lanceLoadoutMechItem.MechDef.MechTags.Contains("unit_custom");
				lanceLoadoutMechItem.mechElement.SetFrameColor(isStock ? UIColor.Gold : UIColor.Disabled, true);
				lanceLoadoutMechItem.mechElement.ShowStockIcon(isStock);
			}
			// The load notification stays visible until the asynchronous roster fill reaches its
			// callback.
			this.mechwarriorLoadNotification.SetActive(true);
			this.pilotListWidget.Clear();
			this.pilotListWidget.parentDropTarget = this;
			// Runs after the roster is built, so pilot lookups by id inside the lance loaders can
			// find their slots. The override lance is applied before the last lance, and the
			// last-lance pass skips slots whose lock state is Full.
			this.pilotListWidget.PopulateRosterAsync(this.availablePilots, null, delegate()
			{
				this.mechwarriorLoadNotification.SetActive(false);
				this.pilotListWidget.SetButtonStateForSlots(ButtonState.Enabled, false);
				this.pilotListWidget.allowRemovingItems = true;
				this.headerWidget.SetData(contract);
				this.mechInfoWidget.SetData(this.sim, null, this.dataManager, null, true, false);
				this.contractDetailsWidget.gameObject.SetActive(false);
				this.initialized = true;
				this.selectionState = ((this.Sim != null) ? LanceConfiguratorPanel.LanceSelectionState.Selection_Sim : LanceConfiguratorPanel.LanceSelectionState.Selection_Skirmish);
				if (overrideLance != null)
				{
					this.LoadOverrideLance(overrideLance);
				}
				if (lastLance != null)
				{
					this.LoadLanceConfiguration(lastLance);
				}
				// Loading a lance is not a user edit, so modified is reset before validation
				// refreshes the header and initiative.
				this.modified = false;
				this.ValidateLance();
				this.mechInfoWidget.SetData(this.sim, null, this.dataManager, null, true, false);
			}, false);
			this.mechInfoWidget.SetData(this.sim, null, this.dataManager, null, true, false);
			// In the sim this needs contract and its Override to be non-null. For a flashpoint
			// contract whose override disables cancelling, the check passes when no mech can be
			// fielded or no pilot can pilot, and also when the mech list is empty. The flashpoint
			// then completes as failed, and its callback clears the active flashpoint and cancels
			// the lance configuration.
			if (this.IsSimGame && contract.Override.disableCancelButton && contract.IsFlashpointContract && mechs.TrueForAll((MechDef m) => !MechValidationRules.ValidateMechCanBeFielded(this.Sim, m) || pilots.TrueForAll((Pilot p) => !p.CanPilot)))
			{
				this.Sim.CompleteFlashpoint(sim.ActiveFlashpoint, FlashpointEndType.Failed, null, null, delegate
				{
					sim.ClearActiveFlashpoint();
					sim.CancelStoryOrConsecutiveLanceConfiguration();
				});
			}
		}

		
		/// <summary>
		/// Places the override units by slot index, counting empty slots, so unit i always lands in
		/// slot i. Each slot is filled through SetLockedData with its flag set to true.
		/// </summary>
		private void LoadOverrideLance(LanceConfiguration lance)
		{
			this.mechwarriorLoadNotification.SetActive(true);
			this.mechwarriorLoadNotification.SetActive(false);
			SpawnableUnit[] lanceUnitsIncludeEmptySlots = lance.GetLanceUnitsIncludeEmptySlots("");
            for (int i = 0; i < lanceUnitsIncludeEmptySlots.Length; i++)
			{
				SpawnableUnit unit = lanceUnitsIncludeEmptySlots[i];
				// An UNDEFINED unitType marks an empty slot. Units beyond the number of slots are
				// ignored.
				if (unit.unitType != UnitType.UNDEFINED && i < this.loadoutSlots.Length)
				{
                    LanceLoadoutSlot loadoutSlot = this.loadoutSlots[i];

					// Looks up the mech by the unit's GUID, then by its unit id in the inventory,
					// and as a last resort creates a new lance item from the unit's def.
					IMechLabDraggableItem mech = null;
                    if (lanceUnitsIncludeEmptySlots[i].Unit != null)
                    {
                        mech = mechListWidget.GetMechDefByGUID(lanceUnitsIncludeEmptySlots[i].Unit.GUID);
                    }
                    if (mech == null)
                    {
                        mech = mechListWidget.GetInventoryItem(lanceUnitsIncludeEmptySlots[i].UnitId);
                    }
                    if (mech == null && unit.Unit != null)
					{
						mech = mechListWidget.CreateLanceItem(unit.Unit);
					}
					IMechLabDraggableItem pilot = this.pilotListWidget.GetPilot(unit.PilotId);
					// A pilot missing from the roster list is built from the unit's pilot data,
					// added to the list widget and then fetched again by PilotId.
					if (pilot == null && unit.Pilot != null)
					{
                        Pilot tempPilot = new Pilot(unit.Pilot, $"Override_{unit.PilotId}", false);
                        this.pilotListWidget.AddPilot(tempPilot, null, false);
                        pilot = this.pilotListWidget.GetPilot(unit.PilotId);

                        // Any roster pilot with the same description id is then removed from the
                        // list widget.
                        Pilot rosterPilot = this.availablePilots.Find((Pilot x) => x.Description.Id == unit.PilotId);
                        if (rosterPilot != null) this.pilotListWidget.RemovePilot(rosterPilot);
                    }
					loadoutSlot.SetLockedData(mech, pilot, true);
				}
			}
		}


		/// <summary>
		/// Restores a previously used lance into the slots that are not fully locked, and takes the
		/// header name from oldLanceName through Strings.T.
		/// </summary>
		private void LoadLanceConfiguration(LanceConfiguration lance)
		{
			this.headerWidget.LanceName = Strings.T(this.oldLanceName);
			SpawnableUnit[] lanceUnits = lance.GetLanceUnits("");
			int unitIndex = 0;
			for (int i = 0; i < this.loadoutSlots.Length; i++)
			{
				LanceLoadoutSlot loadoutSlot = this.loadoutSlots[i];
				// unitIndex walks the saved units and advances only when a slot takes one. Units skip
				// fully locked slots. For example, with slot 0 Full, unit 0 goes into slot 1.
				if (unitIndex < lanceUnits.Length)
				{
					SpawnableUnit spawnableUnit;
					if (loadoutSlot.curLockState != LanceLoadoutSlot.LockState.Full)
					{
						spawnableUnit = lanceUnits[unitIndex];
						IMechLabDraggableItem mechItem = null;
                        // mechItem stays null when the slot's mech is locked. Otherwise the mech
                        // is found by GUID, then by unit id, and is dropped if MechValidationRules
                        // says it cannot be fielded in the current sim.
                        if (!loadoutSlot.isMechLocked)
                        {
                            if (spawnableUnit.Unit != null)
                            {
                                mechItem = mechListWidget.GetMechDefByGUID(spawnableUnit.Unit.GUID);
                            }
                            if (mechItem == null)
                            {
                                mechItem = mechListWidget.GetInventoryItem(spawnableUnit.UnitId);
                            }
                            if (mechItem != null && !MechValidationRules.ValidateMechCanBeFielded(this.Sim, mechItem.MechDef))
                            {
                                mechItem = null;
                            }
                        }
                        IMechLabDraggableItem pilotItem = null;
                        // pilotItem stays null when the slot's pilot is locked. A found pilot who
                        // cannot pilot is discarded; otherwise the matching roster pilot is
                        // removed from the list widget.
                        if (!loadoutSlot.isPilotLocked)
                        {
                            pilotItem = this.pilotListWidget.GetPilot(spawnableUnit.PilotId);

                            if (pilotItem != null)
                            {
                                // This cast expects the pilot list to return SGBarracksRosterSlot
                                // items.
                                if (!(pilotItem as SGBarracksRosterSlot).Pilot.CanPilot)
                                {
                                    pilotItem = null;
                                }
                                else this.pilotListWidget.RemovePilot(this.availablePilots.Find((Pilot x) => x.Description.Id == spawnableUnit.PilotId));
                            }

			            }
						// The flag is false here, unlike the override load, which passes true.
						loadoutSlot.SetLockedData(mechItem, pilotItem, false);
						unitIndex++;
					}
				}
			}
		}
		
		/// <summary>
		/// Rebuilds the roster asynchronously, then fills slots by index from a saved LanceDef.
		/// Units beyond the slot count are ignored, and each unit's pilot is removed from the
		/// roster list once placed.
		/// </summary>
		public void LoadLanceDef(LanceDef lance)
		{
			this.mechwarriorLoadNotification.SetActive(true);
			this.pilotListWidget.Clear();
			this.pilotListWidget.PopulateRosterAsync(this.availablePilots, null, delegate()
			{
				this.mechwarriorLoadNotification.SetActive(false);
				this.headerWidget.LanceName = lance.Description.Name;
				// oldLanceName takes the header's name after it is set, so a later
				// LoadLanceConfiguration shows the same name.
				this.oldLanceName = this.headerWidget.LanceName;
				// currentLanceId records which saved lance is being edited.
				this.currentLanceId = lance.Description.Id;
				for (int i = 0; i < lance.LanceUnits.Length; i++)
				{
					if (i < this.loadoutSlots.Length)
					{
						IMechLabDraggableItem mech = this.mechListWidget.GetInventoryItem(lance.LanceUnits[i].unitId);
						IMechLabDraggableItem pilot = this.pilotListWidget.GetPilot(lance.LanceUnits[i].pilotId);
						this.loadoutSlots[i].SetLockedData(mech, pilot, false);
						this.pilotListWidget.RemovePilot(this.availablePilots.Find((Pilot x) => x.Description.Id == lance.LanceUnits[i].pilotId));

					}
				}
			}, false);
		}
		
		/// <summary>
		/// Recomputes currentLanceValue and lanceValid over the first maxUnits slots and rebuilds
		/// lanceErrorText. The return value also needs the tonnage check, while lanceValid holds
		/// only the budget and slot checks. Example: maxUnits 4, budget 10,000,000 and mechs
		/// costing 9,000,000 in two complete slots plus a mech-only slot gives a budget pass but
		/// fails with the "require both" message.
		/// </summary>
		public bool ValidateLance()
		{
			this.lanceValid = false;
			this.lanceErrorText = new Localize.Text();
			int completeSlots = 0;
			int halfFilledSlots = 0;
			int emptySlots = 0;
			this.currentLanceValue = 0;
			List<MechDef> mechDefs = new List<MechDef>();
			List<UnitResult> unitResults = new List<UnitResult>();
			// ValidateLanceTonnage appends to lanceErrorText, so it runs after the text is reset,
			// and its messages come before the budget and slot messages.
			bool tonnageValid = this.ValidateLanceTonnage();
			// loadoutSlots must hold at least maxUnits entries; slots beyond maxUnits are not
			// checked.
			for (int i = 0; i < this.maxUnits; i++)
			{
				LanceLoadoutSlot lanceLoadoutSlot = this.loadoutSlots[i];
				if (lanceLoadoutSlot.SelectedMech != null)
				{
					// The cost of every selected mech counts, including mechs in half-filled
					// slots.
					this.currentLanceValue += lanceLoadoutSlot.SelectedMech.MechDef.Description.Cost;
					mechDefs.Add(lanceLoadoutSlot.SelectedMech.MechDef);
				}
				// Half-filled slots hold a mech or a pilot only. emptySlots is only tallied.
				if (lanceLoadoutSlot.SelectedMech != null && lanceLoadoutSlot.SelectedPilot != null)
				{
					completeSlots++;
					unitResults.Add(new UnitResult(lanceLoadoutSlot.SelectedMech.MechDef, lanceLoadoutSlot.SelectedPilot.Pilot));
				}
				else if ((lanceLoadoutSlot.SelectedMech != null && lanceLoadoutSlot.SelectedPilot == null) || (lanceLoadoutSlot.SelectedMech == null && lanceLoadoutSlot.SelectedPilot != null))
				{
					halfFilledSlots++;
				}
				else
				{
					emptySlots++;
				}
			}
			// A negative maxLanceValue means no budget limit.
			if (this.maxLanceValue < 0)
			{
				this.lanceValid = true;
			}
			else
			{
				this.lanceValid = (this.currentLanceValue <= this.maxLanceValue);
				if (!this.lanceValid)
				{
					this.lanceErrorText.Append("Lance budget exceeds limit\n", new object[0]);
				}
			}
			// The empty-lance message takes precedence over the half-filled one, so only one of
			// the two is shown.
			if (completeSlots < 1 || halfFilledSlots > 0)
			{
				this.lanceValid = false;
				if (completeSlots < 1)
				{
					this.lanceErrorText.Append("Lance must not be empty\n", new object[0]);
				}
				else
				{
					this.lanceErrorText.Append("Lance slots require both a 'Mech and MechWarrior\n", new object[0]);
				}
			}
			// With allowUnevenLances off, every one of the first maxUnits slots must be complete.
			// For example, 3 complete slots with maxUnits 4 fails.
			if (!this.allowUnevenLances && completeSlots < this.maxUnits)
			{
				this.lanceValid = false;
                this.lanceErrorText.Append("Lance must fill all slots\n", new object[0]);
            }
			// The header receives the combined result, including tonnage.
			this.headerWidget.RefreshLanceInfo(this.lanceValid && tonnageValid, this.lanceErrorText, mechDefs);
			this.RefreshLanceInitiative();
			return this.lanceValid && tonnageValid;
		}

		
		/// <summary>
		/// Checks each of the first maxUnits slots against its own limits and the lance total
		/// against the lance limits, adding a message for each failure. The message chosen depends
		/// on which bounds are non-negative: both gives "between", only the minimum gives "over",
		/// only the maximum gives "under", and neither adds no text.
		/// </summary>
		private bool ValidateLanceTonnage()
		{
			List<MechDef> mechDefs = new List<MechDef>();
			bool slotTonnagesValid = true;
			for (int i = 0; i < this.maxUnits; i++)
			{
				LanceLoadoutSlot lanceLoadoutSlot = this.loadoutSlots[i];
				if (!(lanceLoadoutSlot.SelectedMech == null))
				{
					mechDefs.Add(lanceLoadoutSlot.SelectedMech.MechDef);
					if (!MechValidationRules.MechTonnageWithinRange(lanceLoadoutSlot.SelectedMech.MechDef, this.slotMinTonnages[i], this.slotMaxTonnages[i]))
					{
						slotTonnagesValid = false;
						if (this.slotMinTonnages[i] >= 0f && this.slotMaxTonnages[i] >= 0f)
						{
						    // The slot number in the message is the zero-based index. For example,
						    // slot 1 with limits 20 and 35 reads "Lance slot 1 requires a 'Mech
						    // between 20 and 35 Tons".
						    this.lanceErrorText.Append("Lance slot {0} requires a 'Mech between {1} and {2} Tons\n", new object[]
							{
								i,
								this.slotMinTonnages[i],
								this.slotMaxTonnages[i]
							});
						}
						else if (this.slotMinTonnages[i] >= 0f)
						{
							this.lanceErrorText.Append("Lance slot {0} requires a 'Mech over {1} Tons\n", new object[]
							{
								i,
								this.slotMinTonnages[i]
							});
						}
						else if (this.slotMaxTonnages[i] >= 0f)
						{
							this.lanceErrorText.Append("Lance slot {0} requires a 'Mech under {1} Tons\n", new object[]
							{
								i,
								this.slotMaxTonnages[i]
							});
						}
					}
				}
			}
			// The total check covers only mechs in the first maxUnits slots, the same set as the
			// per-slot loop.
			bool lanceTonnageValid = MechValidationRules.LanceTonnageWithinRange(mechDefs, this.lanceMinTonnage, this.lanceMaxTonnage);
			if (!lanceTonnageValid)
			{
				if (this.lanceMinTonnage >= 0f && this.lanceMaxTonnage >= 0f)
				{
					this.lanceErrorText.Append("Total Lance tonnage must be between {0} and {1} Tons\n", new object[]
					{
						this.lanceMinTonnage,
						this.lanceMaxTonnage
					});
				}
				else if (this.lanceMinTonnage >= 0f)
				{
					this.lanceErrorText.Append("Total Lance tonnage must be greater than {0} Tons\n", new object[]
					{
						this.lanceMinTonnage
					});
				}
				else if (this.lanceMaxTonnage >= 0f)
				{
					this.lanceErrorText.Append("Total Lance tonnage must be less than {0} Tons\n", new object[]
					{
						this.lanceMaxTonnage
					});
				}
			}
			return slotTonnagesValid && lanceTonnageValid;
		}

		
		/// <summary>
		/// Sums initiative modifiers from every component status effect of each selected mech and
		/// every ability effect of each selected pilot, across all slots rather than only the first
		/// maxUnits. One dictionary is passed to every call for the whole pass. Each slot then
		/// refreshes its own initiative display.
		/// </summary>
		public void RefreshLanceInitiative()
		{
			this.lanceInitiativeModifier = 0;
			Dictionary<string, int> initCacheCopy = new Dictionary<string, int>();
			foreach (LanceLoadoutSlot lanceLoadoutSlot in this.loadoutSlots)
			{
				if (lanceLoadoutSlot.SelectedMech != null && lanceLoadoutSlot.SelectedMech.MechDef != null && lanceLoadoutSlot.SelectedMech.MechDef.Inventory != null)
				{
					foreach (MechComponentRef mechComponentRef in lanceLoadoutSlot.SelectedMech.MechDef.Inventory)
					{
						if (mechComponentRef.Def != null && mechComponentRef.Def.statusEffects != null)
						{
							foreach (EffectData effectData in mechComponentRef.Def.statusEffects)
							{
								this.lanceInitiativeModifier += MechStatisticsRules.GetInitiativeModifierFromEffectData(effectData, true, initCacheCopy);
							}
						}
					}
				}
				if (lanceLoadoutSlot.SelectedPilot != null && lanceLoadoutSlot.SelectedPilot.Pilot != null && lanceLoadoutSlot.SelectedPilot.Pilot.pilotDef != null && lanceLoadoutSlot.SelectedPilot.Pilot.pilotDef.AbilityDefs != null)
				{
					foreach (AbilityDef abilityDef in lanceLoadoutSlot.SelectedPilot.Pilot.pilotDef.AbilityDefs)
					{
						foreach (EffectData effectData in abilityDef.EffectData)
						{
							this.lanceInitiativeModifier += MechStatisticsRules.GetInitiativeModifierFromEffectData(effectData, true, initCacheCopy);
						}
					}
				}
			}
			foreach (LanceLoadoutSlot lanceLoadoutSlot in this.loadoutSlots)
			{
				lanceLoadoutSlot.RefreshInitiativeData();
			}
		}

		#region Drag/Drop

		
		/// <summary>
		/// Set true only in the SetData roster callback and never reset to false in this class.
		/// </summary>
		public bool Initialized
		{
			get
			{
				return this.initialized;
			}
		}

		
		public bool StackQuantities
		{
			get
			{
				return false;
			}
		}

		
		/// <summary>
		/// Sim mode is decided solely by whether a sim state was passed to SetData.
		/// </summary>
		public bool IsSimGame
		{
			get
			{
				return this.sim != null;
			}
		}

		
		public SimGameState Sim
		{
			get
			{
				return this.sim;
			}
		}

		
		/// <summary>
		/// Returns a dragged item to the mech or pilot list according to its type. This works only
		/// when the panel is initialized and the state sorts above Selection_Complete, meaning Sim
		/// or Skirmish. Any other item type is not added, and modified is set only on success.
		/// </summary>
		public bool OnAddItem(IMechLabDraggableItem item, bool validate)
		{
			bool added = false;
			if (this.Initialized && this.selectionState > LanceConfiguratorPanel.LanceSelectionState.Selection_Complete)
			{
				if (item.ItemType == MechLabDraggableItemType.Mech)
				{
					added = this.mechListWidget.OnAddItem(item, validate);
				}
				else if (item.ItemType == MechLabDraggableItemType.Pilot)
				{
					added = this.pilotListWidget.OnAddItem(item, validate);
				}
			}
			if (added)
			{
				this.modified = true;
			}
			return added;
		}

		
		/// <summary>
		/// Accepts any removal while the panel is active and marks the lance as modified.
		/// </summary>
		public bool OnRemoveItem(IMechLabDraggableItem item, bool validate)
		{
			if (!this.Initialized || this.selectionState <= LanceConfiguratorPanel.LanceSelectionState.Selection_Complete)
			{
				return false;
			}
			this.modified = true;
			return true;
		}

		
		/// <summary>
		/// Starts a drag and returns whether it began. Grabbing the item already being dragged is
		/// refused. Any other drag in progress is first dropped back onto the panel.
		/// </summary>
		public bool OnItemGrab(IMechLabDraggableItem item, PointerEventData eventData)
		{
			if (!this.Initialized || this.selectionState <= LanceConfiguratorPanel.LanceSelectionState.Selection_Complete)
			{
				return false;
			}
			if (item != null && this.dragItem != null && item.Equals(this.dragItem))
			{
				return false;
			}
			if (this.dragItem != null)
			{
				this.OnDrop(null);
			}
			// If the item cannot leave its parent, a copy is dragged instead, while
			// originalDragEventItem still points at the source.
			bool removedFromParent = item.RemoveFromParent(true);
			this.originalDragEventItem = item;
			if (removedFromParent)
			{
				this.dragItem = item;
			}
			else
			{
				this.dragItem = this.CreateDragItemCopy(item);
			}
			// Raycasts are turned off so pointer events reach the drop targets beneath the dragged
			// item.
			this.dragItem.CanvasGroup.blocksRaycasts = false;
			this.dragItem.GameObject.transform.SetParent(this.CachedTransform, true);
			this.dragItem.GameObject.transform.localScale = Vector3.one;
			// With a camera-space canvas the mouse position is converted to world space, keeping
			// the z of the panel so the item stays in its plane.
			if (LazySingletonBehavior<UIManager>.Instance.UIRoot.renderMode == RenderMode.ScreenSpaceCamera)
			{
				Vector3 position = LazySingletonBehavior<UIManager>.Instance.UICamera.ScreenToWorldPoint(Input.mousePosition);
				position.z = this.dragItem.GameObject.transform.parent.transform.position.z;
				this.dragItem.GameObject.transform.position = position;
			}
			else
			{
				this.dragItem.GameObject.transform.position = Input.mousePosition;
			}
			LanceLoadoutMechItem lanceLoadoutMechItem = null;
			if (this.dragItem.ItemType == MechLabDraggableItemType.Mech)
			{
				lanceLoadoutMechItem = (this.dragItem as LanceLoadoutMechItem);
				this.mechInfoWidget.SetData(this.sim, null, this.dataManager, lanceLoadoutMechItem.mechElement, false, false);
				lanceLoadoutMechItem.ShowFullData(true);
			}
			if (this.dragItem.ItemType == MechLabDraggableItemType.Pilot)
			{
				(this.dragItem as SGBarracksRosterSlot).ShowLCNotch(true);
			}
			// Each slot is highlighted according to whether the dragged mech fits its tonnage
			// range; for a pilot drag tonnageFits stays true for every slot.
			for(int i = 0; i < this.loadoutSlots.Length; i++)
			{
				bool tonnageFits = true;
				if (lanceLoadoutMechItem != null)
				{
					tonnageFits = MechValidationRules.MechTonnageWithinRange(lanceLoadoutMechItem.MechDef, this.slotMinTonnages[i], this.slotMaxTonnages[i]);
				}
				this.loadoutSlots[i].RefreshHighlight(tonnageFits);
			}
			return true;
		}

		
		/// <summary>
		/// Ends the current drag and clears every slot highlight. With clearOriginalItem the source
		/// item is marked HandledDrop. modified takes the value of clearOriginalItem, so a call
		/// with false also clears an earlier true.
		/// </summary>
		public void ClearDragItem(bool clearOriginalItem)
		{
			if (this.originalDragEventItem != null && clearOriginalItem)
			{
				this.originalDragEventItem.HandledDrop = true;
			}
			foreach (LanceLoadoutSlot lanceLoadoutSlot in this.loadoutSlots)
			{
				lanceLoadoutSlot.RefreshHighlight(false);
			}
			this.dragItem = null;
			this.originalDragEventItem = null;
			this.modified = clearOriginalItem;
		}

		
		public void OnItemHoverEnter(IMechLabDraggableItem item, PointerEventData eventData)
		{
		}

		
		public void OnItemHoverExit(IMechLabDraggableItem item, PointerEventData eventData)
		{
		}

		
		/// <summary>
		/// If the item is the current drag, it is simply dropped. Otherwise dragItem is swapped to
		/// the item for one OnDrop and then put back; ClearDragItem inside that drop nulls
		/// originalDragEventItem and clears highlights, and only dragItem is restored.
		/// </summary>
		public void ReturnItem(IMechLabDraggableItem item)
		{
			if (this.dragItem == item)
			{
				this.OnDrop(null);
				return;
			}
			IMechLabDraggableItem realDragItem = this.dragItem;
			this.dragItem = item;
			this.OnDrop(null);
			this.dragItem = realDragItem;
		}

		
		private IMechLabDraggableItem CreateDragItemCopy(IMechLabDraggableItem item)
		{
			IMechLabDraggableItem dragCopy = null;
			if (item.ItemType == MechLabDraggableItemType.Mech)
			{
				LanceLoadoutMechItem mechItemCopy = this.dataManager.PooledInstantiate("uixPrfPanl_LC_MechSlot", BattleTechResourceType.UIModulePrefabs, null, null, null).GetComponent<LanceLoadoutMechItem>();
				if (mechItemCopy != null)
				{
					mechItemCopy.SetData(this, this.dataManager, item.MechDef, true, true);
					mechItemCopy.toggleObj.SetParent(this.mechListWidget.listRadioSet);
					dragCopy = mechItemCopy;
				}
			}
			else if (item.ItemType == MechLabDraggableItemType.Pilot)
			{
				SGBarracksRosterSlot sourceSlot = item as SGBarracksRosterSlot;
				SGBarracksRosterSlot slot = this.pilotListWidget.GetSlot();
				slot.Init(sourceSlot.Pilot, this, null, false, false);
				dragCopy = slot;
			}
			return dragCopy;
		}

		
		/// <summary>
		/// Keeps the dragged item under the mouse in UI screen coordinates.
		/// </summary>
		public void OnDrag(PointerEventData eventData)
		{
			if (this.dragItem != null)
			{
				this.dragItem.GameObject.transform.position = LazySingletonBehavior<UIManager>.Instance.GetUIScreenSpaceCoordinates(Input.mousePosition);
			}
		}

		
		/// <summary>
		/// Handles the platform's drop event and is also called with null to return the current
		/// drag to its list.
		/// </summary>
		public void OnDrop(PointerEventData eventData)
		{
			this.OnMechLabDrop(eventData, MechLabDropTargetType.NOT_SET);
		}

		
		/// <summary>
		/// Dropping onto the panel itself sends the item back to its list through OnAddItem. If the
		/// list rejects it, the dragged object is hidden. addToType is not used here.
		/// </summary>
		public void OnMechLabDrop(PointerEventData eventData, MechLabDropTargetType addToType)
		{
			if (!this.Initialized || this.selectionState <= LanceConfiguratorPanel.LanceSelectionState.Selection_Complete)
			{
				return;
			}

			if (this.dragItem == null)
			{
				return;
			}
			this.dragItem.CanvasGroup.blocksRaycasts = true;
			if (!this.OnAddItem(this.dragItem, true))
			{
				this.dragItem.GameObject.SetActive(false);
			}
			this.ClearDragItem(true);
		}

		
		public void OrderItemRepair(IMechLabDraggableItem item)
		{
		}

		
		/// <summary>
		/// Clicking a mech shows it in the info widget; clicks on pilots do nothing.
		/// </summary>
		public void OnButtonClicked(IMechLabDraggableItem item)
		{
			if (item.ItemType == MechLabDraggableItemType.Mech)
			{
				LanceLoadoutMechItem lanceLoadoutMechItem = item as LanceLoadoutMechItem;
				this.mechInfoWidget.SetData(this.sim, null, this.dataManager, lanceLoadoutMechItem.mechElement, false, false);
			}
		}


		/// <summary>
		/// Double-clicking moves an item with a grab and a drop. An item in a lance slot goes back
		/// to its list. An item in a list goes to the first slot, in index order, that lacks that
		/// kind of item. If no slot has room, nothing happens.
		/// </summary>
		public void OnButtonDoubleClicked(IMechLabDraggableItem item)
		{
			if (item.ItemType == MechLabDraggableItemType.Mech)
			{
				if (item.DropParent.dropTargetType == MechLabDropTargetType.LanceSlot)
				{
					this.OnItemGrab(item, null);
					this.OnMechLabDrop(null, MechLabDropTargetType.LanceConfigurator);
				}
				else
				{
					for (int i = 0; i < this.loadoutSlots.Length; i++)
					{
						LanceLoadoutSlot lanceLoadoutSlot = this.loadoutSlots[i];
						if (lanceLoadoutSlot.SelectedMech == null)
						{
							this.OnItemGrab(item, null);
							lanceLoadoutSlot.OnMechLabDrop(null, MechLabDropTargetType.LanceSlot);
							break;
						}
					}
				}
			}
			else if (item.ItemType == MechLabDraggableItemType.Pilot)
			{
				if (item.DropParent.dropTargetType == MechLabDropTargetType.LanceSlot)
				{
					this.OnItemGrab(item, null);
					this.OnMechLabDrop(null, MechLabDropTargetType.LanceConfigurator);
				}
				else
				{
					for (int j = 0; j < this.loadoutSlots.Length; j++)
					{
						LanceLoadoutSlot lanceLoadoutSlot = this.loadoutSlots[j];
						if (lanceLoadoutSlot.SelectedPilot == null)
						{
							this.OnItemGrab(item, null);
							lanceLoadoutSlot.OnMechLabDrop(null, MechLabDropTargetType.LanceSlot);
							break;
						}
					}
				}
			}
		}
		#endregion Drag/Drop

		
		/// <summary>
		/// The details widget is filled each time it is shown, from the active contract.
		/// </summary>
		public void ShowContractDetails(bool shouldShow)
		{
			this.contractDetailsWidget.gameObject.SetActive(shouldShow);
			if (shouldShow)
			{
				this.contractDetailsWidget.PopulateContract(this, this.activeContract);
			}
		}

		
		public void SetRaycastBlockerActive(bool isActive)
		{
		}

		
		public void OnApplicationFocus(bool focus)
		{
			this.ApplicationFocusChange(focus);
		}

		
		/// <summary>
		/// On any focus change, a drag whose DropParent has this panel's drop target type is
		/// dropped so it is not left hanging.
		/// </summary>
		public void ApplicationFocusChange(bool isFocus)
		{
			if (this.DragItem != null && this.DragItem.DropParent != null && this.DragItem.DropParent.dropTargetType == this.dropTargetType)
			{
				this.OnDrop(null);
			}
		}

		
		/// <summary>
		/// Both resolved flags are reset so every click runs the warning and difficulty checks
		/// again. Validation failures show lanceErrorText in a popup and stop the confirm.
		/// </summary>
		public void OnConfirmClicked()
		{
			this.difficultyCheckResolved = false;
			this.mechWarningsCheckResolved = false;
			// lanceValid holds the budget and slot checks only; ValidateLance adds tonnage.
			if (!this.ValidateLance())
			{
				GenericPopupBuilder.Create("Lance Cannot Be Deployed", this.lanceErrorText.ToString(true)).AddFader(new UIColorRef?(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill), 0f, true).Render();
				return;
			}
			bool nameCharactersValid = true;
			// In skirmish the lance name must not be empty or all whitespace.
			if (!this.IsSimGame)
			{
				if (!this.NameStringNotBlank(this.headerWidget.LanceName) || !nameCharactersValid)
				{
					GenericPopupBuilder.Create(GenericPopupType.Error, "Lance Name invalid. Please use only alphanumeric characters and it cannot be blank.").AddFader(new UIColorRef?(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill), 0f, true).Render();
					return;
				}
			}
			this.ContinueConfirmClicked();
		}

		
		/// <summary>
		/// Runs the remaining confirm steps and may run more than once per click. The warning
		/// popup's Confirm button calls this method again, and mechWarningsCheckResolved, already
		/// true, makes that second pass skip the warnings.
		/// </summary>
		public void ContinueConfirmClicked()
		{
			if (!this.mechWarningsCheckResolved)
			{
				this.mechWarningsCheckResolved = true;
				Localize.Text text = new Localize.Text();
				text.Append("These 'Mechs may have reduced performance in battle:\n", new object[0]);
				bool hasWarnings = false;
				foreach (LanceLoadoutSlot lanceLoadoutSlot in this.loadoutSlots)
				{
					if (lanceLoadoutSlot.SelectedMech != null)
					{
						List<Localize.Text> mechFieldableWarnings = MechValidationRules.GetMechFieldableWarnings(this.dataManager, lanceLoadoutSlot.SelectedMech.MechDef);
						if (mechFieldableWarnings.Count > 0)
						{
							hasWarnings = true;
							text.AppendLine(lanceLoadoutSlot.SelectedMech.MechDef.Name, new object[0]);
							// More than three warnings are shortened to the first two plus a count
							// of the rest. For example, 5 warnings show two lines and "and 3 other
							// warnings".
							if (mechFieldableWarnings.Count > 3)
							{
								text.AppendLine(mechFieldableWarnings[0]);
								text.AppendLine(mechFieldableWarnings[1]);
								text.Append("and {0} other warnings\n", new object[]
								{
									mechFieldableWarnings.Count - 2
								});
							}
							else
							{
								foreach (Localize.Text content in mechFieldableWarnings)
								{
									text.AppendLine(content);
								}
							}
						}
					}
				}
				if (hasWarnings)
				{
					GenericPopupBuilder.Create("Warning", text.ToString(true)).AddButton("Go Back", null, true, null).AddButton("Confirm", new Action(this.ContinueConfirmClicked), true, null).AddFader(new UIColorRef?(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill), 0f, true).CancelOnEscape().Render();
					return;
				}
			}
			// Only in the sim, and only once per click: if the header reports a difficulty
			// difference above 1, the lance is below its weight restrictions and some slot's mech
			// can still be changed, a difficulty popup is shown and the confirm stops here.
			// Ironman campaigns outside career mode get their own popup.
			if (!this.difficultyCheckResolved && this.IsSimGame && this.headerWidget.GetDifficultyDifference() > 1)
			{
				this.difficultyCheckResolved = true;
				bool anyMechChangeable = this.loadoutSlots.Any((LanceLoadoutSlot slot) => !slot.isFullLocked && !slot.isMechLocked);
				if (this.isBelowWeightRestrictions() && anyMechChangeable)
				{
					if (this.Sim.IsIronmanCampaign && this.Sim.SimGameMode != SimGameState.SimGameType.CAREER)
					{
						this.Sim.ShowDifficultIronmanMissionPopup();
						return;
					}
					this.Sim.ShowDifficultMissionPopup();
					return;
				}
			}
			// Selection_Complete makes every drag handler refuse input from now on.
			this.selectionState = LanceConfiguratorPanel.LanceSelectionState.Selection_Complete;
			this.headerWidget.DisableNavigationButtons();
			// In the sim, with the sound engine initialized and both volumes above 1, the confirm
			// callback waits for the voice event's audio callback. Otherwise a UI sound plays and
			// the callback runs at once as if the event had ended.
			if (this.IsSimGame && AkSoundEngine.IsInitialized() && AudioEventManager.MasterVolume > 1f && AudioEventManager.VoiceVolume > 1f)
			{
				AudioEventManager.PlayAudioEvent("audioeventdef_simgame_vo_barks", "contract_lanceconfirm", WwiseManager.GlobalAudioObject, new AkCallbackManager.EventCallback(this.ContinueConfirmAudioCallback));
				return;
			}
			AudioEventManager.PlayAudioEvent("audioeventdef_uiinteractions", "skirmish_lanceconfirm", WwiseManager.GlobalAudioObject, null);
			this.ContinueConfirmAudioCallback(null, AkCallbackType.AK_EndOfEvent, null);
		}

		
		/// <summary>
		/// Returns true when no restriction affects difficulty. Otherwise it returns true only when
		/// the contract's max lance tonnage exceeds the total tonnage of all slotted mechs by more
		/// than 30. For example, max 200 with 165 loaded gives 35, which is true, while 175 loaded
		/// gives false. With a max of -1, the result is false.
		/// </summary>
		public bool isBelowWeightRestrictions()
		{
			if (!this.HasWeightRestrictionsThatWouldAffectDifficulty())
			{
				return true;
			}
			bool result = false;
			float totalTonnage = 0f;
			foreach (LanceLoadoutSlot lanceLoadoutSlot in this.loadoutSlots)
			{
				if (lanceLoadoutSlot.SelectedMech != null)
				{
					totalTonnage += lanceLoadoutSlot.SelectedMech.MechDef.Chassis.Tonnage;
				}
			}
			if (this.activeContract != null && this.activeContract.Override != null)
			{
				result |= (this.activeContract.Override.lanceMaxTonnage - totalTonnage > 30f);
			}
			return result;
		}

		
		/// <summary>
		/// True when the contract override sets a lance max above -1, any slot max above -1, or
		/// allows fewer player units than the four tonnage slots. For example,
		/// maxNumberOfPlayerUnits 3 gives true.
		/// </summary>
		public bool HasWeightRestrictionsThatWouldAffectDifficulty()
		{
			if (this.activeContract != null && this.activeContract.Override != null)
			{
				if (this.activeContract.Override.lanceMaxTonnage > -1f)
				{
					return true;
				}
				for (int i = 0; i < this.slotMaxTonnages.Length; i++)
				{
					if (this.slotMaxTonnages[i] > -1f)
					{
						return true;
					}
				}
				if (this.activeContract.Override.maxNumberOfPlayerUnits < this.slotMaxTonnages.Length)
				{
					return true;
				}
			}
			return false;
		}

		
		/// <summary>
		/// The audio arguments are ignored; the confirm callback runs, if set, and then the close
		/// hook.
		/// </summary>
		public void ContinueConfirmAudioCallback(object in_cookie, AkCallbackType in_type, object in_info)
		{
			if (this.confirmCB != null)
			{
				this.confirmCB();
			}
			this.OnLanceConfiguratorClosed();
		}

		
		/// <summary>
		/// Only skirmish edits with unsaved changes ask for confirmation; sim mode cancels
		/// directly.
		/// </summary>
		public void OnCancelClicked()
		{
			if (!this.IsSimGame && this.modified)
			{
				GenericPopupBuilder.Create("Discard Changes", "Are you sure you want to discard changes to this custom Lance?").AddButton("Cancel", null, true, null).AddButton("Confirm", new Action(this.ContinueCancelClicked), true, null).AddFader(new UIColorRef?(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill), 0f, true).CancelOnEscape().Render();
				return;
			}
			this.ContinueCancelClicked();
		}

		
		private void ContinueCancelClicked()
		{
			if (this.cancelCB != null)
			{
				this.cancelCB();
			}
			this.OnLanceConfiguratorClosed();
		}

		
		public void OnLanceConfiguratorClosed()
		{
		}

		
		/// <summary>
		/// Clears every slot, including those beyond maxUnits.
		/// </summary>
		private void ClearLanceLoadoutSlots()
		{
			foreach (LanceLoadoutSlot lanceLoadoutSlot in this.loadoutSlots)
			{
				lanceLoadoutSlot.Clear();
			}
		}

		
		/// <summary>
		/// Builds a saved skirmish lance from the header name and currentLanceValue, which reflects
		/// the last ValidateLance, with a bracket tag derived from that value. Only complete slots
		/// become units, in slot order, so gaps close up. For example, complete slots 0 and 2 give
		/// two units.
		/// </summary>
		public LanceDef CreateLanceDef(string lanceId)
		{
			string text = this.headerWidget.LanceName;
			DescriptionDef description = new DescriptionDef(lanceId, text, "", "", this.currentLanceValue, 0f, false, "", "", "");
			TagSet tags = new TagSet(new string[]
			{
				"lance_type_custom",
				"lance_release",
				"lance_bracket_skirmish",
				MechValidationRules.GetLanceBracketTag(this.currentLanceValue)
			});
			List<LanceDef.Unit> list = new List<LanceDef.Unit>();
			for (int i = 0; i < this.loadoutSlots.Length; i++)
			{
				LanceLoadoutSlot lanceLoadoutSlot = this.loadoutSlots[i];
				if (lanceLoadoutSlot.SelectedMech != null && lanceLoadoutSlot.SelectedPilot != null)
				{
					LanceDef.Unit item = new LanceDef.Unit();
					item.unitType = UnitType.Mech;
					item.unitId = lanceLoadoutSlot.SelectedMech.MechDef.Description.Id;
					item.pilotId = lanceLoadoutSlot.SelectedPilot.Pilot.pilotDef.Description.Id;
					list.Add(item);
				}
			}
			return new LanceDef(description, 0, tags, list.ToArray());
		}

		
		/// <summary>
		/// Adds a unit under playerGUID for each slot holding both a mech and a pilot; half-filled
		/// slots are left out.
		/// </summary>
		public LanceConfiguration CreateLanceConfiguration()
		{
			LanceConfiguration lanceConfiguration = new LanceConfiguration();
			for (int i = 0; i < this.loadoutSlots.Length; i++)
			{
				LanceLoadoutSlot lanceLoadoutSlot = this.loadoutSlots[i];
				MechDef mech = null;
				PilotDef pilot = null;
				if (lanceLoadoutSlot.SelectedMech != null)
				{
					mech = lanceLoadoutSlot.SelectedMech.MechDef;
				}
				if (lanceLoadoutSlot.SelectedPilot != null)
				{
					pilot = lanceLoadoutSlot.SelectedPilot.Pilot.pilotDef;
				}
				if (mech != null && pilot != null)
				{
					lanceConfiguration.AddUnit(this.playerGUID, mech, pilot);
				}
			}
			return lanceConfiguration;
		}

		/// <summary>
		/// Rejects null, empty and all-whitespace names. For example, "   " gives false.
		/// </summary>
		private bool NameStringNotBlank(string lanceName)
		{
			return !string.IsNullOrEmpty(lanceName) && !this.IsAllWhiteSpace(lanceName);
		}

		
		private bool IsBlankChar(char c)
		{
			return char.IsWhiteSpace(c);
		}

		
		private bool IsAllWhiteSpace(string s)
		{
			return Utilities.IsStringAllWhitespace(s);
		}

		
		/// <summary>
		/// Escape is handled in order. A disabled sim back button swallows it, an open contract
		/// details widget handles it, and otherwise cancel runs unless the sim contract disables
		/// cancelling. The key is reported as handled in every case except the details widget's own
		/// result.
		/// </summary>
		public override bool HandleEscapeKeypress()
		{
			if (this.IsSimGame && this.headerWidget != null && this.headerWidget.SimBackButtonDisabled)
			{
				return true;
			}
			if (this.contractDetailsWidget.Visible)
			{
				return this.contractDetailsWidget.HandleEscapeKeypress();
			}
			// In sim mode this reads activeContract.Override without a null check, so both must be
			// set.
			if (!this.IsSimGame || !this.activeContract.Override.disableCancelButton)
			{
				this.OnCancelClicked();
			}
			return true;
		}

		
		/// <summary>
		/// Enter goes first to open contract details, then to the header widget, and only if
		/// neither handles it does it click the confirm button.
		/// </summary>
		public override bool HandleEnterKeypress()
		{
			if (this.contractDetailsWidget.Visible)
			{
				return this.contractDetailsWidget.HandleEnterKeypress();
			}
			if (!this.headerWidget.HandleEnterKeypress())
			{
				this.ClickButtonIfVisible(this.confirmButton);
			}
			return true;
		}

		/// <summary>
		/// Null in skirmish, and IsSimGame depends on it.
		/// </summary>
		public SimGameState sim;
		public Contract activeContract;
		/// <summary>
		/// The enum order matters, because the drag handlers compare against Selection_Complete
		/// with greater-than.
		/// </summary>
		private LanceConfiguratorPanel.LanceSelectionState selectionState = LanceConfiguratorPanel.LanceSelectionState.SELECITON_UNSET;

		
		[SerializeField]
		private LanceHeaderWidget headerWidget;

		
		[SerializeField]
		private MechBayMechInfoWidget mechInfoWidget;

		
		[SerializeField]
		public MechBayMechStorageWidget mechListWidget;

		
		[SerializeField]
		public SGBarracksRosterList pilotListWidget;

		
		[SerializeField]
		private LanceContractDetailsWidget contractDetailsWidget;

		
		/// <summary>
		/// Must hold no more than four slots, the length of the tonnage arrays, and at least
		/// maxUnits slots.
		/// </summary>
		[SerializeField]
		private LanceLoadoutSlot[] loadoutSlots;

		
		[SerializeField]
		private TMProWrapper.LocalizableText confirmBtnText;

		
		[SerializeField]
		private GameObject mechwarriorLoadNotification;
		
		public const string MECH_SLOT_PREFAB = "uixPrfPanl_LC_MechSlot";
		
		public const string PILOT_SLOT_PREFAB = "uixPrfPanl_SIM_mechWarriorSlot-Element";
		public string playerGUID;
		public int currentLanceValue;
		/// <summary>
		/// Holds the budget and slot checks only; tonnage validity is returned by ValidateLance but
		/// not stored here.
		/// </summary>
		public bool lanceValid;
		public List<MechDef> availableMechs;
		public List<PilotDef> availablePilotDefs;
		public List<Pilot> availablePilots;
		private IMechLabDraggableItem dragItem;
		/// <summary>
		/// The item the player actually grabbed, which differs from dragItem when a copy is being
		/// dragged.
		/// </summary>
		private IMechLabDraggableItem originalDragEventItem;
		private int defaultLanceIndex;
		
		[HideInInspector]
		public bool allowDuplicateMechs;
		
		[HideInInspector]
		public bool allowUnevenLances;
		
		[HideInInspector]
		public int maxLanceValue;
		
		[HideInInspector]
		public int maxUnits;
		protected bool showStock;
		private UnityAction confirmCB;
		private UnityAction cancelCB;

		
		/// <summary>
		/// Rebuilt by each ValidateLance call and shown in the confirm-failure popup.
		/// </summary>
		private Text lanceErrorText;
		public string oldLanceName;
		public string currentLanceId;
		/// <summary>
		/// Set by adds, removes and drops, reset on load, and checked before discarding a skirmish
		/// lance.
		/// </summary>
		private bool modified;

		
		/// <summary>
		/// Each flag lets its confirm check show its popup at most once per confirm click.
		/// </summary>
		private bool difficultyCheckResolved;
		private bool mechWarningsCheckResolved;

		
		private LanceDef lanceToSave;
		public int lanceInitiativeModifier;

		
		private LanceDef customLance = new LanceDef(new DescriptionDef(), 0, new TagSet(), new LanceDef.Unit[]
		{
			new LanceDef.Unit(),
			new LanceDef.Unit(),
			new LanceDef.Unit(),
			new LanceDef.Unit()
		});

		
		/// <summary>
		/// -1 is the default, and the message and restriction checks treat a negative value as no
		/// bound.
		/// </summary>
		public float lanceMinTonnage = -1f;

		
		public float lanceMaxTonnage = -1f;

		
		/// <summary>
		/// Indexed by slot, with four entries matching the four loadout slots.
		/// </summary>
		public float[] slotMinTonnages = new float[]
		{
			-1f,
			-1f,
			-1f,
			-1f
		};

		
		public float[] slotMaxTonnages = new float[]
		{
			-1f,
			-1f,
			-1f,
			-1f
		};
		
		private ZENVORIAButton _confirmButton;
		
		private bool initialized;

		/// <summary>
		/// Only Selection_Sim and Selection_Skirmish sort above Selection_Complete, so they are the
		/// only states in which drag handling is active.
		/// </summary>
		private enum LanceSelectionState
		{
			SELECITON_UNSET,
			Selection_Loading,
			Selection_Complete,
			Selection_Sim,
			Selection_Skirmish
		}
	}
}
