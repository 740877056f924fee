/*
 * Drives a modal with two single-selection string lists side by side, a header, a details text, up
 * to two optional info rows and four buttons. The public Initialize resets every part, fills both
 * lists and selects their first rows, and it can be called again to reuse the panel. After that,
 * callers can add, replace, remove or select rows, set the description and show the info rows. The
 * list OnSelect events and the LEFT and RIGHT buttons pass the index of the row involved to
 * callbacks that the panel stores in fields.
 */
using System.Collections.Generic;
using UIWidgets;
using UnityEngine;
using UnityEngine.UI;
using BattleTech.UI.TMProWrapper;
using UnityEngine.Events;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_PriorityItem")]
    public class DoubleListPicker : UIModule
    {
        [SerializeField]
        private GameObject background;

        [SerializeField]
        private LocalizableText header;

        [SerializeField]
        private ListView listViewLeft;

        [SerializeField]
        private ListView listViewRight;

        [SerializeField]
        private LocalizableText details;

        [SerializeField]
        private List<HBSDOTweenButton> buttons;

        [SerializeField]
        private List<LocalizableText> buttonText;

        [SerializeField]
        private DoubleTextEntry informationLeft;

        [SerializeField]
        private DoubleTextEntry informationRight;

        /// <summary>
        /// The numeric value of each member is used as an index into both buttons and buttonText,
        /// so those serialized lists must follow this order.
        /// </summary>
        public enum ButtonType
        {
            ACCEPT,
            CANCEL,
            LEFT,
            RIGHT
        }

        /// <summary>
        /// Kept in fields so that the private OnItemSelected handlers and the OnLeftClick and
        /// OnRightClick handlers can forward to whatever the caller last supplied.
        /// </summary>
        UnityAction<int> onLeftSelectedCallback = null;
        UnityAction<int> onRightSelectedCallback = null;

        UnityAction<int> onLeftClickCallback = null;
        UnityAction<int> onRightClickCallback = null;

        bool initialized = false;
        /// <summary>
        /// Guarded so the ListViews are started exactly once, whether Awake or the public
        /// Initialize runs first; this makes them usable before the Clear and Add calls that
        /// follow.
        /// </summary>
        private void Initialize()
        {
            if (this.initialized) return;
            initialized = true;
            listViewLeft.Start();
            listViewRight.Start();
        }
        private void Awake()
        {
            this.Initialize();
        }

        public void Initialize(string header, List<string> leftOptions, List<string> rightOptions, UnityAction<int> onLeftSelected, UnityAction<int> onRightSelected, UnityAction onAccept = null, UnityAction onCancel = null)
        {

            this.Initialize();
            this.background.SetActive(true);
            this.header.SetText(header);

            // Both lists are forced into unsorted single-select mode, so row indices match the
            // order of the options passed in.
            this.listViewLeft.Clear();
            this.listViewLeft.Multiple = false;
            this.listViewLeft.Sort = false;
            
            this.listViewRight.Clear();
            this.listViewRight.Multiple = false;
            this.listViewRight.Sort = false;

            this.informationLeft.gameObject.SetActive(false);
            this.informationRight.gameObject.SetActive(false);
            
            this.SetMainButton(ButtonType.ACCEPT, true, "Accept", onAccept);
            this.SetMainButton(ButtonType.CANCEL, true, "Cancel", onCancel);
            this.SetListButton(ButtonType.LEFT, false, "", null);
            this.SetListButton(ButtonType.RIGHT, false, "", null);

            // Removing the listeners first keeps repeated Initialize calls from stacking duplicate
            // handlers.
            this.listViewLeft.OnSelect.RemoveAllListeners();
            this.listViewLeft.OnSelect.AddListener(OnItemSelectedLeft);
            this.listViewRight.OnSelect.RemoveAllListeners();
            this.listViewRight.OnSelect.AddListener(OnItemSelectedRight);

            // The callbacks are stored before the Select(0) calls below, so any selection event
            // raised by those calls reaches the new callbacks and not the ones from an earlier
            // use.
            this.onLeftSelectedCallback = onLeftSelected;
            this.onRightSelectedCallback = onRightSelected;

            // A null or empty option list leaves that side empty with nothing selected.
            if (leftOptions != null && leftOptions.Count > 0)
            {
                for (int idx = 0; idx < leftOptions.Count; idx++)
                {
                    this.listViewLeft.Add(leftOptions[idx]);
                }
                this.listViewLeft.Select(0);
                this.listViewLeft.ScrollTo(0);
            }
            if (rightOptions != null && rightOptions.Count > 0)
            {
                for (int idx = 0; idx < rightOptions.Count; idx++)
                {
                    this.listViewRight.Add(rightOptions[idx]);
                }
                this.listViewRight.Select(0);
                this.listViewRight.ScrollTo(0);
            }
        }

        /// <summary>
        /// Reuses SetListButton, passing a null callback, to set visibility and label and to clear
        /// old listeners, then attaches the plain parameterless callback directly.
        /// </summary>
        public void SetMainButton(ButtonType type, bool btnActive = true, string btnName = "", UnityAction btnCallback = null)
        {
            this.SetListButton(type, btnActive, btnName, null);
            if (btnCallback != null)
            {
                this.buttons[(int)type].OnClicked.AddListener(btnCallback);
            }
        }

        /// <summary>
        /// Any type other than LEFT that comes with a callback is routed through the right-hand
        /// callback field. Existing listeners are always removed, so a null callback leaves the
        /// button with no click behaviour.
        /// </summary>
        public void SetListButton(ButtonType type, bool btnActive = true, string btnName = "", UnityAction<int> btnCallback = null)
        {
            int index = (int)type;
            HBSDOTweenButton button = this.buttons[index];
            LocalizableText text = this.buttonText[index];

            button.gameObject.SetActive(btnActive);
            text.SetText(btnName);
            button.OnClicked.RemoveAllListeners();
            if (btnCallback != null)
            {
                if (type == ButtonType.LEFT)
                {
                    this.onLeftClickCallback = btnCallback;
                    button.OnClicked.AddListener(OnLeftClick);
                }
                else
                {
                    this.onRightClickCallback = btnCallback;
                    button.OnClicked.AddListener(OnRightClick);
                }
            }
        }

        /// <summary>
        /// Sends the left list's current SelectedIndex to the stored callback at click time, not
        /// the index that was selected when the button was configured.
        /// </summary>
        private void OnLeftClick()
        {
            if (this.onLeftClickCallback != null)
            {
                this.onLeftClickCallback(this.listViewLeft.SelectedIndex);
            }
        }

        private void OnRightClick()
        {
            if (this.onRightClickCallback != null)
            {
                this.onRightClickCallback(this.listViewRight.SelectedIndex);
            }
        }


        public void AddListItem(bool isLeft, string item, bool selectItem = false)
        {
            ListView list = isLeft ? this.listViewLeft : this.listViewRight;
            // The index returned by Add is used so the new row can be selected and scrolled into
            // view.
            int index = list.Add(item);
            if (selectItem)
            {
                list.Select(index);
                list.ScrollTo(index);
            }
        }

        public void ReplaceListItem(bool isLeft, int idx, string item)
        {
            ListView list = isLeft ? this.listViewLeft : this.listViewRight;
            // An out-of-range index is ignored silently, with no error.
            if (idx < 0 || idx >= list.GetItemsCount()) return;
            list.DataSource[idx] = item;
        }

        public void RemoveListItem(bool isLeft, int idx)
        {
            ListView list = isLeft ? this.listViewLeft : this.listViewRight;
            if (idx < 0 || idx >= list.GetItemsCount()) return;
            list.DataSource.RemoveAt(idx);
        }

        /// <summary>
        /// Checks only that the chosen list has rows; idx goes to Select and ScrollTo as given.
        /// </summary>
        public void SelectListItem(int idx, bool isLeft = true)
        {
            ListView list = isLeft ? this.listViewLeft : this.listViewRight;
            if (list.DataSource != null && list.DataSource.Count > 0)
            {
                list.Select(idx);
                list.ScrollTo(idx);
            }
        }

        private void OnItemSelectedLeft(int i, ListViewItem item)
        {
            if (this.onLeftSelectedCallback != null)
            {
                this.onLeftSelectedCallback(i);
            }
        }

        private void OnItemSelectedRight(int i, ListViewItem item)
        {
            if (this.onRightSelectedCallback != null)
            {
                this.onRightSelectedCallback(i);
            }
        }

        public void SetDescription(string text)
        {
            this.details.SetText(text);
        }

        public void SetAdditionalInfo(bool isLeft, string headerText, string infoText)
        {
            // The info rows are hidden by Initialize and only become visible once this is called
            // for that side.
            DoubleTextEntry entry = isLeft ? this.informationLeft : this.informationRight;
            entry.gameObject.SetActive(true);
            entry.left.SetText(headerText);
            entry.right.SetText(infoText);
        }
    }
}
