/*
 * Hands out buttons from a fixed, inspector-assigned pool and reports clicks to callbacks. Clear
 * hides the buttons in use and refills the free list from the pool; Awake calls it so every button
 * starts out free. CreateButton takes the first free button, labels it, wires its click and places
 * it under groupA. A click reports the radio set's selected button to one callback, and the filter
 * toggle reports its toggled state to another.
 */
using ZENVORIA;
using SVGImporter;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI
{
    public class LanceButtonGroup : MonoBehaviour
    {
        [SerializeField] private ZENVORIARadioSet radioSet;
        [SerializeField] private GridLayoutGroup groupA;
        [SerializeField] private GridLayoutGroup groupB;

        [SerializeField] private HBSDOTweenToggle filterButton;

        [SerializeField] private List<LanceButton> buttonPool;
        private List<LanceButton> activeButtons = new List<LanceButton>();
        private List<LanceButton> inactiveButtons = new List<LanceButton>();
        private LanceButtonGroupCallback clickCB;
        private LanceButtonGroupFilterCB filterClickCB;

        private void Awake()
        {
            this.Clear();
        }

        /// <summary>
        /// Only buttons in the active list are hidden and lose their cached object. The free list
        /// is then rebuilt from the whole pool.
        /// </summary>
        public void Clear()
        {
            foreach (LanceButton button in activeButtons)
            {
                button.gameObject.SetActive(false);
                button.cachedObject = null;
            }
            activeButtons.Clear();
            inactiveButtons.Clear();
            inactiveButtons.AddRange(buttonPool);
        }

        public void SetClickCallback(LanceButtonGroupCallback cb)
        {
            clickCB = cb;
        }

        public void SetFilterToggleCallback(LanceButtonGroupFilterCB cb)
        {
            filterClickCB = cb;
            filterButton.OnClicked.RemoveAllListeners();
            filterButton.OnClicked.AddListener(OnFilterButtonClick);
        }

        /// <summary>
        /// Throws when the free list is empty, because index 0 does not exist. Removing listeners
        /// before adding one keeps a reused button from firing OnButtonClick twice.
        /// </summary>
        public LanceButton CreateButton(string name, object cachedObject = null, bool isActive = false)
        {
            LanceButton button = inactiveButtons[0];
            inactiveButtons.RemoveAt(0);

            button.gameObject.SetActive(true);
            button.Text.SetText(name);

            button.Button.OnClicked.RemoveAllListeners();
            button.Button.OnClicked.AddListener(OnButtonClick);
            button.cachedObject = cachedObject;

            button.transform.SetParent(groupA.transform);

            activeButtons.Add(button);

            if (isActive)
            {
                button.Button.SetState(ButtonState.Selected, true);
            }
            else
            {
                button.Button.SetState(ButtonState.Enabled, true);
            }
            return button;
        }

        /// <summary>
        /// Each state is read after the radio set resets. Cycling through Disabled and back then
        /// reapplies that state to every active button.
        /// </summary>
        public void Refresh()
        {
            radioSet.Reset();
            foreach (LanceButton button in activeButtons)
            {
                ButtonState previousState = button.Button.State;
                button.Button.SetState(ButtonState.Disabled, true);
                button.Button.SetState(previousState, true);
            }
        }

        /// <summary>
        /// The button is read from the radio set's selection, not from the click itself, so the
        /// callback gets whichever button the set has selected at that moment.
        /// </summary>
        public void OnButtonClick()
        {
            if (clickCB != null)
            {
                clickCB(this, radioSet.SelectedButton.GetComponent<LanceButton>());
            }
        }

        private void OnFilterButtonClick()
        {
            if (filterClickCB != null)
            {
                filterClickCB(filterButton.IsToggled());
            }
        }

        /// <summary>
        /// The flag maps to Enabled or Disabled, not to a toggled state.
        /// </summary>
        public void SetFilterToggleState(bool active)
        {
            filterButton.SetState(active ? ButtonState.Enabled : ButtonState.Disabled, false);
        }

    }
}
