/*
 * Edits a PortraitSettings object through scroll selectors and sliders, and re-renders a preview
 * whenever a control actually changes a setting. OnAddedToHierarchy binds every control to update,
 * refresh and dirty delegates and fills their options. It then sets flags so the next Update
 * pushes the settings into the controls and renders. A change handler copies a control's value
 * into the settings only when its dirty check reports a difference, then flags a render and raises
 * onPortraitSettingsUpdated. Save and cancel are published as message-center messages, and
 * subscribers added once in Init pool the module; on save they first render the settings to
 * RenderToOnSave. Unsaved edits are found by comparing the working settings with a baseline copy
 * taken in LoadPortraitSettings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Portraits;
using BattleTech.UI.TMProWrapper;
using ZENVORIA.Collections;
using ZENVORIA.Scripting;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanl_portraitCustomizationPopup")]
	public class SGCharacterCreationPortraitCustomization : UIModule
	{
		public ZENVORIAButton backButton;

		[Header("PORTRAIT")]
		public PortraitRenderPanel portraitRenderPanel;
		/// <summary>
		/// Preview image owned by the render panel; largePortrait uses an "as" cast, so it yields
		/// null when the texture is not a Texture2D.
		/// </summary>
		public RawImage portrait
		{
			get { return portraitRenderPanel.portraitPreviewImage; }
		}

		public Texture2D largePortrait
		{
			get { return portrait.texture as Texture2D; }
		}

		private Texture2D smallPortrait;

		private bool dirty { get { return IsDirty(); } }
		/// <summary>
		/// Stays false until LoadPortraitSettings has stored a baseline; after that, any difference
		/// reported by Equals counts as unsaved.
		/// </summary>
		protected virtual bool IsDirty()
		{
			return originalPortraitSettings != null && !portraitSettings.Equals(originalPortraitSettings);
		}
		
		/// <summary>
		/// Lazily creates an empty PortraitSettings so callers never receive null;
		/// HasPortraitSettings reads the backing field without triggering that creation.
		/// </summary>
		public PortraitSettings portraitSettings
        {
			get
            {
				if (!HasPortraitSettings())
                {
					_portraitSettings = new PortraitSettings();
                }

				return _portraitSettings;
            }
        }
		private PortraitSettings _portraitSettings;
		protected PortraitSettings originalPortraitSettings;
		public bool HasPortraitSettings()
        {
			return _portraitSettings != null;
		}

		/// <summary>
		/// Copies values from portraitSettings into the controls through each binding's refresh
		/// delegate. SetupSelectors must have run first, because both arrays start out null.
		/// </summary>
		internal void SetSelectionsToPortraitSettings()
		{
			foreach (var selector in selectors)
			{
				selector.refresh();
			}
			foreach (var slider in sliders)
			{
				slider.refresh();
			}
		}

        /// <summary>
        /// Resets the controls themselves (selectors to their middle option, sliders to 0) rather
        /// than writing to portraitSettings directly.
        /// </summary>
        public void SelectDefaults()
        {
			foreach (var selector in selectors)
			{
				selector.selector.SelectMiddle();
			}
			foreach (var slider in sliders)
			{
				slider.slider.Value = 0f;
			}
		}

		private bool cbsAdded;
		private SelectorSetup[] selectors;
		private SliderSetup[] sliders;

		[Header("FACIAL APPEARANCE")]
		public HorizontalScrollSelectorText tattooSelector;
		public HorizontalScrollSelectorText scarSelector;
		public HorizontalScrollSelectorText hairstyleTextScroller;
		public HorizontalScrollSelectorText facialHairTextScroller;
		public HorizontalScrollSelectorText eyebrowsTextScroller;
		public HorizontalScrollSelectorText complexionTextScroller;
		public HorizontalScrollSelectorText decorationTextScroller;
		public HorizontalScrollSelectorText expressionTextScroller;

		public ZENVORIASliderInput clothingSlider;
		public ZENVORIASliderInput lightingSlider;
		public ZENVORIASliderInput cameraSlider;

		[Header("COLORING")]
		public HorizontalScrollSelectorColor hairRootColorSelector;
		public HorizontalScrollSelectorColor hairTipColorSelector;
		public HorizontalScrollSelectorColor eyeColorSelector;
		public HorizontalScrollSelectorColor skinColorSelector;
		public HorizontalScrollSelectorColor lipColorSelector;
		public HorizontalScrollSelectorColor detailColorSelector;

		public UnityAction onPortraitSettingsUpdated;

		public float textScrollUnitWidth = 310f;
		/// <summary>
		/// Gives each text scroller a fixed number of placeholder entries, for example 22
		/// hairstyles and 6 complexions. The method is virtual, so a subclass can supply other
		/// options.
		/// </summary>
		protected virtual void LoadTextSelectorOptions()
		{
			hairstyleTextScroller.SetPlaceholderOptions(22);
			facialHairTextScroller.SetPlaceholderOptions(13);
			complexionTextScroller.SetPlaceholderOptions(6);
			scarSelector.SetPlaceholderOptions(17);
			eyebrowsTextScroller.SetPlaceholderOptions(12);
			decorationTextScroller.SetPlaceholderOptions(12);
			expressionTextScroller.SetPlaceholderOptions(12);
			tattooSelector.SetPlaceholderOptions(21);
		}
		/// <summary>
		/// Every selector is cleared first, so calling this again does not stack duplicate options.
		/// Slider ranges are clothing 0–11, lighting 0–5 and camera 0–4.
		/// </summary>
		private void LoadOptions(UnityAction onComplete=null)
		{
			foreach (SelectorSetup selector in selectors)
			{
				selector.selector.ClearOptions();
			}

			LoadTextSelectorOptions();

			clothingSlider.SetBounds(0, 11);
			lightingSlider.SetBounds(0, 5);
			cameraSlider.SetBounds(0, 4);

			hairRootColorSelector.Init();
			// The swatch array added here is the one the update delegates index with selectionIdx,
			// so the option order must match that array.
			hairRootColorSelector.AddOptions(PortraitSettings.hairSwatches);
			hairTipColorSelector.Init();
			hairTipColorSelector.AddOptions(PortraitSettings.hairSwatches);
			eyeColorSelector.Init();
			eyeColorSelector.AddOptions(PortraitSettings.eyeSwatches);
			skinColorSelector.Init();
			skinColorSelector.AddOptions(PortraitSettings.skinSwatches);
			lipColorSelector.Init();
			lipColorSelector.AddOptions(PortraitSettings.lipSwatches);
			detailColorSelector.Init();
			detailColorSelector.AddOptions(PortraitSettings.tattooSwatches);
			if (onComplete != null)
			{
				onComplete();
			}
		}

		/// <summary>
		/// SetupSelectors must run before LoadOptions, which iterates the selectors array. The
		/// refresh and render are deferred to Update through the two flags.
		/// </summary>
		public override void OnAddedToHierarchy()
		{
			base.OnAddedToHierarchy();
			SetupSelectors();

			LoadOptions();

			portraitSettings.Description = new BaseDescriptionDef("customPortrait", "customPortrait", "", null);

			refreshSelectors = true;
			renderPortrait = true;
		}
		
		public override void Init()
		{
			base.Init();
			// Keeps repeated Init calls from adding the back button's listener and subscribing to
			// the message center twice.
			if (!cbsAdded)
			{
				// The back button goes through the same "cancel" path as Escape, so unsaved
				// changes still prompt for confirmation.
				backButton.OnClicked.AddListener(delegate ()
				{
					ReceiveButtonPress("cancel");
				});
				AddCallbacks();
				cbsAdded = true;
			}
		}
		/// <summary>
		/// Virtual, so a subclass can subscribe differently. On a confirmed save, RenderToOnSave
		/// must already be assigned, because it is dereferenced before the module is pooled.
		/// </summary>
		protected virtual void AddCallbacks()
		{
            dem.AddSubscriber(MessageCenterMessageType.CharacterPortraitCustomizationCancelled, delegate (MessageCenterMessage msg)
            {
                Pool(false);
            });
            dem.AddSubscriber(MessageCenterMessageType.CharacterPortraitCustomized, delegate (MessageCenterMessage msg)
            {
                CleanupID();
                RenderToOnSave.Render(portraitSettings);
                Pool(false);
            });
        }

        public void CleanupID()
        {
			portraitSettings.BecomeCustom();
        }
		public PortraitRenderPanel RenderToOnSave { get; set; }
		/// <summary>
		/// This is an iterator, so nothing runs unless it is started as a coroutine. Sliders are
		/// collapsed to a 0..0 range, and onComplete fires after a 0.05-second wait.
		/// </summary>
		public IEnumerator ClearAllOptions(UnityAction onComplete = null)
		{
			foreach (SelectorSetup selector in selectors)
			{
				selector.selector.ClearOptions();
			}
			foreach (SliderSetup slider in sliders)
			{
				slider.slider.SetBounds(0, 0);
			}
			yield return new WaitForSeconds(0.05f);
			if (onComplete != null)
			{
				onComplete();
			}
		}
		/// <summary>
		/// Pushes the settings into every control and then renders. RenderPortrait also clears
		/// renderPortrait, so a pending render is consumed here.
		/// </summary>
		private void RefreshSelectorsAndRender()
		{
			SelectorSetup[] array = selectors;
			for (int i = 0; i < array.Length; i++)
			{
				array[i].refresh();
			}
			foreach(SliderSetup slider in sliders)
            {
				slider.refresh();
            }
			RenderPortrait();
		}
		/// <summary>
		/// Enter saves only when there are unsaved edits, but it returns true either way, so the
		/// key is consumed even when nothing happens.
		/// </summary>
		public override bool HandleEnterKeypress()
		{
			if (dirty)
			{
                ReceiveButtonPress("save");
			}
			return true;
		}
		public override bool HandleEscapeKeypress()
		{
			ReceiveButtonPress("cancel");
            return true;
        }
		/// <summary>
		/// Builds each array only while it is null, so repeated calls keep the first bindings. For
		/// color selectors, update maps the index to a swatch color, while refresh selects by color
		/// value. Each dirty delegate compares before writing, so a change event raised by refresh
		/// does not rewrite an equal value or trigger a render.
		/// </summary>
		private void SetupSelectors()
		{
			if (selectors == null)
			{
                selectors = new SelectorSetup[]
                {
                    new SelectorSetup(
						hairstyleTextScroller,
						update: delegate() { portraitSettings.hairMesh = hairstyleTextScroller.selectionIdx; },
						refresh: delegate () { hairstyleTextScroller.Select(portraitSettings.hairMesh); },
						dirty: delegate () { return portraitSettings.hairMesh != hairstyleTextScroller.selectionIdx; }),
					
					new SelectorSetup(
						facialHairTextScroller,
						update: delegate() { portraitSettings.beardMesh = facialHairTextScroller.selectionIdx; },
						refresh: delegate () { facialHairTextScroller.Select(portraitSettings.beardMesh); },
						dirty: delegate () { return portraitSettings.beardMesh != facialHairTextScroller.selectionIdx; }),
					
					new SelectorSetup(
						eyebrowsTextScroller,
						update: delegate() { portraitSettings.eyebrowTex = eyebrowsTextScroller.selectionIdx; },
						refresh: delegate () { eyebrowsTextScroller.Select(portraitSettings.eyebrowTex); },
						dirty: delegate () { return portraitSettings.eyebrowTex != eyebrowsTextScroller.selectionIdx; }),
					
					new SelectorSetup(
						complexionTextScroller,
						update: delegate() { portraitSettings.complexionTex = complexionTextScroller.selectionIdx;	},
						refresh: delegate () { complexionTextScroller.Select(portraitSettings.complexionTex); },
						dirty: delegate () { return portraitSettings.complexionTex != complexionTextScroller.selectionIdx; }),
					
					new SelectorSetup(
						decorationTextScroller,
						update: delegate() { portraitSettings.tattooTex = decorationTextScroller.selectionIdx; },
						refresh: delegate () { decorationTextScroller.Select(portraitSettings.tattooTex); },
						dirty: delegate () { return portraitSettings.tattooTex != decorationTextScroller.selectionIdx; }),
					
					new SelectorSetup(
						expressionTextScroller,
						update: delegate() { portraitSettings.animation = expressionTextScroller.selectionIdx; },
						refresh: delegate () { expressionTextScroller.Select(portraitSettings.animation); },
						dirty: delegate () { return portraitSettings.animation != expressionTextScroller.selectionIdx; }),
					
					new SelectorSetup(
						tattooSelector,
						update: delegate() { portraitSettings.actualTattooTex = (tattooSelector.selectionIdx); },
						refresh: delegate () { tattooSelector.Select(portraitSettings.actualTattooTex); },
						dirty: delegate () { return portraitSettings.actualTattooTex != tattooSelector.selectionIdx; }),
					
					new SelectorSetup(
						scarSelector,
						update: delegate() { portraitSettings.scar = (scarSelector.selectionIdx); },
						refresh: delegate () { scarSelector.Select(portraitSettings.scar); },
						dirty: delegate () { return portraitSettings.scar != scarSelector.selectionIdx; }),
                  
					new SelectorSetup(
						hairRootColorSelector,
						update: delegate() { portraitSettings.hairRoot = PortraitSettings.hairSwatches[hairRootColorSelector.selectionIdx];  },
						refresh: delegate () { hairRootColorSelector.SelectOption(portraitSettings.hairRoot); },
						dirty: delegate () { return portraitSettings.hairRoot != PortraitSettings.hairSwatches[hairRootColorSelector.selectionIdx]; }),

					new SelectorSetup(
						hairTipColorSelector,
						update: delegate() { portraitSettings.hairTip = PortraitSettings.hairSwatches[hairTipColorSelector.selectionIdx]; },
						refresh: delegate () { hairTipColorSelector.SelectOption(portraitSettings.hairTip); },
						dirty: delegate () { return portraitSettings.hairTip != PortraitSettings.hairSwatches[hairTipColorSelector.selectionIdx]; }),
                   
					new SelectorSetup(
						eyeColorSelector,
						update: delegate() { portraitSettings.eyeColor = PortraitSettings.eyeSwatches[eyeColorSelector.selectionIdx]; },
						refresh: delegate () { eyeColorSelector.SelectOption(portraitSettings.eyeColor); },
						dirty: delegate () { return portraitSettings.eyeColor != PortraitSettings.eyeSwatches[eyeColorSelector.selectionIdx]; }),
                    
					new SelectorSetup(
						skinColorSelector,
						update: delegate() { portraitSettings.skinTone = PortraitSettings.skinSwatches[skinColorSelector.selectionIdx]; },
						refresh: delegate () { skinColorSelector.SelectOption(portraitSettings.skinTone); },
						dirty: delegate () { return portraitSettings.skinTone != PortraitSettings.skinSwatches[skinColorSelector.selectionIdx]; }),
                    
					new SelectorSetup(
						lipColorSelector,
						update: delegate() { portraitSettings.lipColor = PortraitSettings.lipSwatches[lipColorSelector.selectionIdx]; },
						refresh: delegate () { lipColorSelector.SelectOption(portraitSettings.lipColor); },
						dirty: delegate () { return portraitSettings.lipColor != PortraitSettings.lipSwatches[lipColorSelector.selectionIdx]; }),
                    
					new SelectorSetup(
						detailColorSelector,
						update: delegate() { portraitSettings.tattooColor = PortraitSettings.tattooSwatches[detailColorSelector.selectionIdx]; },
						refresh: delegate () { detailColorSelector.SelectOption(portraitSettings.tattooColor); },
						dirty: delegate () { return portraitSettings.tattooColor != PortraitSettings.tattooSwatches[detailColorSelector.selectionIdx]; })
                };
                // The foreach variable is fresh on each iteration, so each handler closes over its
                // own binding. Assigning onValueChanged replaces any earlier handler instead of
                // adding one.
                foreach (SelectorSetup selector in selectors)
				{
					selector.selector.onValueChanged = delegate ()
					{
						if (selector.dirty())
						{
							selector.update();
							renderPortrait = true;
							if (onPortraitSettingsUpdated != null)
							{
								onPortraitSettingsUpdated();
							}
						}
					};
				}
			}
			if (sliders == null)
            {
                sliders = new SliderSetup[]
                {
                    new SliderSetup(clothingSlider,
						update: delegate () { portraitSettings.suitMesh = (int)clothingSlider.Value; },
						refresh: delegate () { clothingSlider.Value = portraitSettings.suitMesh; },
						dirty: delegate () { return portraitSettings.suitMesh != (int)clothingSlider.Value; }),
                    
					new SliderSetup(lightingSlider,
						update: delegate () { portraitSettings.lightRig = (int)lightingSlider.Value; },
						refresh: delegate () { lightingSlider.Value = portraitSettings.lightRig; },
						dirty: delegate () { return portraitSettings.lightRig != (int)lightingSlider.Value; }),
                    
					new SliderSetup(cameraSlider,
						update: delegate () { portraitSettings.cameraPosition = (int)cameraSlider.Value; },
						refresh: delegate () { cameraSlider.Value = portraitSettings.cameraPosition; },
						dirty: delegate () { return portraitSettings.cameraPosition != (int)cameraSlider.Value; })
                };
				foreach (SliderSetup slider in sliders)
				{
					// Existing runtime listeners are removed first, so each slider ends up with
					// just this handler. The float argument is ignored; the dirty and update
					// delegates read clothingSlider.Value and the other sliders' values directly.
					slider.slider.OnValueChanged.RemoveAllListeners();
					slider.slider.OnValueChanged.AddListener(delegate (float value)
					{
						if (slider.dirty())
						{
							slider.update();
							renderPortrait = true;
							if (onPortraitSettingsUpdated != null)
							{
								onPortraitSettingsUpdated();
							}
						}
					});
				}
            }
		}
		/// <summary>
		/// Looks for a child named "colorSquarespanel" under the given tracker. If that child is
		/// absent, Find returns null and the component lookup throws.
		/// </summary>
		private UIColorRefTracker[] GetColorTrackersUnder(UIColorRefTracker mainColorTracker)
		{
			return mainColorTracker.transform.Find("colorSquarespanel").GetComponentsInChildren<UIColorRefTracker>();
		}
		/// <summary>
		/// Only "save" and "cancel" get handling here; every button name is also passed to the base
		/// class first.
		/// </summary>
		public override void ReceiveButtonPress(string button)
		{
			base.ReceiveButtonPress(button);
			if (button == "save")
			{
                this.Save();
            } else if (button == "cancel")
			{
                Cancel();
            }
		}
		public virtual void Save()
		{
			dem.PublishMessage(new CharacterPortraitCustomizedMessage());
		}
		private bool popupShown;
		/// <summary>
		/// With unsaved edits, this shows a confirmation popup instead of cancelling. popupShown
		/// blocks a second popup while one is open, so a repeated Escape does nothing. "Yes"
		/// publishes the cancellation and "No" only clears the flag; with no edits, cancellation is
		/// published immediately.
		/// </summary>
		public void Cancel()
		{
			if (dirty)
			{
				if (!popupShown)
				{
					popupShown = true;
					GenericPopupBuilder
					.Create(GenericPopupType.Warning, "Discard changes?")
					.AddButton("No", delegate ()
					{
						popupShown = false;
					}, true, null)
					.AddButton("Yes", delegate ()
					{
						dem.PublishMessage(new CharacterPortraitCustomizationCancelled());
						popupShown = false;
					}, true, null)
					.CancelOnEscape().IsNestedPopupWithBuiltInFader()
					.Render();
					return;
				}
			}
			else
			{
				dem.PublishMessage(new CharacterPortraitCustomizationCancelled());
			}
		}
		private void SetupOptions()
		{
			string[] names = Enum.GetNames(typeof(Gender));
		}
		private bool selectingPortraitPreset = false;
		private int _portraitPreset = 0;
		/// <summary>
		/// Values outside 0..numPortraitPresets-1 are ignored; with 238 presets, setting 238 or -1
		/// leaves the index unchanged. selectingPortraitPreset decides whether the preset data is
		/// actually loaded or only the controls are refreshed.
		/// </summary>
		private int portraitPreset
		{
			get
			{
				return _portraitPreset;
			}
			set
			{
				if (value >= 0 && value < numPortraitPresets)
				{
					_portraitPreset = value;
					if (selectingPortraitPreset)
					{
						_LoadPortraitPreset(_portraitPreset);
					}
					else
					{
						LoadPortraitPreset(_portraitPreset);
					}
				}
			}
		}
		private int numPortraitPresets = 238;
		/// <summary>
		/// Logs the current preset index and pushes the existing settings into the controls; no
		/// preset data is read here.
		/// </summary>
		public void LoadPortraitPreset(int _portraitPreset)
		{
			Debug.Log("Selected preset " + portraitPreset);
			SetSelectionsToPortraitSettings();
		}
		/// <summary>
		/// Loads the preset, clears beardMesh for female settings, then renders at once instead of
		/// waiting for Update.
		/// </summary>
		private void _LoadPortraitPreset(int _portraitPreset)
		{
			LoadPortraitPresetData(_portraitPreset);
			if (portraitSettings.Gender == Gender.Female)
			{
				portraitSettings.beardMesh = 0;
			}
			RenderPortrait();
		}
		private void LoadPortraitPresetData(int presetIdx)
		{
			PortraitSettings presetSettings;
			// Builds the data key: index 0 gives "PortraitPreset" and index 5 gives
			// "PortraitPreset_5". If the lookup leaves presetSettings null, LoadPortraitSettings
			// substitutes a default.
			ZENVORIA.LazySingletonBehavior<UnityGameInstance>.Instance.Game.DataManager.PortraitSettings.TryGet("PortraitPreset" + (presetIdx > 0 ? "_" + presetIdx : ""), out presetSettings);
			LoadPortraitSettings(presetSettings);
		}
		/// <summary>
		/// Keeps two separate copies: edits change the working copy while the baseline stays fixed
		/// for dirty checks. A null argument is replaced by new PortraitSettings(true).
		/// </summary>
		public void LoadPortraitSettings(PortraitSettings portraitSettingsData)
		{
			if (portraitSettingsData == null)
			{
				portraitSettingsData = new PortraitSettings(true);
			}
			_portraitSettings = portraitSettingsData.Copy();
			originalPortraitSettings = portraitSettingsData.Copy();
		}
		/// <summary>
		/// Checks once per frame, so many control changes in one frame cause a single render. A
		/// refresh takes priority and renders as part of it.
		/// </summary>
		protected override void Update()
		{
			if (refreshSelectors)
			{
				RefreshSelectorsAndRender();
				refreshSelectors = false;
			}
			else if (renderPortrait)
			{
				RenderPortrait();
			}
		}

		private bool renderPortrait = false;
		private bool refreshSelectors = false;

		private void RenderPortrait()
		{
			portraitRenderPanel.Render(portraitSettings);
			renderPortrait = false;
		}
		private Sprite MakeSprite(Texture2D spriteImage)
		{
			// Cuts a 128x128-pixel region from the texture's lower-left corner and uses the
			// preview image's pivot for the sprite.
			return Sprite.Create(spriteImage, new Rect(Vector2.zero, new Vector2(128f, 128f)), portrait.rectTransform.pivot);
		}
		public Sprite portraitIconSprite
		{
			get
			{
				return MakeSprite(smallPortrait);
			}
		}
		/// <summary>
		/// Binds one selector to three delegates: update writes the selection into
		/// portraitSettings, refresh reads portraitSettings back into the selector, and dirty
		/// reports whether the two differ.
		/// </summary>
		private struct SelectorSetup
		{
			public HorizontalScrollSelector selector;
			public UnityAction update;
			public UnityAction refresh;
			public Func<bool> dirty;
			public SelectorSetup(HorizontalScrollSelector selector, UnityAction update, UnityAction refresh, Func<bool> dirty)
			{
				this.selector = selector;
				this.update = update;
				this.refresh = refresh;
				this.dirty = dirty;
			}
		}
		/// <summary>
		/// Slider counterpart of SelectorSetup. Slider values are floats, and the delegates cast
		/// them to int when comparing or storing them.
		/// </summary>
		private struct SliderSetup
		{
			public ZENVORIASliderInput slider;
			public UnityAction update;
			public UnityAction refresh;
			public Func<bool> dirty;
			public SliderSetup(ZENVORIASliderInput slider, UnityAction update, UnityAction refresh, Func<bool> dirty)
			{
				this.slider = slider;
				this.update = update;
				this.refresh = refresh;
				this.dirty = dirty;
			}
		}
	}
}
