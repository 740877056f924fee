// Stand-in for the UI widget library's UIWidgets list views (ListViewItem, ListViewBase, ListViewCustom<,>, ListView) and Progressbar: data, selection and rows work, nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UIWidgets
{
    /// <summary>One row of a list view.</summary>
    public class ListViewItem : UIBehaviour
    {
        /// <summary>The index of the data item the row shows.</summary>
        public int Index { get; set; } = -1;
    }

    [Serializable]
    public class ListViewBaseEvent : UnityEvent<int, ListViewItem> { }

    /// <summary>Selection common to all list views.</summary>
    public abstract class ListViewBase : UIBehaviour
    {
        public bool Multiple;
        public ListViewBaseEvent OnSelect = new ListViewBaseEvent();

        protected readonly List<int> selected = new List<int>();

        /// <summary>The last selected index, or -1.</summary>
        public int SelectedIndex { get { return selected.Count == 0 ? -1 : selected[selected.Count - 1]; } }

        public abstract int GetItemsCount();
        protected abstract ListViewItem ItemAt(int index);

        public new virtual void Start() { }

        public virtual void Select(int index)
        {
            if (index < 0 || index >= GetItemsCount() || selected.Contains(index)) return;
            if (!Multiple)
            {
                foreach (int old in selected.ToArray()) Deselect(old);
            }
            selected.Add(index);
            OnSelect.Invoke(index, ItemAt(index));
        }

        public virtual void Deselect(int index)
        {
            selected.Remove(index);
        }

        // There is no scrolling view: the item is always "in view".
        public virtual void ScrollTo(int index) { }
    }

    /// <summary>A list view of TItem data, each shown by a TComponent row cloned from DefaultItem.</summary>
    public class ListViewCustom<TComponent, TItem> : ListViewBase where TComponent : ListViewItem
    {
        [SerializeField] public TComponent DefaultItem;
        [SerializeField] public Transform Container;
        public bool Sort = true;

        List<TItem> dataSource = new List<TItem>();
        protected readonly List<TComponent> components = new List<TComponent>();

        public List<TItem> DataSource
        {
            get { return dataSource; }
            set { dataSource = value ?? new List<TItem>(); UpdateView(); }
        }

        public override int GetItemsCount() { return dataSource.Count; }
        protected override ListViewItem ItemAt(int index) { return index < components.Count ? components[index] : null; }

        public virtual int Add(TItem item)
        {
            dataSource.Add(item);
            UpdateView();
            return dataSource.IndexOf(item);
        }

        public virtual void Clear()
        {
            dataSource.Clear();
            selected.Clear();
            UpdateView();
        }

        /// <summary>Fills one row with its data item.</summary>
        protected virtual void SetData(TComponent component, TItem item) { }

        /// <summary>Makes one row per data item (when there is a row template) and fills them.</summary>
        public virtual void UpdateView()
        {
            if (DefaultItem == null) return;
            var parent = Container != null ? Container : transform;
            while (components.Count < dataSource.Count)
            {
                var row = Instantiate(DefaultItem, parent);
                components.Add(row);
            }
            for (int i = 0; i < components.Count; i++)
            {
                bool used = i < dataSource.Count;
                components[i].gameObject.SetActive(used);
                if (!used) continue;
                components[i].Index = i;
                SetData(components[i], dataSource[i]);
            }
        }
    }

    /// <summary>A row of a ListView: one text.</summary>
    public class ListViewStringComponent : ListViewItem
    {
        public Text Text;
        public virtual void SetData(string text) { if (Text != null) Text.text = text; }
    }

    /// <summary>A list view of strings.</summary>
    public class ListView : ListViewCustom<ListViewStringComponent, string>
    {
        protected override void SetData(ListViewStringComponent component, string item) { component.SetData(item); }
    }

    /// <summary>A progress bar of whole numbers with an optional label.</summary>
    public class Progressbar : MonoBehaviour
    {
        [SerializeField] int max = 100;
        [SerializeField] int value;
        public Text textComponent;

        /// <summary>Makes the label text, e.g. "40%".</summary>
        public Func<Progressbar, string> TextFunc = bar => bar.max == 0 ? "0%" : Mathf.FloorToInt(bar.value * 100f / bar.max) + "%";

        public int Max { get { return max; } set { max = value; UpdateText(); } }
        public int Value { get { return value; } set { this.value = Mathf.Clamp(value, 0, max); UpdateText(); } }

        void UpdateText() { if (textComponent != null) textComponent.text = TextFunc(this); }
    }
}
