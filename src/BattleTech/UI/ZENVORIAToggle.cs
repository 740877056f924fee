/*
 * Button that stays selected after a click, either on its own or as a member of a radio set.
 * SetParent keeps the parent field and the set's button list in step. On pointer up, a highlighted
 * toggle either hands its selection to the radio set or flips between Selected and Enabled. It
 * then fires a double-click or click event and plays the press sound, while releasing off the
 * button restores its base state. Pressed and highlighted states are refused inside a set while
 * the button is selected, so a selected radio button cannot be pressed again.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
    // Currently acts like ZENVORIARadioToggle too
    public class ZENVORIAToggle : ZENVORIAButton
    {
        [SerializeField]
        private ZENVORIARadioSet parent;

        private bool AlwaysAllowToggle = false;

        public ZENVORIARadioSet Parent {
            get {  return parent; }
        }

        /// <summary>
        /// Null detaches the button from its current set. Otherwise the button is added to the new
        /// set only if that set does not already list it, so repeated calls add no duplicate.
        /// </summary>
        public void SetParent(ZENVORIARadioSet radioSet) {
            if (radioSet == null) {
                if (parent != null) {
                    parent.RemoveButtonFromRadioSet(this);
                }
                parent = null;
                return;
            }

            parent = radioSet;
            if (!parent.RadioButtons.Contains(this)) {
                parent.AddButtonToRadioSet(this);
            }
        }

        public bool IsChecked()
        {
            return this.IsToggled();
        }

        public bool IsToggled()
        {
            return buttonState.IsState(ButtonState.Selected);
        }

        public void SetToggled(bool toggled)
        {
            SetState(toggled ? ButtonState.Selected : ButtonState.Enabled, false);
        }

        public bool IsRadio()
        {
            return (parent != null);
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            IsPressed = false;

            // A release counts as a click if the button was pressed, or is selected inside a set,
            // or AlwaysAllowToggle is set.
            if (buttonState.IsState(ButtonState.Pressed) || (buttonState.IsState(ButtonState.Selected) && parent != null || AlwaysAllowToggle)) {
                if (IsHighlighted) {
                    if(parent) {
                        if (parent.SelectedButton == this) {
                            buttonState.SetState(ButtonState.Selected, false, false);
                        }
                        parent.OnRadioButtonSelected(this, false);
                    } else {
                        // A free toggle flips between Selected and Enabled based on BaseState.
                        if (BaseState == ButtonState.Enabled) {
                            buttonState.SetState(ButtonState.Selected, false, false);
                        } else {
                            buttonState.SetState(ButtonState.Enabled, false, false);
                        }
                    }

                    // A double click needs a second release within DOUBLE_CLICK_INTERVAL of the
                    // last one and at least one persistent listener; otherwise OnClicked fires.
                    if (Time.time - lastClickedTime < DOUBLE_CLICK_INTERVAL && OnDoubleClicked != null && OnDoubleClicked.GetPersistentEventCount() > 0) {
                        OnDoubleClicked.Invoke();
                    } else if (OnClicked != null) {
                        OnClicked.Invoke();
                    }
                    lastClickedTime = Time.time;
                    PlayAudioEvent(ButtonState.Pressed);
                    
                } else {
                    buttonState.SetState((int)BaseState, false, false);
                }
            }
        }

        /// <summary>
        /// Simulates a click: entering Pressed and marking the button highlighted makes OnPointerUp
        /// take the click path. Null is passed because the event data is not read there.
        /// </summary>
        public void ForceRadioSetSelection() {
            
            buttonState.SetState(ButtonState.Pressed, false, false);
            IsHighlighted = true;
            OnPointerUp(null);
        }

        protected override bool Pressed_CanEnter()
        {

            return base.Pressed_CanEnter() && (this.parent == null || !this.buttonState.IsState(ButtonState.Selected));
        }
        
        /// <summary>
        /// Inside a radio set, hover is refused while the button is locked or selected.
        /// </summary>
        protected override bool Highlighted_CanEnter()
        {
            if (parent == null) {
                return base.Highlighted_CanEnter();
            }
            if (IsLocked) {
                return false;
            }

            if (this.buttonState.IsState(ButtonState.Selected))
            {
                return false;
            }
            return true;
        }

        public void SetAlwaysAllowToggle(bool setting) {
            this.AlwaysAllowToggle = setting;
        }
        
    }
}
