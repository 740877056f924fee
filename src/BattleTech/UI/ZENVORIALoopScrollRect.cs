/*
 * An abstract list view that keeps only enough item views to fill the viewport and reuses them as
 * the scrollbar moves, binding each one to the item at the current offset. Items holds all the
 * data, and PivotedItems is the filtered array, or all of Items when no filter is set; display
 * indexes, selection and VisibleCount all refer to PivotedItems. LateUpdate builds the views once.
 * After that, each frame turns the scrollbar value into a first item index plus a pixel remainder,
 * shifts the content by that remainder, and rebinds views only when the offset, item count or
 * scroll value changed or a refresh was forced. Sizes assume one shared element size plus layout
 * spacing unless dynamic elements are enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.UI.ObjectModel;
using DG.Tweening;
using FluffyUnderware.DevTools.Extensions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BattleTech.UI
{
	[RequireComponent(typeof(CanvasGroup))]
	public abstract class ZENVORIALoopScrollRect<TView, TData> : ZENVORIAListViewCustom<TView, TData>, IScrollHandler 
		where TView : ZENVORIAListViewItem where TData : class
	{
        [SerializeField, Tooltip("The rect transform of the viewport, it defaults to the list object is not set.")]
		private RectTransform _viewPort;

		[SerializeField, Tooltip("The mouse sensitivity for scrolling. This will default to 75% of the size of a single view/element if left <= 0")]
		private float _mouseSensitivity;

		[SerializeField]
		private Scrollbar _scrollbar;
		
		[SerializeField]
		public UnityEngine.UI.ScrollRect.ScrollbarVisibility _scrollbarVisibility = ScrollRect.ScrollbarVisibility.AutoHide;
		
		[SerializeField, Tooltip("A 0-1 value range expressing the minimum size in percentage of total scrollbar size that the scrollbar handle can get.")]
		private float _scrollbarMinimumSize = 0.1f;
		
		[SerializeField, Tooltip("Whether or not individual views can be dynamically sized. If you don't know what this does, leave it disabled.")]
		private bool _dynamicElements = false;

		/// <summary>
		/// A value of -1 means the spacing has not been read yet; ContentSpacing reads it from the
		/// layout group on first use and caches it.
		/// </summary>
		private float _contentSpacing = -1;
		/// <summary>
		/// The size of one element including spacing; 0 or less means it has not been measured yet.
		/// </summary>
		private float _cachedSize;
		
		[ReadOnly, Tooltip("The number of views being rendered from the offset. Regardless if they're active or not.")]
		private int _viewCount = -1;

		[ReadOnly, Tooltip("The offset from the start of the list items that the list is drawing from.")]
		private int _viewOffset;
		
		[ReadOnly, Tooltip("This is the excess pixels from the viewCount overflowing the borders of the viewport.")]
		private float _overflow;

		[SerializeField, ReadOnly, Tooltip("Whether the list view is horizontally or vertically oriented. This is determined from the layout group on Content.")]
		private RectTransform.Axis _orientation;
		
		/// <summary>
		/// Set only for the duration of AddRange, so refreshes triggered by each added item are
		/// skipped.
		/// </summary>
		private bool _haltRefresh;
		private float _defaultY;
		private int _prevItemCount;
		private float _prevScrollValue;
		
		/// <summary>
		/// Null means no filter is applied, and PivotedItems then builds a new array from Items on
		/// every read.
		/// </summary>
		private TData[] _pivotedItemsCache;
        protected RectTransform ViewPort
        {
	        get => _viewPort != null ? _viewPort : transform as RectTransform;
			set => _viewPort = value;
        }

        /// <summary>
        /// Example: with no sensitivity set and an element size of 40, one wheel step scrolls 30
        /// pixels.
        /// </summary>
        protected float MouseSensitivity => _mouseSensitivity > 0 ? _mouseSensitivity : ContentSize * 0.75f;
        protected float ContentSize
        {
	        get
	        {
		        // With dynamic elements this returns -1, and views are measured one by one instead
		        // of from the cached size.
		        if (_dynamicElements) return -1f;
		        if (_cachedSize <= 0f) _cachedSize = GetSize(_defaultItem.transform as RectTransform);
		        return _cachedSize; 
	        }
        }
		protected float ContentSpacing
		{
			get
			{
				if (_contentSpacing >= 0) return _contentSpacing;
				_contentSpacing = 0;
				if (_content != null)
				{
					var layout = _content.GetComponent<HorizontalOrVerticalLayoutGroup>();
					if (layout != null)
						_contentSpacing = layout.spacing;
				}

				return _contentSpacing;
			}
		}
		public override int VisibleCount
		{
			get 
			{
				return PivotedItems.Length;
			}
		}
        protected int ViewOffset => _viewOffset;
        protected int ViewCount => _viewCount;
        /// <summary>
        /// Only halts while the component is active and enabled; an inactive list still refreshes.
        /// </summary>
        protected bool HaltRefresh => _haltRefresh && isActiveAndEnabled;
        protected bool ForceNextRefresh { get; set; }
        protected bool BulkAddDelaySort { get; set; }

        protected float DefaultY {
			get { return _defaultY; }
			set {_defaultY = value; }
		}

		protected TData[] PivotedItems {
			get { return _pivotedItemsCache ?? Items.ToArray(); }
			set { _pivotedItemsCache = value; } 
		}
		
		public ZENVORIALoopScrollRect()
        {
			ForceNextRefresh = false;
			BulkAddDelaySort = false;
        }

        /// <summary>
        /// Add skips sorting while this flag is set. The next UpdateViewRender then sorts once and
        /// clears the flag.
        /// </summary>
        public void PrepareForBulkAdd() { BulkAddDelaySort = true; }
		
        protected OrderedRenderViewDataSource<TView> OrderedViews => Views as OrderedRenderViewDataSource<TView>;

		protected override void Awake()
		{
			base.Awake();
			DetectOrientation();
			// This is the content's resting y position; scrolling adds the sub-element remainder
			// to it.
			_defaultY = _content.localPosition.y;
		}

        public override void AddRange(IEnumerable<TData> dataObjects)
		{
			// This battle to try and get thousands of entries loaded in acceptable performance
			try
			{
				_haltRefresh = true;
				base.AddRange(dataObjects);
			}
			catch (Exception e)
			{
				Debug.LogException(e, this);
			}
			finally
			{
				_haltRefresh = false;
			}

			// A single Filter call rebuilds PivotedItems and refreshes once, standing in for the
			// refreshes halted during the add. Because the flag is cleared in finally, a failed
			// add cannot leave refresh halted.
			Filter();

		}

		public override void Add(TData dataObject)
		{
			if (!IsInitialized())
				throw new InvalidOperationException(string.Format("This {0} has not been initialized." + Environment.NewLine + "1. Make sure this object has been SetActive() long enough to call Awake() or Start()." + Environment.NewLine + "2. Otherwise call Initialize() at least once on this {0} before trying to use it.", GetType().Name));

			Items.Add(dataObject);
			if (!BulkAddDelaySort)
				Sort();

			// The index is read after any sort. A view is passed only when the item falls inside
			// the rendered window; otherwise the default view is passed.
			var idx = Items.IndexOf(dataObject);
			if (idx >= _viewOffset && idx < (_viewOffset + _viewCount))
			{
				var viewIdx = idx - _viewOffset;
				var view = OrderedViews[viewIdx];
				OnItemAdded(view, dataObject);
			}
			else OnItemAdded(default(TView), dataObject);
		}

		public override void Remove(TData dataObject)
		{
			var realIndex = Items.IndexOf(dataObject);
			var displayIndex = PivotedItems.IndexOf(dataObject);
			if (realIndex < 0)
				return;

			// The current selection is kept unless the removed item is the selected one, in which
			// case the selection is cleared.
			var selectedItem = _selectedIndex != displayIndex ? SelectedItem : default(TData);
			Items.RemoveAt(realIndex);
			if (_pivotedItemsCache != null && _pivotedItemsCache.Contains(dataObject))
				_pivotedItemsCache = _pivotedItemsCache.Remove(dataObject);
			RemeasureScrollbars();
			SelectItem(selectedItem);

			Refresh();
		}

        protected override void SelectItem(TData dataObject)
        {
	        // Every rendered view still in the Selected state is reset to Enabled with animations
	        // unblocked and completed at once. Its previous blocking flag is restored afterward.
	        foreach (var itemViewButton in RenderedViews.Where(i => i.State == ButtonState.Selected))
	        {
		        var blocking = itemViewButton.BlockDOTweenAnimations;
		        itemViewButton.BlockDOTweenAnimations = false;
		        
		        itemViewButton.SetState(ButtonState.Enabled, true);
		        itemViewButton.DOComplete(true);
		        
		        itemViewButton.BlockDOTweenAnimations = blocking;
	        }
            var oldSelectedIndex = _selectedIndex;
	        var index = dataObject != null ? Array.IndexOf(PivotedItems, dataObject) : -1;
	        if (dataObject == null || index < 0 || index >= VisibleCount)
	        {
		        // A null item clears the selection. The change events fire only if something was
		        // selected before, but OnSelectionChanged is called either way.
		        if (dataObject == null)
		        {
			        _selectedIndex = -1;
			        if (_selectedIndex != oldSelectedIndex)
			        {
				        SelectionChanged?.Invoke(default);
				        ValueSelectionChanged?.Invoke();
			        }
			        OnSelectionChanged(default, default);
			        return;
		        }
	        }
            
			index = Array.IndexOf(PivotedItems, dataObject);
			// An item missing from PivotedItems, for example one that was filtered out, clears the
			// selection.
			if (index < 0)
			{
				_selectedIndex = -1;
				if (_selectedIndex != oldSelectedIndex)
				{
					SelectionChanged?.Invoke(default);
					ValueSelectionChanged?.Invoke();
					OnSelectionChanged(default, default);
				}
				return;
			}
	        _selectedIndex = index;
	        // Events fire only when the index actually changes, but SelectView runs every time, so
	        // the view's Selected state is reapplied.
	        if (_selectedIndex != oldSelectedIndex)
	        {
		        SelectionChanged?.Invoke(SelectedItem);
		        ValueSelectionChanged?.Invoke();
		        OnSelectionChanged(GetViewFromData(dataObject), SelectedItem);
	        }
            
	        SelectView(PivotedItems[index]);
        }

        protected override void SelectView(TData dataObject)
		{
			var view = GetViewFromData(dataObject);
			if (view == null)
				return;
			
			view.SetState(ButtonState.Selected, false);
			
			OnSelectionChanged(view, dataObject);
		}

		public TView GetViewFromData(TData dataObject)
		{
			if (dataObject == default(TData))
				return default(TView);

			var index = Array.IndexOf(PivotedItems, dataObject);
			if (index < 0)
				return default(TView);

			// Only items inside the rendered window have a view. Example: with offset 10 and 6
			// views, items 10 to 15 map to views 0 to 5, and item 16 returns default.
			if (index < _viewOffset || index >= _viewOffset + _viewCount)
				return default(TView);
			return OrderedViews[index - _viewOffset];
		}
		
		public TView GetSelectedView()
		{
			return SelectedItem != default(TData) ? GetViewFromData(SelectedItem) : default(TView);
		}

		public void SelectVisibleItem(int index)
		{
			if (VisibleCount < index || index < 0)
				throw new Exception(string.Format("Invalid index {0} provided for list with {1} elements.", index, VisibleCount));
			if (VisibleCount == 0)
				return;
			SelectItem(PivotedItems[index]);
		}

		public override void Sort()
		{
			if (ListViewItemComparer == null)
			{
				Refresh();
				return;
			}

			// The selection is remembered by item, because sorting changes indexes. It is restored
			// only if the item survives the filter.
			var lastSelection = _selectedIndex < 0 ? default(TData) : PivotedItems[_selectedIndex];

			Items.Sort((x, y) => ListViewItemComparer.Compare(x, y));
			// Descending order is the comparer's ascending order reversed.
			if (SortOrder == SortOrder.Descending)
				Items.Reverse();

			Filter();

			if (lastSelection != null && PivotedItems.Contains(lastSelection))
				SelectItem(lastSelection);

			Refresh();
		}

		public override void Filter()
		{
			if (ListViewItemFilter == null)
			{
				_pivotedItemsCache = null;
				Refresh();
				return;
			}
			var lastSelection = GetSelectedItem();
			_pivotedItemsCache = ListViewItemFilter.Filter(Items).ToArray();

			// The selection is cleared if the selected item no longer passes the filter.
			if (!PivotedItems.Contains(lastSelection))
				SelectItem(default(TData));
			Refresh();
		}

		public override void Clear()
		{
			Items.Clear();
			PivotedItems = null;
			// Resets the offset and hides every view before the scrollbar jumps back to the top.
			_viewOffset = 0;
			
			foreach (var view in Views)
				SetViewVisibility(view, false);

			RemeasureScrollbars();
			SelectItem(default(TData));
			ScrollToTop();
		}

        public override void Refresh()
		{
			if (HaltRefresh)
				return;

			var innerIdx = 0;
			// Each view slot shows item i of the window, and slots past VisibleCount are hidden.
			// Example: with 3 visible items, offset 0 and 6 views, views 3 to 5 are hidden.
			for(var i = _viewOffset; i < _viewOffset + _viewCount; i++)
			{
				var view = OrderedViews.GetOrCreateView(innerIdx);
				if (i >= VisibleCount)
				{
					SetViewVisibility(view, false);
					innerIdx++;
					continue;
				}
				
				OrderedViews.BindViewData(innerIdx, PivotedItems[i]);
				RebindView(view, i);
				innerIdx++;
			}
			RemeasureScrollbars();
		}

		protected override IViewDataSource<TView> CreateViewSource()
		{
			return OrderedRenderViewDataSource<TView>.Create<TView>(_defaultItem.gameObject, _content);
		}

		public override void ScrollToBottom()
		{
			// Uses 1 for left-to-right or top-to-bottom scrollbars and 0 otherwise, so the end of
			// the list is reached in either direction.
			_scrollbar.value = _scrollbar.direction == Scrollbar.Direction.LeftToRight || _scrollbar.direction == Scrollbar.Direction.TopToBottom ? 1 : 0;
		}

		public override void ScrollToTop()
		{
			_scrollbar.value = _scrollbar.direction == Scrollbar.Direction.LeftToRight || _scrollbar.direction == Scrollbar.Direction.TopToBottom ? 0 : 1;
		}

		protected void DetectOrientation()
		{
			var grid = _content.GetComponent<UnityEngine.UI.HorizontalLayoutGroup>();
			// The orientation is Vertical unless Content has a HorizontalLayoutGroup.
			_orientation = grid == null ? RectTransform.Axis.Vertical : RectTransform.Axis.Horizontal;
		}

		protected virtual void RemeasureScrollbars()
		{
			// The scrollbar shows only when the items exceed the window. Example: 20 items of 40
			// pixels with no overflow total 800; 6 views cover 240, giving a handle size of 0.3,
			// which is never allowed below _scrollbarMinimumSize.
			var totalContentSize = VisibleCount * ContentSize + _overflow;
			var viewContentSize = _viewCount * ContentSize;

			_scrollbar.gameObject.SetActive(viewContentSize < totalContentSize);
			if (_scrollbar.gameObject.activeInHierarchy)
				_scrollbar.size = Mathf.Max(viewContentSize / totalContentSize, _scrollbarMinimumSize);
		}

		protected virtual void LateUpdate()
		{
			// initialize
			if (Views.Count == 0)
				OnViewInitialization();

			UpdateViewRender();
		}

		protected void UpdateViewRender()
		{
			if (BulkAddDelaySort)
			{
				Sort();
				BulkAddDelaySort = false;
			}
			var prevViewOffset = _viewOffset;

			var scrollHeight = VisibleCount * ContentSize + _overflow;
			var viewVisibleHeight = _viewCount * ContentSize;
			// Example: 20 items of 40 pixels, 6 views and no overflow give a scrollable range of
			// 560. A value of 0.51 gives 285.6 pixels, so the offset is 7 and the remainder is
			// 5.6.
			var offset = Math.Max((scrollHeight - viewVisibleHeight + _overflow) * _scrollbar.value, 0);
			
			_viewOffset = (int) Math.Floor(offset / ContentSize);
			var delta = offset % ContentSize;

			if (ForceNextRefresh || _viewOffset != prevViewOffset || VisibleCount != _prevItemCount || _scrollbar.value != _prevScrollValue) // we crossed a boundary
			{
				var content = _content.localPosition;
				// The content is shifted by the remainder, so the rebound views move smoothly
				// between element boundaries.
				_content.localPosition = new Vector3(content.x, _defaultY + delta, content.z);
				Refresh();
				_prevItemCount = VisibleCount;
				_prevScrollValue = _scrollbar.value;
				ForceNextRefresh = false;
			}
		}

		protected virtual void OnViewInitialization()
		{
			RenderViews();
		}
		
		private void RenderViews()
        {
	        var viewPortSize = _orientation == RectTransform.Axis.Horizontal ? ViewPort.rect.size.x : ViewPort.rect.size.y;
	        var totalSize = 0f;
	        var viewIdx = 0;
	        // Creates views until their total size covers the viewport, and the part of the last
	        // view beyond the viewport becomes _overflow. Example: a viewport of 200 with elements
	        // of 45 yields 5 views totaling 225, so the overflow is 25.
	        while (viewPortSize > totalSize)
	        {
		        var view = OrderedViews.GetOrCreateView(viewIdx);
		        if (viewIdx == 0 && !_dynamicElements)
			        _cachedSize = GetSize(view.transform as RectTransform);
		        var viewSize = _dynamicElements ? GetSize(view.transform as RectTransform) : ContentSize;
		        SetViewVisibility(view, false);
		        viewIdx++;
		        
		        // A zero or negative size ends the loop so it cannot run forever; the view that
		        // was just created still counts.
		        if (viewSize <= 0f)
			        break;
		        
		        totalSize += viewSize;
		        _overflow = Mathf.Max(totalSize - viewPortSize, 0);
	        }
			_viewCount = viewIdx;
			RemeasureScrollbars();
        }

		protected virtual TView RebindView(TView view, int itemIndex)
		{
			var data = PivotedItems[itemIndex];
			// A recycled view may still carry the Selected state from its previous item, so that
			// state is reset before rebinding.
			if (view.State == ButtonState.Selected)
            {
                view.SetState(ButtonState.Enabled, false);
                view.DOComplete(true);
            }

            view.ItemIndex = itemIndex;
            
			// Old listeners are cleared so that a reused view does not report clicks for the item
			// it showed before.
			view.OnClicked.RemoveAllListeners();
			view.OnClicked.AddListener(() => OnRowClicked(view, data));
			SetViewVisibility(view, true);

            SetData(view, data);
			view.DOComplete(true);
			// itemIndex is an index into PivotedItems, the same scale SelectedIndex uses.
			if (itemIndex == SelectedIndex)
			{
				view.SetState(ButtonState.Selected, true);
				view.DOComplete(true);
			}
			return view;
		}

		protected virtual float GetSize(RectTransform item)
		{
			if (item == null)
				return -1f;

			if (_orientation == RectTransform.Axis.Vertical)
			{
				var minHeight = LayoutUtility.GetMinHeight(item);
				var realHeight = item.rect.height;
				// The size is the larger of the minimum and actual size, plus spacing, which makes
				// it the step from one element to the next.
				return Mathf.Max(minHeight, realHeight) + ContentSpacing;
			}
			var minWidth = LayoutUtility.GetMinWidth(item);
			var realWidth = item.rect.width;
			return Mathf.Max(minWidth, realWidth) + ContentSpacing;
		}

		public void OnScroll(PointerEventData eventData)
		{
			// NOTE: I don't know why we need scrollDelta * -1... just run with it
			var direction = eventData.scrollDelta;
			direction.y *= -1;

			var totalContentSize = VisibleCount * ContentSize + _overflow;
			// Example: with a sensitivity of 30 and a total size of 800, one wheel step of 1 moves
			// the value by 0.0375.
			var delta = MouseSensitivity / totalContentSize * direction.y;
			_scrollbar.value += delta;
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			// Enabling, resizing, starting and reparenting each force the next refresh, because
			// layout can change without the scroll value changing.
			ForceNextRefresh = true;
		}

		protected override void OnRectTransformDimensionsChange()
		{
			base.OnRectTransformDimensionsChange();
			ForceNextRefresh = true;
		}

		protected override void Start()
		{
			base.Start();
			ForceNextRefresh = true;
		}

		protected override void OnTransformParentChanged()
		{
			base.OnTransformParentChanged();
			ForceNextRefresh = true;
		}
	}

	/// <summary>
	/// Orders items by their position among siblings. A null x sorts before anything, and a null y
	/// sorts after.
	/// </summary>
	public class SiblingIndexComparer<TKey> : IComparer<TKey> where TKey : ZENVORIAListViewItem
    {
        public int Compare(TKey x, TKey y)
        {
            if (x == null)
                return -1;
            if (y == null)
                return 1;
            return x.transform.GetSiblingIndex().CompareTo(y.transform.GetSiblingIndex());
        }
    }
}
