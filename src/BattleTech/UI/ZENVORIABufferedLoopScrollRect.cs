/*
 * Adds padding views before and after the visible window of a looping scroll list. Awake builds a
 * second view source for them, and OnViewInitialization creates them, places them at the start and
 * end of the sibling order and hides them. Each Refresh then rebinds them to the data just outside
 * the window and hides any that would fall past either end of the data.
 */
using BattleTech.UI.ObjectModel;
using UnityEngine;

namespace BattleTech.UI;

[RequireComponent(typeof(CanvasGroup))]
public abstract class ZENVORIABufferedLoopScrollRect<TView, TData> : ZENVORIALoopScrollRect<TView, TData> where TView : ZENVORIAAlphaListViewItem where TData : class
{
	[SerializeField]
	[Tooltip("How many views to pad at the start and end of the list.")]
	private int _buffer = 2;

	private OrderedRenderViewDataSource<TView> _bufferViews;

	protected override void Awake()
	{
		base.Awake();
		_bufferViews = CreateViewSource() as OrderedRenderViewDataSource<TView>;
	}

	public override void Refresh()
	{
		if (!HaltRefresh)
		{
			base.Refresh();
			RefreshBuffers();
		}
	}

	public virtual void RefreshBuffers()
	{
		if (_bufferViews == null)
		{
			return;
		}
		// Indices below _buffer pad before the window and the rest pad after it; with _buffer 2,
		// ViewOffset 10 and ViewCount 5, the four views map to data 8, 9, 15 and 16.
		for (int i = 0; i < _buffer * 2; i++)
		{
			TView orCreateView = _bufferViews.GetOrCreateView(i);
			int dataIndex;
			if (i < _buffer)
			{
				dataIndex = ViewOffset + (i - _buffer);
			}
			else
			{
				dataIndex = ViewOffset + ViewCount + (i - _buffer);
			}
			// A padding view is shown and rebound only when its data index lies in 0 to
			// VisibleCount-1.
			bool isOutOfRange = dataIndex < 0 || !(dataIndex < VisibleCount);
			SetViewVisibility(orCreateView, !isOutOfRange);
			if (!isOutOfRange)
			{
				RebindView(orCreateView, dataIndex);
			}
		}
	}

	protected override void OnViewInitialization()
	{
		base.OnViewInitialization();
		CreateBuffers();
	}

	private void CreateBuffers()
	{
		for (int i = 0; i < _buffer * 2; i++)
		{
			bool isLeading = i < _buffer;
			TView orCreateView = _bufferViews.GetOrCreateView(i);
			if (isLeading)
			{
				orCreateView.transform.SetSiblingIndex(i);
			}
			else
			{
				orCreateView.transform.SetAsLastSibling();
			}
			SetViewVisibility(orCreateView, isVisible: false);
		}
		// Moves DefaultY by _buffer times ContentSize to make room for the leading padding views.
		DefaultY += ContentSize * _buffer;
	}

	/// <summary>
	/// Hides by alpha and raycast blocking instead of deactivating the GameObject, so the view
	/// stays in the layout, and blocks its DOTween animations while hidden.
	/// </summary>
	protected override void SetViewVisibility(TView view, bool isVisible)
	{
		CanvasGroup component = view.gameObject.GetComponent<CanvasGroup>();
		component.alpha = (isVisible ? 1 : 0);
		component.blocksRaycasts = isVisible;
		view.BlockDOTweenAnimations = !isVisible;
	}
}
