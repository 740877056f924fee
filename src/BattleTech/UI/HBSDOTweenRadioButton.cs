/*
 * Gives the radio button the same per-state DOTween behaviour as HBSDOTweenButton, so a member of
 * a ZENVORIARadioSet animates as it moves between Enabled, Selected and the other states. Awake
 * collects DOTweenAnimation components from tweenObjects and sorts them inline into one list per
 * state. Each state's OnEnter override runs the base handler and then StartTweens for its list.
 * StartTweens stops the active tweens that share an animation type and target type with the
 * incoming ones before playing the new ones, and activeTweens records what was started. There is
 * no blocking flag, so every state entry replays its list.
 */
using DG.Tweening;
using System.Collections.Generic;

using UnityEngine;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    [System.Obsolete("use class ZENVORIAToggle")]
    public class HBSDOTweenRadioButton : ZENVORIARadioButton, IDOTweenButton
    {
        [SerializeField]
        private List<GameObject> tweenObjects = new List<GameObject>();
        private List<DOTweenAnimation> onEnabledTweens = new List<DOTweenAnimation>();
        private List<DOTweenAnimation> onSelectedTweens = new List<DOTweenAnimation>();
        private List<DOTweenAnimation> onHighlightedTweens = new List<DOTweenAnimation>();
        private List<DOTweenAnimation> onPressedTweens = new List<DOTweenAnimation>();
        private List<DOTweenAnimation> onUnavailableTweens = new List<DOTweenAnimation>();
        private List<DOTweenAnimation> onDisabledTweens = new List<DOTweenAnimation>();
        /// <summary>
        /// Tweens started by StartTweens and not yet matched by StopTweens; finished tweens linger
        /// here until then.
        /// </summary>
        private List<DOTweenAnimation> activeTweens = new List<DOTweenAnimation>();

        /// <summary>
        /// The getters expose the live lists, so any edits a caller makes affect later state
        /// changes.
        /// </summary>
        public List<DOTweenAnimation> OnEnabledTweens { get { return onEnabledTweens; } }
        public List<DOTweenAnimation> OnSelectedTweens { get { return onSelectedTweens; } }
        public List<DOTweenAnimation> OnHighlightedTweens { get { return onHighlightedTweens; } }
        public List<DOTweenAnimation> OnPressedTweens { get { return onPressedTweens; } }
        public List<DOTweenAnimation> OnUnavailableTweens { get { return onUnavailableTweens; } }
        public List<DOTweenAnimation> OnDisabledTweens { get { return onDisabledTweens; } }

        /// <summary>
        /// Filled in Awake because the first OnEnable, which Unity runs after Awake, enters the
        /// default state and starts its tweens.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            List<DOTweenAnimation> tweens = new List<DOTweenAnimation>();
            for (int i = 0; i < tweenObjects.Count; i++)
            {
                // Null slots are skipped but left in tweenObjects.
                if (tweenObjects[i] == null) continue;
                tweens.AddRange(tweenObjects[i].GetComponents<DOTweenAnimation>());
            }

            // Same sorting as HBSDOTweenButton.AddTween. Tweens without isZENVORIAButton are skipped,
            // and a buttonState missing from the switch is dropped.
            for (int i = 0; i < tweens.Count; i++)
            {
                if (!tweens[i].isZENVORIAButton) continue;

                switch (tweens[i].buttonState)
                {
                    case ButtonState.Disabled:
                        onDisabledTweens.Add(tweens[i]);
                        break;
                    case ButtonState.Enabled:
                        onEnabledTweens.Add(tweens[i]);
                        break;
                    case ButtonState.Highlighted:
                        onHighlightedTweens.Add(tweens[i]);
                        break;
                    case ButtonState.Pressed:
                        onPressedTweens.Add(tweens[i]);
                        break;
                    case ButtonState.Selected:
                        onSelectedTweens.Add(tweens[i]);
                        break;
                    case ButtonState.Unavailable:
                        onUnavailableTweens.Add(tweens[i]);
                        break;
                }
            }
        }

        /// <summary>
        /// Stopping the same list first means re-entering a state restarts its tweens instead of
        /// recording them twice.
        /// </summary>
        public void StartTweens(List<DOTweenAnimation> list)
        {
            StopTweens(list);

            for (int i = 0; i < list.Count; i++)
            {
                list[i].CreateTween();
                list[i].tween.Play();
                // Recorded for a later StopTweens.
                activeTweens.Add(list[i]);
            }
        }

        /// <summary>
        /// The match is by animationType and targetType pair, not by component, so a tween on
        /// another target with the same pair is stopped too.
        /// </summary>
        public void StopTweens(List<DOTweenAnimation> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Backward iteration keeps RemoveAt from skipping the entry that slides down.
                for (int j = activeTweens.Count - 1; j >= 0; j--)
                {
                    // Entries whose component was destroyed are dropped while scanning.
                    if (activeTweens[j] == null)
                    {
                        activeTweens.RemoveAt(j);
                        continue;
                    }

                    if (activeTweens[j].animationType == list[i].animationType
                        && activeTweens[j].targetType == list[i].targetType)
                    {
                        // Only a playing tween is killed; in every matching case the entry is
                        // removed from activeTweens.
                        if (activeTweens[j].tween != null && activeTweens[j].tween.IsPlaying())
                        {
                            activeTweens[j].tween.Kill();
                        }
                        activeTweens.RemoveAt(j);
                    }
                }
            }
        }

        /// <summary>
        /// The base state handler runs first, then this state's tweens start.
        /// </summary>
        protected override void Enabled_OnEnter()
        {
            base.Enabled_OnEnter();
            StartTweens(onEnabledTweens);
        }

        protected override void Selected_OnEnter()
        {
            base.Selected_OnEnter();
            StartTweens(onSelectedTweens);
        }

        protected override void Highlighted_OnEnter()
        {
            base.Highlighted_OnEnter();
            StartTweens(onHighlightedTweens);
        }

        protected override void Pressed_OnEnter()
        {
            base.Pressed_OnEnter();
            StartTweens(onPressedTweens);
        }

        protected override void Unavailable_OnEnter()
        {
            base.Unavailable_OnEnter();
            StartTweens(onUnavailableTweens);
        }

        protected override void Disabled_OnEnter()
        {
            base.Disabled_OnEnter();
            StartTweens(onDisabledTweens);
        }
    }
}
