/*
 * A radio-style button that reports a completed click to its ZENVORIARadioSet, which marks it
 * Selected. A release while the pointer is still over the button counts as a click, and a release
 * elsewhere returns the machine to BaseState. While Selected it cannot enter Pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    [System.Obsolete("use class ZENVORIAToggle")]
    public class ZENVORIARadioButton : ZENVORIAButton
    {
        [SerializeField]
        private ZENVORIARadioSet parent;

        public ZENVORIARadioSet Parent { get { return parent; } }

        public void SetParent(ZENVORIARadioSet radioSet)
        {
            // parent must be non-null, since its list is read next.
            parent = radioSet;

            // The Contains check keeps repeated calls from listing the button twice.
            if (!parent.RadioButtons.Contains(this)) parent.RadioButtons.Add(this);
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            IsPressed = false;
            // Releases that did not follow an accepted press, such as on a Selected button, do
            // nothing beyond clearing IsPressed.
            if (buttonState.IsState((int)ButtonState.Pressed))
            {
                if (IsHighlighted)
                {
                    if (parent)
                    {
                        parent.OnRadioButtonSelected(this);
                    }

                    // Only persistent listeners set in the inspector count, so a double click with
                    // only code-added listeners falls through to OnClicked.
                    if(((Time.time - lastClickedTime) < DOUBLE_CLICK_INTERVAL)
                        &&  OnDoubleClicked != null
                        && OnDoubleClicked.GetPersistentEventCount() > 0)
                    {
                        OnDoubleClicked.Invoke();
                    }
                    else if(OnClicked != null)
                    {
                        OnClicked.Invoke();
                    }

                    lastClickedTime = Time.time;
                    PlayAudioEvent(ButtonState.Pressed);
                }
                else
                {
                    // The pointer was dragged off before release, so the press is cancelled
                    // without a click.
                    buttonState.SetState((int)BaseState);
                }
            }
        }

        protected override bool Pressed_CanEnter()
        {
            return base.Pressed_CanEnter() && !buttonState.IsState((int)ButtonState.Selected);
        }
    }
}
