/*
 * Shows a tooltip with a header, body text and one icon, all taken from a BaseDescriptionDef.
 * Start checks the inspector references and hides both image components, so no icon appears until
 * data arrives. Each SetData call hides any icon left from earlier data, writes the text, then
 * asks SetIcon for the def's icon and, if that fails, for the default icon name. SetIcon looks the
 * name up in the DataManager's SVG and sprite caches and turns on whichever image component can
 * show the result.
 */
using UnityEngine;
using UnityEngine.UI;
using BattleTech.Data;
using BattleTech.UI.TMProWrapper;
using SVGImporter;

namespace BattleTech.UI.Tooltips
{
    /// <summary>
    /// This is the default tooltip prefab for Icons
    /// </summary>
    public class TooltipPrefab_Icon : TooltipPrefab
    {
        private const string DEFAULT_ICON_NAME = "uixTxrIcon_atlas";

        [SerializeField]
        private LocalizableText header;

        [SerializeField]
        private LocalizableText body;

        [SerializeField]
        private SVGImage svgImageComponent;

        [SerializeField]
        private Image imageComponent;

        public void Start()
        {
            base.Start();

            if (header == null || body == null)
            {
                Debug.LogError("Tooltip_Base is missing a header and body textbox, please add them in the inspector");
            }

            if (svgImageComponent == null)
            {
                Debug.LogError("TooltipPrefab_Generic is missing SVG Image. Please add them in the inspector");
            }
            else
            {
                svgImageComponent.enabled = false;
            }

            if (imageComponent == null)
            {
                Debug.LogError("TooltipPrefab_Generic is missing Image. Please add them in the inspector");
                return;
            }
            else
            {
                imageComponent.enabled = false;
            }
        }

        public override bool SetData(object data)
        {
            // The body's cached text info is cleared before the cast and null check, so this runs
            // even when SetData then returns false.
            body.textInfo.Clear();
            BaseDescriptionDef castedData = (BaseDescriptionDef)data;

            if (castedData == null)
            {
                return false;
            }
            // Both images are hidden first; otherwise an icon from the previous data could stay
            // visible next to, or instead of, the new one.
            DisableIcon();
            header.SetText(castedData.Name);
            body.SetText(castedData.Details);

            string iconName = castedData.Icon;
            // Need to reset the body text since the previous and current contents use different fonts.
            body.SetLayoutDirty();
            body.SetVerticesDirty();


            // Example: a null or empty Icon makes SetIcon return false at once, so the default
            // name is tried; if that lookup also fails it only logs, and SetData still returns
            // true.
            if (!SetIcon(iconName))
            {
                // display default icon, as we couldn't find anything else.
                SetIcon(DEFAULT_ICON_NAME);
            }

            return true;
        }

        /// <summary>
        /// Returns true only when an image component was enabled. An SVG asset wins over a sprite
        /// when both exist; if the SVG component is unassigned the sprite is used instead. With no
        /// usable asset and component pair it logs both lookup results and returns false.
        /// </summary>
        private bool SetIcon(string icon)
        {
            if (string.IsNullOrEmpty(icon))
            {
                return false;
            }

            DataManager dataManager = UnityGameInstance.BattleTechGame.DataManager;
            
            SVGAsset svgAsset = dataManager.SVGCache.GetAsset(icon);
            Sprite sprite = dataManager.SpriteCache.GetSprite(icon);

            if (svgAsset != null && sprite != null)
            {
                Debug.LogError($"TooltipPrefab_Generic found a SVGAsset and Sprite using icon {icon} to find a resource to use. Which one should be used? Currently, SVGAsset trumps Sprite.");
            }

            if (svgAsset != null && svgImageComponent != null)
            {
                svgImageComponent.enabled = true;
                svgImageComponent.vectorGraphics = svgAsset;
            }
            else if (sprite != null && imageComponent != null)
            {
                imageComponent.enabled = true;
                imageComponent.sprite = sprite;
            }
            else
            {
                Debug.LogError($"TooltipPrefab_Generic was unable to display icon {icon}. " +
                    $"Found SVG Asset? {svgAsset != null}. Found Sprite? {sprite != null}");
                return false;
            }

            return true;
        }

        /// <summary>
        /// The null checks let this run even when a component was never assigned in the inspector.
        /// </summary>
        private void DisableIcon()
        {
            if (svgImageComponent != null)
            {
                svgImageComponent.enabled = false;
            }

            if (imageComponent != null)
            {
                imageComponent.enabled = false;
            }
        }
    }
}
