/*
 * A button that plays DOTween animations for each of its states and, when pressed, puts every
 * button and toggle under a master object into the Unavailable state. Awake collects the
 * DOTweenAnimation components from the listed objects and sorts the ones flagged for this button
 * into one list per ButtonState. Each state-enter override calls the base handler and then
 * StartTweens with the matching list. StartTweens first stops any active tween of the same
 * animation and target type as the new ones, then creates and plays each tween and records it in
 * activeTweens, so two tweens of one kind from different states never run together.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BattleTech.UI
{
    public class UnavailAllOnPress : ZENVORIAButton, IDOTweenButton
    {
        
        [SerializeField]
        List<GameObject> tweenObjects = new List<GameObject>();

        public GameObject buttonMaster;
        
        /// <summary>
        /// The six state lists are filled once in Awake and handed out through the properties
        /// below. Callers receive the lists themselves, so changes they make affect what later
        /// plays.
        /// </summary>
        List<DG.Tweening.DOTweenAnimation> onEnabledTweens = new List<DG.Tweening.DOTweenAnimation>();
        List<DG.Tweening.DOTweenAnimation> onSelectedTweens = new List<DG.Tweening.DOTweenAnimation>();
        List<DG.Tweening.DOTweenAnimation> onHighlightedTweens = new List<DG.Tweening.DOTweenAnimation>();
        List<DG.Tweening.DOTweenAnimation> onPressedTweens = new List<DG.Tweening.DOTweenAnimation>();
        List<DG.Tweening.DOTweenAnimation> onUnavailableTweens = new List<DG.Tweening.DOTweenAnimation>();
        List<DG.Tweening.DOTweenAnimation> onDisabledTweens = new List<DG.Tweening.DOTweenAnimation>();

        /// <summary>
        /// Holds tweens that were started and not yet stopped. Entries are matched by animation and
        /// target type, not by the state that started them.
        /// </summary>
        List<DG.Tweening.DOTweenAnimation> activeTweens = new List<DG.Tweening.DOTweenAnimation>();

        public List<DG.Tweening.DOTweenAnimation> OnEnabledTweens
        {
            get { return onEnabledTweens; }
        }

        public List<DG.Tweening.DOTweenAnimation> OnSelectedTweens
        {
            get { return onSelectedTweens; }
        }

        public List<DG.Tweening.DOTweenAnimation> OnHighlightedTweens
        {
            get { return onHighlightedTweens; }
        }

        public List<DG.Tweening.DOTweenAnimation> OnPressedTweens
        {
            get { return onPressedTweens; }
        }

        public List<DG.Tweening.DOTweenAnimation> OnUnavailableTweens
        {
            get { return onUnavailableTweens; }
        }

        public List<DG.Tweening.DOTweenAnimation> OnDisabledTweens
        {
            get { return onDisabledTweens; }
        }

        protected override void Awake()
        {
            base.Awake();
            // Gathers the tweens from the listed objects and skips null entries. Tweens not
            // flagged isZENVORIAButton are ignored.
            List<DG.Tweening.DOTweenAnimation> allTweens = new List<DG.Tweening.DOTweenAnimation>();
            for (int ii = 0; ii < tweenObjects.Count; ii++)
            {
                if (tweenObjects[ii] != null)
                {
                    allTweens.AddRange(tweenObjects[ii].GetComponents<DG.Tweening.DOTweenAnimation>());
                }
            }
            for (int ii = 0; ii < allTweens.Count; ii++)
            {
                if (allTweens[ii].isZENVORIAButton)
                {
                    // The tween's buttonState decides which list it joins; a state value with no
                    // case here is not stored anywhere.
                    switch (allTweens[ii].buttonState)
                    {
                        case ButtonState.Disabled:
                            {
                                onDisabledTweens.Add(allTweens[ii]);
                                break;
                            }
                        case ButtonState.Enabled:
                            {
                                onEnabledTweens.Add(allTweens[ii]);
                                break;
                            }
                        case ButtonState.Highlighted:
                            {
                                onHighlightedTweens.Add(allTweens[ii]);
                                break;
                            }
                        case ButtonState.Pressed:
                            {
                                onPressedTweens.Add(allTweens[ii]);
                                break;
                            }
                        case ButtonState.Selected:
                            {
                                onSelectedTweens.Add(allTweens[ii]);
                                break;
                            }
                        case ButtonState.Unavailable:
                            {
                                onUnavailableTweens.Add(allTweens[ii]);
                                break;
                            }
                    }
                }
            }
        }

        public void StartTweens(List<DG.Tweening.DOTweenAnimation> list)
        {
            // Stopping first clears tweens of the same kind left running from a previous state.
            // For example, a pressed scale tween replaces a highlighted scale tween instead of
            // both running at once.
            StopTweens(list);
            for (int ii = 0; ii < list.Count; ii++)
            {
                // A fresh tween is created on every state entry before it is played.
                list[ii].CreateTween();
                list[ii].tween.Play();
                activeTweens.Add(list[ii]);
            }
        }

        public void StopTweens(List<DG.Tweening.DOTweenAnimation> list)
        {
            for(int ii=0; ii < list.Count; ii++)
            {
                // Walking backward lets RemoveAt run without skipping entries, and null entries
                // are pruned along the way. Example: with active [A, B] and a list holding one
                // tween of A's kind, A is killed and removed while B stays.
                for (int jj = activeTweens.Count - 1; jj >= 0; jj--)
                {
                    if (activeTweens[jj] == null)
                    {
                        activeTweens.RemoveAt(jj);
                    }
                    else if(activeTweens[jj].animationType == list[ii].animationType && activeTweens[jj].targetType == list[ii].targetType)
                    {
                        if (activeTweens[jj].tween != null && activeTweens[jj].tween.IsPlaying())
                        {
                            // Kill(false) stops the tween without jumping to its end value. Tweens
                            // that are not playing are simply removed from the list.
                            activeTweens[jj].tween.Kill(false);
                        }
                        activeTweens.RemoveAt(jj);
                    }
                }
            }
        }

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
            
            // Passing true includes inactive children, so hidden buttons and toggles under
            // buttonMaster are also set to Unavailable.
            var btns = buttonMaster.GetComponentsInChildren<HBSDOTweenButton>(true);
            foreach (var btn in btns)
            {
                if (btn == null) continue;
                btn.SetState(ButtonState.Unavailable, false);
            }

            var toggles = buttonMaster.GetComponentsInChildren<HBSDOTweenToggle>(true);
            foreach (var toggle in toggles)
            {
                if (toggle == null) continue;
                toggle.SetState(ButtonState.Unavailable, false);
            }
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
