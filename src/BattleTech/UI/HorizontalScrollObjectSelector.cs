/*
 * A generic horizontal selector whose options are values of type T, each shown by a cloned
 * prototype placed under the base class's content scroller. AddOptions builds one clone per value
 * and lets a subclass fill it through OnOptionAdded. It also records a lookup from value to clone,
 * stores the clone order, and selects the first clone. The stored clone array replaces the base
 * enumeration, so counts and indices in the base class cover only the clones from the latest
 * AddOptions.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace BattleTech.UI
{
    public class HorizontalScrollObjectSelector<T> : HorizontalScrollSelector 
    {
        /// <summary>
        /// Path of the child inside each clone that is passed to OnOptionAdded; an empty string
        /// means the clone itself.
        /// </summary>
        public string optionContentPath = "Panel";
        public GameObject optionPrototype;

        private Dictionary<T, GameObject> _optionsLookup;
        private Dictionary<T, GameObject> optionsLookup
        {
            get
            {
                if (_optionsLookup == null)
                {
                    _optionsLookup = new Dictionary<T, GameObject>();
                }
                return _optionsLookup;
            }
        }

        private Transform[] contentArray;

        protected override float GetContentOffset()
        {
            // Added to each option's negative offset in the base GetOptionX, which shifts every
            // position by half the content width.
            return totalWidth / 2;
        }

        private void DebugCorners(RectTransform rt, string name)
        {
            Vector3[] worldCorners = new Vector3[4];
            rt.GetWorldCorners(worldCorners);

            // Logs the x values of the bottom-left and top-right world corners.
            Debug.Log(name + ": left = " + worldCorners[0].x + ", right=" + worldCorners[2].x);
        }
        public void AddOptions(T[] options)
        {
            int numOptions = 0;
            // Each call rebuilds the lookup, and a value that appears twice makes Dictionary.Add
            // throw.
            optionsLookup.Clear();
            GameObject firstOption = null;
            List<Transform> contentTransforms = new List<Transform>();
            foreach (T option in options)
            {
                GameObject optionContainerObj = GameObject.Instantiate(optionPrototype);
                optionContainerObj.transform.SetParent(contentScroller.transform);
                // SetParent keeps the world position by default, so the scale is reset to one
                // after parenting.
                optionContainerObj.transform.localScale = Vector3.one;
                Transform optionObjTransform = (optionContentPath != "") ? (optionContainerObj.transform.Find(optionContentPath)) : optionContainerObj.transform;

                // for derived classes to set content
                OnOptionAdded(optionObjTransform, option);

                numOptions++;
                optionsLookup.Add(option, optionContainerObj);
                contentTransforms.Add(optionContainerObj.transform);
                if (firstOption == null)
                {
                    firstOption = optionContainerObj;
                }
            }
            _optionCount = numOptions;
            contentArray = contentTransforms.ToArray();
            // An empty array leaves firstOption null, and the base lookup then matches nothing.
            SelectOption(firstOption);
        }

        protected virtual void OnOptionAdded(Transform t, T option)
        {
        }

        public void SelectOption(T option)
        {
            // A null value picks a random option instead.
            if (option == null)
            {
                SelectRandomOption();
                return;
            }
            if (optionsLookup.ContainsKey(option))
            {
                base.SelectOption(optionsLookup[option]);
            }
            else
            {
                Debug.LogWarning("Could not find " + option + " in list of options");
            }
        }

        private void SelectRandomOption()
        {
            // The integer form of Range excludes its upper bound, so results run from 0 through
            // Count. A result equal to Count wraps to 0 in the base SelectOption(int).
            base.SelectOption(UnityEngine.Random.Range(0, optionsLookup.Count + 1));
        }

        protected override IEnumerator GetContentEnumerator()
        {
            // Base counting and index lookups walk this array, not the scroller's children.
            return contentArray.GetEnumerator();
        }
    }
}
