/*
 * Gives a button per-state DOTween animations and, when it is pressed, switches every
 * HBSDOTweenButton and HBSDOTweenToggle under buttonMaster (inactive ones included) to Disabled.
 * Awake sorts the animations into one list per state. Each state-entry override runs the base
 * handler and then passes that state's list to StartTweens. StartTweens first calls StopTweens,
 * which kills any running tween of the same animationType and targetType recorded in activeTweens.
 * That list carries over between state changes, so a new state replaces matching animations rather
 * than layering on top of them.
 */
namespace BattleTech.UI
{
    using DG.Tweening;
    using System.Collections.Generic;
    using UnityEngine;

    public class DisableAllOnPress : ZENVORIAButton, IDOTweenButton
    {
        /// <summary>
        /// Objects whose DOTweenAnimation components are collected once, in Awake; entries added
        /// later are not picked up.
        /// </summary>
        [SerializeField]
        private List<GameObject> tweenObjects = new List<GameObject>();
        private List<DOTweenAnimation> onEnabledTweens = new List<DOTweenAnimation>();
        private List<DOTweenAnimation> onSelectedTweens = new List<DOTweenAnimation>();
        private List<DOTweenAnimation> onHighlightedTweens = new List<DOTweenAnimation>();
        private List<DOTweenAnimation> onPressedTweens = new List<DOTweenAnimation>();
        private List<DOTweenAnimation> onUnavailableTweens = new List<DOTweenAnimation>();
        private List<DOTweenAnimation> onDisabledTweens = new List<DOTweenAnimation>();
        /// <summary>
        /// Animations started by StartTweens that StopTweens has not yet removed; destroyed
        /// components compare equal to null and are pruned when StopTweens visits them.
        /// </summary>
        private List<DOTweenAnimation> activeTweens = new List<DOTweenAnimation>();
        /// <summary>
        /// Root searched on every press; it must be assigned, because Pressed_OnEnter dereferences
        /// it without a check.
        /// </summary>
        public GameObject buttonMaster;

        protected override void Awake()
        {
            base.Awake();
            // Animations are gathered from every non-null tweenObjects entry. Only those flagged
            // isZENVORIAButton are sorted by buttonState; the rest are never played by this button.
            List<DOTweenAnimation> list = new List<DOTweenAnimation>();
            for (int i = 0; i < this.tweenObjects.Count; i++)
            {
                if (this.tweenObjects[i] != null)
                {
                    // GetComponents returns every DOTweenAnimation on the object, so one object
                    // can add several animations, possibly for different states.
                    list.AddRange(this.tweenObjects[i].GetComponents<DOTweenAnimation>());
                }
            }
            for (int j = 0; j < list.Count; j++)
            {
                if (list[j].isZENVORIAButton)
                {
                    // A buttonState outside these six cases adds the animation to no list.
                    switch (list[j].buttonState)
                    {
                        case ButtonState.Enabled:
                            this.onEnabledTweens.Add(list[j]);
                            break;

                        case ButtonState.Selected:
                            this.onSelectedTweens.Add(list[j]);
                            break;

                        case ButtonState.Highlighted:
                            this.onHighlightedTweens.Add(list[j]);
                            break;

                        case ButtonState.Pressed:
                            this.onPressedTweens.Add(list[j]);
                            break;

                        case ButtonState.Unavailable:
                            this.onUnavailableTweens.Add(list[j]);
                            break;

                        case ButtonState.Disabled:
                            this.onDisabledTweens.Add(list[j]);
                            break;
                    }
                }
            }
        }

        protected override void Disabled_OnEnter()
        {
            base.Disabled_OnEnter();
            this.StartTweens(this.onDisabledTweens);
        }

        protected override void Enabled_OnEnter()
        {
            base.Enabled_OnEnter();
            this.StartTweens(this.onEnabledTweens);
        }

        protected override void Highlighted_OnEnter()
        {
            base.Highlighted_OnEnter();
            this.StartTweens(this.onHighlightedTweens);
        }

        protected override void Pressed_OnEnter()
        {
            base.Pressed_OnEnter();
            // This button's own pressed animations start before the other buttons and toggles are
            // switched to Disabled.
            this.StartTweens(this.onPressedTweens);
            HBSDOTweenButton[] buttons = this.buttonMaster.GetComponentsInChildren<HBSDOTweenButton>(true);
            for (int i = 0; i < buttons.Length; i++)
            {
                if (buttons[i] != null)
                {
                    buttons[i].SetState(ButtonState.Disabled, false);
                }
            }
            HBSDOTweenToggle[] toggles = this.buttonMaster.GetComponentsInChildren<HBSDOTweenToggle>(true);
            for (int j = 0; j < toggles.Length; j++)
            {
                if (toggles[j] != null)
                {
                    toggles[j].SetState(ButtonState.Disabled, false);
                }
            }
        }

        protected override void Selected_OnEnter()
        {
            base.Selected_OnEnter();
            this.StartTweens(this.onSelectedTweens);
        }

        public void StartTweens(List<DOTweenAnimation> list)
        {
            // Stopping the incoming list first makes entering the same state twice restart its
            // tweens instead of tracking them twice.
            this.StopTweens(list);
            for (int i = 0; i < list.Count; i++)
            {
                // A fresh tween is built on every entry, so the previous one on this component is
                // no longer referenced here.
                list[i].CreateTween();
                list[i].tween.Play<Tween>();
                this.activeTweens.Add(list[i]);
            }
        }

        public void StopTweens(List<DOTweenAnimation> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // The loop runs backwards so RemoveAt does not shift an unvisited entry into the
                // slot just checked.
                for (int j = this.activeTweens.Count - 1; j >= 0; j--)
                {
                    if (this.activeTweens[j] == null)
                    {
                        this.activeTweens.RemoveAt(j);
                        continue;
                    }
                    // Matching uses only animationType and targetType, not the target object.
                    // Example: activeTweens holds an Enabled fade and an Enabled move, and
                    // Highlighted brings a fade. The old fade is killed and removed, while the
                    // move keeps playing.
                    if ((this.activeTweens[j].animationType == list[i].animationType) && (this.activeTweens[j].targetType == list[i].targetType))
                    {
                        // Only a playing tween is killed; Kill(false) stops it where it is rather
                        // than jumping to its end values. A finished or paused match is just
                        // dropped from tracking.
                        if ((this.activeTweens[j].tween != null) && this.activeTweens[j].tween.IsPlaying())
                        {
                            this.activeTweens[j].tween.Kill(false);
                        }
                        this.activeTweens.RemoveAt(j);
                    }
                }
            }
        }

        protected override void Unavailable_OnEnter()
        {
            base.Unavailable_OnEnter();
            this.StartTweens(this.onUnavailableTweens);
        }

        /// <summary>
        /// These return the live lists, so a caller's changes alter what later state entries play.
        /// </summary>
        public List<DOTweenAnimation> OnDisabledTweens =>
            this.onDisabledTweens;

        public List<DOTweenAnimation> OnEnabledTweens =>
            this.onEnabledTweens;

        public List<DOTweenAnimation> OnHighlightedTweens =>
            this.onHighlightedTweens;

        public List<DOTweenAnimation> OnPressedTweens =>
            this.onPressedTweens;

        public List<DOTweenAnimation> OnSelectedTweens =>
            this.onSelectedTweens;

        public List<DOTweenAnimation> OnUnavailableTweens =>
            this.onUnavailableTweens;
    }
}
