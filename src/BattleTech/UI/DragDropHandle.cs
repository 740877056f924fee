/*
 * Holds a drag payload of reference type TData with the dragged handle object and its view object.
 * Assigning either object caches its RectTransform, so later code reads the transform without
 * another component lookup.
 */
using UnityEngine;

namespace BattleTech.UI {
    public class DragDropHandle<TData> where TData : class {
        private GameObject _handle;
        private GameObject _handleView;

        public TData Data { get; set; }

        public GameObject Handle {
            get => _handle;
            set {
                _handle = value;
                if (value != null) {
                    // ReSharper disable once Unity.InefficientPropertyAccess
                    HandleTransform = value.GetComponent<RectTransform>();
                }
            }
        }

        public GameObject HandleView {
            get => _handleView;
            set {
                _handleView = value;
                if (value != null) {
                    // ReSharper disable once Unity.InefficientPropertyAccess
                    HandleViewTransform = value.GetComponent<RectTransform>();
                }
            }
        }

        /// <summary>
        /// Null until Handle gets a non-null object, and null if that object has no RectTransform.
        /// </summary>
        public RectTransform HandleTransform { get; private set; }
        public RectTransform HandleViewTransform { get; private set; }
    }
}
