/*
 * Shows an opponent's name, heraldry and a status line, with either a waiting icon or a
 * confirmation icon. SetWaiting, SetReady and SetStatus each set the status text and switch the
 * two icons, and SetWaiting also clears the name. The icons are optional and are null-checked
 * wherever they are used. SetPlayerInfo writes the handle and loads a HeraldryDef through the data
 * manager, and LoadHeraldrySprite puts that def's logo sprite on the image when the load
 * completes. OnPooled clears the sprite.
 */
using BattleTech.Common.Models;
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using ZENVORIA.Util;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_MP_opponentStatus")]
    public class OpponentStatusModule : UIModule
    {
        [SerializeField]
        private LocalizableText _opForName;
        
        [SerializeField]
        private LocalizableText _statusText;

        [SerializeField]
        private GameObject _confirmationIcon;

        [SerializeField]
        private Image _opforHeraldryImage;

        [SerializeField]
        private GameObject _waitingIcon;

        /// <summary>
        /// Starts with both icons off and both texts empty.
        /// </summary>
        public override void Init()
        {
            base.Init();
            if (_confirmationIcon != null)
            {
                _confirmationIcon.SetActive(value: false);
            }
            if (_waitingIcon != null)
            {
                _waitingIcon.SetActive(value: false);
            }
            _opForName.SetText(string.Empty);
            _statusText.SetText(string.Empty);
        }

        public void SetWaiting(string message)
        {
            if (_confirmationIcon != null)
            {
                _confirmationIcon.SetActive(value: false);
            }
            if (_waitingIcon != null)
            {
                _waitingIcon.SetActive(value: true);
            }
            _opForName.SetText(string.Empty);
            _statusText.SetText(message);
        }

        /// <summary>
        /// Unlike SetWaiting, this leaves the opponent name as it is.
        /// </summary>
        public void SetReady(string message)
        {
            if (_confirmationIcon != null)
            {
                _confirmationIcon.SetActive(value: true);
            }
            if (_waitingIcon != null)
            {
                _waitingIcon.SetActive(value: false);
            }
            _statusText.SetText(message);
        }

        /// <summary>
        /// Shows the waiting icon like SetWaiting but keeps the opponent name.
        /// </summary>
        public void SetStatus(string message)
        {
            if (_confirmationIcon != null)
            {
                _confirmationIcon.SetActive(value: false);
            }
            if (_waitingIcon != null)
            {
                _waitingIcon.SetActive(value: true);
            }
            _statusText.SetText(message);
        }

        /// <summary>
        /// A null player changes nothing. When heraldry JSON is present, slot 1 loads the
        /// multiplayer player 1 def and any other slot loads the player 2 def. Without JSON, the
        /// default def is loaded.
        /// </summary>
        public void SetPlayerInfo(NetworkPlayerInfo playerInfo)
        {
            if (playerInfo != null)
            {
                _opForName.SetText(playerInfo.Handle);

                LoadRequest loadRequest = UnityGameInstance.BattleTechGame.DataManager.CreateLoadRequest();
                if (!string.IsNullOrEmpty(playerInfo.HeraldryDefJson))
                {
                    JSONSerializationUtility.FromJSON<HeraldryDef>(new HeraldryDef(), playerInfo.HeraldryDefJson);
                    loadRequest.AddLoadRequest<HeraldryDef>(BattleTechResourceType.HeraldryDef,
                        playerInfo.PlayerSlot == 1 ? HeraldryDef.HeraldryDef_MultiplayerPlayer1 : HeraldryDef.HeraldryDef_MultiplayerPlayer2,
                        LoadHeraldrySprite);
                }
                else
                {
                    loadRequest.AddLoadRequest<HeraldryDef>(BattleTechResourceType.HeraldryDef, HeraldryDef.heraldrydef_default, LoadHeraldrySprite);
                }

                loadRequest.ProcessRequests();
            }
        }

        /// <summary>
        /// Called by the load request. The sprite is looked up in the sprite cache by the def's
        /// textureLogoID.
        /// </summary>
        private void LoadHeraldrySprite(string resourceId, HeraldryDef heraldry)
        {
            Sprite sprite = UnityGameInstance.BattleTechGame.DataManager.SpriteCache.GetSprite(heraldry.textureLogoID);
            this._opforHeraldryImage.sprite = sprite;
        }

        public override void OnPooled()
        {
            base.OnPooled();
            _opforHeraldryImage.sprite = null;
        }
    }
}
