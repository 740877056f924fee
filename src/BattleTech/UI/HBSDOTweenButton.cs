/*
 * Plays DOTween animations as the button's state machine moves between states. Awake gathers every
 * DOTweenAnimation component on the objects in tweenObjects and passes each one to AddTween, which
 * files it into one list per ButtonState. Each state's OnEnter override runs the base handler and
 * then calls StartTweens with that state's list. StartTweens first calls StopTweens, which kills
 * and forgets any active tween with the same animation type and target type as one about to start,
 * so the new state's animation replaces the old one on that property. activeTweens is the record,
 * shared by both methods, of what this button has started.
 */
using DG.Tweening;
using System.Collections.Generic;

using UnityEngine;
using BattleTech.UI.TMProWrapper;

namespace BattleTech.UI
{
    public class HBSDOTweenButton : ZENVORIAButton, IDOTweenButton
    {
        [SerializeField]
        bool _blockDOTweenAnimations;
        /// <summary>
        /// When true, StartTweens still stops the matching active tweens but starts nothing, so
        /// entering a state only halts the conflicting animations.
        /// </summary>
        public bool BlockDOTweenAnimations { get { return _blockDOTweenAnimations; } set { _blockDOTweenAnimations = value; } }

        /// <summary>
        /// Every DOTweenAnimation component on each object is collected in Awake, not just the
        /// first one.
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
        /// Holds tweens started by StartTweens; an entry stays here after its tween finishes, until
        /// a later StopTweens matches it or finds it destroyed.
        /// </summary>
        private List<DOTweenAnimation> activeTweens = new List<DOTweenAnimation>();

        /// <summary>
        /// These getters return the live lists, so a caller that edits one changes what later state
        /// changes play.
        /// </summary>
        public List<DOTweenAnimation> OnEnabledTweens { get { return onEnabledTweens; } }
        public List<DOTweenAnimation> OnSelectedTweens { get { return onSelectedTweens; } }
        public List<DOTweenAnimation> OnHighlightedTweens { get { return onHighlightedTweens; } }
        public List<DOTweenAnimation> OnPressedTweens { get { return onPressedTweens; } }
        public List<DOTweenAnimation> OnUnavailableTweens { get { return onUnavailableTweens; } }
        public List<DOTweenAnimation> OnDisabledTweens { get { return onDisabledTweens; } }

        /// <summary>
        /// The lists must be filled here, because Unity runs Awake before OnEnable, and the first
        /// OnEnable enters the default state and so calls StartTweens.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            // Components are collected first and sorted afterwards, so each state list keeps
            // tweenObjects order, then component order within each object.
            List<DOTweenAnimation> tweens = new List<DOTweenAnimation>();
            for (int i = 0; i < tweenObjects.Count; i++)
            {
                if (tweenObjects[i] == null) continue; // some entries can be null and would otherwise throw
                tweens.AddRange(tweenObjects[i].GetComponents<DOTweenAnimation>());
            }

            for (int i = 0; i < tweens.Count; i++)
            {
                AddTween(tweens[i]);
            }
        }

        /// <summary>
        /// Tweens without isZENVORIAButton are ignored, and a buttonState missing from the switch is
        /// dropped. Each call appends, so adding one tween twice plays it twice.
        /// </summary>
        public void AddTween(DOTweenAnimation tween)
        {
            if (!tween.isZENVORIAButton) return;

            switch (tween.buttonState)
            {
                case ButtonState.Disabled:
                    onDisabledTweens.Add(tween);
                    break;
                case ButtonState.Enabled:
                    onEnabledTweens.Add(tween);
                    break;
                case ButtonState.Highlighted:
                    onHighlightedTweens.Add(tween);
                    break;
                case ButtonState.Pressed:
                    onPressedTweens.Add(tween);
                    break;
                case ButtonState.Selected:
                    onSelectedTweens.Add(tween);
                    break;
                case ButtonState.Unavailable:
                    onUnavailableTweens.Add(tween);
                    break;
            }
        }

        /// <summary>
        /// Because the list is stopped against itself first, re-entering the same state restarts
        /// its tweens rather than leaving two copies in activeTweens.
        /// </summary>
        public void StartTweens(List<DOTweenAnimation> list)
        {
            StopTweens(list);

            if (BlockDOTweenAnimations) return;

            for (int i = 0; i < list.Count; i++)
            {
                list[i].CreateTween();
                list[i].tween.Play();
                // Recorded so that the next StopTweens can find it and kill it.
                activeTweens.Add(list[i]);
            }
        }

        /// <summary>
        /// Tweens match on animationType and targetType only, not on identity or target object. For
        /// example, entering Pressed with a scale tween kills a running Highlighted scale tween,
        /// but a Highlighted colour tween keeps playing.
        /// </summary>
        public void StopTweens(List<DOTweenAnimation> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                // Walks backward so that RemoveAt does not skip the entry that shifts into the
                // freed index.
                for (int j = activeTweens.Count - 1; j >= 0; j--)
                {
                    // Destroyed components compare equal to null under Unity and are pruned here.
                    if (activeTweens[j] == null)
                    {
                        activeTweens.RemoveAt(j);
                        continue;
                    }

                    if (activeTweens[j].animationType == list[i].animationType
                        && activeTweens[j].targetType == list[i].targetType)
                    {
                        // Only a tween that is still playing is killed; a finished or
                        // never-created tween is just dropped from the record.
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
        /// Each override runs the base state handler before starting that state's tweens.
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
