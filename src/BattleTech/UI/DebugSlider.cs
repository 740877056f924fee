/*
 * Debug control pairing a slider with a text field that share one float value. Moving the slider
 * updates the text, typing a number moves the slider, and each change raises onValueChanged. The
 * updatingFromText flag stops the slider's own change event from echoing back while typed text is
 * being applied.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace BattleTech.UI
{
    /// <summary>
    /// A concrete subclass used to instantiate the float event field.
    /// </summary>
    public class FloatEvent : UnityEvent<float>
    {
    }

    public class DebugSlider : MonoBehaviour
    {
        [SerializeField] Slider inputSlider;
        [SerializeField] TMProWrapper.ZENVORIA_InputField inputField;
        /// <summary>
        /// Format for the text field; for example, "{0}%" shows 0.5 as "0.5%".
        /// </summary>
        [SerializeField] string textDecorator = "{0}";

        [SerializeField] public UnityEvent<float> onValueChanged = new FloatEvent();
        float sliderValue;
        bool updatingFromText;
        public float Value
        {
            get
            {
                return sliderValue;
            }
            set
            {
                sliderValue = value;
                DisplayValues(value);
                onValueChanged.Invoke(value);
            }
        }

        void Start()
        {
            // Starts at the slider's minimum; the listeners are attached after this first display,
            // so it does not go through them.
            sliderValue = inputSlider.minValue;
            DisplayValues(sliderValue);

            // The handlers read the controls directly rather than using the values passed to the
            // lambdas.
            inputSlider.onValueChanged.AddListener(index => OnSliderValueChanged(inputSlider.value));
            inputField.onValueChanged.AddListener(name => OnTextValueChanged(inputField.text));
        }

        public void OnSliderValueChanged(float newValue)
        {
            // Set while OnTextValueChanged moves the slider, so the slider's change event does not
            // redisplay the value over the text being typed or raise the event a second time.
            if (updatingFromText)
            {
                return;
            }

            sliderValue = newValue;
            DisplayValues(sliderValue);

            if (onValueChanged != null)
            {
                onValueChanged.Invoke(sliderValue);
            }
        }

        public void OnTextValueChanged(string newValue)
        {
            float value;
            // Invalid or partial text is left as typed without raising the event.
            if (!float.TryParse(newValue, out value))
            {
                return;
            }

            // The typed value is kept as is even if the slider clamps it; for example, 150 on a 0
            // to 100 slider shows 100 while Value returns 150.
            sliderValue = value;
            updatingFromText = true;
            inputSlider.value = sliderValue;
            updatingFromText = false;

            if (onValueChanged != null)
            {
                onValueChanged.Invoke(sliderValue);
            }
        }

        protected virtual void DisplayValues(float value)
        {
            inputSlider.value = value;
            inputField.SetText(string.Format(textDecorator, value.ToString()));
        }
    }
}
