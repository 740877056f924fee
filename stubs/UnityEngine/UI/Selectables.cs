// Stand-in for the engine's UnityEngine.UI controls (Selectable, Button, Toggle, Slider, Scrollbar, ScrollRect, Dropdown, InputField): values kept, listeners called, nothing drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        static readonly List<Selectable> s_Enabled = new List<Selectable>();

        public bool interactable { get; set; } = true;

        protected override void OnEnable() { s_Enabled.Add(this); }
        protected override void OnDisable() { s_Enabled.Remove(this); }

        /// <summary>Interactable, and no CanvasGroup above turns interaction off.</summary>
        public virtual bool IsInteractable()
        {
            if (!interactable) return false;
            // Every CanvasGroup up the hierarchy is checked here, whereas Unity stops at the first
            // group whose ignoreParentGroups is set, so a group above that one can turn
            // interaction off here but not in Unity.
            foreach (var g in GetComponentsInParent<CanvasGroup>())
                if (!g.interactable) return false;
            return true;
        }

        public virtual void Select()
        {
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
        }

        // Automatic navigation: the nearest enabled, interactable Selectable strictly above or below.
        public virtual Selectable FindSelectableOnUp() { return FindVertical(1f); }
        public virtual Selectable FindSelectableOnDown() { return FindVertical(-1f); }

        Selectable FindVertical(float sign)
        {
            Vector3 here = transform.position;
            Selectable best = null;
            float bestDist = float.MaxValue;
            foreach (var s in s_Enabled)
            {
                if (s == this || !s.IsInteractable()) continue;
                Vector3 d = s.transform.position - here;
                if (d.y * sign <= 0f) continue;
                // Only plain squared distance picks the winner and no navigation mode is
                // consulted; Unity also weighs how well each candidate lines up with the direction
                // and skips controls whose navigation mode is None.
                float dist = d.sqrMagnitude;
                if (dist < bestDist) { bestDist = dist; best = s; }
            }
            return best;
        }

        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return m_IsOn; }
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        float m_Value, m_MinValue, m_MaxValue = 1f;
        public SliderEvent onValueChanged = new SliderEvent();

        public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value); } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }
        public virtual float value { get { return m_Value; } set { Set(value); } }

        void Set(float v)
        {
            v = Mathf.Clamp(v, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
            if (m_Value == v) return;
            m_Value = v;
            onValueChanged.Invoke(v);
        }
    }

    public class Scrollbar : Selectable
    {
        public enum Direction { LeftToRight = 0, RightToLeft = 1, BottomToTop = 2, TopToBottom = 3 }

        float m_Value, m_Size = 0.2f;

        public Direction direction { get; set; }
        public float size { get { return m_Size; } set { m_Size = Mathf.Clamp01(value); } }
        public float value
        {
            get { return m_Value; }
            // This only clamps to 0..1; Unity's Scrollbar also raises its onValueChanged event
            // when the value changes, and this class has no such event.
            set { m_Value = Mathf.Clamp01(value); }
        }
    }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum ScrollbarVisibility { Permanent = 0, AutoHide = 1, AutoHideAndExpandViewport = 2 }

        /// <summary>Scroll position, 0..1 per axis (1 = top for vertical); kept as set, nothing moves.</summary>
        public Vector2 normalizedPosition { get; set; }

        public float verticalNormalizedPosition
        {
            get { return normalizedPosition.y; }
            set { normalizedPosition = new Vector2(normalizedPosition.x, value); }
        }

        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData) { }
        public virtual void OnEndDrag(PointerEventData eventData) { }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }

            public string text { get; set; }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        int m_Value;
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public Text captionText { get; set; }

        /// <summary>The selected option index, clamped to the options; a change calls onValueChanged.</summary>
        public int value
        {
            get { return m_Value; }
            set
            {
                int v = Mathf.Clamp(value, 0, Math.Max(0, options.Count - 1));
                if (m_Value == v) return;
                m_Value = v;
                RefreshShownValue();
                onValueChanged.Invoke(v);
            }
        }

        public void AddOptions(List<OptionData> options) { this.options.AddRange(options); RefreshShownValue(); }
        public void AddOptions(List<string> options) { foreach (var s in options) this.options.Add(new OptionData(s)); RefreshShownValue(); }
        public void ClearOptions() { options.Clear(); m_Value = 0; RefreshShownValue(); }

        public void RefreshShownValue()
        {
            if (captionText != null) captionText.text = m_Value < options.Count ? options[m_Value].text ?? "" : "";
        }
    }

    public class InputField : Selectable
    {
        string m_Text = "";
        /// <summary>
        /// Null becomes an empty string as in Unity, but this stub raises no onValueChanged and
        /// applies no character limit.
        /// </summary>
        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }
}
