/*
 * Builds and runs the difficulty page of the settings screen, turning the game's difficulty
 * settings into toggle and dropdown controls. InitSettings reads the shared difficulty object,
 * binds start-only settings to five fixed controls matched by id, and creates the remaining
 * visible settings as pooled controls spread across columns. Save, revert and default walk the
 * fixed controls and then the pooled ones. Saving writes each changed control's index back into
 * the difficulty object. After each change, a score bar is refreshed from the summed career
 * modifiers. Start-only settings can be changed only while no simulation exists, and OnPooled
 * returns every pooled control to its cache so the next InitSettings can reuse it.
 */
using System;
using System.Collections.Generic;
using BattleTech.Network.Services;
using BattleTech.UI.Tooltips;
using ZENVORIA;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_STG_difficultyModule")]
	public class SimGameDifficultySettingsModule : SettingsModule
	{
		/// <summary>
		/// True only when no simulation is running, which is the pregame state where start-only
		/// options may still be changed.
		/// </summary>
		public bool CanModifyStartSettings
		{
			get
			{
				return UnityGameInstance.BattleTechGame.Simulation == null;
			}
		}

		public override string GetName()
		{
			return Localize.Strings.T("Difficulty");
		}

		public override void InitSettings()
		{
			base.InitSettings();
			// Kept for the module's lifetime so that save and default write into the same
			// difficulty object the controls were built from.
			this.cachedDiff = LazySingletonBehavior<UnityGameInstance>.Instance.Game.DifficultySettings;
			bool showSkipPrologue = false;
			bool showIronMan = false;
			bool showAutoEquip = false;
			bool showMechPartsReq = false;
			bool showRandomMech = false;
			List<SimGameDifficulty.DifficultySetting> settings = this.cachedDiff.GetSettings();
			// Orders by UIOrder, breaking ties by name, so two settings with UIOrder 2 named "B"
			// and "A" come out as "A" then "B"; this order decides column placement below.
			settings.Sort((SimGameDifficulty.DifficultySetting a, SimGameDifficulty.DifficultySetting b) => (a.UIOrder != b.UIOrder) ? a.UIOrder.CompareTo(b.UIOrder) : a.Name.CompareTo(b.Name));
			// Restarts column placement at the first column on every build.
			this.colCount = 0;
			for (int i = 0; i < settings.Count; i++)
			{
				if (settings[i].Visible)
				{
					int currentSetting = this.cachedDiff.GetCurSettingIndex(settings[i].ID);
					if (settings[i].StartOnly)
					{
						// Each start-only setting is matched to its fixed control by the id set in
						// the inspector; a start-only setting whose id matches none of them gets
						// no control.
						if (settings[i].ID == this.ironManModeId)
						{
							this.ironManModeToggle.Initialize(this, settings[i], currentSetting);
							showIronMan = true;
						}
						else if (settings[i].ID == this.autoEquipMechsId)
						{
							this.autoEquipMechsToggle.Initialize(this, settings[i], currentSetting);
							showAutoEquip = true;
						}
						else if (settings[i].ID == this.mechPartsReqId)
						{
							this.mechPartsReqDropdown.Initialize(this, settings[i], currentSetting);
							showMechPartsReq = true;
						}
						else if (settings[i].ID == this.skipPrologueId)
						{
							this.skipPrologueToggle.Initialize(this, settings[i], currentSetting);
							showSkipPrologue = true;
						}
						else if (settings[i].ID == this.randomMechId)
						{
							this.randomMechToggle.Initialize(this, settings[i], currentSetting);
							showRandomMech = true;
						}
					}
					else
					{
						// Every setting that is not start-only gets a pooled control, a toggle or
						// a dropdown depending on the setting's Toggle flag.
						SGDifficultySettingObject item = this.GetItem(settings[i].Toggle);
						item.Initialize(this, settings[i], currentSetting);
						item.transform.SetParent(this.columns[this.colCount]);
						item.transform.SetAsLastSibling();
						this.colCount++;
						// Columns are filled round-robin: with three columns, items go to 0, 1, 2,
						// 0, 1. The columns list must therefore hold at least one entry.
						if (this.colCount >= this.columns.Count)
						{
							this.colCount = 0;
						}
					}
				}
			}
			// The overlay covers the controls whenever a simulation exists, so start-only options
			// cannot be edited in a running game.
			this.disabledOverlay.SetActive(!this.CanModifyStartSettings);
			this.difficultyBarAndMod.Init();
			this.UpdateDifficultyScoreBar();
			// Fixed controls whose setting was absent or not visible stay hidden.
			this.ironManModeToggle.gameObject.SetActive(showIronMan);
			this.autoEquipMechsToggle.gameObject.SetActive(showAutoEquip);
			this.mechPartsReqDropdown.gameObject.SetActive(showMechPartsReq);
			this.skipPrologueToggle.gameObject.SetActive(showSkipPrologue);
			this.randomMechToggle.gameObject.SetActive(showRandomMech);
		}

		/// <summary>
		/// Cancel on the skip-prologue popup forces the toggle back off; Confirm has no action, so
		/// the selection stands.
		/// </summary>
		private void OnSkipTutorialCancelled()
		{
			this.skipPrologueToggle.ForceSetToggle(false);
		}

		public override void OnPooled()
		{
			// Cleared so a reused module is not left in new-campaign mode until
			// SetPregameCampaignMode is called again.
			this.isThisNewGameCampaignMode = false;
			// Iterates backward because PoolItem removes each item from the list being walked.
			for (int i = this.activeToggles.Count - 1; i >= 0; i--)
			{
				this.PoolItem(this.activeToggles[i]);
			}
			for (int j = this.activeDropdowns.Count - 1; j >= 0; j--)
			{
				this.PoolItem(this.activeDropdowns[j]);
			}
			base.OnPooled();
		}

		private void PoolItem(SGDifficultySettingObject item)
		{
			item.OnPooled();
			item.gameObject.SetActive(false);
			// Only the exact SGDSToggle type goes back to the toggle cache; any other item is cast
			// to SGDSDropdown.
			if (item.GetType() == typeof(SGDSToggle))
			{
				this.activeToggles.Remove((SGDSToggle)item);
				this.cachedToggles.Add((SGDSToggle)item);
			}
			else
			{
				this.activeDropdowns.Remove((SGDSDropdown)item);
				this.cachedDropdowns.Add((SGDSDropdown)item);
			}
		}

		/// <summary>
		/// Takes the first cached control of the requested kind, or instantiates the prefab when
		/// the cache is empty. It records the control as active and shows it, and the caller then
		/// parents it into a column.
		/// </summary>
		private SGDifficultySettingObject GetItem(bool isToggle)
		{
			SGDifficultySettingObject item = null;
			if (isToggle)
			{
				if (this.cachedToggles.Count > 0)
				{
					item = this.cachedToggles[0];
					this.cachedToggles.RemoveAt(0);
				}
				else
				{
					item = UnityEngine.Object.Instantiate<SGDSToggle>(this.togglePrefab);
				}
				this.activeToggles.Add((SGDSToggle)item);
			}
			else
			{
				if (this.cachedDropdowns.Count > 0)
				{
					item = this.cachedDropdowns[0];
					this.cachedDropdowns.RemoveAt(0);
				}
				else
				{
					item = UnityEngine.Object.Instantiate<SGDSDropdown>(this.dropdownPrefab);
				}
				this.activeDropdowns.Add((SGDSDropdown)item);
			}
			item.gameObject.SetActive(true);
			return item;
		}

		public void OnToggleClicked(SGDSToggle toggle, ButtonState state)
		{
			// Only a change to selected on the skip-prologue toggle asks for confirmation;
			// deselecting it or clicking any other toggle does nothing here.
			if (toggle == this.skipPrologueToggle && state == ButtonState.Selected)
			{
				GenericPopupBuilder.Create("SKIP PROLOGUE SELECTED", "The SKIP PROLOGUE option will go past the tutorial mission and the first encounter of the game. Skipped story elements will be summarized.").AddButton("Cancel", new Action(this.OnSkipTutorialCancelled), true, null).AddButton("Confirm", null, true, null).AddFader(null, 0f, true).Render();
			}
		}

		public void OnDropdownChanged(SGDSDropdown dropdown, int index)
		{
		}

		public void SetPregameCampaignMode(bool isStartingCampaign)
		{
			this.isThisNewGameCampaignMode = isStartingCampaign;
		}

		/// <summary>
		/// Clamps the raw sum into 0.05 to 1, so a raw 1.3 gives 1 and a raw -0.2 gives 0.05.
		/// </summary>
		public float CalculateScoreMod()
		{
			return Mathf.Clamp(this.CalculateRawScoreMod(), 0.05f, 1f);
		}

		/// <summary>
		/// Sums the current career modifier of the iron-man, mech-parts and auto-equip controls and
		/// of every active pooled dropdown and toggle.
		/// </summary>
		public float CalculateRawScoreMod()
		{
			float totalModifier = 0f;
			totalModifier += this.ironManModeToggle.CurCareerModifier();
			totalModifier += this.mechPartsReqDropdown.CurCareerModifier();
			totalModifier += this.autoEquipMechsToggle.CurCareerModifier();
			foreach (SGDSDropdown dropdown in this.activeDropdowns)
			{
				totalModifier += dropdown.CurCareerModifier();
			}
			foreach (SGDSToggle toggle in this.activeToggles)
			{
				totalModifier += toggle.CurCareerModifier();
			}
			return totalModifier;
		}

		public void UpdateDifficultyScoreBar()
		{
			float rawScore = this.CalculateRawScoreMod();
			// The bar is hidden when the raw sum is negative or when difficulty data should not
			// show, but it still receives the unclamped raw score.
			bool showBar = rawScore >= 0f && this.ShouldShowDifficultyData();
			this.difficultyBarAndMod.gameObject.SetActive(showBar);
			this.difficultyBarAndMod.RefreshInfo(rawScore);
		}

		public bool ShouldShowDifficultyData()
		{
			SimGameState simulation = UnityGameInstance.BattleTechGame.Simulation;
			// Data shows before any simulation exists, or in a career whose mode is not locked,
			// and never while this module is set up for starting a new campaign.
			return (simulation == null || (simulation.IsCareerMode() && !simulation.IsCareerModeLocked())) && !this.isThisNewGameCampaignMode;
		}

		public void UpdateDifficultyUI()
		{
			this.UpdateDifficultyScoreBar();
		}

		public override bool HasUnsavedChanges()
		{
			// The pooled dropdowns and toggles are walked with one shared index up to the longer
			// list's count, with bounds checks for the shorter one.
			int maxCount = Mathf.Max(this.activeDropdowns.Count, this.activeToggles.Count);
			// The five fixed controls are checked first; any one modified control answers true
			// without looking further.
			if (this.mechPartsReqDropdown.IsModified())
			{
				return true;
			}
			if (this.ironManModeToggle.IsModified())
			{
				return true;
			}
			if (this.autoEquipMechsToggle.IsModified())
			{
				return true;
			}
			if (this.skipPrologueToggle.IsModified())
			{
				return true;
			}
			if (this.randomMechToggle.IsModified())
			{
				return true;
			}
			for (int i = 0; i < maxCount; i++)
			{
				if (i < this.activeDropdowns.Count && this.activeDropdowns[i].IsModified())
				{
					return true;
				}
				if (i < this.activeToggles.Count && this.activeToggles[i].IsModified())
				{
					return true;
				}
			}
			return false;
		}

		public override void RevertSettings()
		{
			// Each modified control is reset, fixed ones first and then the pooled ones, and the
			// bar is refreshed afterward to match the restored values.
			base.RevertSettings();
			int maxCount = Mathf.Max(this.activeDropdowns.Count, this.activeToggles.Count);
			if (this.mechPartsReqDropdown.IsModified())
			{
				this.mechPartsReqDropdown.Reset();
			}
			if (this.ironManModeToggle.IsModified())
			{
				this.ironManModeToggle.Reset();
			}
			if (this.autoEquipMechsToggle.IsModified())
			{
				this.autoEquipMechsToggle.Reset();
			}
			if (this.skipPrologueToggle.IsModified())
			{
				this.skipPrologueToggle.Reset();
			}
			if (this.randomMechToggle.IsModified())
			{
				this.randomMechToggle.Reset();
			}
			for (int i = 0; i < maxCount; i++)
			{
				if (i < this.activeDropdowns.Count && this.activeDropdowns[i].IsModified())
				{
					this.activeDropdowns[i].Reset();
				}
				if (i < this.activeToggles.Count && this.activeToggles[i].IsModified())
				{
					this.activeToggles[i].Reset();
				}
			}
			this.UpdateDifficultyScoreBar();
		}

		public override void DefaultSettings()
		{
			base.DefaultSettings();
			// The difficulty object is restored and its career multiplier recomputed before the
			// controls are reset, so the object and the display agree.
			this.cachedDiff.RestoreDefultSettings(this.CanModifyStartSettings, true);
			this.cachedDiff.RefreshCareerScoreMultiplier();
			int maxCount = Mathf.Max(this.activeDropdowns.Count, this.activeToggles.Count);
			// Fixed start-only controls are reset only before a simulation exists; in a running
			// game they keep their values.
			if (this.CanModifyStartSettings)
			{
				this.mechPartsReqDropdown.RestoreDefaultSetting();
				this.ironManModeToggle.RestoreDefaultSetting();
				this.autoEquipMechsToggle.RestoreDefaultSetting();
				this.skipPrologueToggle.RestoreDefaultSetting();
				this.randomMechToggle.RestoreDefaultSetting();
			}
			for (int i = 0; i < maxCount; i++)
			{
				if (i < this.activeDropdowns.Count)
				{
					this.activeDropdowns[i].RestoreDefaultSetting();
				}
				if (i < this.activeToggles.Count)
				{
					this.activeToggles[i].RestoreDefaultSetting();
				}
			}
			this.UpdateDifficultyScoreBar();
		}

		public override void SaveSettings()
		{
			// Recorded before anything is written, because each saved control's default is set to
			// its current index below.
			bool hadUnsavedChanges = this.HasUnsavedChanges();
			base.SaveSettings();
			int maxCount = Mathf.Max(this.activeDropdowns.Count, this.activeToggles.Count);
			// Start-only settings are written only before a simulation exists, so inside this
			// block the fourth ApplySetting argument is always false.
			if (this.CanModifyStartSettings)
			{
				if (this.mechPartsReqDropdown.IsModified())
				{
					this.mechPartsReqDropdown.SetDefaultIndex(this.mechPartsReqDropdown.GetCurIndex());
					this.cachedDiff.ApplySetting(this.mechPartsReqDropdown.Setting, this.mechPartsReqDropdown.GetCurIndex(), false, !this.CanModifyStartSettings, true);
				}
				if (this.ironManModeToggle.IsModified())
				{
					this.ironManModeToggle.SetDefaultIndex(this.ironManModeToggle.GetCurIndex());
					this.cachedDiff.ApplySetting(this.ironManModeToggle.Setting, this.ironManModeToggle.GetCurIndex(), false, !this.CanModifyStartSettings, true);
				}
				if (this.autoEquipMechsToggle.IsModified())
				{
					this.autoEquipMechsToggle.SetDefaultIndex(this.autoEquipMechsToggle.GetCurIndex());
					this.cachedDiff.ApplySetting(this.autoEquipMechsToggle.Setting, this.autoEquipMechsToggle.GetCurIndex(), false, !this.CanModifyStartSettings, true);
				}
				if (this.skipPrologueToggle.IsModified())
				{
					this.skipPrologueToggle.SetDefaultIndex(this.skipPrologueToggle.GetCurIndex());
					this.cachedDiff.ApplySetting(this.skipPrologueToggle.Setting, this.skipPrologueToggle.GetCurIndex(), false, !this.CanModifyStartSettings, true);
				}
				if (this.randomMechToggle.IsModified())
				{
					this.randomMechToggle.SetDefaultIndex(this.randomMechToggle.GetCurIndex());
					this.cachedDiff.ApplySetting(this.randomMechToggle.Setting, this.randomMechToggle.GetCurIndex(), false, !this.CanModifyStartSettings, true);
				}
			}
			for (int i = 0; i < maxCount; i++)
			{
				if (i < this.activeDropdowns.Count && this.activeDropdowns[i].IsModified())
				{
					// The saved index becomes the control's new default and is then applied to the
					// difficulty object.
					this.activeDropdowns[i].SetDefaultIndex(this.activeDropdowns[i].GetCurIndex());
					this.cachedDiff.ApplySetting(this.activeDropdowns[i].Setting, this.activeDropdowns[i].GetCurIndex(), false, !this.CanModifyStartSettings, true);
				}
				if (i < this.activeToggles.Count && this.activeToggles[i].IsModified())
				{
					this.activeToggles[i].SetDefaultIndex(this.activeToggles[i].GetCurIndex());
					this.cachedDiff.ApplySetting(this.activeToggles[i].Setting, this.activeToggles[i].GetCurIndex(), false, !this.CanModifyStartSettings, true);
				}
			}
			// Recomputes the career multiplier once, after all changed settings are applied.
			this.cachedDiff.RefreshCareerScoreMultiplier();
			// Analytics is reported only when something changed and a simulation already exists.
			if (hadUnsavedChanges && !this.CanModifyStartSettings)
			{
				BattleTechAPI.Analytics.TryReportSimDifficultyUpdate();
			}
		}

		protected override void Update()
		{
		}

		[SerializeField]
		private List<RectTransform> columns;

		[SerializeField]
		private PreGameCareerModeSettingsTotalScoreDescAndBar difficultyBarAndMod;

		[Tooltip("===== Startup Options =====")]
		[SerializeField]
		private SGDSToggle ironManModeToggle;

		[SerializeField]
		private string ironManModeId;

		[SerializeField]
		private SGDSToggle randomMechToggle;

		[SerializeField]
		private string randomMechId;

		[SerializeField]
		private SGDSToggle autoEquipMechsToggle;

		[SerializeField]
		private string autoEquipMechsId;

		[SerializeField]
		private SGDSDropdown mechPartsReqDropdown;

		[SerializeField]
		private string mechPartsReqId;

		[SerializeField]
		private SGDSToggle skipPrologueToggle;

		[SerializeField]
		private string skipPrologueId;

		[SerializeField]
		private GameObject disabledOverlay;

		[SerializeField]
		private ZENVORIATooltip disabledTooltip;

		[Tooltip("===== Dynamic fields =====")]
		[SerializeField]
		private SGDSDropdown dropdownPrefab;

		[SerializeField]
		private SGDSToggle togglePrefab;

		/// <summary>
		/// Set by InitSettings; save and default read it, so they require InitSettings to have run
		/// first.
		/// </summary>
		private SimGameDifficulty cachedDiff;

		/// <summary>
		/// Index of the column that receives the next pooled control.
		/// </summary>
		private int colCount;

		/// <summary>
		/// Pooled controls currently shown; these are the ones that save, revert, default and the
		/// score sum walk.
		/// </summary>
		private List<SGDSDropdown> activeDropdowns = new List<SGDSDropdown>();

		private List<SGDSToggle> activeToggles = new List<SGDSToggle>();

		/// <summary>
		/// Hidden controls kept for reuse by GetItem and filled by PoolItem.
		/// </summary>
		private List<SGDSDropdown> cachedDropdowns = new List<SGDSDropdown>();

		private List<SGDSToggle> cachedToggles = new List<SGDSToggle>();

		private bool isThisNewGameCampaignMode;
	}
}
