/*
 * Renders a portrait from given settings into a preview image and keeps the small rendered size
 * for callers. Each Render cancels the manager's outstanding requests before starting, so the
 * result expected to land is the latest request's. A successful render swaps in the large texture,
 * stores the small one, hides the spinner and clears the default-portrait flag.
 */
using System;
using BattleTech.Portraits;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class PortraitRenderPanel : MonoBehaviour
    {
        public RawImage portraitPreviewImage;

        public GameObject spinner;

        private PortraitManager _portraitManager;

        private PortraitSettings portraitSettings;

        private bool _showingDefaultPortrait = true;

        private PortraitManager portraitManager
        {
            get
            {
                // Unity's bool conversion also treats a destroyed manager as missing, so the
                // manager is then fetched again from the game instance.
                if (!_portraitManager)
                {
                    _portraitManager = ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.DataManager.PortraitManager;
                }
                return _portraitManager;
            }
        }

        
        public Texture2D smallPortrait { get; private set; }

        public PortraitSettings RenderedPortraitSettings
        {
            get
            {
                // Before any render, callers get a new settings object with a "customPortrait"
                // description instead of null.
                if (portraitSettings == null)
                {
                    portraitSettings = new PortraitSettings();
                    portraitSettings.Description = new BaseDescriptionDef("customPortrait", "customPortrait", "", null);
                }
                return portraitSettings;
            }
            private set
            {
                portraitSettings = value;
            }
        }

        
        public bool showingDefaultPortrait => _showingDefaultPortrait;

        public void Render(PortraitSettings portraitSettings)
        {
            if ((bool)spinner)
            {
                spinner.SetActive(true);
            }
            portraitManager.CancelAllRequests();
            RenderedPortraitSettings = portraitSettings;
            // Clears the manager's entry for this description id before asking for new textures.
            portraitManager.Remove(portraitSettings.Description.Id);
            portraitManager.GeneratePortraitTexture(portraitSettings, delegate(RenderedPortraitResult result)
            {
                portraitPreviewImage.texture = result[PortraitManager.PortraitSizes.LARGE];
                smallPortrait = result[PortraitManager.PortraitSizes.SMALL];
                if ((bool)spinner)
                {
                    spinner.SetActive(false);
                }
                _showingDefaultPortrait = false;
            }, delegate(string error)
            {
                // A failed render hides the spinner but keeps the previous texture and the
                // default-portrait flag.
                Debug.LogError("Render failed: " + error);
                if ((bool)spinner)
                {
                    spinner.SetActive(false);
                }
            }, PortraitManager.PortraitSizes.SMALL, PortraitManager.PortraitSizes.LARGE);
        }
    }
}
