/*
 * Keyed store of view items, enumerable as views, that creates views on demand, pools them by key
 * and returns rendered data of a class type.
 */
using System.Collections.Generic;

namespace BattleTech.UI.ObjectModel
{
	public interface IViewDataSource<TView> : IEnumerable<TView> where TView : ZENVORIAViewItem
	{
		TView this[object key] { get; }

		int Count { get; }

		void Pool(object key);

		TData[] GetRenderedItems<TData>() where TData : class;

		bool ContainsView(object key);

		TView GetOrCreateView(object key);

		void Clear();

		void Nuke();
	}
}
