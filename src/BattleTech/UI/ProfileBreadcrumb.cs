/*
 * Shows the current profile's callsign, its multiplayer heraldry image and a coloured status icon
 * with status text, and opens the profile popups when its "Profiles" button is pressed. Init reads
 * the session from the ProfileManager and subscribes to four MessageCenter message types, and
 * OnPooled removes those same subscriptions. Online-status and login-update messages only refresh
 * the status through UpdateStatus. Switch and update messages also rewrite the name and heraldry.
 * The status colour is set through a UIColorRefTracker fetched from the icon the first time it is
 * needed.
 */
using System;
using BattleTech.Data;
using BattleTech.Save;
using BattleTech.Save.Profiles;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using SVGImporter;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfWidget_profileBreadcrumb_widget")]
	public class ProfileBreadcrumb : UIModule
	{

        /// <summary>
        /// Backing field for CanLaunchManager; assign it through the property so the manage
        /// button's visibility stays in step with it.
        /// </summary>
        private bool canLaunchManager;
        public bool CanLaunchManager
        {
            get
            {
                return this.canLaunchManager;
            }
            set
            {
                this.canLaunchManager = value;
                // The setter toggles the manage button's GameObject, so it needs the serialized
                // _managebutton to be assigned.
                this._managebutton.gameObject.SetActive(this.canLaunchManager);
            }
        }
        public override void Init()
        {
            base.Init();
            _profileManager = UnityGameInstance.BattleTechGame.ProfileManager;
            _messageCenter = UnityGameInstance.BattleTechGame.MessageCenter;
            // Reset on every Init and again in OnPooled, so a reused instance always starts with
            // the manage button shown.
            CanLaunchManager = true;
            if (_profileManager.IsLoggedIn())
            {
                _profileName.SetText(_profileManager.ActiveSession.Callsign, new object[]
                {
                });
                this.UpdateHeraldry(_profileManager.ActiveSession.MultiplayerHeraldry);
            }
            else
            {
                // Logged out: the icon colour is set directly here, while UpdateStatus below also
                // sets it through the colour tracker.
                _statusIcon.color = UIManager.Instance.UIColorRefs.red;
                _heraldryImage.sprite = _defaultSprite;
            }
            // Runs in both branches; when logged out it also sets "Not Signed In" and blanks the
            // name.
            UpdateStatus();
            // Each subscription has a matching RemoveSubscriber in OnPooled; online-status and
            // login-update messages share one handler.
            _messageCenter.AddSubscriber(MessageCenterMessageType.OnProfileSwitched, OnProfileChanged);
            _messageCenter.AddSubscriber(MessageCenterMessageType.OnProfileOnlineStatusChanged, OnProfileStatusChanged);
            _messageCenter.AddSubscriber(MessageCenterMessageType.OnProfileUpdated, OnProfileUpdated);
            _messageCenter.AddSubscriber(MessageCenterMessageType.OnProfileLoginUpdate, OnProfileStatusChanged);
        }
        private void OnProfileUpdated(MessageCenterMessage message)
        {
            // The cast assumes that messages sent under OnProfileUpdated are ProfileUpdatedMessage
            // instances.
            ProfileUpdatedMessage profileUpdatedMessage = (ProfileUpdatedMessage)message;
            _profileName.SetText(profileUpdatedMessage.UpdatedProfile.Callsign, new object[]
            {
            });
            this.UpdateHeraldry(profileUpdatedMessage.UpdatedProfile.MultiplayerHeraldry);
        }
        private void OnProfileStatusChanged(MessageCenterMessage message)
        {
            UpdateStatus();
        }
        private void UpdateHeraldry(HeraldryDef mpHeraldry)
        {
            DataManager dataManager = UnityGameInstance.BattleTechGame.DataManager;
            // A profile with no multiplayer heraldry falls back to the default heraldry id, so the
            // image is always set from some def.
            if (mpHeraldry != null)
            {
                HeraldryDef.SetHeraldryImage(dataManager, mpHeraldry.Description.Id, _heraldryImage);

            }
            else
            {
                HeraldryDef.SetHeraldryImage(dataManager, HeraldryDef.heraldrydef_default, _heraldryImage);
            }
        }
        private void OnProfileChanged(MessageCenterMessage message)
        {
            ProfileSwitchedMessage profileSwitchedMessage = (ProfileSwitchedMessage)message;
            // A null CurrentProfile means no profile is loaded: the name is blanked and the
            // default sprite replaces the heraldry.
            if (profileSwitchedMessage.CurrentProfile != null)
            {
                _profileName.SetText(profileSwitchedMessage.CurrentProfile.Callsign, new object[]
                {
                });
                UpdateStatus();
                DataManager dataManager = UnityGameInstance.BattleTechGame.DataManager;
                HeraldryDef heraldryDef = profileSwitchedMessage.CurrentProfile.MultiplayerHeraldry;
                this.UpdateHeraldry(heraldryDef);
            }
            else
            {
                _profileName.SetText(string.Empty, new object[]
                {
                });
                UpdateStatus();
                _heraldryImage.sprite = _defaultSprite;
            }
        }
        private void LoadHeraldrySprite(string resourceId, HeraldryDef heraldryDef)
        {
            // Applies the logo sprite only while no heraldry id is recorded or the recorded one is
            // the default, then records resourceId, so later calls with another id leave the
            // sprite alone.
            if (string.IsNullOrEmpty(appliedHeraldryId) || appliedHeraldryId == HeraldryDef.heraldrydef_default)
            {
                DataManager dataManager = UnityGameInstance.BattleTechGame.DataManager;
                this._heraldryImage.sprite = dataManager.SpriteCache.GetSprite(heraldryDef.textureLogoID);
                appliedHeraldryId = resourceId;
            }
        }
        public override void OnPooled()
        {
            base.OnPooled();
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.OnProfileSwitched, OnProfileChanged);
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.OnProfileOnlineStatusChanged, OnProfileStatusChanged);
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.OnProfileUpdated, OnProfileUpdated);
            _messageCenter.RemoveSubscriber(MessageCenterMessageType.OnProfileLoginUpdate, OnProfileStatusChanged);
            // Clearing the sprite keeps a reused instance from briefly showing the previous
            // profile's heraldry.
            _heraldryImage.sprite = null;

            CanLaunchManager = true;
        }
        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            // Opening needs all three: the "Profiles" button, CanLaunchManager, and the debug
            // switch being off.
            if (button == "Profiles" && CanLaunchManager && !DebugBridge.ProfileManagmentDisabled)
            {
                // Signed in opens the info popup; otherwise the switch/sign-in popup.
                if (_profileManager.IsLoggedIn())
                    UIManager.Instance.GetOrCreatePopupModule<ProfileInfoPopup>("", true);
                else
                {
                    UIManager.Instance.GetOrCreatePopupModule<ProfileSwitchPopup>("", true);
                }

            }
        }
        public void UpdateStatus()
        {
            // Three cases: not logged in (red, text set, name cleared); a local profile (blue,
            // whatever its Status); otherwise by Status, Offline red and Online green, with any
            // other value leaving icon and text unchanged.
            if (!_profileManager.IsLoggedIn())
            {
                _statusText.SetText("Not Signed In", Array.Empty<object>());
                SetIconColor(UIColor.Red);
                _profileName.SetText("", Array.Empty<object>());
            }
            else
            if (_profileManager.ActiveSession.ProfileType == ProfileType.Local)
            {
                SetIconColor(UIColor.Blue);
                _statusText.SetText("Local Only Mode", Array.Empty<object>());
            }
            else
            {
                switch (_profileManager.ActiveSession.Status)
                {
                    case ProfileStatus.Offline:
                        SetIconColor(UIColor.Red);
                        _statusText.SetText("Offline Mode", Array.Empty<object>());
                        break;
                    case ProfileStatus.Online:
                        SetIconColor(UIColor.Green);
                        _statusText.SetText("Online", Array.Empty<object>());
                        break;
                }
            }
        }

        /// <summary>
        /// Looks the tracker up on the status icon on first use and caches it in __statusColor.
        /// </summary>
        private UIColorRefTracker _statusColor {
            get {
                if (null == this.__statusColor) {
                    this.__statusColor = this._statusIcon.GetComponent<UIColorRefTracker>();
                }
                return this.__statusColor;
            }
        }
        private void SetIconColor(UIColor color)
        {
            this._statusColor.SetUIColor(color);
        }

        private UIColorRefTracker __statusColor;
        [SerializeField]
		private LocalizableText _profileName;
		[SerializeField]
		private LocalizableText _statusText;
		[SerializeField]
		private SVGImage _statusIcon;
		[SerializeField]
		private Image _heraldryImage;
		/// <summary>
		/// Only read and written by LoadHeraldrySprite.
		/// </summary>
		private string appliedHeraldryId;
		[SerializeField]
		private Sprite _defaultSprite;
		[SerializeField]
		private ZENVORIAButton _managebutton;
		private ProfileManager _profileManager;
		private MessageCenter _messageCenter;
	}
}
