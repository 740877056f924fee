/*
 * Base behaviour for combat HUD buttons. It keeps a logical state plus hover and press flags, maps
 * them to background, outline and icon target colors, and fades toward those colors over
 * TIME_TO_LERP_COLORS in UpdateColors. Clicks arrive from the pointer or from a bound hotkey
 * polled in Update, and both go through OnClick, which rejects invalid or disabled buttons before
 * calling the overridable ExecuteClick. Init must run first to store the HUD, build the static
 * default colors shared by every button, bind the hotkey and find the hover elements. InitButton
 * then assigns the GUID that makes the button valid. While a tutorial or auto highlight is set,
 * the outline pulses toward gold whenever no fade is running.
 */
using System;
using InControl;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI {
	public class CombatHUDButtonBase : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler, IPointerClickHandler, IPointerDownHandler, IUIRefreshable {
		protected enum ButtonState {
			None, Unavailable, Disabled, Inactive, Active, Preview
		}

		#region Properties
		protected CombatGameState Combat { get; set; }
		protected CombatHUD HUD { get; set; }
		public string GUID { get; protected set; }

		protected ButtonState state { get; set; }
		protected bool mouseHover { get; set; }
		protected bool mouseDown { get; set; }

		/// <summary>
		/// None, Unavailable and Disabled count as unavailable. Inactive, Active and Preview count
		/// as available.
		/// </summary>
		public bool IsAvailable { get { return state != ButtonState.None && state != ButtonState.Unavailable && state != ButtonState.Disabled; } }
        /// <summary>
        /// A null or empty GUID makes the button invalid, so OnClick refuses it.
        /// </summary>
        public virtual bool IsValidButton { get { return !string.IsNullOrEmpty(this.GUID); } }
        
		public PlayerAction ButtonAction { get; set; }

        protected CombatHUDTooltipHoverElement hoverToolTip { get; set; }
        protected CombatHUDSidePanelHoverElement hoverSidePanel { get; set; }

        public bool isTutorialSuppressed = false;
        public bool isTutorialHighlighted = false;
        /// <summary>
        /// The setter writes through to the side panel found by Init, so it needs that hover
        /// element to exist.
        /// </summary>
        public bool IsTutorialSuppressed { get { return isTutorialSuppressed; } set { isTutorialSuppressed = value; hoverSidePanel.isTutorialSuppressed = value; } }

        public bool isAutoHighlighted { get; set; }
        protected bool wasHighlighted { get; private set; }

        #endregion
        public SVGImporter.SVGImage Background;
		public SVGImporter.SVGImage Outline;
        public SVGImporter.SVGImage [] OutlinesAdditional = new SVGImporter.SVGImage[0];

		protected Color outlineTargetColor;
		protected Color bgTargetColor = Color.clear;
		/// <summary>
		/// Starting well beyond the fade window means no fade runs until SetColors resets this
		/// timer to zero.
		/// </summary>
		protected float timeSinceColorsChanged = 999.9f;
        public const float TIME_TO_LERP_COLORS = 0.15f;
		protected bool colorsAreLerping = false;
		protected bool colorsJustReachedTarget = false;

		public LocalizableText Text;

		protected Color iconTargetColor;
        public const float tutHighlightSinMultiplier = 5;

		public static ColorOverrides defaultColors;

        public bool isClickable = true;

		void Update() {
			// The hotkey fires only while the HUD has a selected actor. It goes through OnClick,
			// so the disabled and invalid checks still apply.
			if(HUD != null && (HUD.SelectedActor != null) && ButtonAction != null && ButtonAction.WasPressed) {
				OnClick();
			}
			UpdateColors();
		}

		protected virtual void UpdateColors() {
			// SetColors resets the timer, and each frame lerps from the current color with alpha
			// equal to elapsed time over 0.15 s, so at 0.075 s alpha is 0.5. Because each step
			// starts from the already-moved color, the fade speeds up, and once past 0.15 s the
			// colors snap exactly to the targets.
			if(timeSinceColorsChanged < TIME_TO_LERP_COLORS) {
				timeSinceColorsChanged += Time.deltaTime;
				if(timeSinceColorsChanged > TIME_TO_LERP_COLORS) {
					colorsAreLerping = false;
					colorsJustReachedTarget = true;

					Background.color = bgTargetColor;
					Outline.color = outlineTargetColor;
                    for (int i = 0; i < OutlinesAdditional.Length; i++) { OutlinesAdditional[i].color = outlineTargetColor; }
					if(Text != null) {
						// Non-clickable buttons fade their text to fully transparent instead of to
						// the icon color.
						if(isClickable) { Text.color = iconTargetColor; } else { Text.color = Color.clear; }
					}
					
				} else {
					colorsAreLerping = true;
					float alpha = timeSinceColorsChanged / TIME_TO_LERP_COLORS;
					Background.color = Color.Lerp(Background.color, bgTargetColor, alpha);

					Color outlineColor = Color.Lerp(Outline.color, outlineTargetColor, alpha);
					Outline.color = outlineColor;
                    for (int i = 0; i < OutlinesAdditional.Length; i++) { OutlinesAdditional[i].color = outlineColor; }

                    if (Text != null) {
						if(isClickable) { Text.color = Color.Lerp(Text.color, iconTargetColor, alpha); } else { Text.color = Color.Lerp(Text.color, Color.clear, alpha); }
					}
				}
			} else {
				// colorsJustReachedTarget stays true for one frame only. It is set on the snapping
				// frame and cleared here on the next one.
				colorsAreLerping = false;
				colorsJustReachedTarget = false;
			}

            //Force Tutorial highlight color
            if(!colorsAreLerping) {
                // The highlight runs only between fades, and never while disabled, unavailable or
                // without a selected actor. t swings from 0 to 1 and back, with a period of 2π/5,
                // about 1.26 s.
                if((isTutorialHighlighted || isAutoHighlighted) && HUD.SelectedActor != null && state != ButtonState.Disabled && state != ButtonState.Unavailable) {
                    wasHighlighted = true;
                    float t = (Mathf.Sin(Time.realtimeSinceStartup * tutHighlightSinMultiplier) * 0.5f) + 0.5f;
                    Color targetCololor = Color.Lerp(outlineTargetColor,UIManager.Instance.UIColorRefs.gold,t);
                    Outline.color = targetCololor;
                    for (int i = 0; i < OutlinesAdditional.Length; i++) { OutlinesAdditional[i].color = targetCololor; }
                } else {
                    // When the highlight ends, resetting the timer starts a fresh fade from the
                    // pulsed outline back to the outline target.
                    if(wasHighlighted) { timeSinceColorsChanged = 0; wasHighlighted = false; }
                }
            }
		}

		public void SetHotKey(InControl.PlayerAction playerAction, bool setText = true) {
			// A null action keeps the previously bound one. The label comes from the first binding
			// only.
			if(playerAction != null) { ButtonAction = playerAction; }
			if(Text != null && setText) {
				if(ButtonAction == null || ButtonAction.Bindings == null || ButtonAction.Bindings.Count == 0) {
					Text.SetText("");
				} else {
					string name = KeyBindElement.GetLocalizedBindingName(ButtonAction.Bindings[0]).ToString(true);
					// A name starting with "Num" is cut to its last character, so "Num5" shows
					// "5". The name "minus" in any case shows "-".
					if(name.StartsWith("Num")) { Text.SetText(name.Substring(name.Length - 1)); } else if(name.Equals("minus", StringComparison.OrdinalIgnoreCase)) { Text.SetText("-"); } else { Text.SetText(name); }

				}
			}
		}

		virtual public void Init(CombatGameState Combat, CombatHUD HUD, InControl.PlayerAction playerAction, bool setText = true) {
			this.Combat = Combat;
			this.HUD = HUD;
			// defaultColors is static, so every button's Init rebuilds the shared instance used by
			// all buttons.
			defaultColors = new ColorOverrides(UIManager.Instance.UILookAndColorConstants);
			SetHotKey(playerAction, setText);

			// Hover elements are found even on inactive children. Either one may be missing, and
			// each is initialised only if it is found.
			hoverToolTip = GetComponentInChildren<CombatHUDTooltipHoverElement>(true);
			if(hoverToolTip != null) {
				hoverToolTip.Init(HUD);
			}

			hoverSidePanel = GetComponentInChildren<CombatHUDSidePanelHoverElement>(true);
            if(hoverSidePanel != null) { 
                hoverSidePanel.Init(this.HUD); 
            }
        }

		public void InitButton(string GUID) {
            // Reassigning the same GUID is a no-op and keeps the current state. A new GUID resets
            // the state to Inactive, and only the empty string switches it to Disabled.
            if (this.GUID == GUID) {
                return;
            }
			this.GUID = GUID;
			this.state = ButtonState.Inactive;
			if(GUID == "") { setState(ButtonState.Disabled, null); }
			// This needs Init to have run, because RefreshColors reads HUD.SelectedActor when no
			// actor is passed.
			RefreshColors(null);
		}

		public void OnClick() {
			// Only an invalid GUID or the Disabled state blocks the click here. Every other state
			// reaches ExecuteClick.
			if(!IsValidButton || state == ButtonState.Disabled) {       //Return if disabled button or invalid button
                WwiseManager.PostEvent<AudioEventList_ui>(AudioEventList_ui.ui_action_notavailable);   //Play corresponding cancel sound
	            return;
			}

			ExecuteClick();									            //Execute click action
		}
		protected virtual void ExecuteClick() { }					        //Base class method to execute clicks with, derived

        protected virtual bool CanActorUseThisButton(AbstractActor actor) {
            return (state != ButtonState.Disabled && IsValidButton);
        }

		public virtual void RefreshColors(AbstractActor actor, ColorOverrides overrides = null) {
			if(overrides == null) { overrides = defaultColors; }
			// Priority order: None shows magenta; Unavailable, a failed actor check, or having no
			// actor at all shows disabled colors; then pressed, then hovered (both only if
			// clickable), then Inactive, then Active or Preview; any other state shows white.
			if(state == ButtonState.None) { SetColors(Color.magenta, Color.magenta, Color.magenta, Color.magenta); } else  //Bright, noticable error state
                if(state == ButtonState.Unavailable || !CanActorUseThisButton(actor) || (actor == null && HUD.SelectedActor == null)) { SetColors(overrides.bgDisabledColor, overrides.outlineDisabledColor, overrides.iconDisabledColor, overrides.toolTipDisabledColor); } else
					if(this.mouseDown && this.isClickable) { SetColors(overrides.bgPressedColor, overrides.outlinePressedColor, overrides.iconPressedColor, overrides.toolTipPressedColor); } else
						if(this.mouseHover && this.isClickable) { SetColors(overrides.bgHighlightedColor, overrides.outlineHighlightedColor, overrides.iconHighlightedColor, overrides.toolTipHighlightedColor); } else
							if(state == ButtonState.Inactive) {
                                Color iconColor = overrides.iconEnabledColor;
                                // Non-clickable inactive buttons darken the icon 40 percent toward
                                // black.
                                if (!isClickable) { iconColor = Color.Lerp(iconColor,Color.black,0.4f); }
                                SetColors(overrides.bgEnabledColor, overrides.outlineEnabledColor, iconColor, overrides.toolTipEnabledColor);
                            } else
								if(state == ButtonState.Active || state == ButtonState.Preview) {
									Color tipColor = overrides.toolTipSelectedColor;
									// While a different button is hovered, a selected button uses
									// the enabled tooltip color rather than the selected one.
									if(HUD.HoveredButton != null && HUD.HoveredButton != this) { tipColor = overrides.toolTipEnabledColor; }

									SetColors(overrides.bgSelectedColor, overrides.outlineSelectedColor, overrides.iconSelectedColor, tipColor);
								} else {
									SetColors(Color.white, Color.white, Color.white, Color.white);
								}

            // This runs after SetColors, so a non-clickable button always fades its outline toward
            // the disabled color, whatever branch was chosen.
            if (!isClickable) {
                outlineTargetColor = overrides.outlineDisabledColor;
            }
		}

		protected virtual void SetColors(Color backgroundColor, Color outlineColor, Color iconColor, Color tooltipColor) {
			// Resetting the timer starts a new fade from the current colors toward the new
			// targets.
			timeSinceColorsChanged = 0;
			bgTargetColor = backgroundColor;
			outlineTargetColor = outlineColor;
			iconTargetColor = iconColor;
		}

		protected void setState(ButtonState newState, AbstractActor actor) {
			// Setting the same state again does nothing, so it does not restart a fade. Changing
			// to None skips the color refresh.
			if(state != newState) {
				state = newState;
				switch(newState) {
					case ButtonState.Unavailable:
					case ButtonState.Inactive:
					case ButtonState.Disabled:
					case ButtonState.Active:
					case ButtonState.Preview:
						RefreshColors(actor);
						break;
					default:
						break;
				}

			}
		}

		public virtual void DisableButton() {
			setState(ButtonState.Disabled, null);
			// The explicit refresh also covers a button that was already Disabled, for which
			// setState does nothing.
			RefreshColors(null);
		}
		public virtual void OnPointerClick(PointerEventData eventData) {
			if(eventData.button == PointerEventData.InputButton.Left) {
				OnClick();
				// The press flag is cleared after the click so the colors return to the hover
				// look.
				mouseDown = false;
				RefreshColors(HUD.SelectedActor);
			}
		}
		public virtual void OnPointerDown(PointerEventData eventData) {
			if(eventData.button == PointerEventData.InputButton.Left) {
				mouseDown = true;
				RefreshColors(HUD.SelectedActor);
			}
		}
		protected virtual bool IsShowingTooltip { get { return false; } }
		public virtual void OnPointerEnter(PointerEventData eventData) {
			mouseHover = true;
			if(HUD != null) {
				RefreshColors(HUD.SelectedActor);
				// The base class returns false here, so only subclasses that report a tooltip
				// become the HUD's hovered button.
				if(IsShowingTooltip) {
					HUD.HoveredButton = this;
				}
			}
		}
		public virtual void OnPointerExit(PointerEventData eventData) {
			mouseHover = false;
			mouseDown = false;
			if(HUD != null) {
				// When this button was the HUD's hovered button, the exit only clears that
				// reference. The color refresh happens only in the other branch.
				if(HUD.HoveredButton == this) {
					HUD.HoveredButton = null;
				} else {
					RefreshColors(HUD.SelectedActor);
				}
			}
		}

		public void RefreshUIColors() {
			RefreshColors(HUD.SelectedActor);
		}
	}
}
