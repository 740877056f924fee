/*
 * Maps each data object to a pooled view, using the data itself as the dictionary key, so keys
 * follow the key type's own equality. GetOrCreateView hands out a pooled view, reset to Enabled
 * with its click listeners removed. Pool and Clear return views to the pool, while Nuke also
 * empties the pool's own store. GetRenderedItems reads the data back from the keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZENVORIA.Logging;
using ZENVORIA.Pooling;
using UnityEngine;

namespace BattleTech.UI.ObjectModel
{
    public class RenderViewDataSource<TView>:IViewDataSource<TView> where TView:ZENVORIAViewItem
    {
        private static readonly ILog Logger = ZENVORIA.Logging.Logger.GetLogger("RenderViewSource");

        private readonly Dictionary<object, TView> _visibleObjects = new Dictionary<object, TView>();
        private readonly GameObjectPool<TView> _pool;
        private readonly RectTransform _contentParent;

        protected RenderViewDataSource(GameObject prefab, RectTransform parent)
        {
            _pool = new GameObjectPool<TView>(null, prefab, null);
            _contentParent = parent;
        }

        public static RenderViewDataSource<TItem> Create<TItem>(GameObject prefab, RectTransform parent) where TItem : ZENVORIAViewItem
        {
            return new RenderViewDataSource<TItem>(prefab, parent);
        }
        
        /// <summary>
        /// A missing key makes the dictionary throw KeyNotFoundException and a null key
        /// ArgumentNullException; both are caught, logged and turned into a null result.
        /// </summary>
        public virtual TView this[object key]
        {
            get
            {
                try
                {
                    return _visibleObjects[key];
                } catch(Exception e)
                {
                    Logger.LogError($"[{typeof(TView).Name}] unable to find key in visible objects.");
                }
                return null;
            }
        }

        public int Count => _visibleObjects.Count;

        /// <summary>
        /// Casts every key to TData, so mixing key types throws InvalidCastException.
        /// </summary>
        public TData[] GetRenderedItems<TData>() where TData:class
        {
            return _visibleObjects.Keys.Cast<TData>().ToArray();
        }

        public bool ContainsView(object key)
        {
            return _visibleObjects.ContainsKey(key);
        }

        /// <summary>
        /// The TryGetValue check comes first so Add never meets a duplicate key.
        /// </summary>
        public virtual TView GetOrCreateView(object key)
        {
            if (_visibleObjects.TryGetValue(key, out var item))
                return item;

            item = _pool.GetOrCreateComponent(_contentParent);
            item.SetState(ButtonState.Enabled, false);
            item.OnClicked.RemoveAllListeners();
            _visibleObjects.Add(key, item);

            return item;
        }

        /// <summary>
        /// An unknown key is ignored; a known one is removed from the map and then returned to the
        /// pool.
        /// </summary>
        public void Pool(object key)
        {
            if (!_visibleObjects.TryGetValue(key, out var item))
                return;

            _visibleObjects.Remove(key);
            _pool.PoolComponent(item);
        }

        /// <summary>
        /// Returns every visible view to the pool and empties the map. Nuke instead calls the
        /// pool's Clear and ClearPooled and does not return each view itself.
        /// </summary>
        public void Clear()
        {
            foreach(var c in _visibleObjects.Values)
                _pool.PoolComponent(c);

            _visibleObjects.Clear();
        }

        public void Nuke()
        {
            _pool.Clear();
            _pool.ClearPooled();
            _visibleObjects.Clear();
        }

        public IEnumerator<TView> GetEnumerator()
        {
            return _visibleObjects.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
