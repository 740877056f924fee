/*
 * Abstract base for clickable UI controls whose behaviour follows a six-state machine: Enabled,
 * Selected, Highlighted, Pressed, Unavailable and Disabled. Awake registers a can-enter, on-enter
 * and on-exit handler for every state, plus a change callback, with the GenericMachine. Derived
 * classes implement those handlers and the pointer callbacks, and the pointer callbacks move the
 * machine through SetState or buttonState. OnEnable enters defaultState the first time and replays
 * the current state's entry handler after that. Each transition is forwarded to onStateChange
 * listeners, and derived classes report clicks through OnClicked and OnDoubleClicked.
 */
using System;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    public abstract class ZENVORIAButtonBase : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
    {
        /// <summary>
        /// A concrete serializable subclass, so that listeners taking the new ButtonState can be
        /// set up in the inspector.
        /// </summary>
        [Serializable]
        public class OnStateChangeEvent : UnityEvent<ButtonState>
        {

        }


        [SerializeField]
        protected LocalizableText Text;

        /// <summary>
        /// Keyed by the int value of ButtonState; every call into it casts.
        /// </summary>
        protected ZENVORIA.FSM.GenericMachine<ButtonState> buttonState = new ZENVORIA.FSM.GenericMachine<ButtonState>();

        [SerializeField]
        protected OnStateChangeEvent onStateChange = new OnStateChangeEvent();
        public UnityEvent OnClicked = new UnityEvent();
        public UnityEvent OnDoubleClicked = new UnityEvent();

        /// <summary>
        /// Only derived classes set this; ZENVORIARadioButton returns the machine to it when a
        /// press is released away from the button.
        /// </summary>
        public ButtonState BaseState { get; protected set; }

        public bool IsHighlighted { get; protected set; }

        public bool IsPressed { get; protected set; }

        /// <summary>
        /// SetLocked is the only writer here, and nothing in this class reads it.
        /// </summary>
        public bool IsLocked { get; protected set; }

        /// <summary>
        /// Starts at -1, so the first click never looks like a double click. For example, a click
        /// at 0.2 s gives 0.2 - (-1) = 1.2, which exceeds 0.35. Clicks at 10.0 s and 10.2 s differ
        /// by 0.2 and do count as a double click.
        /// </summary>
        protected float lastClickedTime = -1.0f;
        public const float DOUBLE_CLICK_INTERVAL = 0.35f;

        public void SetLocked(bool locked)
        {
            IsLocked = locked;
        }

        /// <summary>
        /// Both states count. ZENVORIARadioSet.Reset leaves such buttons untouched.
        /// </summary>
        public bool IsDisabledOrUnavailable { get { return buttonState.IsState((int)ButtonState.Disabled) || buttonState.IsState((int)ButtonState.Unavailable); } }

        /// <summary>
        /// Any SetState call sets this, including one made before the first OnEnable, so
        /// defaultState is then skipped.
        /// </summary>
        protected bool initialStateSet = false;
        [SerializeField]
        protected ButtonState defaultState = ButtonState.Enabled;





        // -------- INITIALIZATION OF FSM & COMPONENTS -------- 

        protected virtual void Awake()
        {
            // assign static FSM event handlers; check their definitons below
            buttonState.AssignCanEnter((int)ButtonState.Enabled, Enabled_CanEnter);
            // The delegates bind to the derived overrides through virtual dispatch; derived Awake
            // methods call base.Awake first so the machine is wired before they continue.
            buttonState.AssignOnEnter((int)ButtonState.Enabled, Enabled_OnEnter);
            buttonState.AssignOnExit((int)ButtonState.Enabled, Enabled_OnExit);
            buttonState.AssignCanEnter((int)ButtonState.Selected, Selected_CanEnter);
            buttonState.AssignOnEnter((int)ButtonState.Selected, Selected_OnEnter);
            buttonState.AssignOnExit((int)ButtonState.Selected, Selected_OnExit);
            buttonState.AssignCanEnter((int)ButtonState.Highlighted, Highlighted_CanEnter);
            buttonState.AssignOnEnter((int)ButtonState.Highlighted, Highlighted_OnEnter);
            buttonState.AssignOnExit((int)ButtonState.Highlighted, Highlighted_OnExit);
            buttonState.AssignCanEnter((int)ButtonState.Pressed, Pressed_CanEnter);
            buttonState.AssignOnEnter((int)ButtonState.Pressed, Pressed_OnEnter);
            buttonState.AssignOnExit((int)ButtonState.Pressed, Pressed_OnExit);
            buttonState.AssignCanEnter((int)ButtonState.Unavailable, Unavailable_CanEnter);
            buttonState.AssignOnEnter((int)ButtonState.Unavailable, Unavailable_OnEnter);
            buttonState.AssignOnExit((int)ButtonState.Unavailable, Unavailable_OnExit);
            buttonState.AssignCanEnter((int)ButtonState.Disabled, Disabled_CanEnter);
            buttonState.AssignOnEnter((int)ButtonState.Disabled, Disabled_OnEnter);
            buttonState.AssignOnExit((int)ButtonState.Disabled, Disabled_OnExit);
            // Every transition then reaches OnFSMStateChange and, through it, the onStateChange
            // listeners.
            buttonState.AssignOnChange(OnFSMStateChange);
            lastClickedTime = -1.0f; // for double-clicking
        }

        protected virtual void OnEnable()
        {
            if (!initialStateSet)
            {
                // Forced entry into the inspector's default state on the first enable.
                SetState(defaultState, true);
            }
            else
            {
                // Calls the current state's OnEnter directly with no transition, so the entry
                // effects, such as tweens, run again after reactivation, while no OnExit or change
                // callback fires.
                buttonState.currentState.OnEnter();
            }
        }

        // -------- DEFINITIONS CALLED BY FSM -------- 
        // do NOT call these functions!
        // they correspond 1:1 with the passed in events in Awake() above.

        protected abstract bool Enabled_CanEnter();
        protected abstract void Enabled_OnEnter();
        protected abstract void Enabled_OnExit();
        protected abstract bool Selected_CanEnter();
        protected abstract void Selected_OnEnter();
        protected abstract void Selected_OnExit();
        protected abstract bool Highlighted_CanEnter();
        protected abstract void Highlighted_OnEnter();
        protected abstract void Highlighted_OnExit();
        protected abstract bool Pressed_CanEnter();
        protected abstract void Pressed_OnEnter();
        protected abstract void Pressed_OnExit();
        protected abstract bool Unavailable_CanEnter();
        protected abstract void Unavailable_OnEnter();
        protected abstract void Unavailable_OnExit();
        protected abstract bool Disabled_CanEnter();
        protected abstract void Disabled_OnEnter();
        protected abstract void Disabled_OnExit();





        // -------- BASE IMPLEMENTATIONS DEFINED BY DERIVED CLASSES  -------- 

        public virtual bool? SetState(ButtonState state, bool forced = false)
        {
            // Set before the transition; forced and the nullable result pass straight through to
            // and from the machine.
            initialStateSet = true;
            return buttonState.SetState((int)state, forced);
        }

        public ButtonState State
        {
            // Casts the current state's stored enum value back to ButtonState.
            get { return (ButtonState)buttonState.currentState.enumValue; }
        }

        protected abstract void PlayAudioEvent(ButtonState buttonState);





        // -------- SUBCLASS HOOKING IN TO FSM -------- 

        // FSM: what to do when we transition states.
        protected virtual void OnFSMStateChange(int i)
        {
            if (onStateChange != null)
            {
                // Listeners receive the new state converted back from the machine's int.
                onStateChange.Invoke((ButtonState)i);
            }
        }

        






        // -------- PUBLIC GET/SET -------- 

        public string GetText()
        {
            // Returns an empty string rather than null when no label is assigned; SetText likewise
            // does nothing without a label.
            if (Text == null) return "";
            return Text.text;
        }

        public void SetText(string text)
        {
            if (Text == null) return;
            Text.SetText(text);
        }

        // we can't generically handle enable/click events; need to specialize on clicked events
        public abstract void OnPointerDown(PointerEventData eventData);
        public abstract void OnPointerEnter(PointerEventData eventData);
        public abstract void OnPointerExit(PointerEventData eventData);
        public abstract void OnPointerUp(PointerEventData eventData);
    }
}
