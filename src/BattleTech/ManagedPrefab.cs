/*
 * Serializable record of one prefab instance placed under a parent: its asset GUID, the live
 * instance, its sibling index, a visibility flag and its local transform values. ValidateData
 * reads the instance's current transform back into these fields and reports whether anything had
 * drifted.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech
{
    [Serializable]
    public class ManagedPrefab
    {
        public GameObject instantiatedObject;
        public int siblingDepth;
        public bool isVisible = true;
        public string assetGUID = "";

        public Vector3 localPosition = Vector3.zero;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;
        public Vector2 anchoredPosition = Vector2.zero;

        public ManagedPrefab(string assetGUID)
        {
            this.assetGUID = assetGUID;
        }

        public ManagedPrefab()
        {
        }

        /// <summary>
        /// isVisible is not copied, so the new entry always starts visible. instantiatedObject is
        /// shared with the source entry, not duplicated.
        /// </summary>
        public ManagedPrefab(ManagedPrefab copy)
        {
            assetGUID = copy.assetGUID;
            instantiatedObject = copy.instantiatedObject;
            siblingDepth = copy.siblingDepth;
            localPosition = copy.localPosition;
            localRotation = copy.localRotation;
            localScale = copy.localScale;
            anchoredPosition = copy.anchoredPosition;
        }

        /// <summary>
        /// Returns true only when every stored value already matched the live object. Mismatched
        /// values are overwritten even while false is returned, so an immediate second call returns
        /// true unless the object moved. With no instance there is nothing to compare, and the
        /// result is true.
        /// </summary>
        public bool ValidateData()
        {
            if (instantiatedObject == null)
            {
                return true;
            }

            bool validated = true;

            Transform transform = instantiatedObject.transform;
            RectTransform rectTransform = instantiatedObject.GetComponent<RectTransform>();

            int actualSiblingDepth = transform.GetSiblingIndex();
            if (siblingDepth != actualSiblingDepth)
            {
                validated = false;
                siblingDepth = actualSiblingDepth;
            }

            // An object with a RectTransform is tracked by anchoredPosition, and localPosition is
            // forced to zero for it. A plain transform is tracked by localPosition, and
            // anchoredPosition is left untouched.
            if (rectTransform == null)
            {
                if (localPosition != transform.localPosition)
                {
                    validated = false;
                    localPosition = transform.localPosition;
                }
            }
            else
            {
                if (localPosition != Vector3.zero)
                {
                    validated = false;
                    localPosition = Vector3.zero;
                }

                if (anchoredPosition != rectTransform.anchoredPosition)
                {
                    validated = false;
                    anchoredPosition = rectTransform.anchoredPosition;
                }
            }

            if (localScale != transform.localScale)
            {
                validated = false;
                localScale = transform.localScale;
            }

            if (localRotation != transform.localRotation)
            {
                validated = false;
                localRotation = transform.localRotation;
            }

            return validated;
        }
    }
}
