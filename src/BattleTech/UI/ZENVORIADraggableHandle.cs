/*
 * Base class for UI elements that are dragged as a floating handle carrying a TData value.
 * OnBeginDrag asks the subclass for the data and builds a handle sized from the prefab, with a
 * prefab copy inside it. OnDrag moves the handle to the pointer. OnEndDrag looks for a zone that
 * accepts the drop, hands it the data, calls the success or failure hook and destroys the handle.
 * _handle is the state shared by these three callbacks; while it is null, OnDrag and OnEndDrag do
 * nothing. The class is also a drop zone itself, with an untyped ReceiveDropHandle that casts to
 * TData.
 */
namespace BattleTech.UI
{
    using ZENVORIA.Logging;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    public abstract class ZENVORIADraggableHandle<TData> : UIBehaviour, IBeginDragHandler, IEventSystemHandler, IDragHandler, IEndDragHandler, IDragDropZone where TData: class
    {
        private static readonly ILog Logger = ZENVORIA.Logging.Logger.GetLogger("ZENVORIADraggableHandleBase");

        [SerializeField]
        private UnityEngine.GameObject _handlePrefab;
        /// <summary>
        /// Non-null only between a successful OnBeginDrag and the DestroyHandle call at the end of
        /// OnEndDrag.
        /// </summary>
        private DragDropHandle<TData> _handle;

        protected ZENVORIADraggableHandle()
        {
        }

        protected virtual void DestroyHandle()
        {
            if (this._handle != null)
            {
                if (this._handle.Handle != null)
                {
                    // DestroyImmediate removes the object at once rather than at the end of the
                    // frame.
                    UnityEngine.Object.DestroyImmediate(this._handle.Handle);
                }
                this._handle = null;
            }
        }

        protected virtual UnityEngine.Transform GetRootHandleTransform()
        {
            // Without a UIManager or PopupRoot, the code walks up from this object's parent to the
            // first transform that has a Canvas. A Canvas ancestor is needed, because the walk has
            // no stop at the top of the hierarchy.
            if ((UIManager.Instance == null) || (UIManager.Instance.PopupRoot == null))
            {
                Func<Transform, Transform> recurseFunction = null;
                recurseFunction = delegate (Transform parent) {
                    if (parent.GetComponent<Canvas>() == null)
                    {
                        return recurseFunction.Invoke(parent.parent);
                    }
                    return parent;
                };
                return recurseFunction.Invoke(base.transform.parent);
            }
            return UIManager.Instance.PopupRoot.transform;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            // Without a prefab no handle is made, so the following OnDrag and OnEndDrag calls
            // return early.
            if (this.HandlePrefab == null)
            {
                return;
            }
            this._handle = this.CreateHandle(this.GetDataOnBeginDrag());
            this._handle.HandleView = UnityEngine.Object.Instantiate<GameObject>(this.HandlePrefab, this._handle.HandleTransform);
            // The handle was reparented keeping its world position, which can change its local
            // scale, so both scales are reset to one after the copy is added.
            this._handle.HandleTransform.localScale = Vector3.one;
            this._handle.HandleViewTransform.localScale = Vector3.one;
            this.OnHandleCreated(this._handle);
        }

        protected virtual DragDropHandle<TData> CreateHandle(TData data)
        {
            GameObject gameObject = new GameObject("Drag Handle", new System.Type[] { typeof(RectTransform), typeof(LayoutElement), typeof(VerticalLayoutGroup) });
            LayoutElement component = gameObject.GetComponent<LayoutElement>();
            RectTransform transform = gameObject.GetComponent<RectTransform>();
            // Each axis takes the larger of the prefab's layout value and its rect size. Example:
            // a rect 200 wide with a layout minimum of 150 gives a minimum width of 200.
            Rect minSize = new Rect(0f, 0f, Mathf.Max(LayoutUtility.GetMinWidth(this.HandlePrefabTransform), this.HandlePrefabTransform.rect.width), Mathf.Max(LayoutUtility.GetMinHeight(this.HandlePrefabTransform), this.HandlePrefabTransform.rect.height));
            Rect preferredSize = new Rect(0f, 0f, Mathf.Max(LayoutUtility.GetPreferredWidth(this.HandlePrefabTransform), this.HandlePrefabTransform.rect.width), Mathf.Max(LayoutUtility.GetPreferredHeight(this.HandlePrefabTransform), this.HandlePrefabTransform.rect.height));
            component.minWidth = minSize.width;
            component.minHeight = minSize.height;
            component.preferredWidth = preferredSize.width;
            component.preferredHeight = preferredSize.height;
            // The handle starts at the larger of the minimum and preferred size on each axis.
            transform.sizeDelta = new Vector2(Mathf.Max(minSize.width, preferredSize.width), Mathf.Max(minSize.height, preferredSize.height));
            gameObject.transform.SetParent(this.GetRootHandleTransform(), true);
            return new DragDropHandle<TData> { 
                Data = data,
                Handle = gameObject
            };
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (this._handle == null)
            {
                return;
            }
            // The pointer position is assigned directly as the handle's world position.
            this._handle.HandleTransform.position = eventData.position;
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (this._handle == null)
            {
                return;
            }
            List<RaycastResult> raycastResults = new List<RaycastResult>();
            List<IDragDropZone> zones = new List<IDragDropZone>();
            IDragDropZone zone = null;
            // The first pass tests only the pointer position; zones keep the raycast's order, and
            // the first one whose ValidDropZone is true wins.
            EventSystem.current.RaycastAll(eventData, raycastResults);
            zones.AddRange(from d in from raycast in raycastResults select raycast.gameObject.GetComponent<IDragDropZone>() where d != null select d);
            zone = zones.FirstOrDefault<IDragDropZone>(d => d.ValidDropZone());
            // Fallback pass: each of the handle's four world corners is raycast as a screen point,
            // so a handle that only partly overlaps a zone can still land there.
            if (zone == null)
            {
                zones.Clear();
                Vector3[] worldCorners = new Vector3[4];
                this._handle.HandleTransform.GetWorldCorners(worldCorners);
                Vector3[] corners = worldCorners;
                for (int i = 0; i < corners.Length; i++)
                {
                    Vector3 corner = corners[i];
                    raycastResults.Clear();
                    PointerEventData cornerEventData = new PointerEventData(EventSystem.current) {
                        position = corner
                    };
                    EventSystem.current.RaycastAll(cornerEventData, raycastResults);
                    zones.AddRange((from raycast in raycastResults where raycast.gameObject.GetComponent<IDragDropZone>() != null select raycast).Select<RaycastResult, IDragDropZone>(raycast => raycast.gameObject.GetComponent<IDragDropZone>()));
                }
                // Distinct drops a zone that several corners hit, so it is checked once.
                zones = zones.Distinct<IDragDropZone>().ToList<IDragDropZone>();
                zone = zones.FirstOrDefault<IDragDropZone>(d => d.ValidDropZone());
            }
            // Exactly one of the two hooks runs, and the handle is destroyed either way.
            if (zone == null)
            {
                this.OnDropFailed();
            }
            else
            {
                zone.ReceiveDropHandle(this._handle.Data);
                this.OnDropSucceeded();
            }
            this.DestroyHandle();
        }

        public void ReceiveDropHandle(object data)
        {
            // The as-cast gives null for data of another type and for null data. A null argument
            // then reaches data.GetType() in the error branch and throws NullReferenceException.
            TData local = data as TData;
            if (local == null)
            {
                Logger.LogError($"Unable to data data of type {data.GetType()} to TData ({typeof(TData)}) bindings on end drag event.");
            }
            else
            {
                this.ReceiveDropHandle(local);
            }
        }

        protected virtual void OnDropFailed()
        {
        }

        protected virtual void OnDropSucceeded()
        {
        }

        protected virtual void OnHandleCreated(DragDropHandle<TData> handle)
        {
        }

        public abstract TData GetDataOnBeginDrag();
        public abstract void ReceiveDropHandle(TData data);
        public abstract bool ValidDropZone();

        protected UnityEngine.GameObject HandlePrefab =>
            this._handlePrefab;

        /// <summary>
        /// Fetched on every access; CreateHandle needs the prefab to have a RectTransform.
        /// </summary>
        protected RectTransform HandlePrefabTransform =>
            this.HandlePrefab.GetComponent<RectTransform>();
    }
}
