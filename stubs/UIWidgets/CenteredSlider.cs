// Stand-in for the UI widget library's UIWidgets.CenteredSliderBase<T> and CenteredSlider: value, limits and steps work, nothing is drawn.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UIWidgets
{
    /// <summary>A slider whose handle starts at the centre: zero sits in the middle, negative values to one side.</summary>
    public abstract class CenteredSliderBase<T> : UIBehaviour
    {
        [System.Serializable]
        public class OnChangeEvent : UnityEvent<T> { }

        [SerializeField] protected T value;
        [SerializeField] protected T step;
        [SerializeField] protected T limitMin;
        [SerializeField] protected T limitMax;
        [SerializeField] protected bool useValueLimits;
        [SerializeField] protected T valueMin;
        [SerializeField] protected T valueMax;
        [SerializeField] protected bool wholeNumberOfSteps;
        [SerializeField] protected RectTransform handle;
        [SerializeField] protected RectTransform usableRangeRect;
        [SerializeField] protected RectTransform fillRect;

        public OnChangeEvent OnValueChanged = new OnChangeEvent();

        public T Value
        {
            get { return value; }
            set
            {
                T v = InBounds(value);
                if (Equals(this.value, v)) return;
                this.value = v;
                UpdateHandle();
                OnValueChanged.Invoke(this.value);
            }
        }

        public T Step { get { return step; } set { step = value; } }
        public T LimitMin { get { return limitMin; } set { limitMin = value; Value = this.value; } }
        public T LimitMax { get { return limitMax; } set { limitMax = value; Value = this.value; } }
        public bool UseValueLimits { get { return useValueLimits; } set { useValueLimits = value; Value = this.value; } }
        public T ValueMin { get { return valueMin; } set { valueMin = value; Value = this.value; } }
        public T ValueMax { get { return valueMax; } set { valueMax = value; Value = this.value; } }
        public bool WholeNumberOfSteps { get { return wholeNumberOfSteps; } set { wholeNumberOfSteps = value; } }
        public RectTransform FillRect { get { return fillRect; } set { fillRect = value; } }

        protected override void Start()
        {
            base.Start();
            value = InBounds(value);
            UpdateHandle();
        }

        protected abstract float ValueToPosition(T value);
        protected abstract T PositionToValue(float position);
        protected abstract Vector2 PositionLimits();
        protected abstract T InBounds(T value);
        protected abstract void Increase();
        protected abstract void Decrease();
        protected abstract bool IsPositiveValue();

        /// <summary>Half the length of the range rect (or of the slider): the distance from the centre to an end.</summary>
        protected virtual float RangeSize()
        {
            var rect = usableRangeRect != null ? usableRangeRect : transform as RectTransform;
            return rect == null ? 0f : rect.rect.width / 2f;
        }

        /// <summary>Moves the handle to the position of the value.</summary>
        protected virtual void UpdateHandle()
        {
            if (handle != null) handle.anchoredPosition = new Vector2(ValueToPosition(value), handle.anchoredPosition.y);
            UpdateFill();
        }

        /// <summary>Stretches the fill block from the centre to the handle.</summary>
        protected virtual void UpdateFill()
        {
            if (fillRect == null) return;
            float position = ValueToPosition(value);
            fillRect.pivot = new Vector2(IsPositiveValue() ? 0f : 1f, fillRect.pivot.y);
            fillRect.sizeDelta = new Vector2(Mathf.Abs(position), fillRect.sizeDelta.y);
        }
    }

    /// <summary>A centred slider of whole numbers between LimitMin (negative) and LimitMax.</summary>
    public class CenteredSlider : CenteredSliderBase<int>
    {
        public CenteredSlider() { step = 1; limitMin = -100; limitMax = 100; }

        protected override float ValueToPosition(int value)
        {
            value = InBounds(value);
            if (value == 0) return 0f;
            float size = RangeSize();
            return value > 0 ? value * size / Mathf.Max(1, limitMax) : value * size / Mathf.Max(1, -limitMin);
        }

        protected override int PositionToValue(float position)
        {
            float size = RangeSize();
            if (position == 0f || size <= 0f) return 0;
            float v = position > 0f ? position / size * limitMax : position / size * -limitMin;
            int result = WholeNumberOfSteps && step != 0 ? Mathf.RoundToInt(v / step) * step : Mathf.RoundToInt(v);
            return InBounds(result);
        }

        protected override Vector2 PositionLimits() { return new Vector2(ValueToPosition(LimitMin), ValueToPosition(LimitMax)); }

        protected override int InBounds(int value)
        {
            int result = Mathf.Clamp(value, LimitMin, LimitMax);
            return UseValueLimits ? Mathf.Clamp(result, ValueMin, ValueMax) : result;
        }

        protected override void Increase() { Value += step; }
        protected override void Decrease() { Value -= step; }
        protected override bool IsPositiveValue() { return Value > 0; }
    }
}
