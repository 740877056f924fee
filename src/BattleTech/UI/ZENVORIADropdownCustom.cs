using System;
using DG.Tweening;
using DG.Tweening.Core;
using Localize;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


namespace BattleTech.UI
{
    /// <summary>
    /// The ZENVORIADropdown is a custom UI component that bundles together a scrollable list, button, and
    /// dropdown view to create a smoother animation process when you are showing all of the assets.
    /// </summary>
    [Serializable]
    public abstract class ZENVORIADropdownCustom<TView, TData> : ZENVORIAListViewCustom<TView, TData>, IHBSDropdown
        where TView : ZENVORIAListViewItem
        where TData : class
    {
        /// <summary>
        /// This is the clicky box that when clicked upon will trigger the Dropdown Template to fade in/out.
        /// There can be more than one.
        /// </summary>
        [Tooltip("This is the clicky box that when clicked upon will trigger the Dropdown Template to fade in/out. There can be more than one.")][SerializeField]
        private ZENVORIAButton[] _dropdownButtons = Array.Empty<ZENVORIAButton>();

        #region // DROPDOWN SETTINGS

        [Header("ZENVORIA Dropdown Settings")]

        /// <summary>
        /// How long it will take for the dropdown menu to fade in.
        /// </summary>   
        [SerializeField] [Tooltip("How long it will take for the dropdown menu to fade in.")]
        private float _fadeInDuration = 0.2f;

        /// <summary>
        /// How long it will take for the dropdown menu to fade out.
        /// </summary>   
        [SerializeField] [Tooltip("How long it will take for the dropdown menu to fade out.")]
        private float _fadeOutDuration = 0.2f;

        /// <summary>
        /// Should a hover frame/animated be auto-added to the list if one doesn't already exist
        /// </summary>
        [SerializeField] [Tooltip("Should a hover frame/animated be auto-added to the list if one doesn't already exist")]
        private bool _autoAddHoverAnimation = true;

        #endregion // DROPDOWN SETTINGS


        /// <summary>
        /// Minimum gap in seconds between a show and a hide, measured in Time.fixedTime. With 0.4,
        /// a hide requested 0.3 seconds after the list opened is ignored, and so is a show within
        /// 0.4 seconds of a hide.
        /// </summary>
        [SerializeField] private float _debounceIncrement = 0.4f;

        /// <summary>
        /// The canvas group for the dropdown container. This is the section that will fade in/out when the DropdownButton
        /// is clicked.
        /// </summary>
        [Header("ZENVORIA Dropdown Components")]
        [Tooltip("This is the canvas group for the dropdown container. This is the section that will fade in/out when the DropdownButton is clicked.")] [SerializeField] private CanvasGroup _dropdownTemplate;

        /// <summary>
        /// The selected item container is where a DefaultItem will instantiate to show the currently
        /// selected option in the dropdown. Suggest putting a content fitter or content alignment group
        /// on this container.
        /// </summary>
        [Tooltip("The selected item container is where a DefaultItem will instantiate to show the currently selected option in the dropdown. Suggest putting a content fitter or content alignment group on this container.")]
        [SerializeField]
        private RectTransform _selectedItemContainer;


        /// <summary>
        /// The RectTransform template for the dropdown menu.
        /// </summary>
        private RectTransform _dropdownTemplateTransform;

        public bool DropdownVisible { get; private set; }

        public bool IsReadOnly => _isReadOnly;

        private TView _selectedItem;

        private UIModule _parentUIModule;

        /// <summary>
        /// Internal use only.
        /// </summary>
        private bool _isReadOnly;


        /// <summary>
        /// Starts at 0, so ShowDropdown does nothing until Time.fixedTime first reaches the
        /// debounce value.
        /// </summary>
        private float _lastToggle;


        public override void Initialize()
        {
            base.Initialize();

            // The walk stops only at a UIModule, so this object or an ancestor must carry one.
            // Otherwise reaching the root dereferences a null parent.
            this._parentUIModule = this.FindUIModuleRoot(this.gameObject);

            if (this._dropdownButtons.Length != 0)
            {
                for (int index = 0; index < this._dropdownButtons.Length; index++)
                {
                    ZENVORIAButton zenvoriaButton = this._dropdownButtons[index];
                    zenvoriaButton.OnClicked.AddListener(new UnityAction(this.OnDropdownButtonClicked));
                    zenvoriaButton.SetState(ButtonState.Enabled, false);
                }
            }

            if (this._dropdownTemplate != null)
            {
                this._dropdownTemplateTransform = this._dropdownTemplate.GetComponent<RectTransform>();
                this.DropdownVisible = false;
                // The template stays active but is transparent and does not block raycasts, so the
                // hidden list cannot catch clicks.
                this._dropdownTemplate.alpha = 0f;
                this._dropdownTemplate.blocksRaycasts = false;
            }

            // Runs last so that a read-only dropdown puts its buttons in Unavailable, overriding
            // the Enabled state set above.
            this.SetReadOnly(this._isReadOnly);
        }
        

        public override void Clear()
        {
            // The selection and the list go before the base clears the views. HideDropdown still
            // obeys the debounce, so a list opened moments ago stays visible.
            ClearSelection();
            HideDropdown();
            base.Clear();
        }


        protected override void OnItemAdded(TView item, TData data)
        {
            base.OnItemAdded(item, data);
            this.AddHighlightFrame(item);
            item.SetState(ButtonState.Enabled, false);
        }

        /// <summary>
        ///     Automatically add highlight animation when hovered over item.
        /// </summary>
        private void AddHighlightFrame(TView item)
        {
            
            // If there are no assigned highlight objects.
            if (this._autoAddHoverAnimation && item.OnHighlightedTweens.Count == 0)
            {
                // Creat a highlight Frame GameObject
                GameObject tSubHolder = new GameObject("Highlight Frame", typeof(DOTweenAnimation), typeof(Image),
                    typeof(CanvasGroup));
                // Fetched before the second DOTweenAnimation is added below, so this handle and
                // tweenNormal refer to different components.
                DOTweenAnimation tweenHighlighted = tSubHolder.GetComponent<DOTweenAnimation>();
                Image highlightImage = tSubHolder.GetComponent<Image>();
                CanvasGroup highlightCanvasGroup = tSubHolder.GetComponent<CanvasGroup>();
                DOTweenAnimation tweenNormal = tSubHolder.AddComponent<DOTweenAnimation>();
                var tRect = tSubHolder.GetComponent<RectTransform>();

                // ON HIGHLIGHTED SETTINGS
                tweenHighlighted.animationType =
                    DOTweenAnimationType.Fade;
                // Hovering fades the frame to alpha 1 over 0.15 seconds, and the Enabled tween
                // below fades it back to 0 in the same time.
                tweenHighlighted.buttonState = ButtonState.Highlighted;
                tweenHighlighted.duration = 0.15f;
                tweenHighlighted.delay = 0;
                tweenHighlighted.easeType = Ease.OutQuad;
                tweenHighlighted.loops = 1;
                tweenHighlighted.isZENVORIAButton = true;
                tweenHighlighted.isFrom = false;
                tweenHighlighted.endValueFloat = 1;
                tweenHighlighted.target = highlightCanvasGroup;
                tweenHighlighted.targetType = HBSDOTweenTargetType.CanvasGroup;

                // Set the image state var for the hover frame
                highlightImage.color = ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UIColorRefs.goldHalf;

                // Set the canvas group for the hover frame
                highlightCanvasGroup.alpha = 0;
                // The frame covers the whole item, so it lets raycasts through to the item beneath
                // it.
                highlightCanvasGroup.blocksRaycasts = false;

                // ON NORMAL SETTINGS
                tweenNormal.animationType = DOTweenAnimationType.Fade;
                tweenNormal.duration = 0.15f;
                tweenNormal.buttonState = ButtonState.Enabled;
                tweenNormal.easeType = Ease.OutQuad;
                tweenNormal.isFrom = false;
                tweenNormal.endValueFloat = 0;
                tweenNormal.isZENVORIAButton = true;
                tweenNormal.target = highlightCanvasGroup;
                tweenNormal.targetType = HBSDOTweenTargetType.CanvasGroup;

                // Add Tweens to the list
                item.AddTween(tweenHighlighted);
                item.AddTween(tweenNormal);

                // Parent it to the dropdown list item
                tSubHolder.transform.SetParent(item.transform);

                // Set the transform settings
                tRect.anchoredPosition = Vector2.zero;
                // With anchors at the parent's corners and a zero sizeDelta, the frame exactly
                // fills the item.
                tRect.anchorMin = Vector2.zero;
                tRect.anchorMax = Vector2.one;
                tRect.sizeDelta = Vector2.zero;
            }
        }

        private UIModule FindUIModuleRoot(GameObject go)
        {
            UIModule component = go.GetComponent<UIModule>();
            return component == null ? this.FindUIModuleRoot(go.transform.parent.gameObject) : component;
        }

        public void OnDropdownButtonClicked()
        {
            ToggleDropdown();
        }

        protected void ToggleDropdown()
        {
            if (IsReadOnly) return;
            if (DropdownVisible) HideDropdown();
            else ShowDropdown();
        }


        public void SetReadOnly(bool isReadOnly)
        {
            if (DropdownVisible) this.HideDropdown();
            this._isReadOnly = isReadOnly;
            foreach (ZENVORIAButton dropdownButton in this._dropdownButtons)
                dropdownButton.SetState((isReadOnly ? ButtonState.Unavailable : ButtonState.Enabled), false);
        }


        public virtual void ShowDropdown()
        {
            if (DropdownVisible) return;
            if (_dropdownTemplate == null) return;
            if (Time.fixedTime - _lastToggle < _debounceIncrement) return;

            // Moves the template under the root module's representation, keeping its world
            // position. Making it the last sibling draws it over that module's other children.
            // HideDropdown does not move it back.
            UIModule uiModuleRoot = this._parentUIModule.GetRootModule();
            this._dropdownTemplateTransform.SetParent(uiModuleRoot.GetRepresentation().transform, true);
            this._dropdownTemplateTransform.SetAsLastSibling();
            this._dropdownTemplate.gameObject.SetActive(true);
            // The fade runs on its own while raycasts and DropdownVisible switch at once, so
            // options can be clicked while still fading in.
            this._dropdownTemplate.DOFade(1, this._fadeInDuration);
            this._dropdownTemplate.blocksRaycasts = true;
            this.DropdownVisible = true;
            _lastToggle = Time.fixedTime;
            // Returns every option to Enabled so that a highlight or press left over from the last
            // opening does not show.
            foreach (var item in Views) item.SetState(ButtonState.Enabled, false);
        }


        public virtual void HideDropdown()
        {
            if (!DropdownVisible) return;
            if (Time.fixedTime - _lastToggle < _debounceIncrement) return;

            // Raycasts go off before the fade starts, so options cannot be clicked while fading
            // out. The template object is not deactivated.
            this._dropdownTemplate.blocksRaycasts = false;
            this._dropdownTemplate.DOFade(0, this._fadeOutDuration);
            this.DropdownVisible = false;
            _lastToggle = Time.fixedTime;
            foreach (var item in Views) item.SetState(ButtonState.Enabled, false);
            ScrollToTop();
        }


        /// <summary>
        /// This method is triggered when the selection has changed. 
        /// </summary>
        /// <param name="item"></param>
        /// <param name="data"></param>
        protected override void OnSelectionChanged(TView item, TData data)
        {
            this.HideDropdown();
            if (data == null)
            {
                if (this._selectedItem == null)
                    return;
                ClearSelection();
                return;
            }

            this.ClearSelection();
            // A fresh copy of _defaultItem, separate from the option views, shows the choice. Its
            // click listeners are replaced so that clicking it toggles the list instead of
            // selecting.
            this._selectedItem = UnityEngine.Object.Instantiate<TView>(this._defaultItem);
            RectTransform component = this._selectedItem.GetComponent<RectTransform>();
            SetData(this._selectedItem, data);
            component.SetParent(this._selectedItemContainer);
            // SetParent with one argument keeps world scale, which changes localScale under a
            // scaled container, so the scale is reset here.
            component.localScale = Vector3.one;
            this._selectedItem.OnClicked.RemoveAllListeners();
            this._selectedItem.OnClicked.AddListener(new UnityAction(this.OnDropdownButtonClicked));
        }

        public void ClearSelection()
        {
            // Only active TView children are found. DestroyImmediate removes them at once, so the
            // new selection never sits beside the old one.
            foreach (var component in _selectedItemContainer.GetComponentsInChildren<TView>())
                DestroyImmediate(component.gameObject);
            _selectedItem = null;
        }


        protected virtual void Update()
        {
            HideIfClickedOutside();
        }

        private void HideIfClickedOutside()
        {
            // GetMouseButton is true on every frame the button is held. A press on the dropdown
            // button outside the template hides the list here, and the debounce then stops that
            // button's own click from reopening it.
            if (!Input.GetMouseButton(0)) return;
            if (!this.DropdownVisible) return;

            Canvas componentInParent = this.GetComponentInParent<Canvas>();
            Camera eventCamera = null;
            // RectangleContainsScreenPoint needs a null camera for overlay canvases and the canvas
            // camera for camera-space ones. Any other mode falls back to Camera.main.
            switch (componentInParent.renderMode)
            {
                case RenderMode.ScreenSpaceOverlay:
                    eventCamera = null;
                    break;
                case RenderMode.ScreenSpaceCamera:
                    eventCamera = componentInParent.worldCamera;
                    break;
                default:
                    eventCamera = Camera.main;
                    break;
            }
            

            if (!RectTransformUtility.RectangleContainsScreenPoint(_dropdownTemplateTransform, Input.mousePosition, eventCamera))
                this.HideDropdown();
        }

        /// <summary>
        /// This method resets all of the tweens.
        /// </summary>
        protected void ResetTweens()
        {
            // There is nothing to reset before Initialize has cached the template, or when no
            // template is assigned.
            if (!_dropdownTemplateTransform) return;
            
            // Return any currently triggered animations to their spots
            DOTweenAnimation[] components =
                this._dropdownTemplateTransform.GetComponentsInChildren<DOTweenAnimation>();
            for (int index = 0; index < components.Length; index++)
                components[index].tween.Kill();
        }
    }
}
