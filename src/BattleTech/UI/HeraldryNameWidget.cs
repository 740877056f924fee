/*
 * Shows and edits the company name next to a crest icon. SetData fills the input, re-enables the
 * rename button and shows the crest sprite, falling back to a default icon when the crest cannot
 * be shown. The rename button focuses the input. FilterCompanyName removes a fixed set of
 * characters from the text, and Name blanks the angle brackets when the name is read.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI {
    public class HeraldryNameWidget : MonoBehaviour {
        private const string DEFAULT_ICON = "envTxrHrld_set01_01";

        /// <summary>
        /// Carriage return, newline, tab, square brackets and angle brackets. FilterCompanyName
        /// removes every one of them.
        /// </summary>
        private char[] bannedChars = new char[] { '\r', '\n', '\t', '[', ']', '<', '>' };

        [SerializeField] ZENVORIA_InputField nameInput;
        [SerializeField] Image imageComponent;
        [SerializeField] public HBSDOTweenToggle renameBtn;

        public string Name {
            // Only angle brackets are replaced, each by a space, and the input text itself is left
            // unchanged. For example, "Wolf<b>" reads as "Wolf b ".
            get { return nameInput.text.Replace('<', ' ').Replace('>', ' '); }
        }

        public void SetData(string currentName, string crestId) {
            nameInput.SetText(currentName);

            (nameInput.placeholder as LocalizableText).RefreshText(true);
            renameBtn.SetState(ButtonState.Enabled, false);

            // Hiding the image first means it stays hidden if neither the crest id nor the default
            // icon resolves.
            DisableIcon();
            if(!SetIcon(crestId)) SetIcon(DEFAULT_ICON);
        }

        // Returns whether an icon was set
        private bool SetIcon(string icon) {
            // Returns false for an empty id, a missing sprite or a missing image component, and in
            // each of those cases leaves the image as it was.
            if(String.IsNullOrEmpty(icon)) {
                return false;
            }
            var dataMan = UnityGameInstance.BattleTechGame.DataManager;
            var SvgAsset = dataMan.SVGCache.GetAsset(icon);
            var sprite = dataMan.SpriteCache.GetSprite(icon);
            // The SVG asset is looked up only for this log message. The image always takes the
            // sprite.
            if(SvgAsset != null && sprite != null) {
                Debug.LogError($"HeraldryNameWidget found a SVGAsset and Sprite using icon {icon} to find a resource " +
                        $"to use. Which one should be used? Currently, SVGAsset trumps Sprite." );
            }
            if(sprite != null && imageComponent != null) {
                imageComponent.enabled = true;
                imageComponent.sprite = sprite;
            } else {
                return false;
            }
            return true;
        }

        private void DisableIcon() {
            if(imageComponent != null) {
                imageComponent.enabled = false;
            }
        }


        #region Buttons
        public void OnRenameClicked() {
            nameInput.Select();
            renameBtn.SetState(ButtonState.Selected, false);
        }
        #endregion // Buttons

        bool IsBannedChar(char c) {
            for (int i = 0; i < bannedChars.Length; i++) {
                if (bannedChars[i] == c) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Remove invalid characters before finishing the edit.
        /// </summary>
        public void FilterCompanyName() {
            // Builds a copy of the text without banned characters. For example, "Wolf<b>" becomes
            // "Wolfb".
            StringBuilder txt = new StringBuilder();
            for (int i = 0; i < nameInput.text.Length; i++) {
                if (!IsBannedChar(nameInput.text[i])) {
                    txt.Append(nameInput.text[i]);
                }
            }

            nameInput.SetText(txt.ToString());
        }

        public void OnNameInputEndEdit(string str) {
            nameInput.SetText(str);
            renameBtn.SetState(ButtonState.Enabled, false);
        }

        private void OnDestroy() {
            // Drops the image's sprite reference when the widget is destroyed.
            if(imageComponent != null) imageComponent.sprite = null;
        }
    }
}
