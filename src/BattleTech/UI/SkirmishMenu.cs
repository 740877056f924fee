/*
 * Runs the skirmish setup screen. It builds the map and lance list modules behind the loading
 * curtain, waits until both report Ready, then syncs the battle value dropdown and the start
 * button. Lance or battle value changes re-check playability through UpdatePlayable. Starting a
 * match turns the selected encounter and valid mech entries into a Contract, removes this module
 * and launches the contract once the curtain is up. In multiplayer the host starts a server and
 * waits for message events while clients send their lance, and OnPooled undoes the setup and
 * subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Common;
using BattleTech.Common.Events.Types;
using BattleTech.Common.Models;
using BattleTech.Framework;
using BattleTech.Network;
using BattleTech.Network.Client;
using BattleTech.Network.Models;
using BattleTech.UI.TMProWrapper;
using DG.Tweening;
using ZENVORIA;
using Localize;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_SK_MenuHUD")]
	public class SkirmishMenu : UIModule
	{
		private static readonly ZENVORIA.Logging.ILog logger = ZENVORIA.Logging.Logger.GetLogger("UI");

		/// <summary>
		/// Caption colour of the battle value dropdown when it is enabled; INACTIVE_COLOR is used
		/// when it is not.
		/// </summary>
		public static readonly Color ACTIVE_COLOR = new Color(0.97f, 1f, 1f, 0.54f);

		public static readonly Color INACTIVE_COLOR = new Color(0.349f, 0.349f, 0.349f, 0.54f);

		public static readonly Color ACTIVE_ARROW_COLOR = new Color(0.9296875f, 0.6171875f, 0.078125f, 1f);

		public static readonly Color UNAVAILABLE_RED = new Color(0.992f, 0.054f, 0.27f, 1f);

		public bool isMultiplayer;

		public bool isMultiplayerHost;

		private SkirmishListView listView;

		private SkirmishMapModule mapView;

		[SerializeField]
		private ZENVORIAButton optionsBtn;

		[SerializeField]
		private ZENVORIAButton escapeBtn;

		[SerializeField]
		private ZENVORIAButton startArenaBtn;

		[SerializeField]
		private Dropdown lanceBattleValue;

		[SerializeField]
		private Image lanceBVArrow;

		[SerializeField]
		private LocalizableText stockMechsLabel;

		[SerializeField]
		private ZENVORIAToggle stockMechsBtn;

		[SerializeField]
		private ZENVORIAButton hostGameBtn;

		[SerializeField]
		private ZENVORIAButton readyBtn;

		[SerializeField]
		private ZENVORIAButton hostReadyBtn;

		[SerializeField]
		[Header("Multiplayer Options")]
		private GameObject lobbyConfigurationPanel;

		[SerializeField]
		private ZENVORIA_InputField lobbyName;

		[SerializeField]
		private LocalizableText lobbyNameErrorText;

		private Contract presetContract;

		private Coroutine waitForReadyRoutine;

		/// <summary>
		/// Returns the lance cost cap. In skirmish it is the cap of the dropdown's selected lance
		/// size. Otherwise it returns a fixed large value when no encounter is selected. With an
		/// encounter, it returns the first cap in list order that is at least the encounter's
		/// estimate: with caps 4M then 8M, an estimate of 5M gives 8M. An estimate above every cap
		/// is returned unchanged.
		/// </summary>
		public int BattleValue
		{
			get
			{
				if (IsSkirmish)
				{
					return MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions[lanceBattleValue.value].MaxCBills;
				}
				if (mapView.SelectedEncounter == null)
				{
					return 100000000;
				}
				int estimatedBattleValue = mapView.SelectedEncounter.ActiveEncounter.EstimatedBattleValue;
				foreach (LanceSizeDef lanceDef in MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions)
				{
					if (estimatedBattleValue <= lanceDef.MaxCBills)
					{
						return lanceDef.MaxCBills;
					}
				}
				return estimatedBattleValue;
			}
		}

		/// <summary>
		/// Constant true, so BattleValue reads the dropdown and UpdateAllMenus leaves the dropdown
		/// enabled.
		/// </summary>
		public bool IsSkirmish => true;

		private void Awake()
		{
			lanceBattleValue.onValueChanged.AddListener(OnBattleValueSelected);
		}

		/// <summary>
		/// Module setup is queued to run once the loading curtain is visible, and only then is the
		/// curtain shown, so the map and list modules are created and populated behind it. The
		/// readiness coroutine hides the curtain later, and its handle is stored so OnPooled can
		/// stop it.
		/// </summary>
		public override void OnAddedToHierarchy()
		{
			LazySingletonBehavior<UIManager>.Instance.SetReferenceResolution(BTCanvasScale.DEFAULT);
			Init();
			LoadingCurtain.ExecuteWhenVisible(delegate
			{
				base.transform.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
				lanceBattleValue.ClearOptions();
				// Dropdown indexes follow the order of LanceSizeDefDefaultDefinitions, which
				// BattleValue and UpdateAllMenus rely on.
				lanceBattleValue.AddOptions(MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions.Select((LanceSizeDef d) => d.DisplayName).ToList());
				mapView = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SkirmishMapModule>("");
				mapView.SetSkirmishMenu(this);
				mapView.SetInteractable(isInteractable: true);
				listView = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SkirmishListView>("");
				listView.SetSkirmishMenu(this);
				listView.transform.SetAsLastSibling();
				listView.SortBehavior = SortingBehavior.OnBottom;
				stockMechsLabel.SetText("Stock Mechs Only");
				stockMechsBtn.SetState(ButtonState.Selected, true);
				stockMechsBtn.SetLocked(locked: true);
				optionsBtn.gameObject.SetActive(value: false);
				// Start stays unavailable until UpdatePlayable confirms that both modules can
				// play.
				SetSkirmishPlayable(isPlayable: false);
				listView.UpdateBattleValues();
				UpdatePlayable();
				waitForReadyRoutine = StartCoroutine(CheckForModuleReadiness());
				AudioEventManager.PlayComputerVO(ComputerVOEvents.Welcome_Commander, null);
				if (isMultiplayer)
				{
					MultiplayerSetup();
					mapView.PopulateMultiplayerMaps();
				}
				else
				{
					mapView.PopulateLocalMaps();
				}
			});
			LoadingCurtain.Show();
		}

		public void SetSimContract(Contract contract)
		{
			presetContract = contract;
		}

		/// <summary>
		/// Polls once per frame until both modules are Ready; only then are the menus synced and
		/// the curtain hidden.
		/// </summary>
		private IEnumerator CheckForModuleReadiness()
		{
			while (!mapView.Ready || !listView.Ready)
			{
				yield return null;
			}
			UpdateAllMenus();
			waitForReadyRoutine = null;
			LoadingCurtain.Hide();
		}

		public void SetSkirmishPlayable(bool isPlayable)
		{
			if (!isMultiplayer)
			{
				startArenaBtn.SetState(isPlayable ? ButtonState.Enabled : ButtonState.Unavailable, true);
			}
		}

		private void OnBackClick()
		{
			if (isMultiplayer)
			{
				LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<GameBrowser>("");
			}
			else
			{
				LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<MainMenu>("");
			}
			Pool();
		}

		public override void ReceiveButtonPress(string button)
		{
			base.ReceiveButtonPress(button);
			NetworkGameInstance networkGameInstance = UnityGameInstance.BattleTechGame.NetworkGameInstance;
			NetworkGameInterface networkAPI = UnityGameInstance.BattleTechGame.NetworkAPI;
			switch (button)
			{
			case "Host Game":
			{
				// An empty lobby name shows the error text and stops hosting.
				if (string.IsNullOrEmpty(lobbyName.text))
				{
					lobbyNameErrorText.gameObject.SetActive(value: true);
					break;
				}
				lobbyNameErrorText.gameObject.SetActive(value: false);
				GameServerConfiguration config = new GameServerConfiguration(VersionInfo.ProductVersion)
				{
					Name = lobbyName.text,
					Port = 16052,
					LobbyId = BTLobbyID.CreateLocal(Guid.NewGuid().ToString(), UnityGameInstance.BattleTechGame.ProfileManager.ActiveSession.ID)
				};
				// After the server starts, Start is shown but stays unavailable until
				// OnPlayerLobbyReady enables it, and this menu and the list are locked.
				networkGameInstance.StartServer(config, null);
				listView.UpdateMultiplayerStatus("Waiting for Player...");
				hostGameBtn.gameObject.SetActive(value: false);
				startArenaBtn.gameObject.SetActive(value: true);
				startArenaBtn.SetState(ButtonState.Unavailable);
				SetState(UIState.Disabled);
				listView.SetState(UIState.Disabled);
				break;
			}
			case "Ready":
				// Sends the current lance built from the selected encounter, then locks the ready
				// button and the menus. UnReady re-enables them but sends nothing.
				networkAPI.SendLance(GenerateContract().Lances);
				readyBtn.SetState(ButtonState.Unavailable);
				SetState(UIState.Disabled);
				listView.SetState(UIState.Disabled);
				break;
			case "UnReady":
				readyBtn.SetState(ButtonState.Enabled);
				SetState(UIState.Enabled);
				listView.SetState(UIState.Enabled);
				break;
			case "Start Skirmish":
				if (!isMultiplayer)
				{
					OnMapStartClick();
				}
				break;
			case "Escape":
				OnBackClick();
				break;
			}
		}

		/// <summary>
		/// Needs a selected encounter. Invalid mech entries are logged and skipped. Units go under
		/// the active network session's team GUID, or under a fixed GUID when there is no session;
		/// that is the same literal the local start paths use.
		/// </summary>
		private Contract GenerateContract()
		{
			Contract contract = new Contract(mapView.SelectedEncounter.Map.MapName, mapView.SelectedEncounter.Map.MapPath, mapView.SelectedEncounter.ActiveEncounter.EncounterLayerGUID, mapView.SelectedEncounter.ActiveEncounter.ContractTypeValue, LazySingletonBehavior<UnityGameInstance>.Instance.Game, null, null, false, -1, 0, null);
			contract.mapMoodIndex = mapView.selectedMoodIndex;
			NetworkGameSession activeSession = UnityGameInstance.BattleTechGame.NetworkGameInstance.ActiveSession;
			foreach (SkirmishMechEntry item in listView.PlayerLance)
			{
				if (!item.IsValid())
				{
					logger.LogError($"Invalid Mech Entry: {item.curMechDef}");
					continue;
				}
				string inTeamGUID = ((activeSession == null) ? "bf40fd39-ccf9-47c4-94a6-061809681140" : activeSession.TeamGUID);
				contract.Lances.AddUnit(inTeamGUID, item.curMechDef, item.curPilotDef);
			}
			contract.Accept(false);
			contract.mapMood = mapView.SelectedMood;
			return contract;
		}

		/// <summary>
		/// Launch path for a contract supplied through SetSimContract. Only the player lance is
		/// added to it, then the same teardown and curtain sequence as OnMapStartClick runs.
		/// </summary>
		private void MapStartSim()
		{
			Contract contract = presetContract;
			foreach (SkirmishMechEntry item in listView.PlayerLance)
			{
				if (item.IsValid())
				{
					contract.Lances.AddUnit("bf40fd39-ccf9-47c4-94a6-061809681140", item.curMechDef, item.curPilotDef);
				}
			}
			LazySingletonBehavior<UIManager>.Instance.RemoveModule(this);
			contract.Accept(false);
			contract.mapMood = mapView.SelectedMood;
			LazySingletonBehavior<UIManager>.Instance.SetReferenceResolution(BTCanvasScale.MIN);
			AudioEventManager.PlayLoadingMusic();
			// The launch waits until the curtain covers the screen, and the curtain stays up until
			// LevelLoader reports the interstitial loaded.
			LoadingCurtain.ExecuteWhenVisible(delegate
			{
				StartCoroutine(DelaySFXAudioPause());
				UnityGameInstance.BattleTechGame.LaunchContract(contract);
			});
			LoadingCurtain.ShowUntil(() => LevelLoader.InterstitialLoaded);
		}

		/// <summary>
		/// A preset contract takes priority. Otherwise a new contract is built from the selected
		/// encounter, with player entries and, in skirmish, opposition entries added under two
		/// different fixed team GUIDs. Invalid entries are skipped here without logging.
		/// </summary>
		private void OnMapStartClick()
		{
			AudioEventManager.PlayComputerVO(ComputerVOEvents.Mission_Load, null);
			if (presetContract != null)
			{
				MapStartSim();
				return;
			}
			Contract contract = new Contract(mapView.SelectedEncounter.Map.MapName, mapView.SelectedEncounter.Map.MapPath, mapView.SelectedEncounter.ActiveEncounter.EncounterLayerGUID, mapView.SelectedEncounter.ActiveEncounter.ContractTypeValue, LazySingletonBehavior<UnityGameInstance>.Instance.Game, null, null, false, -1, 0, null);
			foreach (SkirmishMechEntry playerEntry in listView.PlayerLance)
			{
				if (playerEntry.IsValid())
				{
					contract.Lances.AddUnit("bf40fd39-ccf9-47c4-94a6-061809681140", playerEntry.curMechDef, playerEntry.curPilotDef);
				}
			}
			if (IsSkirmish)
			{
				foreach (SkirmishMechEntry opponentEntry in listView.OppositionLance)
				{
					if (opponentEntry.IsValid())
					{
						contract.Lances.AddUnit("757173dd-b4e1-4bb5-9bee-d78e623cc867", opponentEntry.curMechDef, opponentEntry.curPilotDef);
					}
				}
			}
			LazySingletonBehavior<UIManager>.Instance.RemoveModule(this);
			contract.Accept(false);
			contract.mapMood = mapView.SelectedMood;
			LazySingletonBehavior<UIManager>.Instance.SetReferenceResolution(BTCanvasScale.MIN);
			AudioEventManager.PlayLoadingMusic();
			LoadingCurtain.ExecuteWhenVisible(delegate
			{
				StartCoroutine(DelaySFXAudioPause());
				UnityGameInstance.BattleTechGame.LaunchContract(contract);
			});
			LoadingCurtain.ShowUntil(() => LevelLoader.InterstitialLoaded);
		}

		/// <summary>
		/// Waits five seconds after the launch starts, then pauses SFX audio.
		/// </summary>
		public IEnumerator DelaySFXAudioPause()
		{
			yield return new WaitForSeconds(5f);
			AudioEventManager.PauseSFXAudio();
		}

		/// <summary>
		/// Resets states for reuse, and stops coroutines only while the readiness wait is still
		/// running. Unsubscribing mirrors MultiplayerSetup, so isMultiplayer and isMultiplayerHost
		/// must keep the values they had at setup.
		/// </summary>
		public override void OnPooled()
		{
			base.OnPooled();
			presetContract = null;
			SetState(UIState.Enabled);
			listView.SetState(UIState.Enabled);
			mapView.SetState(UIState.Enabled);
			readyBtn.SetState(ButtonState.Enabled);
			if (waitForReadyRoutine != null)
			{
				StopAllCoroutines();
				waitForReadyRoutine = null;
			}
			LazySingletonBehavior<UIManager>.Instance.RemoveModule(mapView);
			LazySingletonBehavior<UIManager>.Instance.RemoveModule(listView);
			if (isMultiplayer)
			{
				if (isMultiplayerHost)
				{
					dem.RemoveSubscriber(MessageCenterMessageType.PlayerJoined, OnPlayerJoined);
				}
				dem.RemoveSubscriber(MessageCenterMessageType.PlayerLobbyReady, OnPlayerLobbyReady);
			}
			lobbyConfigurationPanel.SetActive(value: false);
			lobbyNameErrorText.gameObject.SetActive(value: false);
		}

		private void OnNetworkGameInitializationComplete(MessageCenterMessage message)
		{
			_ = UnityGameInstance.BattleTechGame.NetworkGameInstance;
			UnityGameInstance.BattleTechGame.NetworkAPI.SendLance(GenerateContract().Lances);
		}

		private void OnPlayerJoined(MessageCenterMessage message)
		{
			PlayerJoinedMessage playerJoinedMessage = (PlayerJoinedMessage)message;
			// The status shows the joining player's handle on one line and the ready prompt on the
			// next.
			listView.UpdateMultiplayerStatus(Strings.T("{0} Joined" + Environment.NewLine + "Waiting for Ready...", playerJoinedMessage.PlayerInfo.Handle));
		}

		private void OnPlayerLobbyReady(MessageCenterMessage message)
		{
			// Enabling Start only shows where the button is visible: MultiplayerSetup hides it,
			// and only the host's Host Game shows it again.
			listView.UpdateMultiplayerStatus("Opponent Ready!", false);
			startArenaBtn.SetState(ButtonState.Enabled);
		}

		/// <summary>
		/// Runs on a dropdown change: reselects the initial lances, refreshes battle values and
		/// rechecks Start. Setting lanceBattleValue.value in code also raises this.
		/// </summary>
		private void OnBattleValueSelected(int val)
		{
			listView.SelectInitialLances();
			listView.UpdateBattleValues();
			UpdatePlayable();
		}

		/// <summary>
		/// Start is playable only when both the lance list and the map allow it, and
		/// SetSkirmishPlayable ignores this in multiplayer.
		/// </summary>
		public void UpdatePlayable()
		{
			SetSkirmishPlayable(listView.CanPlay() && mapView.CanPlay());
		}

		/// <summary>
		/// Does nothing until both modules are Ready, so calls made before CheckForModuleReadiness
		/// finishes have no effect. Outside skirmish it selects the dropdown index whose cap equals
		/// BattleValue and leaves it as it was if none matches.
		/// </summary>
		public void UpdateAllMenus()
		{
			if (!mapView.Ready || !listView.Ready)
			{
				return;
			}
			lanceBattleValue.enabled = IsSkirmish;
			lanceBattleValue.captionText.color = (IsSkirmish ? ACTIVE_COLOR : INACTIVE_COLOR);
			lanceBVArrow.color = ((!IsSkirmish) ? INACTIVE_COLOR : ACTIVE_ARROW_COLOR);
			if (!IsSkirmish)
			{
				int battleValue = BattleValue;
				for (int i = 0; i < MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions.Count; i++)
				{
					if (MultiplayerMenuOptions.LanceSizeDefDefaultDefinitions[i].MaxCBills == battleValue)
					{
						lanceBattleValue.value = i;
						break;
					}
				}
			}
			listView.SelectInitialLances();
			UpdatePlayable();
		}

		public void SetDisabled(bool isDisabled = false)
		{
			mapView.SetDisabled(isDisabled);
			optionsBtn.SetState(isDisabled ? ButtonState.Unavailable : ButtonState.Enabled);
			lanceBattleValue.interactable = !isDisabled;
			stockMechsBtn.SetState(isDisabled ? ButtonState.Unavailable : ButtonState.Enabled);
		}

		/// <summary>
		/// The host gets the Host Game button, a default lobby name built from the callsign and a
		/// PlayerJoined subscription. A client gets Ready and a locked menu. Both subscribe to
		/// PlayerLobbyReady and react when the lance selection or map settings change.
		/// </summary>
		private void MultiplayerSetup()
		{
			listView.HideOppositionLance(true);
			listView.UpdateMultiplayerStatus("");
			if (isMultiplayerHost)
			{
				dem.AddSubscriber(MessageCenterMessageType.PlayerJoined, OnPlayerJoined);
				hostGameBtn.gameObject.SetActive(value: true);
				lobbyName.text = $"{UnityGameInstance.BattleTechGame.ProfileManager.ActiveSession.Callsign}'s Lobby";
			}
			else
			{
				readyBtn.gameObject.SetActive(value: true);
				SetDisabled(isDisabled: true);
			}
			dem.AddSubscriber(MessageCenterMessageType.PlayerLobbyReady, OnPlayerLobbyReady);
			startArenaBtn.gameObject.SetActive(value: false);
			listView.OnSelectionUpdate.AddListener(OnMechListSelectionUpdated);
			mapView.OnMapSettingsUpdated.AddListener(OnMapSettingsUpdated);
			lobbyConfigurationPanel.SetActive(value: true);
		}

		/// <summary>
		/// Resends the lance on every selection change while a network game is active.
		/// </summary>
		private void OnMechListSelectionUpdated()
		{
			if (UnityGameInstance.BattleTechGame.NetworkGameInstance.IsNetworkGameActive())
			{
				NetworkGameInterface networkAPI = UnityGameInstance.BattleTechGame.NetworkAPI;
				Contract contract = GenerateContract();
				networkAPI.SendLance(contract.Lances);
			}
		}

		private void OnMapSettingsUpdated()
		{
			// Reacts only for the host of an active network game.
			if (UnityGameInstance.BattleTechGame.NetworkGameInstance.IsNetworkGameActive() && UnityGameInstance.BattleTechGame.NetworkGameInstance.ActiveSession.IsHost)
			{
				GenerateContract();
			}
		}
	}
}
