/*
 * A text picker whose options are the LocalizableText objects under the content scroller. The
 * options list is gathered lazily from those children and rebuilt after AddOptions, which clones
 * the prototype once per string. SetOptions and SetPlaceholderOptions first clear the scroller
 * through the base ClearOptions. The selection property and SelectOption(string) map between the
 * selected index and the displayed text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using BattleTech.UI.TMProWrapper;
using TMPro;


namespace BattleTech.UI
{
    public class HorizontalScrollSelectorText : HorizontalScrollSelector
    {
        public GameObject optionPrototype;
        private List<LocalizableText> _options;
        public List<LocalizableText> options
        {
            get
            {
                if (_options == null)
                {
                    _options = GetOptionsList();
                }
                return _options;
            }
        }

        public string selection
        {
            get
            {
                // The index follows the list order, which is the child order.
                return options[selectedOptionIdx].text;
            }
        }

        private List<LocalizableText> GetOptionsList()
        {
            List<LocalizableText> ret = new List<LocalizableText>();

            for (int i = 0; i < contentScroller.childCount; ++i)
            {
                LocalizableText txt = contentScroller.GetChild(i).GetComponent<LocalizableText>();
                // Children without a LocalizableText are skipped and are not counted as options in
                // this list.
                if (txt)
                {
                    ret.Add(txt);
                }
            }
            return ret;
        }

        public void AddOptions(string[] options)
        {
            foreach (string option in options)
            {
                GameObject go = GameObject.Instantiate(optionPrototype);
                // Passing false keeps the prototype's local layout values.
                go.transform.SetParent(contentScroller, false);
                LocalizableText txt = go.GetComponent<LocalizableText>();
                txt.SetText(option);
                txt.enabled = true;
            }
            _options = GetOptionsList();
        }

        public void SetOptions(string[] options)
        {
            ClearOptions();
            AddOptions(options);
        }

        public void SetPlaceholderOptions(int v)
        {
            ClearOptions();

            string[] options = new string[v];
            for (int i = 0; i < v; ++i)
            {
                // Example: the title "Slot" with v of 3 gives "Slot 1", "Slot 2" and "Slot 3".
                options[i] = GetTitle() + " " + (i + 1);
            }
            AddOptions(options);
        }

        public void SelectOption(string optionText)
        {
            for (int i = 0; i < options.Count; ++i)
            {
                // Exact text match: the first hit is selected, and no match leaves the selection
                // as it was.
                if (options[i].text == optionText)
                {
                    Select(i);
                    return;
                }
            }
        }
    }
}
