using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace BattleTech.UI.TMProWrapper
{
    /// <summary>
    /// The game's own drop-down list on localizable text: a list of options, the chosen index,
    /// a caption showing it, and a pop-up list of items built from a template when opened.
    /// </summary>
    public class ZENVORIA_Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public OptionData() { }

            public OptionData(string text) { this.text = text; }

            /// <summary>An option that carries a value, e.g. a time limit in seconds.</summary>
            public OptionData(string text, object data) { this.text = text; this.data = data; }

            public string text { get; set; }

            public object data { get; set; }

            /// <summary>The option's text as localizable text.</summary>
            public Localize.Text localizableText => new Localize.Text(text ?? "");
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        /// <summary>One row of the open list.</summary>
        public class DropdownItem : MonoBehaviour
        {
            public LocalizableText text;

            public Toggle toggle;
        }

        [SerializeField]
        protected LocalizableText m_CaptionText;

        /// <summary>The row copied for each option when the list opens; without one, plain rows are made.</summary>
        [SerializeField]
        protected DropdownItem m_ItemTemplate;

        [SerializeField]
        protected int m_Value;

        /// <summary>The rows of the open list, in option order; empty while closed.</summary>
        protected List<DropdownItem> m_Items = new List<DropdownItem>();

        [SerializeField]
        private List<OptionData> m_Options = new List<OptionData>();

        private GameObject m_List;

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        public List<OptionData> options
        {
            get { return m_Options; }
            set { m_Options = value ?? new List<OptionData>(); RefreshShownValue(); }
        }

        public LocalizableText captionText
        {
            get { return m_CaptionText; }
            set { m_CaptionText = value; RefreshShownValue(); }
        }

        /// <summary>The chosen option's index, clamped to the options; a change calls onValueChanged.</summary>
        public int value
        {
            get { return m_Value; }
            set { Set(value, true); }
        }

        /// <summary>Whether the list is open.</summary>
        public bool DropdownVisible => m_List != null;

        /// <summary>The chosen option, or null with no options.</summary>
        public OptionData selectedOption => m_Value >= 0 && m_Value < m_Options.Count ? m_Options[m_Value] : null;

        public void SetValueWithoutNotify(int input)
        {
            Set(input, false);
        }

        void Set(int input, bool sendCallback)
        {
            int v = Mathf.Clamp(input, 0, Math.Max(0, m_Options.Count - 1));
            if (m_Value == v)
            {
                return;
            }
            m_Value = v;
            RefreshShownValue();
            if (sendCallback)
            {
                onValueChanged.Invoke(m_Value);
            }
        }

        /// <summary>Shows the chosen option's text in the caption (empty with no options).</summary>
        public virtual void RefreshShownValue()
        {
            if (m_CaptionText != null)
            {
                m_CaptionText.SetText(m_Value >= 0 && m_Value < m_Options.Count ? m_Options[m_Value].text ?? "" : "");
            }
        }

        public void AddOptions(List<OptionData> options)
        {
            m_Options.AddRange(options);
            RefreshShownValue();
        }

        public void AddOptions(List<string> options)
        {
            foreach (string option in options)
            {
                m_Options.Add(new OptionData(option));
            }
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        /// <summary>
        /// Opens the list: one row per option, made from the template, with the chosen one
        /// toggled on. Picking a row sets the value and closes the list.
        /// </summary>
        public virtual void Show()
        {
            if (!IsActive() || !IsInteractable() || m_List != null)
            {
                return;
            }
            m_List = new GameObject("Dropdown List");
            m_List.transform.SetParent(transform, false);
            m_Items.Clear();
            for (int i = 0; i < m_Options.Count; i++)
            {
                DropdownItem item = m_ItemTemplate != null
                    ? UnityEngine.Object.Instantiate(m_ItemTemplate, m_List.transform)
                    : new GameObject("Item " + i).AddComponent<DropdownItem>();
                item.transform.SetParent(m_List.transform, false);
                item.gameObject.SetActive(true);
                item.name = "Item " + i + ": " + m_Options[i].text;
                if (item.text != null)
                {
                    item.text.SetText(m_Options[i].text ?? "");
                }
                if (item.toggle != null)
                {
                    item.toggle.isOn = i == m_Value;
                    int index = i;
                    item.toggle.onValueChanged.AddListener(on => { if (on) OnSelectItem(index); });
                }
                m_Items.Add(item);
            }
        }

        public void OnSelectItem(int index)
        {
            value = index;
            Hide();
        }

        /// <summary>Closes the list at once; nothing is animated here, so this is Hide.</summary>
        public void HideNow()
        {
            Hide();
        }

        public void Hide()
        {
            if (m_List != null)
            {
                UnityEngine.Object.Destroy(m_List);
                m_List = null;
            }
            m_Items.Clear();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            Hide();
        }
    }
}
