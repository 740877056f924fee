/*
 * Generic list view that keeps an ordered list of data items, each with a pooled row view bound
 * through the abstract SetData. Add renders a row, then either hides it when the filter rejects
 * the item or re-sorts; Sort and Remove call ReorderViews so that sibling order and ItemIndex
 * follow the list. Selection is kept as an index into the list and goes through SelectItem, which
 * raises the change events. Initialize must succeed (normally via Awake) before Add. With
 * drag-drop enabled, rows can be dragged out, which removes them on a successful drop, and dropped
 * data is added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BattleTech.UI.ObjectModel;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BattleTech.UI;

[Serializable]
public abstract class ZENVORIAListViewCustom<TView, TData> : ZENVORIADraggableHandle<TData> where TView : ZENVORIAListViewItem where TData : class
{
	/// <summary>
	/// Data in display order; view order, ItemIndex and _selectedIndex all follow this list.
	/// </summary>
	private readonly List<TData> _items = new List<TData>();

	[SerializeField]
	public UnityEvent ValueSelectionChanged = new UnityEvent();

	[SerializeField]
	private bool _enableDragDrop;

	[Header("ZENVORIA ListView Components")]
	[Tooltip("Where DefaultItem rows will instantiate. They will appear inside of this GameObject.")]
	[SerializeField]
	protected RectTransform _content;

	[Tooltip("The template GameObject that will be used as the pattern for instantiating additional rows.")]
	[SerializeField]
	protected TView _defaultItem;

	private IViewDataSource<TView> _views;

	/// <summary>
	/// Index into _items, or -1 when nothing is selected.
	/// </summary>
	protected int _selectedIndex = -1;

	private IFilterPipeline<TData> _listViewItemFilter;

	private IComparer<TData> _listViewItemComparer;

	private SortOrder _sortOrder;

	/// <summary>
	/// Set only when a _defaultItem template is assigned; Add throws until then.
	/// </summary>
	protected bool _initialized;

	private IDragDropZone _dragDropZone;

	/// <summary>
	/// Item being dragged, set in OnBeginDrag and cleared in OnEndDrag.
	/// </summary>
	private TData _currentlyDragging;

	private TView _currentlyDraggingView;

	public virtual TData SelectedItem => GetSelectedItem();

	public virtual int SelectedIndex
	{
		get
		{
			return _selectedIndex;
		}
		set
		{
			// An out-of-range value gives null from ElementAtOrDefault, which clears the
			// selection.
			TData item = _items.ElementAtOrDefault(value);
			SelectItem(item);
		}
	}

	public int Count => _items.Count;

	public virtual IComparer<TData> ListViewItemSorter
	{
		get
		{
			return _listViewItemComparer;
		}
		// Setting the comparer here re-sorts at once; the protected ListViewItemComparer setter
		// does not.
		set
		{
			_listViewItemComparer = value;
			Sort();
		}
	}

	public IFilterPipeline<TData> ListViewItemFilter
	{
		get
		{
			return _listViewItemFilter;
		}
		set
		{
			// Re-applies the new filter to the rendered views straight away.
			_listViewItemFilter = value;
			Filter();
		}
	}

	public SortOrder SortOrder
	{
		get
		{
			return _sortOrder;
		}
		set
		{
			_sortOrder = value;
			Sort();
		}
	}

	public virtual int VisibleCount
	{
		get
		{
			// Without a filter every item counts; with one, only views that are active and enabled
			// are counted.
			if (_listViewItemFilter == null)
			{
				return Count;
			}
			return _views.Count((TView i) => i.isActiveAndEnabled);
		}
	}

	protected bool EnableDragDrop
	{
		get
		{
			return _enableDragDrop;
		}
		set
		{
			_enableDragDrop = value;
		}
	}

	[field: SerializeField]
	public DataChangedEvent<TData> SelectionChanged { get; private set; }

	public List<TData> DataSource
	{
		get
		{
			// Returns a copy, so changing it does not change the list; setting replaces all items
			// and clears the selection.
			return _items.ToList();
		}
		set
		{
			Clear();
			AddRange(value);
		}
	}

	public TView[] RenderedViews => _views.ToArray();

	protected List<TData> Items => _items;

	protected IViewDataSource<TView> Views => _views;

	protected IComparer<TData> ListViewItemComparer
	{
		get
		{
			return _listViewItemComparer;
		}
		set
		{
			_listViewItemComparer = value;
		}
	}

	protected override void Awake()
	{
		Initialize();
	}

	public virtual void Initialize()
	{
		if (!_initialized)
		{
			SelectionChanged = new DataChangedEvent<TData>();
			_views = CreateViewSource();
			// The template is moved under an inactive container so the template row itself is
			// never displayed.
			if (!(_defaultItem == null))
			{
				GameObject container = new GameObject("Default Item Container", typeof(RectTransform));
				RectTransform containerTransform = container.GetComponent<RectTransform>();
				containerTransform.SetParent(base.transform, worldPositionStays: true);
				container.transform.localPosition = Vector3.zero;
				container.transform.localScale = Vector3.one;
				_defaultItem.transform.SetParent(containerTransform, worldPositionStays: true);
				container.SetActive(value: false);
				_initialized = true;
			}
		}
	}

	protected virtual IViewDataSource<TView> CreateViewSource()
	{
		return RenderViewDataSource<TView>.Create<TView>(_defaultItem.gameObject, _content);
	}

	public virtual TData GetSelectedItem()
	{
		// No selection gives null.
		if (_selectedIndex == -1)
		{
			return null;
		}
		return _items[_selectedIndex];
	}

	public void SetSelectedItem(int index)
	{
		// Unlike the SelectedIndex setter, an out-of-range index throws here.
		if (_items.Count <= index || index < 0)
		{
			throw new Exception($"Invalid index {index} provided for list with {_items.Count} elements.");
		}
		SelectItem(_items[index]);
	}

	public void SetSelectedItem(TData data)
	{
		SelectItem(data);
	}

	protected virtual ScrollRect GetScrollRect()
	{
		// Looks on children first, then on this object; returns null when no ScrollRect is found.
		ScrollRect componentInChildren = GetComponentInChildren<ScrollRect>();
		if (componentInChildren == null)
		{
			componentInChildren = GetComponent<ScrollRect>();
			if (componentInChildren == null)
			{
				return null;
			}
		}
		return componentInChildren;
	}

	public virtual void ScrollToBottom()
	{
		ScrollRect scrollRect = GetScrollRect();
		if (!(scrollRect == null))
		{
			scrollRect.verticalNormalizedPosition = 0f;
		}
	}

	public virtual void ScrollToTop()
	{
		ScrollRect scrollRect = GetScrollRect();
		if (!(scrollRect == null))
		{
			scrollRect.verticalNormalizedPosition = 1f;
		}
	}

	public virtual void ScrollToItem(TData item)
	{
		if (item == null)
		{
			ScrollToTop();
		}
		else
		{
			ScrollToIndex(Items.IndexOf(item));
		}
	}

	/// <summary>
	/// Index 0 or less scrolls to the top and above Count to the bottom; otherwise the row's local
	/// Y divided by the content height, capped at 1, becomes the position, so a row at Y 300 in
	/// content 1200 tall gives 0.25.
	/// </summary>
	public virtual void ScrollToIndex(int index)
	{
		if (index <= 0)
		{
			ScrollToTop();
			return;
		}
		if (index > Items.Count)
		{
			ScrollToBottom();
			return;
		}
		ScrollRect scrollRect = GetScrollRect();
		if (scrollRect == null)
		{
			return;
		}
		RectTransform itemTransform = Views[index].GetComponent<RectTransform>();
		// The largest of preferred, minimum and actual content height is used as the divisor.
		float contentHeight = Mathf.Max(LayoutUtility.GetPreferredHeight(_content), LayoutUtility.GetMinHeight(_content));
		contentHeight = Mathf.Max(contentHeight, _content.rect.height);
		float normalizedPosition = Mathf.Min(itemTransform.localPosition.y / contentHeight, 1f);
		scrollRect.verticalNormalizedPosition = normalizedPosition;
	}

	protected virtual bool IsInitialized()
	{
		return _initialized;
	}

	public virtual void Add(TData dataObject)
	{
		if (!IsInitialized())
		{
			throw new InvalidOperationException($"This {GetType().Name} has not been initialized.{Environment.NewLine}1. Make sure this object has been SetActive() long enough to call Awake() or Start().{Environment.NewLine}2. Otherwise call Initialize() at least once on this {GetType().Name} before trying to use it.");
		}
		_items.Add(dataObject);
		TView view = RenderView(dataObject);
		OnItemAdded(view, dataObject);
		// The filter is run on just the new item; a rejected row is hidden and the list is not
		// re-sorted, otherwise Sort places the new row.
		if (_listViewItemFilter != null && !_listViewItemFilter.Filter(new TData[] { dataObject }).Any())
		{
			SetViewVisibility(view, isVisible: false);
		}
		else
		{
			Sort();
		}
	}

	/// <summary>
	/// Views are reused, so old click listeners are cleared before adding one that targets this
	/// item. ItemIndex is the item's position, kept by ReorderViews; drag start uses it to find the data.
	/// </summary>
	protected virtual TView RenderView(TData item)
	{
		if (item == null)
		{
			throw new ArgumentException("The key in RenderView cannot be null.");
		}
		TView view = Views.GetOrCreateView(item);
		view.OnClicked.RemoveAllListeners();
		view.OnClicked.AddListener(delegate
		{
			OnRowClicked(view, item);
		});
		view.ItemIndex = _items.IndexOf(item);
		SetData(view, item);
		return view;
	}

	protected abstract void SetData(TView item, TData data);

	protected virtual void OnItemAdded(TView item, TData data)
	{
	}

	public virtual void AddRange(IEnumerable<TData> dataObjects)
	{
		foreach (TData dataObject in dataObjects)
		{
			Add(dataObject);
		}
	}

	public virtual void Remove(TData dataObject)
	{
		int index = _items.IndexOf(dataObject);
		if (index < 0)
		{
			return;
		}
		// Selection is captured by value because RemoveAt shifts later indices: with index 3
		// selected and index 1 removed, it is re-selected at index 2, or cleared if it was the
		// removed item.
		TData selected = SelectedItem;
		_views.Pool(_items[index]);
		_items.RemoveAt(index);
		ReorderViews();
		if (selected != null)
		{
			if (selected.Equals(dataObject))
			{
				SelectItem(null);
			}
			else
			{
				SelectItem(selected);
			}
		}
	}

	protected virtual void OnRowClicked(TView row, TData data)
	{
		// Disabled and Unavailable rows ignore clicks; OnBeginDrag sets the dragged row
		// Unavailable.
		if (row.State == ButtonState.Disabled || row.State == ButtonState.Unavailable)
		{
			return;
		}
		SelectItem(data);
	}

	public virtual void Clear()
	{
		_items.Clear();
		_views.Clear();
		// Selection events fire only if something was selected before.
		SelectItem(null);
	}

	/// <summary>
	/// Does nothing without a comparer. The selected item is remembered before sorting and its new
	/// index written back afterward without raising selection events; Descending reverses the
	/// ascending result.
	/// </summary>
	public virtual void Sort()
	{
		if (ListViewItemComparer == null)
		{
			return;
		}
		TData selected = (_selectedIndex <= -1) ? null : _items[_selectedIndex];
		_items.Sort(delegate(TData x, TData y)
		{
			return ListViewItemComparer.Compare(x, y);
		});
		if (_sortOrder == SortOrder.Descending)
		{
			_items.Reverse();
		}
		ReorderViews();
		if (selected != null)
		{
			int index = _items.IndexOf(selected);
			_selectedIndex = index;
		}
	}

	public virtual void Filter()
	{
		if (_listViewItemFilter == null)
		{
			foreach (TView renderedView in _views)
			{
				SetViewVisibility(renderedView, isVisible: true);
			}
			return;
		}
		// The filter is evaluated once into an array before the Contains checks.
		TData[] array = _listViewItemFilter.Filter(_items).ToArray();
		// Each rendered view is shown only if its item passed the filter.
		foreach (TData renderedItem in _views.GetRenderedItems<TData>())
		{
			SetViewVisibility(Views[renderedItem], array.Contains(renderedItem));
		}
	}

	/// <summary>
	/// Makes the sibling order and ItemIndex of the views match _items, so the layout shows the sorted order.
	/// </summary>
	protected virtual void ReorderViews()
	{
		for (int i = 0; i < _items.Count; i++)
		{
			TData item = _items[i];
			TView view = Views[item];
			view.ItemIndex = i;
			if (view.transform.GetSiblingIndex() != i)
			{
				view.transform.SetSiblingIndex(i);
			}
		}
	}

	/// <summary>
	/// Rebinds every rendered view to its current item.
	/// </summary>
	public virtual void Refresh()
	{
		foreach (TData renderedItem in _views.GetRenderedItems<TData>())
		{
			SetData(_views[renderedItem], renderedItem);
		}
	}

	/// <summary>
	/// First returns every Selected row to Enabled, then resolves the new index. Null or an item
	/// not in the list clears the selection. Events fire only when the index changes, but
	/// SelectView, and with it OnSelectionChanged, runs on every call with a listed item, including
	/// reselecting the same one.
	/// </summary>
	protected virtual void SelectItem(TData dataObject)
	{
		foreach (TView item in from i in _views
			where i.State == ButtonState.Selected
			select i)
		{
			item.SetState(ButtonState.Enabled, true);
			// Completes running tweens on the row so the deselected look shows at once.
			ShortcutExtensions.DOComplete(item, true);
		}
		int selectedIndex = _selectedIndex;
		if (dataObject == null)
		{
			_selectedIndex = -1;
			if (_selectedIndex != selectedIndex)
			{
				SelectionChanged.Invoke(null);
				ValueSelectionChanged.Invoke();
			}
			return;
		}
		int index = _items.IndexOf(dataObject);
		if (index < 0)
		{
			_selectedIndex = -1;
			if (_selectedIndex != selectedIndex)
			{
				SelectionChanged.Invoke(null);
				ValueSelectionChanged.Invoke();
			}
			return;
		}
		_selectedIndex = index;
		if (_selectedIndex != selectedIndex)
		{
			SelectionChanged.Invoke(SelectedItem);
			ValueSelectionChanged.Invoke();
		}
		SelectView(_items[index]);
	}

	protected virtual void SelectView(TData dataObject)
	{
		TView view = _views[dataObject];
		view.SetState(ButtonState.Selected);
		OnSelectionChanged(view, dataObject);
	}

	protected virtual void OnSelectionChanged(TView row, TData data)
	{
	}

	protected virtual void SetViewVisibility(TView view, bool isVisible)
	{
		// Hidden rows are deactivated, which is what VisibleCount counts against.
		view.gameObject.SetActive(isVisible);
	}

	public override void ReceiveDropHandle(TData data)
	{
		// Dropped data is added only when drag-drop is enabled.
		if (EnableDragDrop)
		{
			Add(data);
		}
	}

	public override TData GetDataOnBeginDrag()
	{
		return _currentlyDragging;
	}

	public override bool ValidDropZone()
	{
		if (!EnableDragDrop)
		{
			return false;
		}
		return true;
	}

	public override void OnBeginDrag(PointerEventData eventData)
	{
		if (!EnableDragDrop)
		{
			return;
		}
		// Raycasts under the pointer and takes the first hit that has a TView; its ItemIndex, kept
		// by ReorderViews, maps back into Items.
		List<RaycastResult> list = new List<RaycastResult>();
		EventSystem.current.RaycastAll(eventData, list);
		TView view = (from item in list.Select((RaycastResult raycast) => raycast.gameObject.GetComponent<TView>())
			where item != null
			select item).FirstOrDefault();
		if (!(view == null))
		{
			_currentlyDraggingView = view;
			int itemIndex = _currentlyDraggingView.ItemIndex;
			_currentlyDragging = Items[itemIndex];
			_currentlyDraggingView.SetState(ButtonState.Unavailable);
			base.OnBeginDrag(eventData);
		}
	}

	public override void OnEndDrag(PointerEventData eventData)
	{
		if (EnableDragDrop)
		{
			base.OnEndDrag(eventData);
			_currentlyDragging = null;
			_currentlyDraggingView = null;
		}
	}

	protected override void OnDropFailed()
	{
		if (EnableDragDrop)
		{
			base.OnDropFailed();
			// A failed drop returns the dragged row from Unavailable to Enabled.
			_currentlyDraggingView.SetState(ButtonState.Enabled, true);
		}
	}

	protected override void OnDropSucceeded()
	{
		if (EnableDragDrop)
		{
			base.OnDropSucceeded();
			// On a successful drop the dragged item leaves this list, along with its view and any
			// selection on it.
			Remove(_currentlyDragging);
		}
	}

	protected override void OnHandleCreated(DragDropHandle<TData> handle)
	{
		base.OnHandleCreated(handle);
		TView component = handle.HandleView.GetComponent<TView>();
		// Binds the drag handle's view to the dragged item so it shows the same data as the row.
		SetData(component, _currentlyDragging);
	}
}
