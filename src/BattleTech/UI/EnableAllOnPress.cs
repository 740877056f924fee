/*
 * Drives DOTween animations from the button's state machine. At Awake it gathers animation
 * components from the listed objects and files each one under the state it plays on. Each
 * state-enter hook runs the base behaviour first and then restarts that state's animations.
 * Running animations are tracked, so a new one can kill any earlier one that has the same
 * animation type and target type. A press also resets every button and toggle under buttonMaster
 * to Enabled.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace BattleTech.UI
{
    public class EnableAllOnPress : ZENVORIAButton, IDOTweenButton
    {
        /// <summary>
        /// This is a list of tween animations that can be applied to various objects when:
        /// </summary>
        [SerializeField] private List<GameObject> tweenObjects = new List<GameObject>();
        /// <summary>
        /// The six lists below are filled in Awake and exposed as they are by the properties that
        /// follow, so edits made through those properties change what each state plays.
        /// </summary>
        private List<DOTweenAnimation> onEnabledTweens = new List<DOTweenAnimation>();
        private List<DOTweenAnimation> onSelectedTweens = new List<DOTweenAnimation>();
        private List<DOTweenAnimation> onHighlightedTweens = new List<DOTweenAnimation>();
        private List<DOTweenAnimation> onPressedTweens = new List<DOTweenAnimation>();
        private List<DOTweenAnimation> onUnavailableTweens = new List<DOTweenAnimation>();
        private List<DOTweenAnimation> onDisabledTweens = new List<DOTweenAnimation>();


        public List<DOTweenAnimation> OnEnabledTweens => this.onEnabledTweens;
        public List<DOTweenAnimation> OnSelectedTweens => this.onSelectedTweens;
        public List<DOTweenAnimation> OnHighlightedTweens => this.onHighlightedTweens;
        public List<DOTweenAnimation> OnPressedTweens => this.onPressedTweens;
        public List<DOTweenAnimation> OnUnavailableTweens => this.onUnavailableTweens;
        public List<DOTweenAnimation> OnDisabledTweens => this.onDisabledTweens;

        /// <summary>
        /// Animations started by StartTweens and not yet replaced; StopTweens prunes entries that
        /// match by type or have become null.
        /// </summary>
        private List<DOTweenAnimation> activeTweens = new List<DOTweenAnimation>();

        protected override void Awake()
        {
            base.Awake();
            var tAllTweens = new List<DOTweenAnimation>();
            for (int i = 0; i < tweenObjects.Count; i++)
                if (tweenObjects[i] != null)
                    tAllTweens.AddRange(tweenObjects[i].GetComponents<DOTweenAnimation>());

            for (int j = 0; j < tAllTweens.Count; j++)
            {
                // Animations without isZENVORIAButton are ignored; the rest are sorted by the state
                // they play on.
                if (tAllTweens[j].isZENVORIAButton == true)
                    switch (tAllTweens[j].buttonState)
                    {
                        case ButtonState.Disabled:
                            this.onDisabledTweens.Add(tAllTweens[j]);
                            break;
                        case ButtonState.Enabled:
                            this.onEnabledTweens.Add(tAllTweens[j]);
                            break;
                        case ButtonState.Highlighted:
                            this.onHighlightedTweens.Add(tAllTweens[j]);
                            break;
                        case ButtonState.Pressed:
                            this.onPressedTweens.Add(tAllTweens[j]);
                            break;
                        case ButtonState.Selected:
                            this.onSelectedTweens.Add(tAllTweens[j]);
                            break;
                        case ButtonState.Unavailable:
                            this.onUnavailableTweens.Add(tAllTweens[j]);
                            break;
                    }
            }
        }

        /// <summary>
        /// Stopping first means that, for example, entering Highlighted with a Fade on a
        /// CanvasGroup kills a still-running Enabled Fade on a CanvasGroup instead of letting both
        /// drive the same alpha. After that, each animation builds a fresh tween, plays it and is
        /// recorded as active.
        /// </summary>
        public void StartTweens(List<DOTweenAnimation> list)
        {
            this.StopTweens(list);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].CreateTween();
                list[i].tween.Play();
                this.activeTweens.Add(list[i]);
            }
        }

        public void StopTweens(List<DOTweenAnimation> list)
        {
            for (int i = 0; i < list.Count; i++)
            for (int j = this.activeTweens.Count - 1; j >= 0; j--)
            {
                if (this.activeTweens[j] == null)
                {
                    this.activeTweens.RemoveAt(j);
                }
                else if (this.activeTweens[j].animationType == list[i].animationType &&
                         this.activeTweens[j].targetType == list[i].targetType)
                {
                    // A tween that has finished or never started is not killed, only dropped from
                    // tracking.
                    if (this.activeTweens[j].tween != null && this.activeTweens[j].tween.IsPlaying()) this.activeTweens[j].tween.Kill();
                    this.activeTweens.RemoveAt(j);
                }
            }
        }


        /// <summary>
        /// Each enter hook calls the base first, which updates BaseState or plays audio, and only
        /// then starts its own animations.
        /// </summary>
        protected override void Enabled_OnEnter()
        {
            base.Enabled_OnEnter();
            StartTweens(this.onEnabledTweens);
        }

        protected override void Selected_OnEnter()
        {
            base.Selected_OnEnter();
            StartTweens(this.onSelectedTweens);
        }

        protected override void Highlighted_OnEnter()
        {
            base.Highlighted_OnEnter();
            StartTweens(this.onHighlightedTweens);
        }

        protected override void Pressed_OnEnter()
        {
            base.Pressed_OnEnter();
            StartTweens(this.onPressedTweens);
            
            // buttonMaster must be assigned before a press; every HBSDOTweenButton on it or below
            // it is set to Enabled.
            var dOTButton = buttonMaster.GetComponentsInChildren<HBSDOTweenButton>();
            foreach (var button in dOTButton)
            {
                if (button != null) button.SetState(ButtonState.Enabled, false);
            }
            
            // Toggles under buttonMaster get the same reset as the buttons above.
            var dOTToggle = buttonMaster.GetComponentsInChildren<HBSDOTweenToggle>();
            foreach (var toggle in dOTToggle)
            {
                if (toggle != null) toggle.SetState(ButtonState.Enabled, false);
            }
        }

        protected override void Unavailable_OnEnter()
        {
            base.Unavailable_OnEnter();
            StartTweens(this.onUnavailableTweens);
        }

        protected override void Disabled_OnEnter()
        {
            base.Disabled_OnEnter();
            StartTweens(this.onDisabledTweens);
        }
        /// <summary>
        /// Public, so Unity serializes it and it can be set in the inspector.
        /// </summary>
        public GameObject buttonMaster;
    }
}
