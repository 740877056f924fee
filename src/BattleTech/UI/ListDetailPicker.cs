/*
 * A modal panel that shows a single-choice list of strings, a details text, extra info rows and a
 * row of buttons. Awake and Initialize both gather the buttons into one index-ordered list
 * (accept, cancel, then the additional buttons), with a parallel list of their labels, and
 * SetButton addresses buttons by that index. Initialize resets the panel for each use and routes
 * list selection to the caller's onSelected callback. SetDescription and SetAdditionalInfo are
 * called afterwards to fill the detail side.
 */
using System.Collections.Generic;
using Localize;
using UIWidgets;
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_SIM_ListDetail")]
    public class ListDetailPicker : UIModule
    {
        // components
        [SerializeField] private GameObject background;
        [SerializeField] private TMProWrapper.LocalizableText header;
        [SerializeField] private ListView listView;
        [SerializeField] private TMProWrapper.LocalizableText details;

        [SerializeField] private HBSDOTweenButton acceptBtn;
        [SerializeField] private HBSDOTweenButton cancelBtn;
        [SerializeField] private List<HBSDOTweenButton> additionalButtons;
        [SerializeField] private List<DoubleTextEntry> additionalInfo;

        private UnityAction<int> onSelectedCallback;
        /// <summary>
        /// buttons and buttonText are index-aligned: buttonText[i] is the first label found under
        /// buttons[i].
        /// </summary>
        List<HBSDOTweenButton> buttons = new List<HBSDOTweenButton>();
        List<TMProWrapper.LocalizableText> buttonText = new List<TMProWrapper.LocalizableText>();

        bool buttonsPopulated;

        void Awake()
        {
            PopulateButtons();

            background.SetActive(false);
        }

        /// <summary>
        /// The flag makes this run once, whichever of Awake or Initialize comes first. Without it
        /// the same buttons would be appended again, doubling both lists.
        /// </summary>
        private void PopulateButtons()
        {
            if (buttonsPopulated)
                return;

            buttons.Add(acceptBtn);
            buttons.Add(cancelBtn);
            buttons.AddRange(additionalButtons);

            // add a reference to the modal buttons from the modal
            for (int idx = 0; idx < buttons.Count; idx++)
            {
                TMProWrapper.LocalizableText btnText = buttons[idx].GetComponentInChildren<TMProWrapper.LocalizableText>();
                buttonText.Add(btnText);
            }

            buttonsPopulated = true;
        }

        public void Initialize(string header, List<string> options, UnityAction<int> onSelected, 
            UnityAction onAccept = null, UnityAction onCancel = null)
        {
            PopulateButtons();

            gameObject.SetActive(true);

            this.header.SetText(header);
            listView.Clear();
            listView.Multiple = false;
            listView.Sort = false;
            for (int i = 0; i < options.Count; i++)
            {
                listView.Add(options[i]);
            }

            // Extra info rows and extra buttons are hidden on every Initialize, so anything an
            // earlier caller showed with SetAdditionalInfo or SetButton must be set again.
            for (int i = 0; i < additionalInfo.Count; i++)
            {
                additionalInfo[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < additionalButtons.Count; i++)
            {
                additionalButtons[i].gameObject.SetActive(false);
            }

            // by default, show the 2 base buttons
            SetButton(0, true, "Accept", onAccept);
            SetButton(1, true, "Cancel", onCancel);

            // Listeners are cleared first so that repeated Initialize calls do not stack handlers
            // and fire OnItemSelected several times per selection.
            listView.OnSelect.RemoveAllListeners();
            listView.OnSelect.AddListener(OnItemSelected);

            // The callback is stored before Select(0) below, so any selection event raised there
            // already reaches onSelected.
            onSelectedCallback = onSelected;

            if (options.Count > 0)
            {
                listView.Select(0);
                listView.ScrollTo(0);
            }
        }

        // allows us to show/hide buttons that may not be used on the initial screen
        // these will be in order of the list of GameObjects we have to update
        public void SetButton(int btnIdx, bool btnActive = true, string btnName = "", UnityAction btnCallback = null)
        {
            // Index 0 is accept, 1 is cancel, and 2 onward are the additional buttons in their
            // serialized order; an index past the end throws from the list indexer. Old click
            // listeners are always removed, so passing no callback leaves an active button that
            // does nothing.
            HBSDOTweenButton btn = buttons[btnIdx];
            TMProWrapper.LocalizableText txt = buttonText[btnIdx];

            btn.gameObject.SetActive(btnActive);
            txt.SetText(btnName);

            btn.OnClicked.RemoveAllListeners();
            if (btnCallback != null)
                btn.OnClicked.AddListener(btnCallback);
        }

        public void SelectListItem(int idx)
        {
            // Does nothing when the list holds no data, so callers may call this before or without
            // any options.
            if (listView.DataSource == null || listView.DataSource.Count < 1)
                return;

            listView.Select(idx);
            listView.ScrollTo(idx);
        }

        private void OnItemSelected(int i, ListViewItem item)
        {
            if (onSelectedCallback == null)
                return;

            onSelectedCallback(i);
        }

        public void SetDescription(string text)
        {
            details.SetText(text);
        }

        public void SetAdditionalInfo(int idx, string headerText, string infoText)
        {
            // Indexes past the last info row are ignored. A row that has been shown stays visible
            // until the next Initialize hides it.
            if (idx >= additionalInfo.Count)
            {
                return;
            }

            additionalInfo[idx].gameObject.SetActive(true);
            additionalInfo[idx].left.SetText(headerText);
            additionalInfo[idx].right.SetText(infoText);
        }
    }
}
