/*
 * Runs the skirmish setup screen. On entering the hierarchy it creates a map picker, two lance
 * preview panels and the profile breadcrumb, then, behind a loading curtain, loads every pilot,
 * 'Mech and lance that passes the skirmish rules. When loading ends, lances are grouped by the
 * C-Bill budget of each lance size definition, the budget dropdown is filled, and both panels are
 * set up with the lances the chosen budget allows. Play checks both lances, builds a contract for
 * the chosen map, saves the lances under a per-budget key and launches. A static instance lets the
 * script-bound save and load methods reach the live screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Data;
using BattleTech.Framework;
using BattleTech.Save;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Scripting.Attributes;

namespace BattleTech.UI
{
	[ScriptBinding("skirmishsettings")]
	[UIModule.PrefabNameAttr("uixPrfPanl_SP_skirmishSettings")]
	public class SkirmishSettings_Beta : UIModule
	{
		/// <summary>
		/// True once LoadLanceConfiguratorData has created all three lists. Load callbacks fill the
		/// lists afterwards, so this alone does not mean loading has finished.
		/// </summary>
		private bool DataLoaded
		{
			get
			{
				return stockMechs != null && allPilots != null && allLances != null;
			}
		}

		/// <summary>
		/// Play starts disabled and is enabled by OnLanceUpdated once both lances are valid.
		/// </summary>
		public override void Init()
		{
			base.Init();
			playButton.SetState(ButtonState.Disabled, false);
			SkirmishSettings_Beta.instance = this;
			this.poolProfileBreadcrumb = false;
		}

		/// <summary>
		/// Pools the child modules created in OnAddedToHierarchy and clears the static instance, so
		/// script calls become no-ops. The breadcrumb is pooled only when poolProfileBreadcrumb is
		/// set; it is left in place on the Back path.
		/// </summary>
		public override void OnPooled()
		{
			base.OnPooled();
			if (playerLancePreview != null)
			{
				playerLancePreview.Pool(false);
				playerLancePreview = null;
			}
			if (opponentLancePreview != null)
			{
				opponentLancePreview.Pool(false);
				opponentLancePreview = null;
			}
			if (mapModule != null)
			{
				mapModule.Pool(false);
				mapModule = null;
			}
			if (poolProfileBreadcrumb && profileBreadcrumb != null)
			{
				profileBreadcrumb.Pool(false);
			}
			profileBreadcrumb = null;
			SkirmishSettings_Beta.instance = null;
		}

		public override void ReceiveButtonPress(string button)
		{
			base.ReceiveButtonPress(button);
			if (string.IsNullOrEmpty(button))
			{
				return;
			}
			if (button == "Play")
			{
				// Both lances are checked. If both fail, only the player-lance popup is shown,
				// because that branch returns first.
				bool playerLanceValid = playerLancePreview.LanceValid;
				bool opponentLanceValid = opponentLancePreview.LanceValid;
				if (playerLanceValid && opponentLanceValid)
				{
					LaunchMap();
					return;
				}
				AudioEventManager.PlayComputerVO(ComputerVOEvents.Access_Denied, null, null);
				if (!playerLanceValid)
				{
					GenericPopupBuilder.Create("Player Lance Invalid", "Lances must contain at least one 'Mech and MechWarror, and fit the given match size.").AddFader(null, 0f, true).Render();
					return;
				}
				if (!opponentLanceValid)
				{
					GenericPopupBuilder.Create("Opposing Lance Invalid", "Lances must contain at least one 'Mech and MechWarror, and fit the given match size.").AddFader(null, 0f, true).Render();
					return;
				}
			}
			else if (button == "Back")
			{
				// The main menu is fetched or created before this module is pooled, and the
				// breadcrumb is left unpooled.
				this.poolProfileBreadcrumb = false;
				base.uiManager.GetOrCreateUIModule<MainMenu>("", true);
				base.Pool(false);
			}
		}

		public override void OnAddedToHierarchy()
		{
			base.OnAddedToHierarchy();
			mapModule = base.uiManager.CreateUIModule<MapModule>("", true);
			mapModule.LoadMultiplayerMaps();
			mapModule.SetInteractable(true);
			playerLancePreview = base.uiManager.CreateUIModule<LancePreviewPanel>("", true);
			playerLancePreview.CachedRectTransform.SetParent(playerLanceAnchor, false);
			playerLancePreview.CachedRectTransform.anchoredPosition = Vector2.zero;
			// Both panels stay hidden until OnLoadComplete has data for them.
			playerLancePreview.Visible = false;
			opponentLancePreview = base.uiManager.CreateUIModule<LancePreviewPanel>("", true);
			opponentLancePreview.CachedRectTransform.SetParent(opponentLanceAnchor, false);
			opponentLancePreview.CachedRectTransform.anchoredPosition = Vector2.zero;
			opponentLancePreview.Visible = false;
			profileBreadcrumb = base.uiManager.GetOrCreateUIModule<ProfileBreadcrumb>("", true);
			profileBreadcrumb.CanLaunchManager = true;
			playerSettings = ActiveOrDefaultSettings.CloudSettings;
			// The load is registered to run once the curtain is fully shown, and Show is called
			// only after the registration.
			LoadingCurtain.ExecuteWhenVisible(delegate
			{
				this.LoadLanceConfiguratorData();
			});
			LoadingCurtain.Show();
			base.ForceRefreshImmediate();
		}

		private void LoadLanceConfiguratorData()
		{
			LoadRequest loadRequest = base.uiManager.dataManager.CreateLoadRequest(new Action<LoadRequest>(this.OnLoadComplete), false);
			this.allLCPilots = new List<Pilot>();
			this.allPilots = new List<PilotDef>();
			// Each valid pilot def is kept twice: once as the def and once wrapped in a Pilot with
			// the id "Pilot_<id>".
			loadRequest.AddAllOfTypeLoadRequest<PilotDef>(BattleTechResourceType.PilotDef, delegate(string id, PilotDef def)
			{
				if (MechValidationRules.PilotIsValidForSkirmish(def))
				{
					this.allPilots.Add(def);
					Pilot item = new Pilot(def, string.Format("Pilot_{0}", id), true);
					this.allLCPilots.Add(item);
				}
			}, new bool?(true));
			this.stockMechs = new List<MechDef>();
			loadRequest.AddAllOfTypeLoadRequest<MechDef>(BattleTechResourceType.MechDef, delegate(string id, MechDef mechDef)
			{
				// Each 'Mech is rebuilt as a new MechDef and refreshed before the skirmish check.
				// 'Mechs tagged "unit_unlocked" are left out.
				MechDef mechCopy = new MechDef(mechDef, null, true);
				mechCopy.Refresh();
				if (MechValidationRules.MechIsValidForSkirmish(mechCopy, false) && !mechCopy.MechTags.Contains("unit_unlocked"))
				{
					this.stockMechs.Add(mechCopy);
				}
			}, new bool?(true));
			this.allLances = new List<LanceDef>();
			loadRequest.AddAllOfTypeLoadRequest<LanceDef>(BattleTechResourceType.LanceDef, delegate(string id, LanceDef def)
			{
				if (MechValidationRules.LanceIsValidForSkirmish(def, false, false))
				{
					this.allLances.Add(def);
				}
			}, new bool?(true));
			loadRequest.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.BaseDescriptionDef, new bool?(false));
			loadRequest.ProcessRequests(10u);
		}

		private void OnLoadComplete(LoadRequest loadRequest)
		{
			// Builds one lance bucket per lance size definition, keyed by its MaxCBills. A lance
			// joins a bucket when it has any tag for that budget, so one lance can sit in several
			// buckets. Dictionary.Add throws if two definitions share the same MaxCBills value.
			this.lancesByBV = new Dictionary<int, List<LanceDef>>();
			List<string> list = new List<string>();
			foreach (LanceSizeDef lanceSizeDef in MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions)
			{
				TagSet cBillTags = MechValidationRules.GetTagsForCBillValue(lanceSizeDef.MaxCBills);
				this.lancesByBV.Add(lanceSizeDef.MaxCBills, this.allLances.FindAll((LanceDef x) => x.LanceTags.ContainsAny(cBillTags, true)));
				list.Add(lanceSizeDef.DisplayName);
			}
			// Dropdown options follow the definition order, so a dropdown index equals the
			// definition index used as battleValueIndex.
			this.lanceBudgetDropdown.ClearOptions();
			this.lanceBudgetDropdown.AddOptions(list);
			AudioEventManager.PlayComputerVO(ComputerVOEvents.Welcome_Commander, null, null);
			this.playerLancePreview.Visible = true;
			this.opponentLancePreview.Visible = true;
			this.InitializeLanceModules(this.battleValueIndex);
		}

		private void InitializeLanceModules(int battleValueIdx)
		{
			if (!this.DataLoaded)
			{
				return;
			}
			// The panel setup waits until the saved last-used lances have been refreshed through
			// the data manager.
			this.playerSettings.LastUsedLances.RequestAndRefresh(base.uiManager.dataManager, delegate()
			{
				this.maxCBills = MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions[battleValueIdx].MaxCBills;
				List<int> budgets = new List<int>();
				// Every budget except the last also admits all lower budgets. With four
				// definitions, index 2 uses buckets 2, 1 and 0, while index 3, the last, uses only
				// its own bucket.
				if (battleValueIdx < MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions.Count - 1)
				{
					for (int i = battleValueIdx; i >= 0; i--)
					{
						budgets.Add(MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions[i].MaxCBills);
					}
				}
				else
				{
					budgets.Add(MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions[battleValueIdx].MaxCBills);
				}
				List<LanceDef> lances = new List<LanceDef>();
				foreach (int key in budgets)
				{
					lances.AddRange(this.lancesByBV[key]);
				}
				// Both panels get the same lance, 'Mech and pilot pools and the same saved lance
				// for this budget's key. Each panel keeps its own last lance id and reports
				// changes to OnLanceUpdated.
				playerLancePreview.SetData("Player Lance", "Random Lance", uiManager.dataManager, "bf40fd39-ccf9-47c4-94a6-061809681140", HeraldryDef.HeraldyrDef_SinglePlayerSkirmishPlayer1, lances, stockMechs, allPilots, playerSettings.LastUsedLances[CostToUID(maxCBills)], 4, maxCBills, true, false, new UnityAction<LanceDef>(OnLanceUpdated), playerLancePreview.lastLanceId);
				opponentLancePreview.SetData("Opposing Force", "Unknown Enemy Forces", uiManager.dataManager, "757173dd-b4e1-4bb5-9bee-d78e623cc867", HeraldryDef.HeraldyrDef_SinglePlayerSkirmishPlayer2, lances, stockMechs, allPilots, playerSettings.LastUsedLances[CostToUID(maxCBills)], 4, maxCBills, true, false, new UnityAction<LanceDef>(OnLanceUpdated), opponentLancePreview.lastLanceId);
				LoadingCurtain.Hide(true);
			});
		}

		private void LaunchMap()
		{
			// From here on, OnPooled also pools the breadcrumb.
			this.poolProfileBreadcrumb = true;
			AudioEventManager.PlayComputerVO(ComputerVOEvents.Mission_Load, null, null);
			// The first encounter of the chosen map whose contract type is a skirmish becomes the
			// active encounter.
			this.mapModule.SelectedMap.ActiveEncounter = (from x in this.mapModule.SelectedMap.Encounters
			where x.ContractTypeValue.IsSkirmish
			select x).FirstOrDefault<EncounterLayer_MDD>();
			Contract contract = new Contract(this.mapModule.SelectedMap.Map.MapName, this.mapModule.SelectedMap.Map.MapPath, this.mapModule.SelectedMap.ActiveEncounter.EncounterLayerGUID, this.mapModule.SelectedMap.ActiveEncounter.ContractTypeValue, LazySingletonBehavior<UnityGameInstance>.Instance.Game, null, null, false, -1, 0, null);
			LanceConfiguration lanceConfiguration = this.FinalizeLances();
			// The finished lances are saved under the current budget key before the contract is
			// accepted.
			this.playerSettings.LastUsedLances[this.CostToUID(this.maxCBills)] = lanceConfiguration;
			ActiveOrDefaultSettings.SaveUserSettings();
			contract.SetLanceConfiguration(lanceConfiguration);
			contract.mapMood = this.mapModule.SelectedMood.Name;
			contract.Accept(false);
			AudioEventManager.PlayLoadingMusic();
			// Once the curtain covers the screen, all UI modules are pooled and flushed and the
			// contract is launched. The curtain stays up until the level loader reports its
			// interstitial as loaded.
			LoadingCurtain.ExecuteWhenVisible(delegate
			{
				base.StartCoroutine(this.DelaySFXAudioPause());
				this.uiManager.PoolAllModules();
				this.uiManager.FlushPooledUIModules();
				UnityGameInstance.BattleTechGame.LaunchContract(contract);
			});
			LoadingCurtain.ShowUntil(() => LevelLoader.InterstitialLoaded, false, GameTipManager.GameTipType.General, 0f);
		}

		public IEnumerator DelaySFXAudioPause()
		{
			yield return new WaitForSeconds(5f);
			AudioEventManager.PauseSFXAudio();
			yield break;
		}

		/// <summary>
		/// Collects units only from slots that have both a 'Mech and a pilot, player slots first,
		/// each under its panel's playerGUID. Half-filled slots are skipped.
		/// </summary>
		private LanceConfiguration FinalizeLances()
		{
			LanceConfiguration lanceConfiguration = new LanceConfiguration();
			for (int i = 0; i < this.playerLancePreview.loadoutSlots.Length; i++)
			{
				LanceLoadoutSlot playerSlot = this.playerLancePreview.loadoutSlots[i];
				if (playerSlot.SelectedMech != null && playerSlot.SelectedPilot != null)
				{
					lanceConfiguration.AddUnit(this.playerLancePreview.playerGUID, playerSlot.SelectedMech.MechDef, playerSlot.SelectedPilot.Pilot.pilotDef);
				}
			}
			for (int j = 0; j < this.opponentLancePreview.loadoutSlots.Length; j++)
			{
				LanceLoadoutSlot opponentSlot = this.opponentLancePreview.loadoutSlots[j];
				if (opponentSlot.SelectedMech != null && opponentSlot.SelectedPilot != null)
				{
					lanceConfiguration.AddUnit(this.opponentLancePreview.playerGUID, opponentSlot.SelectedMech.MechDef, opponentSlot.SelectedPilot.Pilot.pilotDef);
				}
			}
			return lanceConfiguration;
		}

		/// <summary>
		/// Key for lances saved per budget: a cost of 12 gives "SP-12".
		/// </summary>
		private string CostToUID(int cost)
		{
			return "SP-" + cost;
		}

		/// <summary>
		/// Stores the value as battleValueIndex, the index into the lance size definitions, and
		/// schedules a rebuild of the panels.
		/// </summary>
		public void OnBattleValueChanged(int value)
		{
			this.battleValueIndex = value;
			base.StartCoroutine(this.UpdateBattleValue());
		}

		/// <summary>
		/// After a 0.2 second wait, a "Refreshing" curtain is shown, and the panels are rebuilt for
		/// the new budget once it is visible.
		/// </summary>
		private IEnumerator UpdateBattleValue()
		{
			yield return new WaitForSeconds(0.2f);
			LoadingCurtain.ExecuteWhenVisible(delegate
			{
				this.InitializeLanceModules(this.battleValueIndex);
			});
			LoadingCurtain.ShowPopup("Refreshing");
			yield break;
		}

		/// <summary>
		/// Play is only ever enabled here. ReceiveButtonPress checks both lances again before
		/// launching.
		/// </summary>
		private void OnLanceUpdated(LanceDef lance)
		{
			if (playerLancePreview.LanceValid && opponentLancePreview.LanceValid)
			{
				playButton.SetState(ButtonState.Enabled, false);
			}
		}

		/// <summary>
		/// Script-bound: stores the current lances under the current budget key. Does nothing when
		/// no screen is live.
		/// </summary>
		[ScriptBinding]
		public static void SaveLastLance()
		{
			if (SkirmishSettings_Beta.instance != null)
			{
				SkirmishSettings_Beta.instance.playerSettings.LastUsedLances[SkirmishSettings_Beta.instance.CostToUID(SkirmishSettings_Beta.instance.maxCBills)] = SkirmishSettings_Beta.instance.FinalizeLances();
				ActiveOrDefaultSettings.SaveUserSettings();
			}
		}

		/// <summary>
		/// Script-bound: reloads user settings, then rebuilds both panels from them. Does nothing
		/// when no screen is live.
		/// </summary>
		[ScriptBinding]
		public static void LoadLastLance()
		{
			if (SkirmishSettings_Beta.instance != null)
			{
				ActiveOrDefaultSettings.LoadUserSettings(delegate
				{
					SkirmishSettings_Beta.instance.playerSettings = ActiveOrDefaultSettings.CloudSettings;
					SkirmishSettings_Beta.instance.InitializeLanceModules(SkirmishSettings_Beta.instance.battleValueIndex);
				});
			}
		}

		/// <summary>
		/// Escape first closes any open dropdown. Only when none is open does it act as Back.
		/// </summary>
		public override bool HandleEscapeKeypress()
		{
			if (this.anyOpenDropdowns)
			{
				this.HideAllDropdowns();
			}
			else
			{
				this.ReceiveButtonPress("Back");
			}
			return true;
		}

		/// <summary>
		/// Enter is ignored while a dropdown is open; otherwise it clicks Play if Play is visible.
		/// </summary>
		public override bool HandleEnterKeypress()
		{
			return !this.anyOpenDropdowns && base.ClickButtonIfVisible(this.playButton);
		}

		/// <summary>
		/// True when the map module, either lance panel or the budget dropdown has a list open.
		/// </summary>
		private bool anyOpenDropdowns
		{
			get
			{
				return this.mapModule.anyOpenDropdowns || this.playerLancePreview.anyOpenDropdowns || this.opponentLancePreview.anyOpenDropdowns || this.lanceBudgetDropdown.DropdownVisible;
			}
		}

		private void HideAllDropdowns()
		{
			this.mapModule.HideAllDropdowns();
			this.playerLancePreview.HideAllDropdowns();
			this.opponentLancePreview.HideAllDropdowns();
			this.lanceBudgetDropdown.Hide();
		}

		private CloudUserSettings playerSettings;

		[SerializeField]
		private HBSDOTweenButton playButton;

		[SerializeField]
		private RectTransform playerLanceAnchor;

		[SerializeField]
		private RectTransform opponentLanceAnchor;

		[SerializeField]
		private ZENVORIA_Dropdown lanceBudgetDropdown;
		
		private LancePreviewPanel playerLancePreview;

		private LancePreviewPanel opponentLancePreview;

		private MapModule mapModule;

		private ProfileBreadcrumb profileBreadcrumb;

		/// <summary>
		/// Decides in OnPooled whether the breadcrumb is pooled. It is set to true only when a map
		/// is launched.
		/// </summary>
		private bool poolProfileBreadcrumb;

		private List<MechDef> stockMechs;

		private List<PilotDef> allPilots;

		private List<Pilot> allLCPilots;

		private List<LanceDef> allLances;

		/// <summary>
		/// Lances that fit each budget, keyed by MaxCBills.
		/// </summary>
		private Dictionary<int, List<LanceDef>> lancesByBV;

		/// <summary>
		/// Budget of the selected lance size. It stays -1 until InitializeLanceModules first runs.
		/// </summary>
		private int maxCBills = -1;

		/// <summary>
		/// Index into the lance size definitions; the default of 0 picks the first definition.
		/// </summary>
		private int battleValueIndex;

		/// <summary>
		/// The live screen used by the static script-bound methods; null while pooled.
		/// </summary>
		private static SkirmishSettings_Beta instance;


	}
}
