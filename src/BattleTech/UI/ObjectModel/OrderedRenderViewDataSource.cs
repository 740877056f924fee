/*
 * Manages pooled list-item views keyed by integer render-order positions and implements
 * IViewDataSource. Object-keyed members accept only boxed ints and throw ArgumentException for
 * anything else. Views come from a GameObjectPool under the content parent and are reset when
 * handed out. Each view is tracked by a ViewKeyBinding, which can later hold the data item it
 * shows through BindViewData. Every lookup scans the bindings for a matching Index, because the
 * dictionary compares bindings as objects, not by index.
 */
using System;
using System.CodeDom;
using ZENVORIA;
using ZENVORIA.Logging;
using ZENVORIA.Pooling;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech.UI.ObjectModel
{
    /// <summary>
    /// Ordered render view.
    /// Keys must use the render order index.
    /// </summary>
    /// <typeparam name="TView"></typeparam>
    public class OrderedRenderViewDataSource<TView>:IViewDataSource<TView>where TView:ZENVORIAListViewItem
    {
        /// <summary>
        /// Defines no Equals or GetHashCode, so the dictionary matches bindings by reference and a
        /// new binding with the same Index never finds an existing entry.
        /// </summary>
        public class ViewKeyBinding
        {
            public int Index { get; set; }
            public object TDataKey { get; set; }
        }

        private readonly Dictionary<ViewKeyBinding, TView> _viewBindings = new Dictionary<ViewKeyBinding, TView>();

        private readonly GameObjectPool<TView> _pool;
        private readonly RectTransform _contentParent;

        private static readonly ILog Logger = ZENVORIA.Logging.Logger.GetLogger("OrderedRenderViewDataSource");
        protected OrderedRenderViewDataSource(GameObject prefab, RectTransform parent)
        {
            _pool = new GameObjectPool<TView>(null, prefab, null);
            _contentParent = parent;
        }

        /// <summary>
        /// Generic over its own TItem, so it is called on a closed type, and the source it returns
        /// is for TItem, not for the enclosing TView.
        /// </summary>
        public static OrderedRenderViewDataSource<TItem> Create<TItem>(GameObject prefab, RectTransform parent) where TItem : ZENVORIAListViewItem
        {
            return new OrderedRenderViewDataSource<TItem>(prefab, parent);
        }

        public TView this[object key]
        {
            get
            {
                if (key is int)
                    return this[(int) key];
                throw new ArgumentException("OrderedRenderView does not support non-int key indexes.");
            }
        }
        
        public TView this[int index]
        {
            get
            {
                try
                {
                    // If the index is missing, FirstOrDefault returns a default pair whose Value
                    // is null, so the result is null without reaching the catch.
                    var bind = _viewBindings.FirstOrDefault(kvp => kvp.Key.Index == index);
                    return bind.Value;
                }
                catch (Exception e)
                {
                    Logger.LogError($"[{typeof(TView).Name}] unable to find key in visible objects.");
                }
                return null;
            }
        }

        public int Count => _viewBindings.Count;

        public void Pool(object key)
        {
            if (key is int)
            {
                Pool((int)key);
                return;
            }
            throw new ArgumentException("OrderedRenderView does not support non-int key indexes.");
        }

        /// <summary>
        /// Returns the view to the pool and drops its binding; an index with no view is ignored.
        /// </summary>
        public void Pool(int index)
        {
            var viewKey = _viewBindings.Keys.FirstOrDefault(k => k.Index == index);
            if (viewKey == null)
                return;

            var view = _viewBindings[viewKey];
            _pool.PoolComponent(view);
            _viewBindings.Remove(viewKey);
        }

        /// <summary>
        /// Casts each bound data object to TData, which throws InvalidCastException for a mismatch;
        /// bindings never given data come back as null entries.
        /// </summary>
        public TData[] GetRenderedItems<TData> () where TData : class
        {
            return _viewBindings.Keys
                .Select(k => k.TDataKey)
                .Cast<TData>()
                .ToArray();
        }

        public bool ContainsView(object key)
        {
            if (key is int)
                return ContainsView((int)key);
            throw new ArgumentException("OrderedRenderView does not support non-int key indexes.");
        }

        public bool ContainsView(int index)
        {
            return _viewBindings.Keys.Any(k => k.Index == index);
        }

        public TView GetOrCreateView(object key)
        {
            if (key is int)
                return GetOrCreateView((int)key);
            throw new ArgumentException("OrderedRenderView does not support non-int key indexes.");
        }

        /// <summary>
        /// GetOrCreateView keeps indices unique by returning the existing view. A new one comes out
        /// of the pool set to Enabled, and its click listeners are cleared so callbacks from its
        /// earlier use do not carry over.
        /// </summary>
        public TView GetOrCreateView(int index)
        {
            var viewKey = _viewBindings.Keys.FirstOrDefault(k => k.Index == index);
            if (viewKey != null)
                return _viewBindings[viewKey];

            var item = _pool.GetOrCreateComponent(_contentParent);
            item.SetState(ButtonState.Enabled, false);
            item.OnClicked.RemoveAllListeners();

            viewKey = new ViewKeyBinding() {Index = index};
            _viewBindings[viewKey] = item;

            return item;
        }

        /// <summary>
        /// Only attaches data to a view that GetOrCreateView already made; an unknown index is
        /// ignored.
        /// </summary>
        public void BindViewData(int index, object key)
        {
            var viewKey = _viewBindings.Keys.FirstOrDefault(k => k.Index == index);
            if (viewKey == null)
                return;
            viewKey.TDataKey = key;
        }

        public void Clear()
        {
            _pool.Clear();
            _viewBindings.Clear();
        }

        /// <summary>
        /// Like Clear, but also calls ClearPooled on the pool before dropping all bindings.
        /// </summary>
        public void Nuke()
        {
            _pool.Clear();
            _pool.ClearPooled();
            _viewBindings.Clear();
        }

        public IEnumerator<TView> GetEnumerator()
        {
            return _viewBindings.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
