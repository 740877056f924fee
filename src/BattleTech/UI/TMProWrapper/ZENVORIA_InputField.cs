using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BattleTech.UI.TMProWrapper
{
    /// <summary>
    /// The game's own text entry field on localizable text: the text typed so far, which kind of
    /// text it takes, a length limit, and events when the text changes and when editing ends.
    /// </summary>
    public class ZENVORIA_InputField : Selectable, IPointerClickHandler
    {
        public enum ContentType
        {
            Standard,
            Autocorrected,
            IntegerNumber,
            DecimalNumber,
            Alphanumeric,
            Name,
            EmailAddress,
            Password,
            Pin,
            Custom
        }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [SerializeField]
        protected LocalizableText m_TextComponent;

        [SerializeField]
        protected Graphic m_Placeholder;

        [SerializeField]
        protected ContentType m_ContentType = ContentType.Standard;

        [SerializeField]
        protected int m_CharacterLimit;

        [SerializeField]
        protected string m_Text = "";

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        public bool readOnly { get; set; }

        public bool isFocused { get; private set; }

        public Graphic placeholder
        {
            get { return m_Placeholder; }
            set { m_Placeholder = value; }
        }

        public ContentType contentType
        {
            get { return m_ContentType; }
            set { m_ContentType = value; }
        }

        /// <summary>Zero means no limit; a lower limit cuts the current text.</summary>
        public int characterLimit
        {
            get { return m_CharacterLimit; }
            set { m_CharacterLimit = Math.Max(0, value); SetText(m_Text); }
        }

        public string text
        {
            get { return m_Text; }
            set { SetText(value); }
        }

        /// <summary>
        /// Sets the text, kept within the character limit and, for digit-only kinds, to its
        /// digits; the shown text follows and onValueChanged hears of a change.
        /// </summary>
        public void SetText(string value)
        {
            string v = value ?? "";
            if (m_ContentType == ContentType.IntegerNumber || m_ContentType == ContentType.Pin)
            {
                v = new string(Array.FindAll(v.ToCharArray(), c => char.IsDigit(c) || c == '-'));
            }
            if (m_CharacterLimit > 0 && v.Length > m_CharacterLimit)
            {
                v = v.Substring(0, m_CharacterLimit);
            }
            bool changed = v != m_Text;
            m_Text = v;
            UpdateLabel();
            if (changed)
            {
                onValueChanged.Invoke(m_Text);
            }
        }

        /// <summary>Whether the shown text is run through localization (names typed by players are not).</summary>
        public void SetAutoLocalize(bool autoLocalize)
        {
            if (m_TextComponent != null)
            {
                m_TextComponent.SetAutoLocalize(autoLocalize);
            }
            UpdateLabel();
        }

        /// <summary>Starts editing: the field takes the focus unless it is read only.</summary>
        public void ActivateInputField()
        {
            if (readOnly || !IsActive() || !IsInteractable())
            {
                return;
            }
            Select();
            isFocused = true;
        }

        /// <summary>Ends editing and reports the final text to onEndEdit.</summary>
        public void DeactivateInputField()
        {
            if (!isFocused)
            {
                return;
            }
            isFocused = false;
            onEndEdit.Invoke(m_Text);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            ActivateInputField();
        }

        protected override void OnDisable()
        {
            DeactivateInputField();
            base.OnDisable();
        }

        void UpdateLabel()
        {
            if (m_TextComponent != null)
            {
                string shown = m_ContentType == ContentType.Password ? new string('*', m_Text.Length) : m_Text;
                m_TextComponent.SetText(shown);
            }
            if (m_Placeholder != null)
            {
                m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
            }
        }
    }
}
