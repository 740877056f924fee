/*
 * Shows the signed-in profile's callsign, heraldry and online state, and handles four buttons:
 * close, log out, edit heraldry and enter an unlock code. Logging out asks for confirmation,
 * unloads the profile and opens the switch popup. Editing loads heraldry defs under a curtain,
 * then opens a HeraldryCreatorPanel on a copy named after the callsign and hides this popup and
 * the main menu. SaveHeraldryCb saves the edited def through FinalizeAccountCreation and publishes
 * a ProfileUpdatedMessage, which ProfileBreadcrumb uses to refresh its name and image. It then
 * closes the creator and shows both views again.
 */
using System;
using System.Text;
using BattleTech.Data;
using BattleTech.Save;
using BattleTech.Save.Profiles;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_profileInfo_V2")]
	public class ProfileInfoPopup : UIModule
	{

		public override void OnAddedToHierarchy()
		{
			base.OnAddedToHierarchy();

			_profileManager = UnityGameInstance.BattleTechGame.ProfileManager;
			_dataManager = UnityGameInstance.BattleTechGame.DataManager;
			_messageCenter = UnityGameInstance.BattleTechGame.MessageCenter;
			// The text and heraldry are set only when the callsign field, manager and active
			// session all exist.
			if (this._callsignText != null && this._profileManager != null && this._profileManager.ActiveSession != null)
			{
				// Auto-localization is turned off so the callsign is shown exactly as stored.
				_callsignText.SetAutoLocalize(false);

				this._callsignText.SetText(this._profileManager.ActiveSession.Callsign, Array.Empty<object>());
				if (this._profileManager.ActiveSession.MultiplayerHeraldry != null)
				{
					HeraldryDef.SetHeraldryImage(this._dataManager,
						_profileManager.ActiveSession.MultiplayerHeraldry.Description.Id, this._heraldryImage);
				}
				else
				{
					HeraldryDef.SetHeraldryImage(this._dataManager, HeraldryDef.heraldrydef_default, this._heraldryImage);
				}
			}
			// Only Offline gets its own header; every other status reads "CURRENTLY SIGNED IN".
			if (_profileManager.ActiveSession.Status == ProfileStatus.Offline)
			{
				_headerText.SetText("CURRENTLY SIGNED IN BUT OFFLINE", new object[]
				{
				});
			}
			else
			{
				_headerText.SetText("CURRENTLY SIGNED IN", new object[]
				{
				});
			}
		}
	
		public override void OnPooled()
		{
			base.OnPooled();
			// Dropped on pool and fetched again in OnAddedToHierarchy.
			this._profileManager = null;
			if (this._callsignText != null)
			{
				this._callsignText.SetText(string.Empty, Array.Empty<object>());
			}
			this._heraldryImage.sprite = null;

		}

		public override void ReceiveButtonPress(string button)
		{
			base.ReceiveButtonPress(button);
			// Separate checks rather than else-if; each button name matches at most one of them.
			if(button == "Close")
			{
				Pool(false);
			}
			if(button == "Switch")
			{
				// "Yes" unloads the profile, closes this popup and opens the switch popup; "No"
				// only dismisses the dialog.
				GenericPopupBuilder.Create("Log Out", "Log out of current account?")
								.AddButton("No", null, true, null)
								.AddButton("Yes", delegate ()
								{
									_profileManager.UnloadProfile();
									Pool(false);
									UIManager.Instance.GetOrCreatePopupModule<ProfileSwitchPopup>("", true);
								}, true, null)
								.IsNestedPopupWithBuiltInFader()
								.Render();
			}
			if(button == "Heraldry")
			{
				LoadingCurtain.ExecuteWhenVisible(delegate
				{
					// On completion, a profile without heraldry edits the default def; otherwise
					// it edits its own.
					LoadRequest heraldryRequest = _dataManager.CreateLoadRequest(delegate (LoadRequest loadRequest)
					{
						if (_profileManager.ActiveSession.MultiplayerHeraldry == null)
						{
							ShowHeraldryCreator(HeraldryDef.heraldrydef_default, _dataManager.Heraldries.Get(HeraldryDef.heraldrydef_default));
							return;
						}
						ShowHeraldryCreator(_profileManager.ActiveSession.MultiplayerHeraldry.Description.Id, _profileManager.ActiveSession.MultiplayerHeraldry);
					}, false);
					heraldryRequest.AddAllOfTypeBlindLoadRequest(BattleTechResourceType.HeraldryDef, false);
					// Adds a targeted load for the profile's own heraldry id on top of the
					// all-of-type load.
					if(_profileManager.ActiveSession.MultiplayerHeraldry != null)
					{
						heraldryRequest.AddBlindLoadRequest(BattleTechResourceType.HeraldryDef, _profileManager.ActiveSession.MultiplayerHeraldry.Description.Id, false);
					}
					heraldryRequest.ProcessRequests(10U);
				});
				// The curtain stays up until ShowHeraldryCreator has created the panel.
				LoadingCurtain.ShowPopupUntil(() => uiManager.GetFirstModule<HeraldryCreatorPanel>() != null,
					"Loading Heraldry options");
			}
			if( button == "Unlock")
			{
				GenericPopupBuilder.Create("Enter Code", "")
									.AddButton("Cancel", null, true, null)
									.CancelOnEscape()
									.AddInput("Code", delegate (string code)
									{
										// The entered code, capped at 36 characters by the input
										// limit, goes straight to the unlock check.
										_dataManager.Unlocks.CheckUnlockCode(code);
									}, null, false, false)
									.IsNestedPopupWithBuiltInFader()
									.SetInputCharacterLimit(36)
									.Render();
			}
		}
		private void ShowHeraldryCreator(string id, HeraldryDef def)
		{
			// The profile's heraldry is edited under the profile's callsign, on a def of its own.
			def = new HeraldryDef(new DescriptionDef(id, _profileManager.ActiveSession.Callsign, "", "", 0, 0f, false, "", "", ""),
				def.textureLogoID, def.primaryMechColorID, def.secondaryMechColorID, def.tertiaryMechColorID);
			this._heraldryPanel = UIManager.Instance.GetOrCreateUIModule<HeraldryCreatorPanel>("", true);
			this._heraldryPanel.SetData(this._dataManager, def, new UnityAction<HeraldryDef>(this.SaveHeraldryCb));
			// This popup and the main menu stay hidden while the creator is open; SaveHeraldryCb
			// shows them again.
			Visible = false;

			MainMenu mainMenu = UIManager.Instance.GetFirstModule<MainMenu>();
			if (mainMenu != null)
			{
				mainMenu.Visible = false;
			}
		}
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
		private void SaveHeraldryCb(HeraldryDef heraldryDef)
		{
			// The edited name is stripped of angle brackets and then used as both callsign and id
			// suffix, so "Ace" is saved as "customHeraldry_Ace".
			string text = this.RemoveInvalidCharactersFrom(heraldryDef.Description.Name);
			HeraldryDef hdef = new HeraldryDef(
				new DescriptionDef("customHeraldry_" + text, text, "", "", 0, 0f, false, "", "", ""),
				heraldryDef.textureLogoID,
				heraldryDef.primaryMechColorID,
				heraldryDef.secondaryMechColorID,
				heraldryDef.tertiaryMechColorID);
			_callsignText.SetText(hdef.Description.Name, new object[]
				{
				});
			_profileManager.FinalizeAccountCreation(hdef.Description.Name, hdef);
			HeraldryDef.SetHeraldryImage(this._dataManager, hdef.Description.Id, this._heraldryImage);
			// Lets subscribers such as ProfileBreadcrumb pick up the new callsign and heraldry.
			_messageCenter.PublishMessage(new ProfileUpdatedMessage(this._profileManager.ActiveSession));

			this._heraldryPanel.Pool(false);
			this._heraldryPanel = null;
			Visible = true;

			MainMenu mainMenu = UIManager.Instance.GetFirstModule<MainMenu>();
			if (mainMenu != null)
			{
				mainMenu.Visible = true;
				// Published only when a main menu exists to return to.
				EnterMainMenuMessage message = new EnterMainMenuMessage();
				_messageCenter.PublishMessage(message);
			}
		}
		public override bool HandleEscapeKeypress()
		{
			// Escape behaves like the Close button and reports the key as handled.
			ReceiveButtonPress("Close");
			return true;
		}
		[SerializeField]
		private LocalizableText _callsignText;
		[SerializeField]
		private LocalizableText _headerText;
		[SerializeField]
		private UnityEngine.UI.Image _heraldryImage;

		[SerializeField]
		[Tooltip("This is the panel that shows when an online account is in offline mode due to circumstances that disrupted the Frictionless login system.")]
		private GameObject _reauthenticatePanel;

		private ProfileManager _profileManager;
		private HeraldryCreatorPanel _heraldryPanel;
		private DataManager _dataManager;
		private MessageCenter _messageCenter;
	}
}
