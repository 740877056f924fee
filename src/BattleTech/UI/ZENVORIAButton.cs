using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace BattleTech.UI
{
    /// <summary>
    /// A button that has seven states. If you started reading this assuming it only
    /// had normal state iteration, you may want to revisit the footnotes.
    /// </summary>
    public class ZENVORIAButton : ZENVORIAButtonBase
    {
        [NonSerialized]
        [fastJSON.JsonIgnore]
        private static readonly ZENVORIA.Logging.ILog logger = ZENVORIA.Logging.Logger.GetLogger("UI");
        /// <summary>
        /// Set in Awake to the outermost UIModule above the button. Its type names the fallback
        /// sound.
        /// </summary>
        public UIModule parentUIModule;
        [HideInInspector]
        public string overrideAudioEventHighlightedText = "NONE";
        [HideInInspector]
        public string overrideAudioEventPressedText = "NONE";
        [HideInInspector]
        public int overrideAudioEventHighlightedIndex = 0;
        [HideInInspector]
        public int overrideAudioEventPressedIndex = 0;

        public UnityAction OnPointerEnterAction;
        public UnityAction OnPointerExitAction;

        protected override void Awake()
        {
            base.Awake();
            
            var uiModules = gameObject.GetComponentsInParent<UIModule>();
            // GetComponentsInParent lists from this object upward, so the last entry is the
            // outermost module. The field is left unchanged when none is found.
            if (uiModules.Length > 0) parentUIModule = uiModules[uiModules.Length - 1];
        }


        public void OnDisable()
        {
            // A disabled object gets no pointer-exit, so the exit path runs here to clear the
            // hover and the Highlighted state. The null argument is never read by OnPointerExit.
            if (IsHighlighted) OnPointerExit(null);
        }


        /// <summary>
        /// This method resembles the actions that should take place when the pointer button is depressed.
        /// It moves to the <see cref="ButtonState.Pressed"/> state.
        /// </summary>
        /// <param name="eventData">Information about the event data object for the pointer.</param>
        public override void OnPointerDown(PointerEventData eventData)
        {
            // IsPressed is tracked even when the Pressed state is refused, for instance while
            // locked, unavailable or disabled.
            IsPressed = true;
            if (!buttonState.CanEnter((int) ButtonState.Pressed)) return; // Returns without swapping the buttonState to "PRESSED" if the alreadying in that state.
            buttonState.SetState((int) ButtonState.Pressed, false);
        }


        /// <summary>
        /// This method resembles the actions that should take place when the pointer enters the object's rect region.
        /// It moves to the <see cref="ButtonState.Highlighted"/> state.
        /// </summary>
        /// <param name="eventData">Information about the event data object for the pointer.</param>
        public override void OnPointerEnter(PointerEventData eventData)
        {
            // The flag and the enter action come before the state check, so they still fire on a
            // button that cannot show Highlighted.
            IsHighlighted = true;
            
            if (OnPointerEnterAction != null)
            {
                OnPointerEnterAction();
            }
            
            if (!buttonState.CanEnter((int) ButtonState.Highlighted)) return; // Returns without swapping the buttonState to "HIGHLIGHTED" if the alreadying in that state.
            buttonState.SetState((int) ButtonState.Highlighted, false);
        }


        /// <summary>
        /// This method resembles the actions that should take place when the pointer leaves the object's rect region.
        /// It moves back to the base state.
        /// </summary>
        /// <param name="eventData">Information about the event data object for the pointer.</param>
        public override void OnPointerExit(PointerEventData eventData)
        {
            IsHighlighted = false;

            if (OnPointerExitAction != null)
            {
                OnPointerExitAction();
            }

            // Only Highlighted falls back. A button still in Pressed stays there so OnPointerUp
            // can decide whether the click counts.
            if (buttonState.IsState((int) ButtonState.Highlighted))
                buttonState.SetState((int) BaseState, false);
        }


        /// <summary>
        /// This method resembles the actions that should take place when the pointer's button is released button.
        /// It will normally move to the <see cref="ButtonState.Enabled"/> state, but if the pointer is no
        /// longer on the object's rect region it will move back to the base state.
        /// </summary>
        /// <param name="eventData">Information about the event data object for the pointer.</param>
        /// <remarks>
        /// <para>
        /// This is called prior to <see cref="OnPointerExit(UnityEngine.EventSystems.PointerEventData)"/>, while the pointer is still over the object.
        /// Thus, the state of this method could reflect the correct state of the hover.
        /// 
        /// Notice that while all states are tied to the pointer, one is being tied to the OnUp event
        /// which has a unique states for instance the <see cref="OnClicked"/>.
        /// SO BEWARE of a unique Toggle Behavior.</para>
        /// <para>
        /// Okay let me explain how this is supposed to work.
        /// 
        /// Notice, when entering into the hold false state, any click will automatically transition to the hold true state.
        /// Therefore if there is no additional clicks, then the button will remain held.
        /// We are not stating that we should transition between states, but rather that the event, in this case click,
        /// resolve. states transition When it is ready,  when the event is resolved.
        /// 
        /// In this case, it does not matter that we click twice, as the two clicks only resolve into one state change.
        /// </para>
        /// </remarks>
        public override void OnPointerUp(PointerEventData eventData)
        {
            // A click counts only if the button is in Pressed and the pointer is still over it.
            // Within DOUBLE_CLICK_INTERVAL of the last click, OnDoubleClicked replaces OnClicked,
            // but only if it has Inspector listeners; GetPersistentEventCount ignores ones added
            // with AddListener. The state goes to Enabled before either event fires, so a handler
            // may change it.
            IsPressed = false;


            // If the button has been enabled and ClickMode is pressed...
            if (buttonState.IsState((int) ButtonState.Pressed))
            {
                // If the pointer is still pressed over the button.
                if (IsHighlighted)
                {
                    // Move to the enabled state because the pointer-click was finished successfully.
                    buttonState.SetState((int) ButtonState.Enabled, false);

                    // If the required time has elapsed for a double-click and onDoubleClicked has callbacks...
                    if (Time.time - lastClickedTime < DOUBLE_CLICK_INTERVAL && OnDoubleClicked != null &&
                        OnDoubleClicked.GetPersistentEventCount() > 0)
                        OnDoubleClicked.Invoke();
                    // Otherwise, if we have onClick callbacks, invoke.
                    else if (OnClicked != null)
                        OnClicked.Invoke();

                    // Also updated after double-clicks, so a third quick click is measured against
                    // the second.
                    lastClickedTime = Time.time;

                    // Play audio event
                    PlayAudioEvent(ButtonState.Pressed);
                }
                // If the pointer is no longer over the button, assume the click is cancelled.
                else
                {
                    // Released off the button: no click, no sound, and a return to the base state.
                    buttonState.SetState((int) BaseState, false);
                }
            }
        }

        #region // STATE METHODS //

        /// <summary>
        /// This method is responsible for determining if the object CAN enter enabled.
        /// </summary>
        protected override bool Enabled_CanEnter()
        {
            if (IsLocked)
            {
                return false;
            }

            if (buttonState.IsState((int) ButtonState.Enabled)) return false;
            return true;
        }

        /// <summary>
        /// This method is used to SET the state of the button behaviors to the 'Enabled' state.
        /// </summary>
        protected override void Enabled_OnEnter()
        {
            // Exits and cancelled clicks return to BaseState. Enabled, Selected, Unavailable and
            // Disabled set it; Highlighted and Pressed leave it alone.
            BaseState = ButtonState.Enabled;
        }

        /// <summary>
        /// This method is not in use.
        /// </summary>
        protected override void Enabled_OnExit()
        {
        }


        protected override bool Selected_CanEnter()
        {
            if (IsLocked)
            {
                return false;
            }

            if (buttonState.IsState((int) ButtonState.Selected)) return false;
            return true;
        }

        protected override void Selected_OnEnter()
        {
            BaseState = ButtonState.Selected;
        }

        protected override void Selected_OnExit()
        {
        }


        protected override bool Highlighted_CanEnter()
        {
            if (IsLocked)
            {
                return false;
            }

            // No hover state or sound while Unavailable or Disabled, though IsHighlighted is still
            // tracked.
            if (buttonState.IsState((int) ButtonState.Highlighted) ||
                buttonState.IsState((int) ButtonState.Unavailable) ||
                buttonState.IsState((int) ButtonState.Disabled))
                return false;
            return true;
        }

        protected override void Highlighted_OnEnter()
        {
            PlayAudioEvent(ButtonState.Highlighted);
        }

        protected override void Highlighted_OnExit()
        {
        }


        protected override bool Pressed_CanEnter()
        {
            if (IsLocked)
            {
                return false;
            }

            if (buttonState.IsState((int) ButtonState.Pressed) ||
                buttonState.IsState((int) ButtonState.Unavailable) ||
                buttonState.IsState((int) ButtonState.Disabled))
                return false;
            return true;
        }

        protected override void Pressed_OnEnter()
        {
            // Ensure that the button is highlighted when pressed.
            if (!IsHighlighted && Highlighted_CanEnter())
            {
                // A press that did not start with a hover still marks the button as hovered, so
                // OnPointerUp accepts the click. The Highlighted state and its sound are skipped.
                IsHighlighted = true;
                
                if (OnPointerEnterAction != null)
                {
                    OnPointerEnterAction();
                }

            }
        }

        protected override void Pressed_OnExit()
        {
        }


        protected override bool Unavailable_CanEnter()
        {
            // Allowed from any state, even while locked or already Unavailable.
            return true;
        }

        protected override void Unavailable_OnEnter()
        {
            BaseState = ButtonState.Unavailable;
        }

        protected override void Unavailable_OnExit()
        {
        }


        protected override bool Disabled_CanEnter()
        {
            return true;
        }

        protected override void Disabled_OnEnter()
        {
            BaseState = ButtonState.Disabled;
        }

        protected override void Disabled_OnExit()
        {
        }


        /// <summary>
        /// The sound lookup falls back in three steps: the override name, then "&lt;module
        /// type&gt;-&lt;state&gt;", then "Generic-&lt;state&gt;". For a module type N.M on press,
        /// the second name is "N.M-Pressed", since Type.ToString gives the namespace-qualified
        /// name.
        /// </summary>
        protected override void PlayAudioEvent(ButtonState buttonState)
        {
            bool played = false;
            string audioEventString = "";
            switch (buttonState)
            {
                case ButtonState.Highlighted:
                    audioEventString = overrideAudioEventHighlightedText;
                    break;
                case ButtonState.Pressed:
                    audioEventString = overrideAudioEventPressedText;
                    break;
            }

            if (audioEventString == "SILENCE") return;

            if (audioEventString != "NONE")
            {
                played = AudioEventManager.PlayAudioEvent("audioeventdef_uiinteractions", audioEventString, null, null);
            }

            // Only a false result moves on to the next name.
            if (!played && parentUIModule != null)
            {
                audioEventString = string.Format("{0}-{1}",
                    parentUIModule.GetType().ToString(),
                    buttonState.ToString());
                played = AudioEventManager.PlayAudioEvent("audioeventdef_uiinteractions", audioEventString, null, null);
            }

            if (!played)
            {
                audioEventString = string.Format("Generic-{0}", buttonState.ToString());
                AudioEventManager.PlayAudioEvent("audioeventdef_uiinteractions", audioEventString, null, null);
            }
        }

        #endregion
    }
}
