/*
 * Base class for horizontal pickers that cycle through options with wrap-around. When scrollText
 * is on, it tweens a scroll view's content so the chosen option slides into place. It finds its
 * content transform and GridLayoutGroup by a fixed path under contentRoot, and derives each
 * option's x position from the grid's cell width and spacing. Subclasses change what counts as an
 * option by overriding GetContentEnumerator or GetOptionCount, and shift positions through
 * GetContentOffset. Every selection path ends in SelectOption(int), which stores the index and
 * fires onValueChanged before any tween starts.
 */
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using BattleTech.UI.TMProWrapper;
using System;

namespace BattleTech.UI
{
    public abstract class HorizontalScrollSelector : MonoBehaviour
    {
        /// <summary>
        /// set by derived classes - when true we will tween our contentscroller rect to the appropriate option centered
        /// </summary>
        protected bool scrollText = true;
        protected int _optionCount = -1;

        public UnityEngine.GameObject headerText;

        /// <summary>
        /// Invoked on every accepted selection, including a reselection of the current index.
        /// </summary>
        public UnityEngine.Events.UnityAction onValueChanged;

        /// <summary>
        /// rect transform containing the header and the scroll areea we scroll through
        /// </summary>
        public UnityEngine.RectTransform contentRoot;

        private UnityEngine.UI.GridLayoutGroup _glp;
        private UnityEngine.UI.GridLayoutGroup glp
        {
            get
            {
                if( ! _glp)
                {
                    // Taken from the content transform; its cell size and spacing set the distance
                    // between options.
                    _glp = contentScroller.GetComponent<UnityEngine.UI.GridLayoutGroup>();
                }
                return _glp;
            }
        }

        protected float totalWidth
        {
            get
            {
                // Layout is recalculated when no preferred width is known yet or when the option
                // count differs from cachedOptionCount.
                if (glp.preferredWidth == 0 || GetOptionCount() != cachedOptionCount)
                    glp.CalculateLayoutInputHorizontal();
                // Half an option width is subtracted from the grid's preferred width.
                return glp.preferredWidth - (OptionWidth / 2);
            }
        }

        protected float OptionWidth
        {
            get
            {
                // Distance between neighbouring option centres; for example, a cell width of 100
                // and spacing of 20 give 120.
                return glp.cellSize.x + glp.spacing.x;
            }
        }
        protected virtual float GetContentOffset()
        {
            return 0;
        }

        private int cachedOptionCount;
        protected int selectedOptionIdx;

        /// <summary>
        /// Setting this goes through the virtual Select, so subclass overrides run.
        /// </summary>
        public int selectionIdx
        {
            get
            {
                return selectedOptionIdx;
            }
            set
            {
                Select(value);
            }
        }

        private LocalizableText _headerTextUI;
        public LocalizableText headerTextUI
        {
            get
            {
                if (!_headerTextUI)
                {
                    _headerTextUI = headerText.GetComponent<LocalizableText>();
                }
                return _headerTextUI;
            }
        }

        public virtual void SetTitle(string name)
        {
            headerTextUI.SetText(name);
        }

        public virtual string GetTitle()
        {
            return headerTextUI.text;
        }

        private UnityEngine.RectTransform _contentScroller;
        public UnityEngine.RectTransform contentScroller
        {
            get
            {
                if( ! _contentScroller)
                {
                    // Fixed path under contentRoot, so the lookup depends on that prefab
                    // hierarchy.
                    _contentScroller = contentRoot.Find("Scroll View/Viewport/Content").GetComponent<UnityEngine.RectTransform>();
                }
                return _contentScroller;
            }
        }

        private UnityEngine.RectTransform _scrollView;
        public UnityEngine.RectTransform scrollView
        {
            get
            {
                if (!_scrollView)
                {
                    _scrollView = contentRoot.Find("Scroll View").GetComponent<UnityEngine.RectTransform>();
                }
                return _scrollView;
            }
        }
        public float tweenDuration = .5f;
        /// <summary>
        /// reset the current selection to the central option
        /// </summary>
        public virtual void Reset()
        {
            // The middle is found by integer division: 5 options give index 2, and 4 options also
            // give 2.
            SelectOption(GetOptionCount() / 2);
        }
        /// <summary>
        /// select the next option (wraps around if we reach the number of options)
        /// </summary>
        public void SelectNext()
        {
            SelectOption(selectedOptionIdx + 1);
        }
        /// <summary>
        /// select the previous option (wraps around if we go negative)
        /// </summary>
        public void SelectPrev()
        {
            SelectOption(selectedOptionIdx - 1);
        }

        /// <summary>
        /// tween to the given option, wrapping around if we are outside the number of options
        /// </summary>
        /// <param name="idx"></param>
        public void SelectOption(int idx)
        {
            // Wrap-around: -1 becomes the last index, and anything at or past the count becomes 0.
            // With no options, -1 stays -1, the range check fails and nothing happens.
            if (idx < 0)
            {
                idx = GetOptionCount() - 1;
            } else if ( idx >= GetOptionCount())
            {
                idx = 0;
            }

            if ( idx >=0 && idx < GetOptionCount())
            {
                selectedOptionIdx = idx;
                // Listeners run before the tween starts, so they see the new index while the
                // content is still moving.
                if (onValueChanged != null)
                    onValueChanged();
                if (scrollText)
                {
                    // Tweens only the x of anchoredPosition and rereads y on each step, so the
                    // vertical position is kept.
                    DOTween.To(() => contentScroller.anchoredPosition.x, x => contentScroller.anchoredPosition = new Vector2(x, contentScroller.anchoredPosition.y), GetOptionX(idx), tweenDuration);
                }
            }
        }

        private float GetOptionX(int optionIdx)
        {
            // Example: with an OptionWidth of 120 and no offset, index 2 sits at -240, moving the
            // content left so later options come into view.
            return optionIdx * OptionWidth * -1 + GetContentOffset();
        }

        public virtual void ClearOptions()
        {
            // Children are deactivated first so they vanish at once. Destroy is deferred to the
            // end of the frame, so childCount stays the same through the second loop.
            for (int i = 0; i < contentScroller.childCount; ++i)
            {
                contentScroller.GetChild(i).gameObject.SetActive(false);
            }
            for (int i = 0; i < contentScroller.childCount; ++i)
            {
                UnityEngine.Object.Destroy( contentScroller.GetChild(i).gameObject );
            }
        }

        protected virtual int GetOptionCount()
        {
            // Counts by walking the enumerator, so the cost grows with the number of options, and
            // it runs several times per selection.
            IEnumerator options = GetContentEnumerator();
            int i = 0;
            while (options.MoveNext())
            {
                i++;
            }
            return i;
        }

        public void SelectMiddle()
        {
            SelectOption(GetOptionCount() / 2);
        }

        protected virtual IEnumerator GetContentEnumerator()
        {
            return contentScroller.transform.GetEnumerator();
        }
        /// <summary>
        /// If no option matches, the selection is unchanged.
        /// </summary>
        public void SelectOption(GameObject optionObj)
        {
            int idx = 0;
            IEnumerator options = GetContentEnumerator();
            while (options.MoveNext())
            {
                if ((options.Current as Transform).gameObject == optionObj)
                {
                    // Goes through selectionIdx so that the virtual Select is used.
                    selectionIdx = idx;
                    return;
                }
                idx++;
            }
        }



        public virtual void Select(int optionIdx)
        {
            SelectOption(optionIdx);
        }
    }
}
