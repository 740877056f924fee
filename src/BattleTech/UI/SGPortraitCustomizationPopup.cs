/*
 * Runs the portrait customization popup: a set of horizontal selectors edits a shared
 * PortraitSettings object, and each change asks PortraitManager to render the portrait again. Each
 * SelectorSetup pairs a selector with an update delegate, which writes the selector's index into
 * the settings, and a refresh delegate, which pushes the settings back into the selector. On
 * entering the hierarchy the popup builds these pairs and loads all numbered presets. A coroutine
 * then clears the selectors, waits briefly, fills the option lists, applies a random preset and
 * renders. Confirm and cancel are raised as events, triggered by buttons or the Enter and Escape
 * keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BattleTech.Portraits;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using Localize;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI 
{
    public class SGPortraitCustomizationPopup : UIModule
    {
        // NOTE: The portrait system comes loaded with all the portrait files set up, so all you need
        // to do is load a preset then assign junk out of the renderedportraitresult class
        
        [Header("PORTRAIT")]
        public RawImage portrait;
        /// <summary>
        /// Set by each successful render; portraitIconSprite builds its sprites from it.
        /// </summary>
        private Texture2D smallPortrait;

        /// <summary>
        /// Whatever the last successful render placed on the RawImage, cast to Texture2D.
        /// </summary>
        public Texture2D largePortrait => portrait.texture as Texture2D;
        
        [Header("FACIAL APPEARANCE")]
        public HorizontalScrollSelectorText tattooSelector;
        public HorizontalScrollSelectorText hairstyleTextScroller;
        public HorizontalScrollSelectorText facialHairTextScroller;
        public HorizontalScrollSelectorText clothingTextScroller;
        public HorizontalScrollSelectorText eyebrowsTextScroller;
        public HorizontalScrollSelectorText complexionTextScroller;
        public HorizontalScrollSelectorText decorationTextScroller;
        public HorizontalScrollSelectorText expressionTextScroller;
        public HorizontalScrollSelectorText pronounScroller;

        [Header("COLORING")]
        public HorizontalScrollSelectorColor hairRootColorSelector;
        public HorizontalScrollSelectorColor hairTipColorSelector;
        public HorizontalScrollSelectorColor eyeColorSelector;
        public HorizontalScrollSelectorColor skinColorSelector;
        public HorizontalScrollSelectorColor lipColorSelector;
        public HorizontalScrollSelectorColor detailColorSelector;
        
        public ZENVORIAButton nextButton;
        
        public UnityEngine.Events.UnityAction onPortraitSettingsUpdated;
        
        public GameObject portraitSpinner;
        private PortraitSettings _portraitSettings;
        /// <summary>
        /// Created lazily, but preset loading replaces the backing object with a copy of the
        /// preset, so any reference to an earlier instance becomes stale after a preset load.
        /// </summary>
        public PortraitSettings portraitSettings
        {
            get
            {
                if (_portraitSettings == null)
                {
                    _portraitSettings = new PortraitSettings();
                }
                return _portraitSettings;
            }
        }

        private PortraitManager _portraitManager;
        /// <summary>
        /// Resolved from uiManager on first use and cached after that.
        /// </summary>
        private PortraitManager portraitManager
        {
            get
            {
                if (null == _portraitManager)
                    _portraitManager = uiManager.dataManager.PortraitManager;

                return _portraitManager;
            }
        }

        /// <summary>
        /// Couples a selector with two delegates: update copies the selector's choice into
        /// portraitSettings, and refresh copies portraitSettings into the selector.
        /// </summary>
        struct SelectorSetup
        {
            public SelectorSetup(HorizontalScrollSelector selector, UnityAction update, UnityAction refresh)
            {
                this.selector = selector;
                this.update = update;
                this.refresh = refresh;
            }
            public HorizontalScrollSelector  selector;
            public UnityAction update;
            public UnityAction refresh;
        }
        
        /// <summary>
        /// Runs every refresh delegate, so all selectors show the current portraitSettings. Call it
        /// after the settings object has been replaced.
        /// </summary>
        internal void SetSelectionsToPortraitSettings()
        {
            foreach (var refresher in selectors)
            {
                refresher.refresh();
            }
        }

        /// <summary>
        /// Moves every selector to its middle option without changing portraitSettings directly.
        /// </summary>
        public void SelectDefaults()
        {
            foreach (var selectorSetup in selectors)
            {
                selectorSetup.selector.SelectMiddle();
            }
        }

        private SimGameState Sim
        {
            get
            {
                if (sim == null)
                {
                    sim = LazySingletonBehavior<UnityGameInstance>.Instance.Game.Simulation;
                }

                return sim;
            }
        }

        private SimGameState sim;
        private SelectorSetup[] selectors;

        /// <summary>
        /// Clears every selector, then fills it. Text selectors get fixed numbers of placeholder
        /// entries, so a selected index is used directly as a mesh or texture index. Color
        /// selectors get the static swatch arrays, which their update delegates index back into. A
        /// random preset is applied last, so the selectors show its values before onComplete runs.
        /// </summary>
        private void LoadOptions(UnityAction onComplete = null)
        {
            foreach (var selectorSetup in selectors)
            {
                selectorSetup.selector.ClearOptions();
            }
            
            hairstyleTextScroller.SetPlaceholderOptions(22);   
            facialHairTextScroller.SetPlaceholderOptions(13);   
            clothingTextScroller.SetPlaceholderOptions(12);
            pronounScroller.SetOptions(new string[]{"He", "She", "They"});

            complexionTextScroller.SetPlaceholderOptions(6);   
            eyebrowsTextScroller.SetPlaceholderOptions(12);   
            decorationTextScroller.SetPlaceholderOptions(12);   
            expressionTextScroller.SetPlaceholderOptions(12);   
            tattooSelector.SetPlaceholderOptions(17);   

            // Setup colors
            hairRootColorSelector.AddOptions(PortraitSettings.hairSwatches);
            hairTipColorSelector.AddOptions(PortraitSettings.hairSwatches);
            eyeColorSelector.AddOptions(PortraitSettings.eyeSwatches);
            skinColorSelector.AddOptions(PortraitSettings.skinSwatches);
            lipColorSelector.AddOptions(PortraitSettings.lipSwatches);
            detailColorSelector.AddOptions(PortraitSettings.tattooSwatches);

            LoadRandomPortraitPreset();

            if (onComplete != null)
            {
                onComplete();
            }
        }

        /// <summary>
        /// The int overload of Random.Range excludes the upper bound, so this yields 0 to 190 when
        /// there are 191 presets.
        /// </summary>
        public void LoadRandomPortraitPreset()
        {
            LoadPortraitPreset(UnityEngine.Random.Range(0, numPortraitPresets));
        }

        public override void OnAddedToHierarchy()
        {
            base.OnAddedToHierarchy();

            // Must come before anything that touches selectors, because the loops below and in
            // ClearAllOptions iterate over that array.
            SetupSelectors();
            portraitSettings.Description = new BaseDescriptionDef("customPortrait", "customPortrait", "", "");

            // Each call replaces the settings object entirely, so after this loop the settings
            // hold a copy of the last preset; the random preset applied in LoadOptions replaces it
            // again.
            for (int i = 0; i < numPortraitPresets; i++)
            {
                LoadPortraitPresetData(i);
            }

            StartCoroutine(ClearAllOptions(LoadOptionsAndRender));
        }

        public IEnumerator ClearAllOptions(UnityAction onComplete = null)
        {
            foreach (var selectorSetup in selectors)
            {
                selectorSetup.selector.ClearOptions();
            }

            // Delays the fill step by 0.05 seconds so that it happens after the clear, on a later
            // frame.
            yield return new WaitForSeconds(0.05f);

            if (onComplete != null)
            {
                onComplete();
            }
        }

        private void LoadOptionsAndRender()
        {
            // LoadOptions already requests a render through the preset load. The RequestRender
            // below cancels that pending request and starts a new one for the same settings.
            LoadOptions();
            SetSelectionsToPortraitSettings();
            RequestRender();
        }

        /// <summary>
        /// Both keys are routed through ReceiveButtonPress, so keyboard and button presses raise
        /// the same events. Returning true reports that the key was handled.
        /// </summary>
        public override bool HandleEnterKeypress()
        {
            ReceiveButtonPress("confirm");
            return true;
        }
        
        public override bool HandleEscapeKeypress()
        {
            ReceiveButtonPress("cancel");
            return true;
        }

        private void SetupSelectors()
        {
            // For the text selectors, update stores the raw selection index in the matching
            // settings field. For the color selectors, update looks up the swatch at that index,
            // and refresh selects the option that matches the stored color.
            selectors = new[]
            {
                new SelectorSetup(hairstyleTextScroller, () =>
                {
                    portraitSettings.hairMesh = hairstyleTextScroller.selectionIdx;
                }, () =>
                {
                    hairstyleTextScroller.Select(portraitSettings.hairMesh);
                }),
                new SelectorSetup(facialHairTextScroller, () =>
                {
                    portraitSettings.beardMesh = facialHairTextScroller.selectionIdx;
                }, () =>
                {
                    facialHairTextScroller.Select(portraitSettings.beardMesh);
                }),
                new SelectorSetup(clothingTextScroller, () =>
                {
                    portraitSettings.suitMesh = clothingTextScroller.selectionIdx;
                }, () =>
                {
                    clothingTextScroller.Select(portraitSettings.suitMesh);
                }),
                new SelectorSetup(eyebrowsTextScroller, () =>
                {
                    portraitSettings.eyebrowTex = eyebrowsTextScroller.selectionIdx;
                }, () =>
                {
                    eyebrowsTextScroller.Select(portraitSettings.eyebrowTex);
                }),
                new SelectorSetup(complexionTextScroller, () =>
                {
                    portraitSettings.complexionTex = complexionTextScroller.selectionIdx;
                }, () =>
                {
                    complexionTextScroller.Select(portraitSettings.complexionTex);
                }),
                new SelectorSetup(decorationTextScroller, () =>
                    {
                        portraitSettings.tattooTex = decorationTextScroller.selectionIdx;
                    },
                    () => { decorationTextScroller.Select(portraitSettings.tattooTex); }),
                new SelectorSetup(expressionTextScroller, () =>
                {
                    portraitSettings.animation = expressionTextScroller.selectionIdx;
                }, () =>
                {
                    expressionTextScroller.Select(portraitSettings.animation);
                }),
                new SelectorSetup(tattooSelector, () =>
                {
                    portraitSettings.actualTattooTex = tattooSelector.selectionIdx;
                }, () =>
                {
                    tattooSelector.Select(portraitSettings.actualTattooTex);
                }),
                // color stuff
                new SelectorSetup(hairRootColorSelector, () =>
                {
                    portraitSettings.hairRoot = PortraitSettings.hairSwatches[hairRootColorSelector.selectionIdx];
                }, () =>
                {
                    hairRootColorSelector.SelectOption(portraitSettings.hairRoot);
                }),
                new SelectorSetup(hairTipColorSelector, () =>
                {
                    portraitSettings.hairTip = PortraitSettings.hairSwatches[hairTipColorSelector.selectionIdx];
                }, () =>
                {
                    hairTipColorSelector.SelectOption(portraitSettings.hairTip);
                }),
                new SelectorSetup(eyeColorSelector, () =>
                {
                    portraitSettings.eyeColor = PortraitSettings.eyeSwatches[eyeColorSelector.selectionIdx];
                }, () =>
                {
                    eyeColorSelector.SelectOption(portraitSettings.eyeColor);
                }),
                new SelectorSetup(skinColorSelector, () =>
                {
                    portraitSettings.skinTone = PortraitSettings.skinSwatches[skinColorSelector.selectionIdx];
                }, () =>
                {
                    skinColorSelector.SelectOption(portraitSettings.skinTone);
                }),
                new SelectorSetup(lipColorSelector, () =>
                {
                    portraitSettings.lipColor = PortraitSettings.lipSwatches[lipColorSelector.selectionIdx];
                }, () =>
                {
                    lipColorSelector.SelectOption(portraitSettings.lipColor);
                }),
                new SelectorSetup(detailColorSelector, () =>
                {
                    portraitSettings.tattooColor = PortraitSettings.tattooSwatches[detailColorSelector.selectionIdx];
                }, () =>
                {
                    detailColorSelector.SelectOption(portraitSettings.tattooColor);
                }),
            }; 
            // Handlers are attached in this order so that the settings are written before
            // RequestRender reads them and before outside listeners are told of the change.
            foreach (var selectorSetup in selectors)
            {
                selectorSetup.selector.onValueChanged += selectorSetup.update;
                selectorSetup.selector.onValueChanged += RequestRender;
                selectorSetup.selector.onValueChanged += OnPortraitUpdate;
            }
        }

        private void OnPortraitUpdate()
        {
            onPortraitSettingsUpdated?.Invoke();
        }

        private UIColorRefTracker[] GetColorTrackersUnder(UIColorRefTracker mainColorTracker)
        {
            return mainColorTracker.transform.Find("colorSquarespanel").GetComponentsInChildren<UIColorRefTracker>();
        }

        public override void ReceiveButtonPress(string button)
        {
            base.ReceiveButtonPress(button);
            // Button names other than "confirm" and "cancel" are handled only by the base class.
            switch (button)
            {
                case "confirm":
                    OnConfirm();
                    break;
                case "cancel":
                    OnCancel();
                    break;
            }
        }
        public event Action OnCancel;
        public event Action OnConfirm;
        public float textScrollUnitWidth = 310f;

        private void SetupOptions()
        {
            Enum.GetNames(typeof(Gender));
        }

        private int _portraitPreset = 0;
        /// <summary>
        /// Values outside 0 to numPortraitPresets - 1 are dropped without effect. When
        /// selectingPortraitPreset is false, the setter calls LoadPortraitPreset, which sets the
        /// flag and assigns this property again; that second pass then calls _LoadPortraitPreset to
        /// load the data.
        /// </summary>
        private int portraitPreset
        {
            get { return _portraitPreset; }
            set
            {
                if (value < 0 || value >= numPortraitPresets)
                {
                    return;
                } 
                _portraitPreset = value;
                if (selectingPortraitPreset)
                {
                    _LoadPortraitPreset(_portraitPreset);
                } else
                {
                    LoadPortraitPreset(_portraitPreset);
                }
            }
        }

        private int numPortraitPresets = 191;
        private bool selectingPortraitPreset = false;

        /// <summary>
        /// The flag around the assignment sends the setter straight to the data load. If the index
        /// is out of range, nothing is loaded, but the log and the selector refresh still run
        /// against the current settings.
        /// </summary>
        private void LoadPortraitPreset(int _portraitPreset)
        {
            selectingPortraitPreset = true;
            portraitPreset = _portraitPreset;
            selectingPortraitPreset = false;
            UnityEngine.Debug.Log("Selected preset " + portraitPreset);
            // Load a preset, return a value for the selector to be set to
            SetSelectionsToPortraitSettings();
        }

        private void _LoadPortraitPreset(int _portraitPreset)
        {
            LoadPortraitPresetData(_portraitPreset);

            // Clears the beard choice for female presets before the render is requested.
            if (portraitSettings.Gender == Gender.Female)
            {
                portraitSettings.beardMesh = 0;
            }

            RequestRender();
        }

        private void LoadPortraitPresetData(int presetIdx)
        {
            PortraitSettings settings;
            // Preset 0 is stored under the key "PortraitPreset" and later presets under names with
            // an index suffix, for example "PortraitPreset_5" for index 5. The copy means edits
            // made in the popup do not change the stored preset.
            LazySingletonBehavior<UnityGameInstance>.Instance.Game.DataManager.PortraitSettings.TryGet("PortraitPreset" + (presetIdx > 0 ? ("_" + presetIdx) : ""), out settings);
            _portraitSettings = settings.Copy(); // May not be 100% safe to just set the reference
        }

        /// <summary>
        /// Copies only the head mesh and face-shape values from a preset into the current settings;
        /// hair, clothing, colors and expression stay as they are.
        /// </summary>
        private void LoadPortraitHead(int presetIdx)
        {
            PortraitSettings settings;
            LazySingletonBehavior<UnityGameInstance>.Instance.Game.DataManager.PortraitSettings.TryGet("PortraitPreset" + (presetIdx > 0 ? ("_" + presetIdx) : ""), out settings);
            portraitSettings.headMesh = settings.headMesh;
            portraitSettings.weights = settings.weights;
            portraitSettings.browOffsetY = settings.browOffsetY;
            portraitSettings.browOffsetZ = settings.browOffsetZ;
            portraitSettings.noseBridgeScale = settings.noseBridgeScale;
            portraitSettings.noseTipScale = settings.noseTipScale;
            portraitSettings.chinScale = settings.chinScale;
            portraitSettings.cheekOffsetY = settings.cheekOffsetY;
            portraitSettings.eyeWidth = settings.eyeWidth;
            portraitSettings.jawWidth = settings.jawWidth;
        }

        /// <summary>
        /// Cancels all pending requests and drops the cached portrait under the settings'
        /// Description Id, so the result that comes back reflects the current settings and not a
        /// cached image. The spinner stays visible until either callback runs.
        /// </summary>
        private void RequestRender()
        {
            portraitSpinner.SetActive(true);
            this.portraitManager.CancelAllRequests();
            this.portraitManager.Remove(this.portraitSettings.Description.Id);
            this.portraitManager.GeneratePortraitTexture(this.portraitSettings, new Action<RenderedPortraitResult>(delegate (RenderedPortraitResult result)
            {
                // Only the large texture is shown and only the small one is kept; the medium size
                // is requested but not stored here.
                portrait.texture = result[PortraitManager.PortraitSizes.LARGE];
                smallPortrait = result[PortraitManager.PortraitSizes.SMALL];
                // Checks that the spinner object still exists, since the popup may have been torn
                // down before the render finished.
                if (portraitSpinner) portraitSpinner.SetActive(false);
            }), new Action<string>(delegate (string error)
            {
                UnityEngine.Debug.LogError("Render failed: " + error);
                portraitSpinner.SetActive(false);
            }), new PortraitManager.PortraitSizes[]
            {
            PortraitManager.PortraitSizes.SMALL,
            PortraitManager.PortraitSizes.MEDIUM,
            PortraitManager.PortraitSizes.LARGE
            });
        }

        /// <summary>
        /// The sprite always uses a 128 by 128 rectangle from the texture origin, with the pivot
        /// copied from the portrait's RectTransform.
        /// </summary>
        private Sprite MakeSprite(Texture2D spriteImage)
        {
            // Note that we're not maintaining the aspect ratio of the image
            // here, but you'd probably want to do that.

            return Sprite.Create(
                spriteImage,
                new Rect(Vector2.zero, new Vector2(128, 128)),
                portrait.rectTransform.pivot);
        }

        /// <summary>
        /// A new Sprite is created on every read, from the small texture of the last successful
        /// render.
        /// </summary>
        public Sprite portraitIconSprite => MakeSprite(smallPortrait);
    }
}
