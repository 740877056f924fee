using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System;
using System.Collections;
using System.Collections.Generic;

namespace BattleTech.UI {

    /// <summary>
    /// Draggable handle of the ZENVORIA UI slider control
    /// </summary>
    public class ZENVORIASliderHandle : UIBehaviour, IDragHandler {

        /// <summary>
        /// Duration of slide handle slide in seconds
        /// </summary>
        [SerializeField]
        [Tooltip("Duration of slide handle slide in seconds")]
        private float SlideDuration = 0.05f;

        /// <summary>
        /// Reference to this UI elements parent rect transform
        /// </summary>
        public RectTransform ParentRect {
            // The explicit cast throws if the handle's parent is not a RectTransform, so the
            // handle must sit directly under a RectTransform.
            get { return (RectTransform)transform.parent;  }
        }

        /// <summary>
        /// Reference to this UI elements local rect transform
        /// </summary>
        public RectTransform TransformRect {
            get { return transform as RectTransform; }
        }

        /// <summary>
        /// Used to limit drags to left, right, up, down or at least horizontal, vertical
        /// </summary>
        public Func<bool> IsHorizontal = ReturnTrue;
        
        /// <summary>
        /// Returns (min, max) along the drag axis in the parent's local space. It must be assigned
        /// before the first drag, because OnDrag calls it without a null check.
        /// </summary>
        public Func<Vector2> PositionLimits;

        /// <summary>
        /// Receives only the coordinate on the drag axis, not the full position.
        /// </summary>
        public Action<float> PositionChanged; // Call back to slider input

        /// <summary>
        /// Check if input is valid to drag handl
        /// Left mouse button needs to be pressed to drag
        /// If button is inactive, this handle is inactive too
        /// </summary>
        private bool CanDrag(PointerEventData eventData) {
            return IsActive() && eventData.button == PointerEventData.InputButton.Left;
        }

        /// <summary>
        /// Default used until a slider assigns its own delegate, so an unbound handle drags
        /// horizontally.
        /// </summary>
        private static bool ReturnTrue() {
            return true;
        }

        /// <summary>
        /// Maps the pointer into the parent's local space and clamps only the drag axis. The other
        /// axis keeps the handle's current anchored position.
        /// </summary>
        public void OnDrag(PointerEventData eventData) {
            if (!CanDrag(eventData)) {
                return;
            }

            Vector2 localPoint;
            // Returns false when the screen point cannot be projected onto the parent rectangle's
            // plane; the drag event is then ignored.
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(ParentRect, eventData.position, eventData.pressEventCamera, out localPoint)) {
                return;
            }

            Vector2 limits = PositionLimits();
            Vector3 newPos = TransformRect.anchoredPosition; // We should NOT use transform.localPosition because it is effected by layout groups

            if (IsHorizontal()) {
                // Example: limits (-100, 100) and pointer x 140 give newPos.x = 100.
                newPos.x = Mathf.Clamp(localPoint.x, limits.x, limits.y);
            }
            else {
                newPos.y = Mathf.Clamp(localPoint.y, limits.x, limits.y);
            }

            // Only reports movement when the clamped coordinate differs from the compared
            // position.
            if (IsNewPosition(newPos)) {
                PositionChanged(IsHorizontal() ? newPos.x : newPos.y);
            }
        }

        private bool IsNewPosition(Vector3 pos) {

            if (IsHorizontal()) {
                return ParentRect.anchoredPosition.x != pos.x;
            }

            return ParentRect.anchoredPosition.y != pos.y;
        }
        
        public void OnInitializePotentialDrag(PointerEventData eventData) {
            // Allow dragging via the handle
            eventData.useDragThreshold = false; //  The potential drag has no threshold the first time it is calculated.
        }
        
        /// <summary>
        /// Move slider handle to new position
        /// </summary>
        /// <param name="newAnchorPosition"></param>
        public void MoveTo(Vector2 newAnchorPosition) {
            // The target is stored before any coroutine starts, so a running or new slide always
            // reads the latest target.
            SlideTarget = newAnchorPosition;

            // Stops the previous slide so two coroutines never drive the same anchor.
            if (SlideCoroutine != null) {
                StopCoroutine(SlideCoroutine);
            }

            // Coroutines cannot start on an inactive object, and a zero duration means no easing,
            // so both cases snap immediately.
            if (SlideDuration > 0 && IsActive()) {
                SlideCoroutine = StartCoroutine(SlideAnchor());
            }
            else {
                (transform as RectTransform).anchoredPosition = SlideTarget;
            }
        }

        private Coroutine SlideCoroutine;
        private Vector2 SlideTarget;
        /// <summary>
        /// Eases toward SlideTarget once per frame with SlideDuration as the smoothing time. It
        /// clears SlideCoroutine on arrival so MoveTo sees nothing running.
        /// </summary>
        private IEnumerator SlideAnchor() {
            RectTransform t = (RectTransform)transform;

            // Velocity is local, so every new slide starts from rest.
            Vector3 currentVelocity = Vector3.zero;
            while (t.anchoredPosition.x != SlideTarget.x || t.anchoredPosition.y != SlideTarget.y) {
                t.anchoredPosition = Vector3.SmoothDamp(t.anchoredPosition, SlideTarget, ref currentVelocity, SlideDuration);
                yield return 0;
            }
            SlideCoroutine = null;
        }
        
    }

    /// <summary>
    /// ZENVORIA Input Slider. Holds value of slider and is used by slider handle to move
    /// </summary>
    public class ZENVORIASliderInput : UIBehaviour, IDragHandler, IPointerDownHandler {

        /// <summary>
        /// Gates only pointer input through UpdateFromInput; Value, Increase and Decrease still
        /// change the value.
        /// </summary>
        [SerializeField]
        private bool allowDragging = true;

        [Serializable]
        public class OnChangeEvent : UnityEvent<float> { }

        /// <summary>
        /// Default value the handle will start on
        /// </summary>
        [Tooltip("Default value the handle will start on")]
        [SerializeField]
        protected float _value;

        /// <summary>
        /// Minimum value of the sliders range
        /// </summary>
        [Tooltip("Minimum value of the sliders range")]
        [SerializeField]
        protected float valueMin;

        /// <summary>
        /// Maximum value of the sliders range
        /// </summary>
        [Tooltip("Maximum value of the sliders range")]
        [SerializeField]
        protected float valueMax;

        /// <summary>
        /// Horizontal or verticle slider control
        /// </summary>
        [Tooltip("Horizontal or verticle slider control")]
        [SerializeField]
        private bool _isHorizontal = true;

        /// <summary>
        /// Does the slider move continuously or by increments of the Step value
        /// </summary>
        [Tooltip("Does the slider move continuously or by increments of the Step value")]
        public bool WholeNumberOfSteps = false;

        /// <summary>
        /// How many units the handle will move when move by Whole Number of Steps
        /// </summary>
        [Tooltip("How many units the handle will move when move by Whole Number of Steps")]
        [SerializeField]
        protected float step;

        /// <summary>
        /// Does the slider respect the min and max limit values
        /// </summary>
        [Tooltip("Does the slider respect the min and max limit values")]
        [SerializeField]
        protected bool useValueLimits = false;

        /// <summary>
        /// Minimum value the handle can be drug to if using value limits
        /// </summary>
        [Tooltip("Minimum value the handle can be drug to if using value limits")]
        [SerializeField]
        protected float limitMin;

        /// <summary>
        /// Maximum value the handle can be drug to if using value limits
        /// </summary>
        [Tooltip("Maximum value the handle can be drug to if using value limits")]
        [SerializeField]
        protected float limitMax;

        /// <summary>
        /// Handle that can be drug to change current value of slider. Typically the pivot is set to (0.5, 0.5) and
        /// is anchored at it's point of origin
        /// </summary>
        [Tooltip("Handle that can be drug to change current value of slider. Typically the pivot is set to (0.5, 0.5) and is anchored at it's point of origin")]
        [SerializeField]
        protected ZENVORIASliderHandle handle;

        /// <summary>
        /// Filled lazily by HandleRect.
        /// </summary>
        [NonSerialized]
        protected RectTransform handleRect;

        public OnChangeEvent OnValueChanged = new OnChangeEvent();

        /// <summary>
        /// Guards Init so the handle is wired and positioned only once.
        /// </summary>
        private bool isInitCalled = false;

        public bool AllowDragging {
            get {
                return allowDragging;
            }
            set {
                allowDragging = value;
            }
        }

        public bool IsHorizontal() {
            return _isHorizontal;
        }

        public float Value {
            get {
                return _value;
            }
            set {
                SetValue(value);
            }
        }

        /// <summary>
        /// Re-runs SetValue so the current value is re-clamped to the new range, and listeners fire
        /// if it moved.
        /// </summary>
        public float ValueMin {
            get {
                return valueMin;
            }
            set {
                valueMin = value;
                SetValue(_value);
            }
        }

        public float ValueMax {
            get {
                return valueMax;
            }
            set {
                valueMax = value;
                SetValue(_value);
            }
        }

        /// <summary>
        /// Changing the step does not re-snap the current value.
        /// </summary>
        public float Step {
            get {
                return step;
            }
            set {
                step = value;
            }
        }

        public bool UseValueLimits {
            get {
                return useValueLimits;
            }
            set {
                useValueLimits = value;
                SetValue(_value);
            }
        }

        public float LimitMin {
            get {
                return limitMin;
            }
            set {
                limitMin = value;
                SetValue(_value);
            }
        }

        public float LimitMax {
            get {
                return limitMax;
            }
            set {
                limitMax = value;
                SetValue(_value);
            }
        }

        public RectTransform HandleRect {
            get {
                if (handle != null && handleRect == null) {
                    handleRect = handle.transform as RectTransform;
                }
                return handleRect;
            }
        }

        public ZENVORIASliderHandle Handle {
            get {
                return handle;
            }
            set {
                SetHandle(value);
            }
        }

        protected override void Awake() {
            Init();
        }

        protected void Init() {
            if (isInitCalled) {
                return;
            }
            isInitCalled = true;

            // Requires a non-null handle, because SetHandle dereferences it.
            SetHandle(handle);
            UpdateHandle();
        }

        /// <summary>
        /// Sets min and max limits the handle can be drug to
        /// </summary>
        public void SetLimits(float min, float max) {
            // Writes the fields directly, so the current value is not re-clamped and
            // OnValueChanged does not fire; only the handle is repositioned.
            limitMin = min;
            limitMax = max;
            UpdateHandle();
        }

        /// <summary>
        /// Sets the min and max bounds the slider can be set to
        /// </summary>
        public void SetBounds(float min, float max) {
            // Same as SetLimits: no clamping of the current value and no change event.
            valueMin = min;
            valueMax = max;
            UpdateHandle();
        } 

        protected void SetHandle(ZENVORIASliderHandle value) {
            handle = value;
            // Binds the handle's delegates to this slider, so the handle reads the axis and limits
            // from here and reports drags back to UpdateFromInput.
            handle.IsHorizontal = IsHorizontal;
            handle.PositionLimits = PositionLimits;
            handle.PositionChanged = UpdateFromInput;
        }

        /// <summary>
        /// Where the slider starts when raycasting
        /// </summary>
        protected float GetStartPoint() {
            // The left or bottom edge of the slider rect in its own local space, where valueMin
            // maps. Example: width 200 with a centred pivot gives xMin = -100.
            if (!IsHorizontal()) {
                return (transform as RectTransform).rect.yMin;
            }

            return (transform as RectTransform).rect.xMin;
        }

        /// <summary>
        /// Returns the width or height of the range the slider can control
        /// </summary>
        protected float RangeSize() {
            RectTransform slider = (RectTransform)transform;

            if (!IsHorizontal()) {
                return slider.rect.height;
            }

            return slider.rect.width;
        }

        /// <summary>
        /// Gets the minimum and maximum rectangular bounds the handle can be dragged in
        /// </summary>
        protected Vector2 PositionLimits() {
            // Both ends are converted to handle positions, so the handle cannot be dragged past
            // the active limits.
            if (UseValueLimits) {
                return new Vector2(ValueToPosition(LimitMin), ValueToPosition(LimitMax));
            }
            return new Vector2(ValueToPosition(valueMin), ValueToPosition(valueMax));
        }

        /// <summary>
        /// value respecting the min and max slider value
        /// </summary>
        protected float InBounds(float value) {
            // Clamps to the bounds first, then to the limits. Example: bounds 0..10, limits 2..5,
            // value 8 gives 5. Limits wider than the bounds can push the result outside the
            // bounds.
            float result = Mathf.Clamp(value, valueMin, valueMax);
            return UseValueLimits ? Mathf.Clamp(result, limitMin, limitMax) : result;
        }

        /// <summary>
        /// Conversion from moving handle units to value units.
        /// 
        /// (MaxValue - MinValue) / (MaxRange - MinRange)
        /// </summary>
        protected float PointsPerUnit() {
            return ((limitMax - limitMin) / RangeSize());
        }

        /// <summary>
        /// Adds one step of value to the current value
        /// </summary>
        public void Increase() {
            // Goes through Value, so the result is clamped and listeners are notified, but it is
            // not snapped to step multiples.
            Value += step;
        }

        /// <summary>
        /// Subtracts one step of value from the current value
        /// </summary>
        public void Decrease() {
            Value -= step;
        }

        /// <summary>
        /// Set's current slider value, not position of handle in local rect space
        /// </summary>
        protected void SetValue(float value) {
            // Notifies only when the clamped value actually changes, but the handle is always
            // repositioned.
            if (!EqualityComparer<float>.Default.Equals(_value, InBounds(value))) {
                _value = InBounds(value);
                OnValueChanged.Invoke(_value);
            }
            UpdateHandle();
        }

        /// <summary>
        /// Callback invoked from handle's drag behavior that translates value into position
        /// </summary>
        protected void UpdateFromInput(float position) {
            if (!AllowDragging) {
                return;
            }

            // Writes _value directly rather than through SetValue, so OnValueChanged fires on
            // every drag event even when the value is unchanged.
            _value = PositionToValue(position);

            UpdateHandle();
            OnValueChanged.Invoke(_value);
        }

        /// <summary>
        /// Given the internal _value, lookup where this should be positioned in local rect space.
        /// 
        /// Current _value * part of range
        /// </summary>
        protected float ValueToPosition(float value) {
            value = InBounds(value);
            // Prevents a division by a zero or negative range.
            if (valueMax <= valueMin) {
                return valueMin; // (0 / right ) and ( max / left ) by default
            }

            var range = valueMax - valueMin;
            var percentage = (value - valueMin) / range;

            // Example: range 0..10, value 5, width 200, start -100 gives -100 + 0.5 * 200 = 0.
            return GetStartPoint() + percentage * RangeSize();
        }

        /// <summary>
        /// Using mouse position, retrieves the local rect space value, which represents this slider's value input
        /// converted to world coordinates. Similar to converting mouse coordinates to direction vector.
        /// </summary>
        protected float PositionToValue(float position) {
            var localStart = GetStartPoint();
            // Example: position 50, start -100, width 200 gives 0.75; with range 0..10 the raw
            // value is 7.5.
            var localPercentageAlongRange = (position - localStart) / RangeSize();
            var valueRange = valueMax - valueMin;
            var rawValueAlongRange = valueMin + (localPercentageAlongRange * valueRange);

            if (WholeNumberOfSteps) {
                // Example: step 2 gives 7.5 / 2 = 3.75, which rounds to 4 and yields 8. RoundToInt
                // sends exact .5 cases to the even integer.
                return InBounds(Mathf.RoundToInt(rawValueAlongRange / step) * step);
            }
            else {
                return InBounds(rawValueAlongRange);
            }
        }

        /// <summary>
        /// Event for when slider is mouse downed on
        /// </summary>
        public void OnPointerDown(PointerEventData eventData) {
            // A press jumps the value straight to the pointer, without needing a drag.
            OnDrag(eventData);
        }

        /// <summary>
        /// Event for when slider is mouse drug (clicked while the cursor is still held down)
        /// </summary>
        public void OnDrag(PointerEventData eventData) {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;

            Vector2 position;

            // Maps into the slider's own rect. The handle's own drag maps into its parent's rect
            // instead, so both must share coordinates for positions to agree.
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle((RectTransform)transform, eventData.position, eventData.pressEventCamera, out position)) {
                return;
            }

            float input = IsHorizontal() ? position.x : position.y;
            UpdateFromInput(input);
        }

        /// <summary>
        /// Update the handle so it's normalized range of motion matches the _value current within the current value min, value max bounds
        /// </summary>
        protected void UpdateHandle() {
            // Starts from the handle's current position so the off-axis coordinate is preserved.
            Vector2 valuePos = HandleRect.anchoredPosition;
            if (IsHorizontal()) {
                valuePos.x = ValueToPosition(_value);
            }
            else {
                valuePos.y = ValueToPosition(_value);
            }

            Handle.MoveTo(valuePos);
        }

    }
}
