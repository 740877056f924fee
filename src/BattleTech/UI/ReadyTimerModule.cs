/*
 * Shows a visible countdown and raises TimerElapsedEvent once it reaches zero. StartTimer shows
 * the timer object and sets the length; Update adds frame time and refreshes the text, and on the
 * first frame where the elapsed time has reached the length it raises the event and calls
 * StopTimer, which hides the object and resets the count.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech.UI
{
    [UIModule.PrefabNameAttr("uixPrfPanl_readyTimer")]
    public class ReadyTimerModule : UIModule
    {
        [SerializeField] private int _timerSecondsDuration = 5;
        [SerializeField] private TMProWrapper.LocalizableText _timerText;
        [SerializeField] private GameObject _timerObject;

        private float _secondsSinceStart;
        private bool _timerRunning;

        public UnityEvent TimerElapsedEvent;

        public override void Init()
        {
            base.Init();

            // A new event is created here, so listeners must be added after Init.
            TimerElapsedEvent = new UnityEvent();
            StopTimer();
        }

        protected override void Update()
        {
            base.Update();

            if (!_timerRunning)
                return;
            // The check comes before the time is added, so the event fires on the frame after the
            // limit is reached.
            if (_secondsSinceStart >= _timerSecondsDuration)
            {
                TimerElapsedEvent.Invoke();
                StopTimer();
                return;
            }

            _secondsSinceStart += Time.deltaTime;
            SetTimerText();
        }

        /// <summary>
        /// The length given here replaces the serialized duration for this run and later ones.
        /// </summary>
        public void StartTimer(int lengthSeconds = 5)
        {
            _timerObject.SetActive(true);
            _timerSecondsDuration = lengthSeconds;
            SetTimerText();
            _secondsSinceStart = 0;
            _timerRunning = true;
        }

        public void StopTimer()
        {
            _timerObject.SetActive(false);
            _secondsSinceStart = 0;
            _timerRunning = false;
        }

        private void SetTimerText()
        {
            // Seconds left, rounded down: 5 seconds with 0.3 elapsed gives 4.
            int timerValue = Mathf.FloorToInt(_timerSecondsDuration - _secondsSinceStart );
            _timerText.SetText("00:0{0}", Mathf.Clamp(timerValue, 0f, timerValue));
        }
    }
}
