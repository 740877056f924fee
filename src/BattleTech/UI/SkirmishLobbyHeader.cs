/*
 * Drives the skirmish lobby header that shows the host and guest side by side, each with a name,
 * heraldry image and status text. Init must run first: it sets the guest to the awaiting-opponent
 * label with hidden heraldry, and it caches the game's DataManager that SetHost and SetGuest pass
 * to HeraldryDef.SetHeraldryImage. SetGuestWaiting swaps between a timer container and the guest
 * heraldry container, and OnPooled clears both heraldry sprites.
 */
using BattleTech.Data;
using ZENVORIAEventTrigger = UnityEngine.EventSystems.EventTrigger;
using BattleTech.UI.TMProWrapper;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static BattleTech.UI.MultiplayerSkirmishMenu;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_FE_Skirmish_lobbyHeader")]
    public class SkirmishLobbyHeader : UIModule
    {

        [SerializeField] private Image _hostHeraldryImage;
        [SerializeField] private Image _guestHeraldryImage;

        [SerializeField] private LocalizableText _hostNameText;
        [SerializeField] private LocalizableText _guestNameText;

        [SerializeField] private LocalizableText _hostStatusText;
        [SerializeField] private LocalizableText _guestStatusText;
        [SerializeField] private GameObject _timerContainer;
        [SerializeField] private GameObject _guestHeraldryContainer;

        private DataManager _dataManager;

        public override void Init()
        {
            base.Init();
            _guestNameText.SetText(MultiplayerSkirmishLobby.AWAITING_OPPONENT_LABEL);

            _guestHeraldryImage.enabled = false;
            _guestStatusText.SetText("STATUS: LOBBY NOT LIVE");
            _dataManager = UnityGameInstance.BattleTechGame.DataManager;
        }

        public void SetHost(string hostName, string heraldryId)
        {
            _hostNameText.SetText(hostName);

            // A null or empty id leaves the host's current heraldry image untouched, whereas
            // SetGuest hides its image in that case.
            if (!string.IsNullOrEmpty(heraldryId))
            {
                HeraldryDef.SetHeraldryImage(_dataManager, heraldryId, _hostHeraldryImage);
            }
        }

        public void SetGuest(string guestName, string heraldryId)
        {
            // Auto-localization is switched off before the guest's name is set, while SetHost does
            // not do this for the host name.
            _guestNameText.SetAutoLocalize(false);
            _guestNameText.SetText(guestName);
            if (!string.IsNullOrEmpty(heraldryId))
            {
                HeraldryDef.SetHeraldryImage(_dataManager, heraldryId, _guestHeraldryImage);
            }
            else
            {
                _guestHeraldryImage.enabled = false;
            }

        }


        public void SetHostStatus(string status)
        {
            _hostStatusText.SetText(status);
        }

        public void SetGuestStatus(string status)
        {
            _guestStatusText.SetText(status);
        }

        public void SetGuestWaiting(bool waiting)
        {
            // Either container may be left unassigned on the prefab, and in that case the call
            // does nothing rather than toggling only one of them.
            if (_timerContainer == null || _guestHeraldryContainer == null)
            {
                return;
            }

            _timerContainer.SetActive(waiting);
            _guestHeraldryContainer.SetActive(!waiting);
        }

        public override void OnPooled()
        {
            base.OnPooled();
            _hostHeraldryImage.sprite = null;
            _guestHeraldryImage.sprite = null;
        }
    }
}
