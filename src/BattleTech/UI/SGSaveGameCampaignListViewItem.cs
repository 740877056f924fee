/*
 * One row in the campaign list, showing a campaign's logo, company name, last save date and length
 * in days. The logo is loaded asynchronously through the game's texture manager, so the sprite is
 * set only when the request finishes. Delete hands the row's instance to the enclosing load
 * screen's two-step campaign delete.
 */
using System;
using BattleTech.Data;
using BattleTech.Save.SaveGameStructure;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class SGSaveGameCampaignListViewItem : ZENVORIAAlphaListViewItem
    {
        [SerializeField] private Image companyLogo;
        [SerializeField] private LocalizableText companyNameText;
        [SerializeField] private LocalizableText lastPlayedText;
        [SerializeField] private LocalizableText durationText;

        [SerializeField] private ZENVORIAButton deleteButton;

        private SGLoadSavedGameScreen _screen;

        public InstanceModel instance { get; private set; }

        /// <summary>
        /// Found in the parent hierarchy on first use and cached for later Delete calls.
        /// </summary>
        private SGLoadSavedGameScreen screen
        {
            get
            {
                if (!_screen)
                {
                    _screen = GetComponentInParent<SGLoadSavedGameScreen>();
                }

                return _screen;
            }
        }

        private static DataManager dataManager
        {
            get { return LazySingletonBehavior<UnityGameInstance>.Instance.Game.DataManager; }
        }

        public void Select(bool selected)
        {
            SetState(selected ? ButtonState.Selected : ButtonState.Enabled, false);
        }

        public void SetData(InstanceModel saveGameInstance)
        {
            instance = saveGameInstance;
            // The instance is still stored when null, but the row's visuals are left as they were.
            if (saveGameInstance == null) return;

            GetLogoSprite(saveGameInstance.CompanyLogoId,
                logoSprite => { companyLogo.sprite = logoSprite; },
                failMsg => { Debug.LogError(failMsg); });

            companyNameText.SetAutoLocalize(false);
            companyNameText.SetText(saveGameInstance.CompanyName);
            // The last save time is turned into local time before it is formatted with the short
            // date pattern.
            lastPlayedText.SetText(saveGameInstance.LastSaveTime.ToLocalTime().ToString(Localize.Date.shortPattern));
            durationText.SetText("{0} days", saveGameInstance.Duration);
            transform.localScale = Vector3.one;
        }

        /// <summary>
        /// Builds a sprite covering the whole loaded texture with its pivot at the bottom-left
        /// corner (Vector2.zero). Errors are passed to onFail instead of being thrown.
        /// </summary>
        public static void GetLogoSprite(string heraldryId, Action<Sprite> onLoaded, Action<string> onFail)
        {
            dataManager.TextureManager.RequestTexture(heraldryId,
                logo =>
                {
                    onLoaded(Sprite.Create(logo, new Rect(0f, 0f, logo.width, logo.height), Vector2.zero));
                },
                errorMsg => { onFail(errorMsg); });
        }

        public void Delete()
        {
            screen.DeleteCampaign(instance);
        }
    }
}
