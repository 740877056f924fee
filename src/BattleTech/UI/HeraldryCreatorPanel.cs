/*
 * A screen for editing a heraldry definition (company name, crest and three mech colours) with a
 * live mech preview. SetData makes a working copy of the original def, finds or loads the preview
 * mech, and gives the crest and colour pickers their starting values and callbacks. Each picker
 * callback marks that picker ready, and once both have reported, every later callback copies the
 * picker selections into the working def and repaints the crest image and preview through
 * RefreshHeraldry. Saving builds a new HeraldryDef from the name and picker selections and passes
 * it to the close callback, while cancel passes the untouched original. Outside the sim game, when
 * a logged-in profile's callsign differs from the entered name, saving first asks for
 * confirmation, sends the name to the profile service, and completes only in the response handler.
 */
using System;
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.Rendering;
using BattleTech.Rendering.MechCustomization;
using BattleTech.Save;
using Localize;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfScrn_heraldryCreation")]
    public class HeraldryCreatorPanel : UIModule
    {
        const string DEFAULT_ICON_NAME = "envTxrHrld_set01_01";
        const string ATLAS_PREFAB_ID = "chrPrfComp_atlas_simgame";

        /// <summary>
        /// Both pickers must have reported through their callbacks; the callbacks and
        /// HandleEnterKeypress wait on this.
        /// </summary>
        private bool PickersReady => crestPickerReady && colorPickerReady;

        [SerializeField] HeraldryNameWidget nameWidget;
        [SerializeField] HeraldryNameWidget profileNameWidget;
        [SerializeField] HeraldryCrestPickerWidget crestPicker;
        [SerializeField] private HeraldryColorPickerWidget colorPicker;
        [SerializeField] GameObject mechInfoObj;
        [SerializeField] TMProWrapper.LocalizableText mechInfoName;
        [SerializeField] TMProWrapper.LocalizableText mechInfoDetails;
        [SerializeField] Image selectedCrestImg;

        [SerializeField] TMProWrapper.LocalizableText screenTitle;
        [SerializeField] TMProWrapper.LocalizableText screenSubTitle;

        public ZENVORIAButton backButton;

        // workspace
        private DataManager dataManager;
        private UIColorRef selectedPrimaryColor;
        private UIColorRef selectedSecondaryColor;
        private UIColorRef selectedAccentColor;

        /// <summary>
        /// activeDef is the working copy changed by the pickers; originalDef is what reset and
        /// cancel return to.
        /// </summary>
        HeraldryDef activeDef;
        HeraldryDef originalDef;

        private MenuCamera _menuCamera;
        private GameObject previewMechGO;
        private MechRepresentationSimGame previewMech;

        UnityAction<HeraldryDef> HeraldryClosedCB;
        bool crestPickerReady;
        bool colorPickerReady;

        /// <summary>
        /// With a sim game running the company name widget is used, otherwise the profile name
        /// widget; GetInactiveNameWidget returns the other one for the same state.
        /// </summary>
        HeraldryNameWidget GetActiveNameWidget()
        {
            if(UnityGameInstance.Instance.Game.Simulation != null)
            {
                return nameWidget;
            }
            else
            {
                return profileNameWidget;
            }
        }

        HeraldryNameWidget GetInactiveNameWidget()
        {
            if(UnityGameInstance.Instance.Game.Simulation != null)
            {
                return profileNameWidget;
            }
            else
            {
                return nameWidget;
            }
        }

        public void SetData(DataManager dataManager, HeraldryDef originalDef, UnityAction<HeraldryDef> HeraldryClosedCB)
        {
            // dataManager must be stored before LoadMech, which uses it to create the load request
            // for the preview prefab.
            this.dataManager = dataManager;
            this.originalDef = originalDef;
            this.HeraldryClosedCB = HeraldryClosedCB;
            activeDef = originalDef.Copy();
            activeDef.DataManager = dataManager;
            activeDef.Refresh();

            LoadMech();

            // This runs after the copy above, so only originalDef gets the default logo id;
            // activeDef's id is overwritten later by RefreshHeraldry from the crest picker.
            if (string.IsNullOrEmpty(originalDef.textureLogoID))
            {
                originalDef.textureLogoID = DEFAULT_ICON_NAME;
            }

            GetInactiveNameWidget().gameObject.SetActive(false);
            GetActiveNameWidget().SetData(originalDef.Description.Name, originalDef.textureLogoID);
            GetActiveNameWidget().gameObject.SetActive(true);

            crestPicker.SetData(dataManager, originalDef.textureLogoID, CrestPickerRefresh);
            // The colour picker assigns these ids to its id fields synchronously, so the
            // RefreshHeraldry call below already sees them, even though the picker's own callback
            // arrives only after its delay.
            colorPicker.SetData(activeDef.primaryMechColorID, activeDef.secondaryMechColorID, activeDef.tertiaryMechColorID, ColorPickerRefresh);
            DisableIcon();
            if (!SetIcon(originalDef.textureLogoID))
            {
                SetIcon(DEFAULT_ICON_NAME);
            }

            RefreshHeraldry();
        }

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();

            // Outside the sim game, the first "company " in the title is removed, ignoring case,
            // e.g. "Create Company Heraldry" becomes "Create Heraldry".
            if (UnityGameInstance.Instance.Game.Simulation == null)
            {
                var companyString = "company ";
                var titleIdx = screenTitle.text.IndexOf(companyString, 0, StringComparison.OrdinalIgnoreCase);
                if (titleIdx >= 0)
                {
                    screenTitle.SetText(screenTitle.text.Remove(titleIdx, companyString.Length));
                }
            }

            // Registers the handler that receives the profile service's reply to the callsign
            // update sent from OnSaveClicked.
            m_UpdateParadoxGameProfile = Network.Services.Types.Callback<Common.Events.UpdateParadoxGameProfileResponse>.Create(OnUpdateParadoxGameProfile);
        }

        GenericPopup activePopup;
        Network.Services.Types.Callback<Common.Events.UpdateParadoxGameProfileResponse> m_UpdateParadoxGameProfile;
        void OnUpdateParadoxGameProfile(Common.Events.UpdateParadoxGameProfileResponse response)
        {
            // The popup reference must be cleared before SaveHeraldry below, because SaveHeraldry
            // returns early while activePopup is set.
            activePopup = null;
            LoadingCurtain.Hide();

            if (response.IsError)
            {
                // Two known error codes get localised messages; any other error shows the
                // service's own message, and the preview mech reappears when the error popup is
                // confirmed.
                var errorMsg = response.ErrorCode == "username-exists" ? Strings.T("That Callsign is already taken - please choose a unique Callsign.")
                    : response.ErrorCode == "lower-limit" ? Strings.T("Username length is shorter than 3 characters")
                    : response.ErrorMessage;
                GenericPopupBuilder.Create(GenericPopupType.Error, errorMsg).AddButton("Confirm", () => {previewMechGO.SetActive(true);}).IsNestedPopupWithBuiltInFader().Render();
                return;
            }

            previewMechGO.SetActive(true);
            SaveHeraldry();
        }

        public void LoadMech()
        {
            // Two sources: the preview mech already owned by a sim-game camera controller, or a
            // freshly instantiated atlas prefab. previewMechGO is assigned only in the load
            // branch, and InitPreviewMech runs only there.
            mechInfoObj.SetActive(false);
            SimGameCameraController scamera = GameObject.FindObjectOfType<SimGameCameraController>();
            if (scamera)
            {
                previewMech = scamera.mechPreview;
            }
            else
            {
                // The lambda runs once the prefab has loaded, after ProcessRequests starts the
                // request, so previewMech stays null until then and RefreshHeraldry skips the
                // paint step meanwhile.
                LoadRequest request = dataManager.CreateLoadRequest(null);
                // NOTE - this renders to the main menu scene.  Will need some updates if we use this code in the battletech scene
                request.AddLoadRequest<GameObject>(BattleTechResourceType.Prefab, ATLAS_PREFAB_ID,
                    (string id, GameObject go) =>
                    {
                        previewMechGO = dataManager.PooledInstantiate(ATLAS_PREFAB_ID, BattleTechResourceType.Prefab);
                        previewMech = previewMechGO.GetComponent<MechRepresentationSimGame>();
                        InitPreviewMech();
                    });
                request.ProcessRequests();
            }
        }

        /// <summary>
        /// The current pattern texture is kept: the current pattern if patterns exist, otherwise the
        /// scheme texture. The paint scheme is then rebuilt in the def's colours.
        /// </summary>
        private void InitPreviewMech()
        {
            if (previewMech != null)
            {
                // update paint scheme texture
                MechCustomization customization = previewMech.GetComponent<MechCustomization>();
                Texture2D currTexture = null;
                if (customization.paintPatterns != null && customization.paintPatterns.Length > 0)
                {
                    // patternIndex is used unchecked, so it must be within paintPatterns.
                    int idx = customization.patternIndex;
                    currTexture = customization.paintPatterns[idx];
                }
                else if (customization.paintScheme != null && customization.paintScheme.paintSchemeTex != null)
                {
                    currTexture = customization.paintScheme.paintSchemeTex;
                }

                if (currTexture != null)
                {
                    // This scheme has no texture; it is built only to turn the def's three colours
                    // into paint layers, which then go into a scheme that keeps the current
                    // texture.
                    var colorLayers = new MechPaintScheme(null, activeDef.PrimaryMechColor, activeDef.SecondaryMechColor, activeDef.TertiaryMechColor);
                    customization.paintScheme = new MechPaintScheme(currTexture, colorLayers.paintLayer0, colorLayers.paintLayer1, colorLayers.paintLayer2);
                }
                RefreshHeraldry();
            }
        }

        public void RefreshHeraldry()
        {
            // The working def always takes its ids from the pickers here, never the reverse.
            activeDef.textureLogoID = crestPicker.selectedCrestId;
            activeDef.primaryMechColorID = colorPicker.selectedPrimaryColorId;
            activeDef.secondaryMechColorID = colorPicker.selectedSecondaryColorId;
            activeDef.tertiaryMechColorID = colorPicker.selectedAccentColorId;

            // Keeps whatever name is currently typed and updates only the crest shown next to it.
            GetActiveNameWidget().SetData(GetActiveNameWidget().Name, activeDef.textureLogoID);
            DisableIcon();

            if (!SetIcon(activeDef.textureLogoID))
            {
                SetIcon(DEFAULT_ICON_NAME);
            }

            // Refresh comes after the ids are copied so the def rebuilds from the new selections.
            activeDef.Refresh();

            if (previewMech != null)
            {
                var customization = previewMech.GetComponent<MechCustomization>();
                var paintSchemeTex = customization.paintScheme.paintSchemeTex;
                // Each swatch is loaded by path "Swatches/" plus the selected id; Resources.Load
                // returns null for an id with no matching asset.
                var primarySwatch = Resources.Load<ColorSwatch>("Swatches/" + colorPicker.selectedPrimaryColorId);
                var secondarySwatch = Resources.Load<ColorSwatch>("Swatches/" + colorPicker.selectedSecondaryColorId);
                var accentSwatch = Resources.Load<ColorSwatch>("Swatches/" + colorPicker.selectedAccentColorId);
                customization.paintScheme = new MechPaintScheme(paintSchemeTex, primarySwatch, secondarySwatch, accentSwatch);
            }
        }

        /// <summary>
        /// Example: if the colour picker reports first, only its flag is set; when the crest picker
        /// then reports, both flags are true and the heraldry refreshes; from then on every change
        /// from either picker refreshes.
        /// </summary>
        public void ColorPickerRefresh()
        {
            colorPickerReady = true;
            if (PickersReady)
            {
                RefreshHeraldry();
            }
        }

        public void CrestPickerRefresh()
        {
            crestPickerReady = true;
            if (PickersReady)
            {
                RefreshHeraldry();
            }
        }

        /// <summary>
        /// Returns true only when a sprite is found and the image exists; an icon found only in the
        /// SVG cache returns false, which makes callers fall back to the default icon, and only the
        /// sprite is ever applied.
        /// </summary>
        private bool SetIcon(string icon)
        {
            if (string.IsNullOrEmpty(icon))
            {
                return false;
            }
            SVGImporter.SVGAsset svgAsset = dataManager.SVGCache.GetAsset(icon);
            Sprite sprite = dataManager.SpriteCache.GetSprite(icon);

            if (svgAsset != null && sprite != null)
            {
                Debug.LogError(string.Format("HeraldryCreatorPanel found a SVGAsset and Sprite using icon {0} to find a resource to use. Which one should be used? Currently, SVGAsset trumps Sprite.", icon));
            }
            if (sprite != null && selectedCrestImg != null)
            {
                selectedCrestImg.enabled = true;
                selectedCrestImg.sprite = sprite;
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The image stays hidden if both SetIcon attempts fail.
        /// </summary>
        private void DisableIcon()
        {
            if (selectedCrestImg != null)
            {
                selectedCrestImg.enabled = false;
            }
        }

        /// <summary>
        /// Returns true, and shows a popup, when the name is empty or all whitespace; the popup is
        /// tracked in activePopup until OK is pressed, which also blocks SaveHeraldry.
        /// </summary>
        public bool WarningsCheck()
        {
            if (CheckEmptyInputField())
            {
                activePopup = GenericPopupBuilder.Create("Invalid Company Name", "Your company name cannot be blank.")
                    .AddButton("OK", () => { activePopup = null; }).AddFader(UIManager.Instance.UILookAndColorConstants.PopupBackfill).Render();
                return true;
            }

            return false;
        }

        private bool CheckEmptyInputField()
        {
            var name = GetActiveNameWidget().Name;
            return string.IsNullOrEmpty(name) || Utilities.IsStringAllWhitespace(name);
        }

        public void OnSaveClicked()
        {
            var pm = ProfileManager.Instance;
            // The callsign path applies only when no profile-creation popup is open, there is no
            // sim game, the profile manager reports a login, and the typed name differs from the
            // session's callsign.
            if(uiManager.GetFirstModule<ProfileGameProfileCreationPopup>() == null && UnityGameInstance.Instance.Game.Simulation == null
                && pm != null && pm.IsLoggedIn() && pm.ActiveSession.Callsign != GetActiveNameWidget().Name)
            {
                if (WarningsCheck())
                {
                    return;
                }
                previewMechGO.SetActive(false);
                activePopup = GenericPopupBuilder.Create(GenericPopupType.Warning, "Commander name has changed. Would you like to save your changes?")
                    .AddButton("Cancel", () => { activePopup = null; previewMechGO.SetActive(true); })
                    .AddButton("Save", () => 
                    { 
                        // activePopup stays set after Save is pressed, so SaveHeraldry stays
                        // blocked until OnUpdateParadoxGameProfile clears it and completes the
                        // save.
                        LoadingCurtain.ShowPopup("Registering Commander Callsign with ComStar Services...");
                        Network.Services.BattleTechAPI.Paradox.UpdateGameProfile(GetActiveNameWidget().Name);
                    })
                    .AddFader(UIManager.Instance.UILookAndColorConstants.PopupBackfill).Render();
                return;
            }

            // Any other case saves immediately with no confirmation.
            SaveHeraldry();
        }

        public void SaveHeraldry()
        {
            // Skipped while any tracked popup is open.
            if (activePopup != null)
            {
                return;
            }
            if (WarningsCheck())
            {
                return;
            }

            DescriptionDef desc = activeDef.Description;
            // The id is built from the typed name, e.g. "Iron Wolves" gives "customHeraldry_Iron
            // Wolves"; crest and colours come from the pickers, while details, icon and UI name
            // come from the working def.
            string name = "customHeraldry_" + GetActiveNameWidget().Name;

            HeraldryDef customHeraldryDef = new HeraldryDef(new DescriptionDef(name, GetActiveNameWidget().Name, desc.Details, desc.Icon, 0, 0f, false, "", "", desc.UIName), crestPicker.selectedCrestId, colorPicker.selectedPrimaryColorId, colorPicker.selectedSecondaryColorId, colorPicker.selectedAccentColorId);
            customHeraldryDef.DataManager = dataManager;
            customHeraldryDef.Refresh();

            // With no callback set, the built def is discarded.
            if (HeraldryClosedCB != null) HeraldryClosedCB(customHeraldryDef);
        }

        /// <summary>
        /// Restores the working copy and pushes the original values into the name widget and
        /// pickers; RefreshHeraldry is not called here, so activeDef and the preview change only
        /// through what the pickers report back.
        /// </summary>
        public void OnResetClicked()
        {
            activeDef = originalDef.Copy();
            activeDef.DataManager = dataManager;
            activeDef.Refresh();

            GetActiveNameWidget().SetData(originalDef.Description.Name, originalDef.textureLogoID);
            crestPicker.OnCrestSelected(originalDef.textureLogoID);
            colorPicker.ResetSelectedColors(originalDef.primaryMechColorID, originalDef.secondaryMechColorID, originalDef.tertiaryMechColorID);
            if (!SetIcon(originalDef.textureLogoID))
            {
                SetIcon(DEFAULT_ICON_NAME);
            }
        }

        public void OnCancelClicked()
        {
            // Ignored while the back button is hidden; Escape also routes here.
            if (!backButton.gameObject.activeInHierarchy)
            {
                return;
            }
            colorPicker.ResetSelectedColors(originalDef.primaryMechColorID, originalDef.secondaryMechColorID, originalDef.tertiaryMechColorID);
            // The original def, not the working copy, is returned; with no callback the panel
            // pools itself instead.
            if (HeraldryClosedCB != null) HeraldryClosedCB(originalDef);
            else
            {
                Pool(false);
            }
        }

        /// <summary>
        /// Tear-down: the pickers are pooled, the preview instance created by this panel is
        /// destroyed, the service callback is released and the crest sprite is cleared, so a later
        /// SetData starts from scratch.
        /// </summary>
        public override void OnPooled()
        {
            crestPicker.OnPooled();
            colorPicker.OnPooled();
            base.OnPooled();
            if (previewMechGO != null)
            {
                Destroy(previewMechGO);
                previewMechGO = null;
            }
            previewMech = null;

            if(m_UpdateParadoxGameProfile != null)
            {
                m_UpdateParadoxGameProfile.Destroy();
                m_UpdateParadoxGameProfile = null;
            }

            if(selectedCrestImg != null)
            {
                selectedCrestImg.sprite = null;
            }
            backButton.gameObject.SetActive(true);
        }

        /// <summary>
        /// Always reports the key as handled, even when the cancel is ignored.
        /// </summary>
        public override bool HandleEscapeKeypress()
        {
            OnCancelClicked();
            return true;
        }

        /// <summary>
        /// Returns false, leaving Enter unhandled, until both pickers have reported.
        /// </summary>
        public override bool HandleEnterKeypress()
        {
            if (!PickersReady)
            {
                return false;
            }
            OnSaveClicked();
            return true;
        }
    }
}
