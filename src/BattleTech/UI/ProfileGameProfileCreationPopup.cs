/*
 * Runs the creation of a multiplayer game profile: it hides the main menu and breadcrumb, opens a
 * HeraldryCreatorPanel seeded from the default heraldry with a placeholder callsign, and registers
 * the chosen callsign remotely. The creator is launched by TryLaunchCreator, which is called both
 * from the curtain callback and from the heraldry load callback. It acts only once both the
 * main-menu lookup and the default def exist, whichever finishes last. A successful registration
 * finalizes the account, then authenticates it and closes on a successful login. Each remote step
 * shows a curtain and starts a timeout. OnPooled undoes the fader, callback, subscription, panel,
 * menu, breadcrumb and camera changes.
 */
using System;
using System.Text;
using BattleTech.Common.Events;
using BattleTech.Data;
using BattleTech.Network.Services;
using BattleTech.Network.Services.Types;
using BattleTech.Rendering;
using BattleTech.Save;
using BattleTech.Save.Profiles;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Extensions;
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_gameProfileCreation")]
	public class ProfileGameProfileCreationPopup : MultiplayerUIModule
	{

		/// <summary>
		/// Localized placeholder name; SaveHeraldryCb compares the submitted name against it to
		/// detect that no callsign was entered.
		/// </summary>
		private string DEFAULT_CALLSIGN
		{
			get
			{
				return Localize.Strings.T("ENTER CALLSIGN");
			}
		}
		public override void Init()
		{
			base.Init();
			// Popup backfill fader; OnPooled sets it back to FadeToClear.
			uiManager.FaderController.SetFaderColor(uiManager.UILookAndColorConstants.PopupBackfill, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, true);


			_dataManager = UnityGameInstance.BattleTechGame.DataManager;
			_profileManager = UnityGameInstance.BattleTechGame.ProfileManager;
			_messageCenter = UnityGameInstance.BattleTechGame.MessageCenter;
			// Handle that routes the server's creation reply to OnCreateParadoxGameProfile; it is
			// destroyed and nulled in OnPooled.
			this.m_CreateParadoxGameProfile = Callback<CreateParadoxGameProfileResponse>.Create(new Action<CreateParadoxGameProfileResponse>(this.OnCreateParadoxGameProfile));
			// Takes the first camera that carries a MenuCamera; its renderUILast flag is set here
			// and cleared in OnPooled.
			foreach (Camera camera in Camera.allCameras)
			{
				this._menuCamera = camera.GetComponent<MenuCamera>();
				if (this._menuCamera != null)
				{
					break;
				}
			}
			this._menuCamera.renderUILast = true;
			// Loads every HeraldryDef, then seeds the creator from the default def once the
			// request completes.
			LoadRequest heraldryRequest = _dataManager.CreateLoadRequest(delegate (LoadRequest loadRequest)
			{
				this.OnLoadHeraldry(HeraldryDef.heraldrydef_default, this._dataManager.Heraldries.Get(HeraldryDef.heraldrydef_default));
			}, false);
			heraldryRequest.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.HeraldryDef, false);
			heraldryRequest.ProcessRequests(10U);
		}
		public override void OnAddedToHierarchy()
		{
			base.OnAddedToHierarchy();

			// Runs once the curtain is shown. The menu and breadcrumb references are kept so
			// OnPooled can restore them, and _mainMenu doubles as one of TryLaunchCreator's two
			// preconditions.
			LoadingCurtain.ExecuteWhenVisible(delegate
			{
				_mainMenu = uiManager.GetFirstModule<MainMenu>();
				_mainMenu.Visible = false;

				_profileBreadcrumb = uiManager.GetFirstModule<ProfileBreadcrumb>();
				_profileBreadcrumb.Visible = false;

				TryLaunchCreator();
			});

			// The curtain stays up until a HeraldryCreatorPanel module exists, which
			// TryLaunchCreator creates.
			LoadingCurtain.ShowPopupUntil(
				() => uiManager.GetFirstModule<HeraldryCreatorPanel>() != null,
				Localize.Strings.T("Loading Heraldry options")
			);
		}

		private void TryLaunchCreator()
		{
			if(_mainMenu != null)
			{
				if (_currentHeraldryDef != null)
				{
					// The null check keeps the creator from being created twice when both
					// callbacks reach this point.
					if (_heraldryPanel == null)
					{
						this._heraldryPanel = uiManager.GetOrCreateUIModule<HeraldryCreatorPanel>("", true);
						// With the back button hidden, the player can leave only by saving or by
						// the panel being pooled, which runs Cancel: it unloads the profile and
						// closes this popup.
						_heraldryPanel.backButton.gameObject.SetActive(false);
						this._heraldryPanel.SetData(this._dataManager, this._currentHeraldryDef, new UnityAction<HeraldryDef>(this.SaveHeraldryCb));
						this._heraldryPanel.AddOnPooledAction(Cancel);
					}
				}
			}
		}

		private bool OnProfileLoginUpdate(
			MessageCenterMessage message)
		{
			LoadingCurtain.Hide(true);
			HaltSemaphores();

			ProfileLoginUpdateMessage profileLoginUpdateMessage = (ProfileLoginUpdateMessage)message;
			// A failed login shows an error and leaves the popup and creator open for another try.
			if (!profileLoginUpdateMessage.LoginSuccessful)
			{

				GenericPopupBuilder.Create(GenericPopupType.Error, "There was an error establishing connection to the ComStar relay.")
							.AddFader(new UIColorRef?(UIManager.Instance.UILookAndColorConstants.PopupBackfill), 0f, true)
							.Render();
				return true;
			}

			// Cancel is detached first, so pooling the panel in OnPooled does not unload the
			// profile that just logged in.
			_heraldryPanel.RemoveOnPooledAction(Cancel);
			Pool(false);
			return true;
		}
		private void OnLoadHeraldry(string resourceId, HeraldryDef heraldryDef)
		{
			// Working def with a fixed id and the placeholder name, borrowing the default's logo
			// and three mech colours.
			_currentHeraldryDef = new HeraldryDef(
				new DescriptionDef("customHeraldry_DefaultMP", DEFAULT_CALLSIGN, "", "", 0, 0f, false, "", "", ""),
				heraldryDef.textureLogoID,
				heraldryDef.primaryMechColorID,
				heraldryDef.secondaryMechColorID,
				heraldryDef.tertiaryMechColorID);
			TryLaunchCreator();
		}
		private void Cancel()
		{
			_profileManager.UnloadProfile();
			Pool(false);
		}
		private void OnTimeout()
		{
			ReceiveButtonPress("Cancel");
			LoadingCurtain.Hide(true);
			GenericPopupBuilder.Create(GenericPopupType.Error, "We're sorry, there was an unspecified error in establishing your connection to ComStar. Please try again later.")
						.AddFader(new UIColorRef?(UIManager.Instance.UILookAndColorConstants.PopupBackfill), 0f, true)
						.Render();
		}
		private void SaveHeraldryCb(HeraldryDef def)
		{
			if (def == null)
			{
				GenericPopupBuilder.Create(GenericPopupType.Error, "An error occured. Please try again.")
							.AddFader(new UIColorRef?(UIManager.Instance.UILookAndColorConstants.PopupBackfill), 0f, true)
							.Render();
				return;
			}
			// An unchanged placeholder name is rejected before anything is sent.
			if (def.Description.Name == DEFAULT_CALLSIGN)
			{
				GenericPopupBuilder.Create(GenericPopupType.Error, "Please enter a Callsign.")
							.AddFader(new UIColorRef?(UIManager.Instance.UILookAndColorConstants.PopupBackfill), 0f, true)
							.Render();
				return;
			}
			// Angle brackets are stripped, and the cleaned name becomes both callsign and id
			// suffix: "<Ace>" gives name "Ace" and id "customHeraldry_Ace".
			string text = this.RemoveInvalidCharactersFrom(def.Description.Name);
			_currentHeraldryDef = new HeraldryDef(new DescriptionDef("customHeraldry_" + text, text, "", "", 0, 0f, false, "", "", ""), def.textureLogoID, def.primaryMechColorID, def.secondaryMechColorID, def.tertiaryMechColorID);
			RegisterGameProfile(text);
		}

		private void RegisterGameProfile(string callsign)
		{
			LoadingCurtain.ShowPopup("Registering profile...");
			// OnTimeout fires if no reply arrives in time; the response handlers call
			// HaltSemaphores before acting.
			StartTimeout(6, OnTimeout);
			BattleTechAPI.Paradox.CreateGameProfile(callsign);
		}

		private void OnCreateParadoxGameProfile(CreateParadoxGameProfileResponse response)
		{

			LoadingCurtain.Hide(true);
			HaltSemaphores();

			if (response.IsError)
			{
				// Maps two known error codes to readable text; any other code shows the server's
				// own message.
				string errorMessage =
					response.ErrorCode == "username-exists" ? "That Callsign is already taken - please choose a unique Callsign." :
					response.ErrorCode == "unauthorized" ? "Unauthorized" :
					response.ErrorMessage;
				GenericPopupBuilder.Create(GenericPopupType.Error, errorMessage)
							.AddFader(new UIColorRef?(UIManager.Instance.UILookAndColorConstants.PopupBackfill), 0f, true)
							.Render();
				return;
			}

			// Only reached on success; the def's cleaned name is passed as the callsign.
			_profileManager.FinalizeAccountCreation(_currentHeraldryDef.Description.Name, _currentHeraldryDef);


			LoadingCurtain.ShowPopup("Please wait while we establish connection with\nComStar Hyperpulse Satellites...");
			StartTimeout(6,OnTimeout);
			// Subscribed before authentication starts, so the login result reaches
			// OnProfileLoginUpdate.
			_messageCenter.AddFiniteSubscriber(MessageCenterMessageType.OnProfileLoginUpdate, OnProfileLoginUpdate);
			_profileManager.LoginManager.AuthenticateCurrentProfile();
		}

		public override void OnPooled()
		{
			base.OnPooled();

			uiManager.FaderController.SetFaderColor(uiManager.UILookAndColorConstants.FadeToClear, UIManagerFader.FadePosition.FadeInBack, UIManagerRootType.PopupRoot, false);

			// Null checks let OnPooled run without errors even if Init never created these
			// objects.
			if (this.m_CreateParadoxGameProfile != null)
			{
				this.m_CreateParadoxGameProfile.Destroy();
				this.m_CreateParadoxGameProfile = null;
			}
			_messageCenter.RemoveFiniteSubscriber(MessageCenterMessageType.OnProfileLoginUpdate, OnProfileLoginUpdate);
			HaltSemaphores();
			if (this._heraldryPanel != null)
			{
				this._heraldryPanel.RemoveOnPooledAction(Cancel);
				this._heraldryPanel.Pool(false);
			}
			this._heraldryPanel = null;

			if (_mainMenu != null)
			{
				// The main menu is pooled and a fresh one created, so it is rebuilt rather than
				// just made visible.
				_mainMenu.Pool(false);
				UIManager.Instance.GetOrCreateUIModule<MainMenu>("", true);
			}

			if (_profileBreadcrumb != null)
			{
				_profileBreadcrumb.Visible = true;
			}

			if(_menuCamera != null)
			{
				_menuCamera.renderUILast = false;
			}
		}
		/// <summary>
		/// Drops every '&lt;' and '&gt;' and keeps all other characters; an empty string returns
		/// empty.
		/// </summary>
		private string RemoveInvalidCharactersFrom(string text)
		{
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] != '<' && text[i] != '>')
				{
					stringBuilder.Append(text[i]);
				}
			}
			return stringBuilder.ToString();
		}

		private Callback<CreateParadoxGameProfileResponse> m_CreateParadoxGameProfile;

		private ProfileManager _profileManager;
		private DataManager _dataManager;
		private MessageCenter _messageCenter;
		private MenuCamera _menuCamera;

		private HeraldryCreatorPanel _heraldryPanel;
		private ProfileBreadcrumb _profileBreadcrumb;
		private MainMenu _mainMenu;
		private HeraldryDef _currentHeraldryDef;
	}
}
