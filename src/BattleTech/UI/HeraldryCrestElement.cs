/*
 * Shows one selectable crest button. SetData stores the crest id and click callback and displays
 * the crest's sprite, falling back to a default icon. OnClicked reports the id back, and
 * SetSelectedState switches the toggle's look.
 */
using BattleTech.Data;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace BattleTech.UI
{
    public class HeraldryCrestElement : MonoBehaviour
    {
        const string DEFAULT_ICON_NAME = "uixTxrIcon_atlas";

        [SerializeField] HBSDOTweenToggle crestBtn;
        [SerializeField] Image imageComponent;

        public string crestId;
        UnityAction<string> onClickedCB;

        public void SetData(string id, UnityAction<string> onClickedCB)
        {
            crestId = id;
            this.onClickedCB = onClickedCB;
            DisableIcon();
            if (!SetIcon(crestId))
            {
                SetIcon(DEFAULT_ICON_NAME);
            }
        }

        private bool SetIcon(string icon)
        {
            if (string.IsNullOrEmpty(icon))
            {
                return false;
            }
            // Uses the global game DataManager rather than one passed in; only the sprite cache
            // result is displayed.
            DataManager dm = UnityGameInstance.BattleTechGame.DataManager;
            SVGImporter.SVGAsset svgAsset = dm.SVGCache.GetAsset(icon);
            Sprite sprite = dm.SpriteCache.GetSprite(icon);

            if (svgAsset != null && sprite != null)
            {
                Debug.LogError(string.Format("HeraldryCrestElement found a SVGAsset and Sprite using icon {0} to find a resource to use. Which one should be used? Currently, SVGAsset trumps Sprite.", icon));
            }
            if (sprite != null && imageComponent != null)
            {
                imageComponent.enabled = true;
                imageComponent.sprite = sprite;
            }
            else
            {
                return false;
            }
            return true;
        }

        private void DisableIcon()
        {
            if (imageComponent != null)
            {
                imageComponent.enabled = false;
            }
        }

        public void OnClicked()
        {
            if (onClickedCB != null) onClickedCB(crestId);
        }

        /// <summary>
        /// Unselected maps to the Disabled button state, not a separate unselected state.
        /// </summary>
        public void SetSelectedState(bool isSelected)
        {
            crestBtn.SetState(isSelected ? ButtonState.Enabled : ButtonState.Disabled);
        }

        /// <summary>
        /// Clears the sprite reference when the element is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            if (imageComponent != null)
            {
                imageComponent.sprite = null;
            }
        }
    }
}
