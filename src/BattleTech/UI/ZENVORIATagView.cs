/*
 * Shows a set of tags as a grid of text labels, looking up each tag's display data through a
 * fetcher taken from the game context. Labels are pooled: Clear hides the active ones and moves
 * them to a cache, and AddTagItem reuses cached labels before instantiating new ones from the
 * prefab. After filling, labels are sorted by display name, reordered in the hierarchy to match,
 * and a layout rebuild is queued for the end of the frame.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using ZENVORIA;
using BattleTech.UI.TMProWrapper;
using ZENVORIA.Collections;
using UnityEngine;
using UnityEngine.UI;
using ZENVORIA.Logging;
using ZENVORIA.Util;

namespace BattleTech.UI
{
    public class ZENVORIATagView : MonoBehaviour
    {
        [SerializeField]
        private GameObject tagPrefab;

        [SerializeField]
        private int columns = 1;

        [SerializeField]
        private int cellHeight = 32;

        [SerializeField]
        private LayoutGroup layoutGroup;

        [SerializeField]
        private RectTransform gridTransform;

        /// <summary>
        /// Hidden labels waiting for reuse; activeTextItems holds those shown. Once created, a
        /// label sits in exactly one of the two lists.
        /// </summary>
        private List<ZENVORIATagViewItem> cachedTextItems = new List<ZENVORIATagViewItem>();

        private List<ZENVORIATagViewItem> activeTextItems = new List<ZENVORIATagViewItem>();

        /// <summary>
        /// A zero or negative numCols falls back to one column. Without a TagDataStructFetcher in
        /// the context the view is left empty after clearing.
        /// </summary>
        public void Initialize(TagSet tagSet, GameContext context, bool showMissingTags, int numCols = 0)
        {
            SetColumns(numCols);
            Clear();

            TagDataStructFetcher fetcher = context.GetObject(GameContextObjectTagEnum.TagDataStructFetcher) as TagDataStructFetcher;
            if (fetcher == null)
            {
                return;
            }

            foreach (string tag in tagSet)
            {
                // Tags with no data, or marked not visible, are skipped; showMissingTags is passed
                // on to the fetcher.
                TagDataStruct tagData = fetcher.GetItem(tag, showMissingTags);
                if (tagData != null && tagData.IsVisible)
                {
                    AddTag(tagData.ToToolTipString(), tagData.FriendlyName);
                }
            }

            activeTextItems.Sort(SortBy_FriendlyName);
            foreach (ZENVORIATagViewItem item in activeTextItems)
            {
                // Layout groups place children in sibling order, so moving each sorted label last
                // puts them in alphabetical order.
                item.text.gameObject.transform.SetAsLastSibling();
            }

            // Coroutines cannot start on an inactive object, so the rebuild is queued only when
            // the view is active in the hierarchy.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(DelayedLayout());
            }
        }

        public void SetColumns(int numCols)
        {
            if (numCols <= 0)
            {
                columns = 1;
            }
            else
            {
                columns = numCols;
            }

            // Only an exact GridLayoutGroup is resized; cell width splits the grid's width evenly,
            // e.g. a 300-wide grid with 3 columns gives 100 by 32 cells at the default height.
            if (layoutGroup.GetType() == typeof(GridLayoutGroup))
            {
                ((GridLayoutGroup)layoutGroup).cellSize = new Vector2(gridTransform.sizeDelta.x / columns, cellHeight);
            }
        }

        private void AddTag(Localize.Text text, string displayText)
        {
            ZENVORIATagViewItem item = AddTagItem();
            item.DisplayText = displayText;
            item.text.SetText(text);
            item.text.ProcessChangedText(true);
        }

        private ZENVORIATagViewItem AddTagItem()
        {
            ZENVORIATagViewItem item;
            if (cachedTextItems.Count == 0)
            {
                item = new ZENVORIATagViewItem();
                GameObject tagObject = Instantiate(tagPrefab);
                item.text = tagObject.GetComponent<LocalizableText>();
                tagObject.transform.SetParent(gridTransform);
                // Scale and rotation are reset after parenting so the new label matches the grid
                // whatever the prefab's world transform.
                tagObject.transform.localScale = Vector3.one;
                tagObject.transform.rotation = Quaternion.identity;
            }
            else
            {
                item = cachedTextItems[0];
                cachedTextItems.Remove(item);
            }

            activeTextItems.Add(item);
            item.text.gameObject.SetActive(true);
            return item;
        }

        public void Clear()
        {
            foreach (ZENVORIATagViewItem item in activeTextItems)
            {
                // Text is blanked as well as hidden so a reused label shows nothing stale before
                // it is filled again.
                item.text.SetText("");
                item.text.gameObject.SetActive(false);
            }

            if (activeTextItems.Count > 0)
            {
                cachedTextItems.AddRange(activeTextItems);
            }
            activeTextItems.Clear();
        }

        private IEnumerator DelayedLayout()
        {
            yield return new WaitForEndOfFrame();
            LayoutRebuilder.MarkLayoutForRebuild(gridTransform);
        }

        private int SortBy_FriendlyName(ZENVORIATagViewItem a, ZENVORIATagViewItem b)
        {
            // Null items compare as equal; null or empty names sort as "", which comes first.
            // string.CompareTo compares by the current culture.
            int result = 0;
            if (a != null && b != null)
            {
                string nameA = a.DisplayText;
                string nameB = b.DisplayText;
                if (string.IsNullOrEmpty(nameA))
                {
                    nameA = "";
                }
                if (string.IsNullOrEmpty(nameB))
                {
                    nameB = "";
                }
                result = nameA.CompareTo(nameB);
            }
            return result;
        }

        public class ZENVORIATagViewItem
        {
            public LocalizableText text;

            public string DisplayText;
        }
    }
}
