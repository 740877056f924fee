/*
 * Runs in edit mode as well as play mode. It holds a serialized, inspector-hidden array of
 * ManagedPrefab entries and gives read access to it. The accessors treat a null array as empty and
 * return null for out-of-range requests instead of throwing. ValidateAnchorTags forces this
 * object's tag to the parent tag. ApplyLayout copies this object's anchors, size and pivot onto a
 * managed RectTransform.
 */
using ZENVORIA.Collections;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech
{
    [ExecuteInEditMode]
    public class NestedPrefabAnchor : MonoBehaviour
    {
        public const string NESTED_PREFAB_TAG = "NestedPrefab";
        public const string NESTED_PREFAB_PARENT_TAG = "NestedPrefabParent";

        [SerializeField]
        [HideInInspector]
        private ManagedPrefab[] managedPrefabs;

        public int ManagedPrefabCount
        {
            get
            {
                return managedPrefabs != null ? managedPrefabs.Length : 0;
            }
        }

        /// <summary>
        /// Any negative index, any index past the end, and any index while the array is null all
        /// return null.
        /// </summary>
        public ManagedPrefab GetAtIndex(int index)
        {
            if (index < 0 || index >= ManagedPrefabCount)
            {
                return null;
            }

            return managedPrefabs[index];
        }

        public ManagedPrefab First
        {
            get
            {
                if (ManagedPrefabCount <= 0)
                {
                    return null;
                }

                return managedPrefabs[0];
            }
        }

        public IEnumerable<ManagedPrefab> ManagedPrefabs
        {
            get
            {
                // The fallback is a new empty array, so callers can enumerate without a null
                // check.
                return managedPrefabs ?? (new ManagedPrefab[0]);
            }
        }

        public bool WasRefreshed { get; set; }

        private bool started = false;

        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
            started = true;
        }

        /// <summary>
        /// Has to be started as a coroutine. Yielding null puts ApplyLayout on a later frame rather
        /// than the current one.
        /// </summary>
        private IEnumerator RefreshLayoutDelayed(RectTransform managedRectTransform)
        {
            yield return null;
            ApplyLayout(managedRectTransform);
        }

        public void ValidateAnchorTags()
        {
            if (!gameObject.CompareTag(NESTED_PREFAB_PARENT_TAG))
            {
                gameObject.tag = NESTED_PREFAB_PARENT_TAG;
            }
        }

        /// <summary>
        /// Layout is copied only when an enabled LayoutElement sits on this object; otherwise the
        /// managed transform stays as it is. This object must then have a RectTransform.
        /// </summary>
        public void ApplyLayout(RectTransform managedRectTransform)
        {
            LayoutElement layoutElement = GetComponent<LayoutElement>();
            if (layoutElement != null && layoutElement.enabled)
            {
                RectTransform rectTransform = GetComponent<RectTransform>();
                managedRectTransform.anchorMin = rectTransform.anchorMin;
                managedRectTransform.anchorMax = rectTransform.anchorMax;
                managedRectTransform.sizeDelta = rectTransform.sizeDelta;
                managedRectTransform.pivot = rectTransform.pivot;
            }
        }
    }
}
