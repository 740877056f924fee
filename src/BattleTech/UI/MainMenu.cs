/*
 * Drives the game's main menu screen: it wires its buttons and sub-menus to the rest of the game,
 * keeps the load and continue buttons in step with the save list, and plays a background video.
 * Set-up happens in Init and OnAddedToHierarchy, which subscribe to message-center events that
 * OnPooled later removes. Every button press arrives as a string in ReceiveButtonPress and is
 * routed to sub-menus, popups, other UI modules, web links or the load and career flows. On a
 * first run it chains popups, then compares the machine against per-OS minimum specs. The static
 * SetAutoLaunch helpers can queue a button press for the next time the menu is entered.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using BattleTech.Data;
using BattleTech.Rendering;
using BattleTech.Save;
using BattleTech.Save.Profiles;
using BattleTech.Save.SaveGameStructure;
using BattleTech.UI.TMProWrapper;
using DG.Tweening;
using ZENVORIA;
using ZENVORIA.Data;
using Localize;
using Newtonsoft.Json;
using Steamworks;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_mainMenu-Screen_V3")]
	public class MainMenu : UIModule
	{
		/// <summary>
		/// Reads through to the game's data manager on every access; nothing is cached here.
		/// </summary>
		private DataManager dm
		{
			get
			{
				return UnityGameInstance.BattleTechGame.DataManager;
			}
		}

		/// <summary>
		/// Caches the game's constants, message center and profile manager, which the rest of the
		/// class reads through these fields, so Init must run before any other member uses them.
		/// </summary>
		public override void Init()
		{
			base.Init();
			this.appConstants = UnityGameInstance.BattleTechGame.ApplicationConstants;
			this._messageCenter = UnityGameInstance.BattleTechGame.MessageCenter;
			this._profileManager = UnityGameInstance.BattleTechGame.ProfileManager;
			// Objects listed in enableInDevelopmentbuildsOnly are shown only when test tools are
			// enabled and hidden otherwise.
			bool active = DebugBridge.TestToolsEnabled;
			foreach (GameObject gameObject in this.enableInDevelopmentbuildsOnly)
			{
				gameObject.SetActive(active);
			}
			this.TestDLCBanner();
		}

		/// <summary>
		/// When the menu becomes visible and a video player exists but is idle, the clip is picked
		/// for the current resolution before playback starts; hiding the menu stops the video.
		/// </summary>
		public override void OnVisibilityChange(bool lastVisibility)
		{
			base.OnVisibilityChange(lastVisibility);
			if (base.Visible)
			{
				if (this.bgVideoPlayer != null && !this.bgVideoPlayer.isPlaying)
				{
					this.SetBGVideo();
					this.bgVideoPlayer.Play();
					return;
				}
			}
			else
			{
				this.bgVideoPlayer.Stop();
			}
		}

		/// <summary>
		/// Runs each time the menu is added to the hierarchy: mounts the custom units and lances
		/// store, starts menu music if audio is ready, and registers the message handlers that
		/// OnPooled removes.
		/// </summary>
		public override void OnAddedToHierarchy()
		{
			base.OnAddedToHierarchy();
			ActiveOrDefaultSettings.CloudSettings.customUnitsAndLances.MountMemoryStore(this.uiManager.dataManager);
			if (AudioEventManager.MusicInitialized)
			{
				AudioEventManager.PlayMainMenuMusic();
			}
			this._profileBreadcrumb = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<ProfileBreadcrumb>("", true);
			this._messageCenter.AddSubscriber(MessageCenterMessageType.OnProfileLoginUpdate, new ReceiveMessageCenterMessage(this.OnLoginUpdate));
			this._messageCenter.AddSubscriber(MessageCenterMessageType.OnProfileSwitched, new ReceiveMessageCenterMessage(this.OnLoginUpdate));
			// While the intro cinematic is held, background video and first-run popups wait for
			// OnCinematicEnd; otherwise video waits for the enter-main-menu event and first-run
			// info appears at once.
			if (IntroCinematicLauncher.HoldForIntroVideo)
			{
				this._messageCenter.AddSubscriber(MessageCenterMessageType.OnCinematicEnd, new ReceiveMessageCenterMessage(this.PlayBGVideo));
				if (FirstRun.FirstLaunchMessageRun || FirstRun.FirstGDPRRun)
				{
					this._messageCenter.AddSubscriber(MessageCenterMessageType.OnCinematicEnd, new ReceiveMessageCenterMessage(this.ShowFirstRunInfo));
				}
			}
			else
			{
				this._messageCenter.AddSubscriber(MessageCenterMessageType.OnEnterMainMenu, new ReceiveMessageCenterMessage(this.PlayBGVideo));
				if (FirstRun.FirstLaunchMessageRun || FirstRun.FirstGDPRRun)
				{
					this.ShowFirstRunInfo(null);
				}
			}
			this._version.SetText(VersionInfo.GetReleaseVersion(), new object[0]);
			LoadingCurtain.Hide(true);
			// The save refresh display follows the same rule: it is deferred to the end of the
			// cinematic with a finite subscriber, or run now with a null message.
			if (IntroCinematicLauncher.HoldForIntroVideo)
			{
				this._messageCenter.AddFiniteSubscriber(MessageCenterMessageType.OnCinematicEnd, new ReceiveMessageCenterMessageAutoDelete(this.ShowRefreshingSaves));
			}
			else
			{
				this.ShowRefreshingSaves(null);
			}
			// Published last, after every OnEnterMainMenu subscriber above has been registered.
			this._messageCenter.PublishMessage(new EnterMainMenuMessage());
		}

		/// <summary>
		/// While the save structure is still refreshing, every load and continue button is
		/// disabled, the nav panel is hidden and the spinner is shown. Three finite subscribers are
		/// then registered to re-enable the buttons once the refresh message arrives. When no
		/// refresh is running, the nav panel is shown and the buttons are updated at once.
		/// </summary>
		private bool ShowRefreshingSaves(MessageCenterMessage message)
		{
			if (this.saveStructure.Refreshing)
			{
				if (this._continueButton != null)
				{
					this._continueButton.SetState(ButtonState.Disabled, false);
				}
				if (this.campaignLoadButton != null)
				{
					this.campaignLoadButton.SetState(ButtonState.Disabled, false);
				}
				if (this.skirmishLoadButton != null)
				{
					this.skirmishLoadButton.SetState(ButtonState.Disabled, false);
				}
				if (this._careerContinueButton != null)
				{
					this._careerContinueButton.SetState(ButtonState.Disabled, false);
				}
				if (this.careerLoadButton != null)
				{
					this.careerLoadButton.SetState(ButtonState.Disabled, false);
				}
				if (this.mainNavPanel != null && this.mainNavPanel.activeSelf)
				{
					this.mainNavPanel.SetActive(false);
				}
				if (this.refreshingSavesSpinner != null)
				{
					this.refreshingSavesSpinner.SetActive(true);
				}
				this._messageCenter.AddFiniteSubscriber(MessageCenterMessageType.SaveGameStructure_StructureRefreshedMessage, new ReceiveMessageCenterMessageAutoDelete(this.EnableSkirmishLoadIfSkirmishSaves));
				this._messageCenter.AddFiniteSubscriber(MessageCenterMessageType.SaveGameStructure_StructureRefreshedMessage, new ReceiveMessageCenterMessageAutoDelete(this.EnableCampaignLoadIfSaves));
				this._messageCenter.AddFiniteSubscriber(MessageCenterMessageType.SaveGameStructure_StructureRefreshedMessage, new ReceiveMessageCenterMessageAutoDelete(this.EnableCareerLoadIfCareerSaves));
				return true;
			}
			if (this.mainNavPanel != null && !this.mainNavPanel.activeSelf)
			{
				this.mainNavPanel.SetActive(true);
			}
			this.EnableSkirmishLoadIfSkirmishSaves(message);
			this.EnableCampaignLoadIfSaves(message);
			this.EnableCareerLoadIfCareerSaves(message);
			return true;
		}

		/// <summary>
		/// Updates the campaign load button from the campaign slot count and the campaign continue
		/// button from the most recent campaign save. The spinner is hidden only when a message is
		/// passed, so a direct call with null leaves it as it is.
		/// </summary>
		private bool EnableCampaignLoadIfSaves(MessageCenterMessage message)
		{
			if (this.mainNavPanel != null && !this.mainNavPanel.activeSelf)
			{
				this.mainNavPanel.SetActive(true);
			}
			if (message != null && this.refreshingSavesSpinner != null)
			{
				this.refreshingSavesSpinner.SetActive(false);
			}
			this.EnableLoadButtonsIfSaves(message, new Func<List<SlotModel>>(this.saveStructure.GetAllCampaignSlots), new ZENVORIAButton[]
			{
				this.campaignLoadButton
			});
			SlotModel mostRecentCampaignSave = LazySingletonBehavior<UnityGameInstance>.Instance.Game.SaveManager.GameInstanceSaves.MostRecentCampaignSave;
			this.EnableContinueIfValid(mostRecentCampaignSave, this._continueButton);
			return true;
		}

		/// <summary>
		/// Skirmish counterpart of EnableCampaignLoadIfSaves; it has no continue button to update.
		/// </summary>
		private bool EnableSkirmishLoadIfSkirmishSaves(MessageCenterMessage message)
		{
			if (this.mainNavPanel != null && !this.mainNavPanel.activeSelf)
			{
				this.mainNavPanel.SetActive(true);
			}
			if (message != null && this.refreshingSavesSpinner != null)
			{
				this.refreshingSavesSpinner.SetActive(false);
			}
			this.EnableLoadButtonIfSaves(message, new Func<List<SlotModel>>(this.saveStructure.GetAllSkirmishSlots), this.skirmishLoadButton);
			return true;
		}

		/// <summary>
		/// Career counterpart of EnableCampaignLoadIfSaves, using career slots and the most recent
		/// career save.
		/// </summary>
		private bool EnableCareerLoadIfCareerSaves(MessageCenterMessage message)
		{
			if (this.mainNavPanel != null && !this.mainNavPanel.activeSelf)
			{
				this.mainNavPanel.SetActive(true);
			}
			if (message != null && this.refreshingSavesSpinner != null)
			{
				this.refreshingSavesSpinner.SetActive(false);
			}
			this.EnableLoadButtonsIfSaves(message, new Func<List<SlotModel>>(this.saveStructure.GetAllCareerSlots), new ZENVORIAButton[]
			{
				this.careerLoadButton
			});
			SlotModel mostRecentCareerSave = LazySingletonBehavior<UnityGameInstance>.Instance.Game.SaveManager.GameInstanceSaves.MostRecentCareerSave;
			this.EnableContinueIfValid(mostRecentCareerSave, this._careerContinueButton);
			return true;
		}

		/// <summary>
		/// Does nothing while the menu is hidden. Otherwise the button is enabled only when the
		/// slot list is non-empty: 0 slots disables it, 3 enables it.
		/// </summary>
		private void EnableLoadButtonIfSaves(MessageCenterMessage message, Func<List<SlotModel>> getSlots, ZENVORIAButton button)
		{
			if (base.Visible)
			{
				int count = getSlots().Count;
				Debug.Log("Counted " + count + " save slots");
				button.SetState((count > 0) ? ButtonState.Enabled : ButtonState.Disabled, false);
			}
		}

		/// <summary>
		/// Same rule as EnableLoadButtonIfSaves, applied to each button in the array from a single
		/// slot count.
		/// </summary>
		private void EnableLoadButtonsIfSaves(MessageCenterMessage message, Func<List<SlotModel>> getSlots, ZENVORIAButton[] buttons)
		{
			if (base.Visible)
			{
				int count = getSlots().Count;
				Debug.Log("Counted " + count + " save slots");
				foreach (ZENVORIAButton hbsbutton in buttons)
				{
					hbsbutton.SetState((count > 0) ? ButtonState.Enabled : ButtonState.Disabled, false);
				}
			}
		}

		/// <summary>
		/// A missing slot disables the button; otherwise the slot's own CanLoad result decides.
		/// Nothing changes while the menu is hidden.
		/// </summary>
		private void EnableContinueIfValid(SlotModel slot, ZENVORIAButton button)
		{
			if (!base.Visible)
			{
				return;
			}
			if (slot == null)
			{
				button.SetState(ButtonState.Disabled, false);
				return;
			}
			bool enabled = slot.CanLoad();
			button.SetState(enabled ? ButtonState.Enabled : ButtonState.Disabled, false);
		}

		/// <summary>
		/// Escape backs out of an open campaign, skirmish or career sub-menu, and otherwise opens
		/// the quit prompt. It returns true in both cases.
		/// </summary>
		public override bool HandleEscapeKeypress()
		{
			if (this._campaignMenu.activeInHierarchy || this._skirmishMenu.activeInHierarchy || this._careerMenu.activeInHierarchy)
			{
				this.ReceiveButtonPress("Back");
			}
			else
			{
				this.ReceiveButtonPress("Quit");
			}
			return true;
		}

		/// <summary>
		/// Dispatches on the button's string id after the base class has seen it; an id matching
		/// none of the branches does nothing further here. Several ids open another module and then
		/// pool this menu, while popups open on top of it.
		/// </summary>
		public override void ReceiveButtonPress(string button)
		{
			base.ReceiveButtonPress(button);
			string a = button;
			if (a == "Campaign")
			{
				this.ShowSubMenu(MainMenu.SubMenu.Campaign);
				return;
			}
			if (a == "Career")
			{
				this.ShowSubMenu(MainMenu.SubMenu.Career);
				return;
			}
			if (a == "Skirmish")
			{
				this.ShowSubMenu(MainMenu.SubMenu.Skirmish);
				return;
			}
			if (a == "Back")
			{
				this.ShowSubMenu(MainMenu.SubMenu.None);
				return;
			}
			// Continue resumes the most recent campaign save, while Career_Continue further down
			// resumes the most recent career save.
			if (a == "Continue")
			{
				this.BeginResumeSave(LazySingletonBehavior<UnityGameInstance>.Instance.Game.SaveManager.GameInstanceSaves.MostRecentCampaignSave);
				return;
			}
			if (a == "New_Campaign" || a == "Load_Campaign" || a == "NonCampaign" || a == "New_Debug_Campaign")
			{
				this.OnCampaignButton(button);
				return;
			}
			if (a == "Skirmish_Multiplayer")
			{
				this.TryLaunchMultiplayer();
				return;
			}
			if (a == "Skirmish_Singleplayer")
			{
				LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SkirmishSettings_Beta>("", true);
				this.Pool(false);
				return;
			}
			if (a == "Skirmish_Load")
			{
				LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SGLoadSavedSkirmishScreen>("", true);
				return;
			}
			if (a == "MechBay")
			{
				LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<SkirmishMechBayPanel>("", true).SetData();
				this.Pool(false);
				return;
			}
			if (a == "Dev_MechLab")
			{
				LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<DebugMechSelectorElement>("", true).SetData();
				this.Pool(false);
				return;
			}
			if (a == "Career_Continue")
			{
				this.BeginResumeSave(LazySingletonBehavior<UnityGameInstance>.Instance.Game.SaveManager.GameInstanceSaves.MostRecentCareerSave);
				return;
			}
			if (a == "Career_Load" || a == "Career_New" || a == "New_Debug_Career")
			{
				this.OnCareerButton(button);
				return;
			}
			if (a == "Settings")
			{
				LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SettingsMenu>("", true);
				return;
			}
			if (a == "Help")
			{
				this.TryShowURL(this.appConstants.HelpURL);
				return;
			}
			if (a == "Support")
			{
				this.TryShowURL(this.appConstants.SupportURL);
				return;
			}
			if (a == "ZENVORIA")
			{
				this.TryShowURL(this.appConstants.HBSURL);
				return;
			}
			if (a == "Paradox")
			{
				this.TryShowURL(this.appConstants.ParadoxURL);
				return;
			}
			if (a == "Facebook")
			{
				this.TryShowURL(this.appConstants.FacebookURL);
				return;
			}
			if (a == "Twitter")
			{
				this.TryShowURL(this.appConstants.TwitterURL);
				return;
			}
			if (a == "Forum")
			{
				this.TryShowURL(this.appConstants.ForumURL);
				return;
			}
			if (a == "BattleTech Website")
			{
				this.TryShowURL(this.appConstants.BTWebsiteURL);
				return;
			}
			if (a == "SeasonPass")
			{
				this.SeasonPassClicked();
				return;
			}
			if (a == "Mods")
			{
				LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<ModManagerScreen>("", true);
				return;
			}
			// The credits module is moved to the last sibling so it draws over the menu. The
			// background video stops while credits play, and the exit action restarts it with a
			// freshly chosen clip.
			if (a == "Credits")
			{
				CreditsModule orCreateUIModule = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<CreditsModule>("", true);
				orCreateUIModule.exitAction = delegate()
				{
					if (this.bgVideoPlayer != null && !this.bgVideoPlayer.isPlaying)
					{
						this.SetBGVideo();
						this.bgVideoPlayer.Play();
					}
				};
				orCreateUIModule.transform.SetAsLastSibling();
				if (this.bgVideoPlayer != null && this.bgVideoPlayer.isPlaying)
				{
					this.bgVideoPlayer.Stop();
				}
				return;
			}
			if (a == "Quit")
			{
				this.QuitApp();
			}
		}

		/// <summary>
		/// A logged-in profile without a callsign is unloaded and treated as logged out. A
		/// logged-in profile that is online, or a local profile, goes straight to the game browser.
		/// Otherwise the first matching case applies: no internet shows an offline error, no login
		/// opens the profile popup that continues on accept, and any remaining case reports the
		/// services as offline.
		/// </summary>
		private void TryLaunchMultiplayer()
		{
			bool isLoggedIn = this._profileManager.IsLoggedIn();
			bool hasCallsign = isLoggedIn && !string.IsNullOrEmpty(this._profileManager.ActiveSession.Callsign);
			if (isLoggedIn && !hasCallsign)
			{
				this._profileManager.UnloadProfile();
				isLoggedIn = false;
			}
			if (isLoggedIn && (this._profileManager.ActiveSession.IsOnline() || this._profileManager.ActiveSession.ProfileType == ProfileType.Local))
			{
				this.LeaveScreenForMultiplayer();
				return;
			}
			if (!LazySingletonBehavior<UnityGameInstance>.Instance.InternetAvailable)
			{
				GenericPopupBuilder.Create("Error", "You appear to be offline").CancelOnEscape().AddFader(new UIColorRef?(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill), 0f, true).Render();
				return;
			}
			if (!isLoggedIn)
			{
				LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<ProfileSwitchPopup>("", true).SetAdvanceToMultiplayer(true).SetOnAcceptCallback(new UnityAction(this.LeaveScreenForMultiplayer));
				return;
			}
			GenericPopupBuilder.Create("Error", "BattleTech Services are currently offline").Render();
		}

		/// <summary>
		/// Links open only after the application constants have loaded; until then a wait popup is
		/// shown. The URL is passed through ProcessURL before it is opened.
		/// </summary>
		private void TryShowURL(string url)
		{
			if (!this.appConstants.Loaded)
			{
				GenericPopupBuilder.Create("Please Wait", "Data Loading").Render();
				return;
			}
			Application.OpenURL(this.appConstants.ProcessURL(url));
		}

		/// <summary>
		/// Activates at most one sub-menu: None hides all three and also resets the top-level radio
		/// set.
		/// </summary>
		private void ShowSubMenu(MainMenu.SubMenu subMenu)
		{
			if (subMenu == MainMenu.SubMenu.None)
			{
				this.topLevelMenu.Reset();
			}
			this._campaignMenu.SetActive(subMenu == MainMenu.SubMenu.Campaign);
			this._skirmishMenu.SetActive(subMenu == MainMenu.SubMenu.Skirmish);
			this._careerMenu.SetActive(subMenu == MainMenu.SubMenu.Career);
		}

		/// <summary>
		/// Refreshes the spinner's percentage text only on every fourth frame while the spinner is
		/// active. The fraction is truncated, so 0.437 shows as "43%".
		/// </summary>
		protected override void Update()
		{
			if (this.refreshingSavesSpinner == null || this.refreshingSavesPercentageText == null || this.saveStructure == null)
			{
				return;
			}
			if (!this.refreshingSavesSpinner.activeInHierarchy || Time.frameCount % 4 != 0)
			{
				return;
			}
			int percent = (int)(this.saveStructure.RefreshPercentage * 100f);
			this.refreshingSavesPercentageText.SetText(string.Format("{0}%", percent), new object[0]);
		}

		/// <summary>
		/// Pools the menu before creating the game browser module.
		/// </summary>
		public void LeaveScreenForMultiplayer()
		{
			this.Pool(false);
			LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<GameBrowser>("", true);
		}

		/// <summary>
		/// Removes the first-run, enter-menu and login subscribers added in OnAddedToHierarchy, and
		/// pools the profile breadcrumb created there.
		/// </summary>
		public override void OnPooled()
		{
			Debug.Log("MainMenu::OnPooled");
			base.OnPooled();
			this._messageCenter.RemoveSubscriber(MessageCenterMessageType.OnCinematicEnd, new ReceiveMessageCenterMessage(this.ShowFirstRunInfo));
			this._messageCenter.RemoveSubscriber(MessageCenterMessageType.OnEnterMainMenu, new ReceiveMessageCenterMessage(this.PlayBGVideo));
			this._messageCenter.RemoveSubscriber(MessageCenterMessageType.OnProfileLoginUpdate, new ReceiveMessageCenterMessage(this.OnLoginUpdate));
			this._messageCenter.RemoveSubscriber(MessageCenterMessageType.OnProfileSwitched, new ReceiveMessageCenterMessage(this.OnLoginUpdate));
			this._profileBreadcrumb.Pool(false);
		}

		private void OnLoginUpdate(MessageCenterMessage message)
		{
			this.TestDLCBanner();
		}

		/// <summary>
		/// Forces the DLC banner active and reinitializes it; this runs from Init and again on
		/// every login or profile-switch message.
		/// </summary>
		public void TestDLCBanner()
		{
			this.DLCBanner.gameObject.SetActive(true);
			this.DLCBanner.InitWidget();
		}

		private void SeasonPassClicked()
		{
			string url = "";
			url = this.appConstants.SteamSeasonPassURL;
			this.TryShowURL(url);
		}

		/// <summary>
		/// The quitPopupUp flag stops a second quit prompt from stacking. NO clears the flag, and
		/// YES shuts the game down.
		/// </summary>
		private void QuitApp()
		{
			if (this.quitPopupUp)
			{
				return;
			}
			this.quitPopupUp = true;
			GenericPopupBuilder.Create("Quit game?", "").AddButton("NO", delegate()
			{
				this.quitPopupUp = false;
			}, true, null).AddButton("YES", delegate()
			{
				LazySingletonBehavior<UnityGameInstance>.Instance.ShutdownGame();
			}, true, null).CancelOnEscape().IsNestedPopupWithBuiltInFader().SetAlwaysOnTop().Render();
		}

		/// <summary>
		/// On the first GDPR run, only the GDPR popup appears now, and the first-launch message is
		/// chained to its pooling; the early return skips the analytics block on that path.
		/// Otherwise the first-launch message shows if due, analytics reporting is switched on, and
		/// graphics settings are reported.
		/// </summary>
		private void ShowFirstRunInfo(MessageCenterMessage message)
		{
			if (FirstRun.FirstGDPRRun)
			{
				GDPRFirstLaunchMessage orCreatePopupModule = this.uiManager.GetOrCreatePopupModule<GDPRFirstLaunchMessage>("", true);
				if (FirstRun.FirstLaunchMessageRun)
				{
					orCreatePopupModule.AddOnPooledAction(new Action(this.DisplayFirstLaunchMessage));
				}
				return;
			}
			if (FirstRun.FirstLaunchMessageRun)
			{
				this.DisplayFirstLaunchMessage();
			}
			if (BattleTech.Network.Services.BattleTechAPI.Analytics != null)
			{
				if (!BattleTech.Network.Services.BattleTechAPI.Analytics.ReportingEnabled)
				{
					BattleTech.Network.Services.BattleTechAPI.Analytics.ReportingEnabled = true;
				}
				BattleTech.Network.Services.BattleTechAPI.Analytics.ReportGraphicsSettings();
			}
		}

		/// <summary>
		/// CheckMinSpec runs once the first-launch popup has been pooled.
		/// </summary>
		public void DisplayFirstLaunchMessage()
		{
			this.uiManager.GetOrCreatePopupModule<FirstLaunchMessage>("", true).AddOnPooledAction(new Action(this.CheckMinSpec));
		}

		/// <summary>
		/// Starts each minimum at int.MaxValue and then loads it from the MinSpec table using the
		/// key prefix for the current OS family. An unrecognized OS shows its own popup and skips
		/// every check. Each requirement the machine falls short of adds one localized line, and a
		/// warning popup appears only when at least one line was added.
		/// </summary>
		private void CheckMinSpec()
		{
			int minGraphicsMemSize = int.MaxValue;
			int minGraphicsShaderLevel = int.MaxValue;
			int minMaxTextureSize = int.MaxValue;
			int minProcessorCount = int.MaxValue;
			int minProcessorMHz = int.MaxValue;
			int minSystemMemorySize = int.MaxValue;
			switch (SystemInfo.operatingSystemFamily)
			{
			case OperatingSystemFamily.MacOSX:
				minGraphicsMemSize = DebugBridge.MinSpec["mac_graphicsMemSize"];
				minGraphicsShaderLevel = DebugBridge.MinSpec["mac_graphicsShaderLevel"];
				minMaxTextureSize = DebugBridge.MinSpec["mac_maxTextureSize"];
				minProcessorCount = DebugBridge.MinSpec["mac_processorCount"];
				minProcessorMHz = DebugBridge.MinSpec["mac_processorMHz"];
				minSystemMemorySize = DebugBridge.MinSpec["mac_systemMemorySize"];
				break;
			case OperatingSystemFamily.Linux:
				minGraphicsMemSize = DebugBridge.MinSpec["lnx_graphicsMemSize"];
				minGraphicsShaderLevel = DebugBridge.MinSpec["lnx_graphicsShaderLevel"];
				minMaxTextureSize = DebugBridge.MinSpec["lnx_maxTextureSize"];
				minProcessorCount = DebugBridge.MinSpec["lnx_processorCount"];
				minProcessorMHz = DebugBridge.MinSpec["lnx_processorMHz"];
				minSystemMemorySize = DebugBridge.MinSpec["lnx_systemMemorySize"];
				break;
			case OperatingSystemFamily.Windows:
				minGraphicsMemSize = DebugBridge.MinSpec["win_graphicsMemSize"];
				minGraphicsShaderLevel = DebugBridge.MinSpec["win_graphicsShaderLevel"];
				minMaxTextureSize = DebugBridge.MinSpec["win_maxTextureSize"];
				minProcessorCount = DebugBridge.MinSpec["win_processorCount"];
				minProcessorMHz = DebugBridge.MinSpec["win_processorMHz"];
				minSystemMemorySize = DebugBridge.MinSpec["win_systemMemorySize"];
				break;
			case OperatingSystemFamily.Other:
				GenericPopupBuilder.Create("Unknown OS", string.Format("Your OS {0} is not recognized", SystemInfo.operatingSystem)).Render();
				return;
			}
			string unmetRequirements = "";
			if (SystemInfo.processorCount < minProcessorCount)
			{
				unmetRequirements += Strings.T("Processor Count: Yours: {0} Required: {1}\n", new object[]
				{
					SystemInfo.processorCount,
					minProcessorCount
				});
			}
			// The frequency comes from GetProcessorFrequency, which can fall back to the value the
			// runtime reports, so the message marks it as approximate with "~".
			int processorFrequency = this.GetProcessorFrequency();
			if (processorFrequency < minProcessorMHz)
			{
				unmetRequirements += Strings.T("Processor MHz: Yours: ~{0} MHz Required: {1} Mhz\n", new object[]
				{
					processorFrequency,
					minProcessorMHz
				});
			}
			if (SystemInfo.systemMemorySize < minSystemMemorySize)
			{
				unmetRequirements += Strings.T("System Memory Size (MB): Yours: {0} Required: {1}\n", new object[]
				{
					SystemInfo.systemMemorySize,
					minSystemMemorySize
				});
			}
			if (SystemInfo.graphicsShaderLevel < minGraphicsShaderLevel)
			{
				unmetRequirements += Strings.T("Graphics Shader Level: Yours: {0} Required: {1}\n", new object[]
				{
					SystemInfo.graphicsShaderLevel,
					minGraphicsShaderLevel
				});
			}
			if (SystemInfo.graphicsMemorySize < minGraphicsMemSize)
			{
				unmetRequirements += Strings.T("Graphics Memory Size (MB): Yours: {0} Required: {1}\n", new object[]
				{
					SystemInfo.graphicsMemorySize,
					minGraphicsMemSize
				});
			}
			if (SystemInfo.maxTextureSize < minMaxTextureSize)
			{
				unmetRequirements += Strings.T("Maximum Texture Size (MB): Yours: {0} Required: {1}\n", new object[]
				{
					SystemInfo.maxTextureSize,
					minMaxTextureSize
				});
			}
			if (unmetRequirements.Length > 0)
			{
				string settingsAdvice = Strings.T("Please consider adjusting your in-game video settings for better performance.");
				string mainBody = string.Format("{0}\n\n{1}", settingsAdvice, unmetRequirements);
				GenericPopupBuilder.Create("Min Spec Warning", mainBody).AddFader(new UIColorRef?(LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.PopupBackfill), 0f, true).Render();
			}
		}

		/// <summary>
		/// Parses the part after '@' in the processor name, dropping its last three characters as
		/// the unit. For example, "Some CPU @ 3.40GHz" splits into two parts, " 3.40GHz" trims to
		/// "3.40GHz", and dropping three characters gives "3.40", which returns 3400 MHz. If the
		/// name has no single '@' or the number does not parse, CPUKill runs and the runtime's
		/// reported processorFrequency is returned.
		/// </summary>
		private int GetProcessorFrequency()
		{
			string processorType = SystemInfo.processorType;
			if (processorType != "n/a")
			{
				string[] parts = processorType.Split(new char[]
				{
					'@'
				});
				if (parts.Length == 2)
				{
					float gigahertz;
					if (float.TryParse(parts[1].Trim().Remove(parts[1].Trim().Length - 3), out gigahertz))
					{
						return (int)(gigahertz * 1000f);
					}
				}
			}
			this.CPUKill();
			return SystemInfo.processorFrequency;
		}

		/// <summary>
		/// Queues one thread-pool work item per logical processor, each of which sleeps for one
		/// second.
		/// </summary>
		private void CPUKill()
		{
			for (int i = 0; i < SystemInfo.processorCount; i++)
			{
				ThreadPool.QueueUserWorkItem(delegate(object stateInfo)
				{
					Thread.Sleep(1000);
				});
			}
		}

		/// <summary>
		/// Fetched on first access from the save manager and cached in _saveStructure after that.
		/// </summary>
		private SaveGameStructure saveStructure
		{
			get
			{
				if (this._saveStructure == null)
				{
					this._saveStructure = LazySingletonBehavior<UnityGameInstance>.Instance.Game.SaveManager.GameInstanceSaves;
				}
				return this._saveStructure;
			}
		}

		/// <summary>
		/// Hooks the load result handler and hides the menu once the loading curtain has opened,
		/// then starts loading the slot. Both handlers are added on every call.
		/// </summary>
		private void BeginResumeSave(SlotModel slot)
		{
			LoadTransitioning instance = LazySingletonBehavior<LoadTransitioning>.Instance;
			instance.OnLoadResult += this.OnBeginResumeResult;
			instance.OnLoadingCurtainOpened += delegate()
			{
				this.Visible = false;
			};
			instance.Load(slot);
		}

		/// <summary>
		/// Logs the outcome. If the load can keep the current state the menu is shown again;
		/// otherwise the menu is pooled.
		/// </summary>
		private void OnBeginResumeResult(bool success, bool canMaintainState)
		{
			if (success)
			{
				Debug.Log("Able to resume last save");
			}
			else
			{
				Debug.LogError("Failed to resume last save");
			}
			if (canMaintainState)
			{
				this.Visible = true;
				return;
			}
			this.Pool(false);
		}

		/// <summary>
		/// Load_Campaign opens the saved-game screen, whose exit action recreates a main menu, then
		/// pools this one. The other campaign ids go to NewGamePopup, which receives the id and
		/// this menu.
		/// </summary>
		private void OnCampaignButton(string button)
		{
			if (button == "Load_Campaign")
			{
				LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SGLoadSavedGameScreen>("", true).exitAction = delegate()
				{
					LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<MainMenu>("", true);
				};
				this.Pool(false);
				return;
			}
			LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<NewGamePopup>("", true).Initialize(button, this);
		}

		/// <summary>
		/// Career_Load mirrors the campaign load flow. New_Debug_Career sets isDebug for the career
		/// that StartCareer creates, and any other career id goes to difficulty customization.
		/// </summary>
		private void OnCareerButton(string button)
		{
			if (button == "Career_Load")
			{
				LazySingletonBehavior<UIManager>.Instance.GetOrCreatePopupModule<SGLoadSavedCareerScreen>("", true).exitAction = delegate()
				{
					LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<MainMenu>("", true);
				};
				this.Pool(false);
				return;
			}
			if (button == "New_Debug_Career")
			{
				this.isDebug = true;
			}
			this.StartCustomizationScreen();
		}

		/// <summary>
		/// Uses the difficulty list at once if the data manager already holds it. Otherwise the
		/// loading curtain stays up while a blind load fetches the list, and the callback continues
		/// the flow and hides the curtain.
		/// </summary>
		private void StartCustomizationScreen()
		{
			if (((IDataItemStore<string>)this.dm.SimGameDifficultySettingLists).Exists(this.difficultySettingsID))
			{
				this.CustomizationDataReady();
				return;
			}
			LoadingCurtain.Show();
			LoadRequest loadRequest = this.dm.CreateLoadRequest(delegate(LoadRequest request)
			{
				this.CustomizationDataReady();
				LoadingCurtain.Hide(true);
			}, false);
			loadRequest.AddBlindLoadRequest(BattleTechResourceType.SimGameDifficultySettingList, this.difficultySettingsID, new bool?(false));
			loadRequest.ProcessRequests(10U);
		}

		/// <summary>
		/// Builds the preset difficulty from the loaded list and stores it on the game. It then
		/// opens the difficulty settings module, whose save callback leads through
		/// OnCustomizationComplete to StartCareer.
		/// </summary>
		private void CustomizationDataReady()
		{
			SimGameDifficulty simGameDifficulty = new SimGameDifficulty();
			simGameDifficulty.Initialize(null, this.dm.SimGameDifficultySettingLists.Get(this.difficultySettingsID), false);
			UnityGameInstance.BattleTechGame.PresetDifficulty = simGameDifficulty;
			NewGameDifficultySettings orCreateUIModule = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<NewGameDifficultySettings>("", true);
			orCreateUIModule.SetData(true);
			orCreateUIModule.SetSaveCallback(new Action(this.OnCustomizationComplete));
		}

		private void OnCustomizationComplete()
		{
			this.StartCareer();
		}

		/// <summary>
		/// The action is registered before the curtain is shown, so the career simulation, flagged
		/// with isDebug, is created and the menu pooled only once the curtain covers the screen.
		/// The curtain stays up until the simulation exists and its UX is attached.
		/// </summary>
		private void StartCareer()
		{
			LoadingCurtain.ExecuteWhenVisible(delegate
			{
				UnityGameInstance.BattleTechGame.CreateSim(SimGameState.SimGameType.CAREER, this.isDebug);
				this.Pool(false);
			});
			LoadingCurtain.ShowUntil(() => UnityGameInstance.BattleTechGame.Simulation != null && UnityGameInstance.BattleTechGame.Simulation.UXAttached, false, GameTipManager.GameTipType.Any, 1f);
			Debug.Log("Pooling MainMenu after attaching showing loading curtain");
		}

		public void PlayBGVideo(MessageCenterMessage message)
		{
			this.SetBGVideo();
			this.bgVideoPlayer.Play();
		}

		/// <summary>
		/// Picks the ultra-wide clip when the current resolution counts as supported ultra-wide,
		/// and the wide clip otherwise.
		/// </summary>
		private void SetBGVideo()
		{
			if (AdvancedGraphicsSettings.IsCurrentResolutionSupportedUltraWide())
			{
				Debug.Log("Using UltraWide Video for Background");
				this.bgVideoPlayer.clip = this.ultraWideBgVideo;
				return;
			}
			Debug.Log("Using Wide Video for Background");
			this.bgVideoPlayer.clip = this.wideBgVideo;
		}

		public static void SetAutoLaunchSkirmish()
		{
			MainMenu.SetAutoSendButton("Skirmish_Singleplayer");
		}

		public static void SetAutoLaunchMultiplayer()
		{
			MainMenu.SetAutoSendButton("Skirmish_Multiplayer");
		}

		/// <summary>
		/// Does nothing when no game instance exists yet. Otherwise a finite subscriber waits for
		/// the next enter-main-menu event and presses the button on the first MainMenu module
		/// found, if there is one.
		/// </summary>
		private static void SetAutoSendButton(string button)
		{
			if (LazySingletonBehavior<UnityGameInstance>.HasInstance)
			{
				UnityGameInstance.BattleTechGame.MessageCenter.AddFiniteSubscriber(MessageCenterMessageType.OnEnterMainMenu, delegate(MessageCenterMessage message)
				{
					MainMenu firstModule = LazySingletonBehavior<UIManager>.Instance.GetFirstModule<MainMenu>();
					if (firstModule != null)
					{
						firstModule.ReceiveButtonPress(button);
					}
					return true;
				});
			}
		}

		/// <summary>
		/// These match the button ids that SetAutoLaunchSkirmish and SetAutoLaunchMultiplayer pass.
		/// </summary>
		private const string LaunchSkirmishSP = "Skirmish_Singleplayer";

		private const string LaunchSkirmishMP = "Skirmish_Multiplayer";

		[SerializeField]
		private GameObject _campaignMenu;

		[SerializeField]
		private GameObject _skirmishMenu;

		[SerializeField]
		private GameObject _careerMenu;

		[SerializeField]
		private ZENVORIAButton _continueButton;

		[SerializeField]
		private ZENVORIAButton _careerContinueButton;

		[SerializeField]
		private MainMenuDLCBanner DLCBanner;

		[SerializeField]
		private LocalizableText _version;

		/// <summary>
		/// Shown or hidden in Init depending on whether test tools are enabled.
		/// </summary>
		[SerializeField]
		private GameObject[] enableInDevelopmentbuildsOnly;

		[SerializeField]
		private ZENVORIAButton skirmishLoadButton;

		[SerializeField]
		private ZENVORIAButton campaignLoadButton;

		[SerializeField]
		private ZENVORIAButton careerLoadButton;

		[SerializeField]
		private VideoPlayer bgVideoPlayer;

		[SerializeField]
		private VideoClip wideBgVideo;

		[SerializeField]
		private VideoClip ultraWideBgVideo;

		/// <summary>
		/// Reset whenever ShowSubMenu returns to the top level.
		/// </summary>
		[SerializeField]
		private ZENVORIARadioSet topLevelMenu;

		/// <summary>
		/// Its active state gates the percentage updates in Update, and the refresh handlers hide
		/// it when they receive a message.
		/// </summary>
		[SerializeField]
		private GameObject refreshingSavesSpinner;

		[SerializeField]
		private DOTweenAnimation refreshingSavesSpinnerTween;

		[SerializeField]
		private LocalizableText refreshingSavesPercentageText;

		[SerializeField]
		private GameObject mainNavPanel;

		[SerializeField]
		protected DOTweenAnimation mainNavPanelTween;

		private MessageCenter _messageCenter;

		private ProfileManager _profileManager;

		private ProfileBreadcrumb _profileBreadcrumb;

		private ApplicationConstants appConstants;

		/// <summary>
		/// True while the quit prompt is open; QuitApp checks it before showing another prompt.
		/// </summary>
		private bool quitPopupUp;

		private SaveGameStructure _saveStructure;

		/// <summary>
		/// Set only by New_Debug_Career and passed to CreateSim when the career starts.
		/// </summary>
		private bool isDebug;

		/// <summary>
		/// Id of the difficulty setting list that StartCustomizationScreen loads and
		/// CustomizationDataReady reads.
		/// </summary>
		private string difficultySettingsID = "CareerDifficultySettings";

		/// <summary>
		/// None shows the top level with no sub-menu; each other value activates one matching
		/// GameObject.
		/// </summary>
		private enum SubMenu
		{
			None,
			Campaign,
			Skirmish,
			Career
		}

		private class HelpURLHelper_BACKER_BETA
		{
			public HelpURLHelper_BACKER_BETA(string defaultURL)
			{
				this.HelpURL = defaultURL;
			}

			public string HelpURL { get; private set; }

			private const string HELP_URL_PF_TITLE_KEY = "HelpURL";
		}
	}
}
