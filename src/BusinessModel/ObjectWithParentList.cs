using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace ExcelXBRLGen.BusinessModel
{
    /// <summary>
    /// List of model objects that hands its own Parent to the items added to it. The items are
    /// kept in an inner collection rather than by deriving from one, because the serializer
    /// refuses a data contract whose base type is a collection.
    /// </summary>
    [DataContract]
    public class ObjectWithParentList<T, P> : IList<T>, IList, INotifyCollectionChanged
        where T : IObjectWithParent<P>
    {
        [DataMember(Name = "Items")]
        private ObservableCollection<T> _items;
        private P _parent;

        public ObjectWithParentList()
        {
            _items = new ObservableCollection<T>();
            _items.CollectionChanged += forwardCollectionChanged;
        }

        /// <summary>
        /// Setting the parent of the list sets it on every item the list holds.
        /// </summary>
        [Browsable(false)]
        public P Parent
        {
            get => _parent;
            set
            {
                _parent = value;
                foreach (T item in _items)
                {
                    item.Parent = value;
                }
            }
        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public int Count => _items.Count;

        public bool IsReadOnly => false;

        public T this[int index]
        {
            get => _items[index];
            set => _items[index] = adopt(value);
        }

        public void Add(T item)
        {
            _items.Add(adopt(item));
        }

        /// <summary>
        /// For callers that hold the result of Clone() as an object.
        /// </summary>
        public void Add(object item)
        {
            Add((T)item);
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in new List<T>(items))
            {
                Add(item);
            }
        }

        public void Insert(int index, T item)
        {
            _items.Insert(index, adopt(item));
        }

        public bool Remove(T item)
        {
            return _items.Remove(item);
        }

        public bool Remove(object item)
        {
            return item is T && _items.Remove((T)item);
        }

        public void RemoveAt(int index)
        {
            _items.RemoveAt(index);
        }

        public int IndexOf(T item)
        {
            return _items.IndexOf(item);
        }

        public bool Contains(T item)
        {
            return _items.Contains(item);
        }

        public void Clear()
        {
            _items.Clear();
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            _items.CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        #region IList, for the collection editor of the property grid

        object IList.this[int index]
        {
            get => this[index];
            set => this[index] = (T)value;
        }

        bool IList.IsFixedSize => false;

        bool ICollection.IsSynchronized => false;

        object ICollection.SyncRoot => _items;

        int IList.Add(object value)
        {
            Add((T)value);
            return _items.Count - 1;
        }

        bool IList.Contains(object value)
        {
            return value is T && _items.Contains((T)value);
        }

        int IList.IndexOf(object value)
        {
            return value is T ? _items.IndexOf((T)value) : -1;
        }

        void IList.Insert(int index, object value)
        {
            Insert(index, (T)value);
        }

        void IList.Remove(object value)
        {
            Remove(value);
        }

        void ICollection.CopyTo(System.Array array, int index)
        {
            ((ICollection)_items).CopyTo(array, index);
        }

        #endregion

        /// <summary>
        /// A list without a parent leaves the item's parent alone, so temporary lists of live
        /// objects do not take them from their owners.
        /// </summary>
        private T adopt(T item)
        {
            if (_parent != null && item != null)
            {
                item.Parent = _parent;
            }
            return item;
        }

        private void forwardCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CollectionChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Deserialization runs no constructor, so the inner collection is hooked again here.
        /// </summary>
        [OnDeserialized]
        private void init(StreamingContext context)
        {
            if (_items == null)
            {
                _items = new ObservableCollection<T>();
            }
            _items.CollectionChanged -= forwardCollectionChanged;
            _items.CollectionChanged += forwardCollectionChanged;
        }
    }
}
