/*
 * Keeps at most one ZENVORIAButton in a list Selected. Selection passes through
 * OnRadioButtonSelected, which may hand off to confirmCB first. ApplyRadioButtonSelection then
 * returns the previous button to Enabled, selects the new one and reports it to radioSetUpdateCB.
 * Reset, run from Start, re-enables the usable buttons and can select a default. SelectNextButton
 * and SelectPreviousButton step through the list by index.
 */
using System.Collections.Generic;
using UnityEngine;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    public class ZENVORIARadioSet : MonoBehaviour
    {
        [SerializeField]
        private List<ZENVORIAButton> radioButtons;
        [SerializeField]
        public ZENVORIAButton defaultButton;

        [SerializeField]
        public bool HaveInitialButtonSet = true;

        public List<ZENVORIAButton> RadioButtons { get { return radioButtons; } }
        public ZENVORIAButton SelectedButton { get; protected set; }

        public OnRadioSetUpdated radioSetUpdateCB;

        /// <summary>
        /// Receives the requested button and a continuation; the selection is applied only if the
        /// callback invokes it.
        /// </summary>
        public System.Action<ZENVORIAButton, System.Action> confirmCB;

        public void Reset()
        {
            // Cleared first, so the loop below treats every button as unselected, and the forced
            // selection afterwards is not ignored as a repeat.
            SelectedButton = null;

            if (radioButtons.Count < 1)
            {
                return;
            }

            for (int i = 0; i < radioButtons.Count; i++)
            {
                if (radioButtons[i] != SelectedButton && !radioButtons[i].IsDisabledOrUnavailable)
                {
                    // Forced through Disabled and then into Enabled, so each usable button leaves
                    // and re-enters Enabled; disabled or unavailable buttons keep their state.
                    radioButtons[i].SetState(ButtonState.Disabled, true);
                    radioButtons[i].SetState(ButtonState.Enabled, true);
                }
            }

            if (HaveInitialButtonSet)
            {
                // With no defaultButton the first listed button is chosen; the early return
                // already ensures the list is non-empty.
                if (defaultButton == null && radioButtons.Count > 0)
                {
                    this.OnRadioButtonSelected(radioButtons[0], true);
                }
                else if (defaultButton != null)
                {
                    this.OnRadioButtonSelected(defaultButton, true);
                }
            }
        }

        private void Start()
        {
            this.Reset();
        }

        public void OnRadioButtonSelected(ZENVORIAButton button, bool force=false)
        {
            // Choosing the current button again is ignored, even when forced.
            if (SelectedButton == button)
                return;

            if (this.confirmCB != null && !force)
            {
                // Selection waits for confirmCB; if the continuation is never called, nothing
                // changes.
                this.confirmCB(button, delegate(){
                     this.ApplyRadioButtonSelection(button, force);
                });
            }
            else
            {
                this.ApplyRadioButtonSelection(button, force);
            }
        }

        private void ApplyRadioButtonSelection(ZENVORIAButton button, bool force)
        {
            if (SelectedButton != null)
            {
                // The previous button goes back to Enabled before the new one is marked, so only
                // one stays Selected.
                SelectedButton.SetState(ButtonState.Enabled, force);
            }

            SelectedButton = button;

            // Passing null clears the selection, and radioSetUpdateCB is then told null.
            if (SelectedButton != null)
            {
                SelectedButton.SetState(ButtonState.Selected, force);
            }

            if (radioSetUpdateCB != null)
            {
                radioSetUpdateCB(SelectedButton);
            }
        }

        /// <summary>
        /// The list can hold duplicates, and none of these three methods changes SelectedButton.
        /// </summary>
        public void AddButtonToRadioSet(ZENVORIAButton button)
        {
            this.RadioButtons.Add(button);
        }

        public void RemoveButtonFromRadioSet(ZENVORIAButton button)
        {
            this.RadioButtons.Remove(button);
        }

        public void ClearRadioButtons()
        {
            this.RadioButtons.Clear();
        }

        public void SelectNextButton(bool wrap = false)
        {
            // Does nothing when no button is selected or the selected one is not in the list.
            int idx = FindButton(SelectedButton);
            if (idx < 0) return;
            idx += 1;
            // With 3 buttons and index 2 selected, idx becomes 3; with wrap it becomes 0, and
            // without wrap SelectButton ignores it.
            if (idx >= radioButtons.Count && wrap) idx = 0;
            SelectButton(idx);
        }

        public void SelectPreviousButton(bool wrap = false)
        {
            int idx = FindButton(SelectedButton);
            if (idx < 0) return;
            idx -= 1;
            // From index 0 with 3 buttons, idx becomes -1; with wrap it becomes 2.
            if (idx < 0 && wrap) idx = radioButtons.Count - 1;
            SelectButton(idx);
        }

        private int FindButton(ZENVORIAButton btn)
        {
            for (int i = 0; i < radioButtons.Count; i++)
            {
                if (radioButtons[i] == btn) return i;
            }
            return -1;
        }

        public void SelectButton(int idx)
        {
            if (idx < 0 || idx >= radioButtons.Count) return;
            ZENVORIAButton theButton = radioButtons[idx];
            // OnClicked fires before the forced selection, and it fires even if this button is
            // already selected.
            theButton.OnClicked.Invoke();
            OnRadioButtonSelected(theButton, true);
        }
    }
}
