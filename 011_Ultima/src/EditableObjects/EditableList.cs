using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Ultima.Collections;
using Ultima.Toolbox;

namespace Ultima.EditableObjects
{
    /// <summary>
    /// Edit-able list based on <see cref="BindingList{T}"/> that tracks items added to and removed from the list, also
    /// it makes possible undo them.
    /// This class also provides some handy methods for comparing and changing list in bulk.
    /// </summary>
    /// <typeparam name="T">Type of objects</typeparam>
    [Serializable]
    public class EditableList<T> : BindingList<T>, IEditableList, ITypedList, IRevertibleChangeTracking
    {
        // initial hash code
        private const int InitialHashCode = 0x4BACEF03;

        /// <summary>
        /// This is not serialized. The Properties getter rebuilds it on first use after
        /// deserialization.
        /// </summary>
        [NonSerialized]
        private PropertyDescriptorCollection properties = null;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EditableList{T}"/> class.
        /// </summary>
        public EditableList()
            : base()
        {
            // Tracking is on from construction. Every later insert counts as added until
            // AcceptChanges.
            this.RaiseListChangedEvents = true;
            this.TrackChanges = true;
            // The hash starts here and is XOR-ed with each inserted or removed non-null item.
            // Inserting and then removing the same item restores it.
            this.HashCode = InitialHashCode;
            this.AddedItems = new List<T>();
            this.DeletedItems = new List<T>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditableList{T}"/> class.
        /// This is a copy constructor. 
        /// </summary>
        /// <param name="otherList">The other list.</param>
        public EditableList(IEnumerable<T> otherList)
            : this()
        {
            // CopyFrom turns tracking off, so copied items are not recorded as added.
            this.CopyFrom(otherList);
        }

        /// <summary>
        /// Called when object is deserialized, to change inner behavior.
        /// </summary>
        /// <param name="context">The context.</param>
        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            // The items are snapshotted first because replacing a slot while enumerating the live
            // inner list would make the enumerator throw.
            var items = this.Items.ToArray();
            var idx = 0;
            foreach (var item in items)
            {
                // The base SetItem replaces an item in place without calling InsertItem or
                // RemoveItem. It does not touch AddedItems, DeletedItems or HashCode.
                base.SetItem(idx++, item);
            }
        }

        /// <summary>
        /// Replaces the element at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to replace.</param>
        /// <param name="item">The new value for the element at the specified index.</param>
        protected override void SetItem(int index, T item)
        {
            // Replacing through the indexer is not tracked and does not change HashCode.
            base.SetItem(index, item);
        }

        #endregion

        #region Hash code used to track consistency

        /// <summary>
        /// This is rebuilt from the contents by AcceptChanges and updated incrementally by
        /// InsertItem and RemoveItem.
        /// </summary>
        private int HashCode { get; set; }

        #endregion

        #region Overrides

        /// <summary>
        /// Serves as a hash function for a particular type. 
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // the hash code is pretty simplistic, since it has composite flavour
            return this.HashCode ^ Count + this.AddedItems.Count + this.DeletedItems.Count;
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>.</param>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // special case
            if (!(obj is EditableList<T>))
            {
                return false;
            }

            var otherList = obj as EditableList<T>;

            // trivially check whether counts match
            if (this.Count != otherList.Count
                || this.AddedItems.Count != otherList.AddedItems.Count
                || this.DeletedItems.Count != otherList.DeletedItems.Count
                || this.GetHashCode() != otherList.GetHashCode())
            {
                return false;
            }

            // more complicated comparison, checks items
            if (!CompareLists(this.AddedItems, otherList.AddedItems)
                || !CompareLists(this.DeletedItems, otherList.DeletedItems)
                || !CompareLists(this, otherList))
            {
                return false;
            }

            return true;
        }

        #endregion

        #region Private helpers

        /// <summary>
        /// Compares two non-empty lists
        /// </summary>
        /// <param name="firstList">The first list.</param>
        /// <param name="secondList">The second list.</param>
        /// <returns><c>true</c> if lists are equal, otherwise <c>false</c>.</returns>
        private bool CompareLists(IList<T> firstList, IList<T> secondList)
        {
            // The loop stops when either list ends, so the caller must ensure equal lengths. &&
            // keeps enum2 from advancing once enum1 is exhausted.
            var enum1 = firstList.GetEnumerator();
            var enum2 = secondList.GetEnumerator();

            while (enum1.MoveNext() && enum2.MoveNext())
            {
                T left = enum1.Current;
                T right = enum2.Current;

                // special case
                if (left == null && right != null)
                {
                    return false;
                }

                // A non-null left item compared with a null right item is decided by
                // left.Equals(null).
                if (left != null && !left.Equals(right))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region Operations in bulk

        /// <summary>
        /// Adds the range of items to list.
        /// </summary>
        /// <param name="items">The items.</param>
        public void AddRange(IEnumerable<T> items)
        { 
            // The base Add routes through InsertItem, so each item is tracked, hashed and raises
            // ListChanged separately.
            foreach (var item in items)
            {
                base.Add(item);
            }
        }

        /// <summary>
        /// Executes the action for each item in list.
        /// </summary>
        /// <param name="action">The action.</param>
        public void ForEach(Action<T> action)
        {
            Guard.NotNull(() => action, action);
            // The action must not add or remove items, because the list's enumerator throws if the
            // list changes during the loop.
            foreach (var item in this)
            {
                action(item);
            }
        }

        /// <summary>
        /// Copies items from the other list to this, the same way copy-constructor does that.
        /// </summary>
        /// <param name="otherList">The other list.</param>
        public void CopyFrom(IEnumerable otherList)
        {
            Guard.NotNull(() => otherList, otherList);

            // avoid excess recalculation of hash code
            TrackChanges = false;
            // Items are appended to any existing ones. With tracking off they are hashed but not
            // recorded as added.
            foreach (T item in Enumerable.Cast<T>(otherList))
            {
                Add(item);
            }

            // When the source is an EditableList, its pending added and deleted records carry
            // over, so IsChanged and RejectChanges behave as they would on the source.
            EditableList<T> editableList = otherList as EditableList<T>;
            if (editableList != null)
            {
                // copy items that are accepted added to the collection
                foreach (T item in editableList.AddedItems)
                {
                    AddedItems.Add(item);
                }

                // copy items that are accepted removed from the collection
                foreach (T item in editableList.DeletedItems)
                {
                    DeletedItems.Add(item);
                }
            }

            TrackChanges = true;
        }

        /// <summary>
        /// Copies the other list to this list, cloning all items stored in it using factory provided.
        /// </summary>
        /// <param name="otherList">The other list.</param>
        /// <param name="cloneFactory">The clone factory.</param>
        public void CopyFrom(IEnumerable otherList, Func<T, T> cloneFactory)
        {
            Guard.NotNull(() => otherList, otherList);
            Guard.NotNull(() => cloneFactory, cloneFactory);

            // Each source item is cloned exactly once and keyed by itself. Items must be non-null
            // and distinct by Equals, because ToDictionary throws otherwise.
            var itemMap = Enumerable.Cast<T>(otherList).ToDictionary(x => x, cloneFactory);
            TrackChanges = false;
            foreach (T item in Enumerable.Cast<T>(otherList))
            {
                Add(itemMap[item]);
            }

            EditableList<T> editableList = otherList as EditableList<T>;
            if (editableList != null)
            {
                // copy items that are accepted added to the collection
                foreach (T item in editableList.AddedItems)
                {
                    T current;
                    // Deleted items are not in the source list, so they are cloned here on demand.
                    // The map makes an item recorded twice share one clone, so records point at
                    // the same objects as the list.
                    if (!itemMap.TryGetValue(item, out current))
                    {
                        current = cloneFactory(item);
                        itemMap[item] = current;
                    }

                    AddedItems.Add(current);
                }

                // copy items that are accepted removed from the collection
                foreach (T item in editableList.DeletedItems)
                {
                    T current;
                    if (!itemMap.TryGetValue(item, out current))
                    {
                        current = cloneFactory(item);
                        itemMap[item] = current;
                    }

                    DeletedItems.Add(current);
                }
            }

            TrackChanges = true;
        }

        #endregion

        #region Implementation of IBindingList related to list exposes

        /// <summary>
        /// Gets current properties binding.
        /// </summary>
        private PropertyDescriptorCollection Properties
        {
            get
            {
                if (properties == null)
                {
                    // Only browsable properties of T are exposed. The result is cached for the
                    // life of the instance.
                    properties = TypeDescriptor.GetProperties(typeof(T), new[] { new BrowsableAttribute(true) });
                }

                return properties;
            }
        }

        /// <summary>
        /// Returns the collection of <see cref="T:System.ComponentModel.PropertyDescriptor"/> objects,
        /// representing the properties that can be specific to the binding list.
        /// </summary>
        /// <param name="listAccessors">An array of property descriptors to use as binding points for the binding list.</param>
        /// <returns>
        /// A <see cref="T:System.ComponentModel.PropertyDescriptorCollection"/> containing the browsable property descriptors of the list items.
        /// </returns>
        public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            // Only the top-level request without accessors is answered here.
            if (listAccessors == null || listAccessors.Length < 1)
            {
                return Properties;
            }

            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the name of the list. The name can be used by a user interface to display the name of the list.
        /// </summary>
        /// <param name="listAccessors">An array of property descriptors to use as binding points for the binding list.</param>
        /// <returns>
        /// A name for the list.
        /// </returns>
        public string GetListName(PropertyDescriptor[] listAccessors)
        {
            return typeof(T).Name;
        }

        #endregion

        #region Edit-able list specific fields

        /// <summary>
        /// Gets or sets a value indicating whether changes must be tracked.
        /// </summary>
        /// <value>
        ///   <c>true</c> if track changes; otherwise, <c>false</c>.
        /// </value>
        protected bool TrackChanges { get; set; }

        /// <summary>
        /// Gets list of added items. Wrappers around this list must be thread-safe.
        /// </summary>
        /// <value>
        /// The added items.
        /// </value>
        public IList<T> AddedItems { get; private set; }

        /// <summary>
        /// Gets list of accepted deleted items. Wrappers around this list must be thread-safe.
        /// </summary>
        /// <value>
        /// The deleted items.
        /// </value>
        public IList<T> DeletedItems { get; private set; }

        #endregion

        #region Edit-able list specific methods

        /// <summary>
        /// Inserts the item to list at <c>index</c>.
        /// </summary>
        /// <param name="index">The zero-based index.</param>
        /// <param name="item">The item.</param>
        protected override void InsertItem(int index, T item)
        {
            // Re-inserting an item that is recorded as deleted cancels the deletion instead of
            // counting as an add. Contains and Remove match by Equals and drop the first match.
            if (TrackChanges)
            {
                // was that item previously removed from the list?
                if (DeletedItems.Contains(item))
                {
                    // unmark deleted state
                    DeletedItems.Remove(item);
                }
                else
                {
                    // track change
                    AddedItems.Add(item);
                }
            }

            // change hash code
            if (item != null)
            {
                // The hash is updated even with tracking off, so it follows the list contents.
                HashCode ^= item.GetHashCode();
            }

            // now we can safely add item
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Clears all items from list.
        /// </summary>
        protected override void ClearItems()
        {
            // Items added since the last AcceptChanges are simply dropped from AddedItems. All
            // other items are recorded as deleted.
            if (TrackChanges)
            {
                // enumerate all items and mark added ones
                foreach (T item in this)
                {
                    // if item was added after the last call to AcceptChanges(), we simply remove it from the "added to list", since we undo it
                    if (AddedItems.Contains(item))
                    {
                        AddedItems.Remove(item);
                    }
                    else
                    {
                        // track change
                        DeletedItems.Add(item);
                    }
                }
            }

            // the list becomes empty, so the hash returns to its initial value
            HashCode = InitialHashCode;

            // now we can safely clear all items in list
            base.ClearItems();
        }

        /// <summary>
        /// Removes the item of the list at <c>index</c>.
        /// </summary>
        /// <param name="index">The zero-based index.</param>
        protected override void RemoveItem(int index)
        {
            // The item is read before the base removal, because afterwards the index points
            // elsewhere.
            T item = this[index];

            if (TrackChanges)
            {
                // if item was added after the last call to AcceptChanges(), we simply remove it from the "added to list", since we undo it
                if (AddedItems.Contains(item))
                {
                    AddedItems.Remove(item);
                }
                else
                {
                    // track change
                    DeletedItems.Add(item);
                }
            }

            // change hash code
            if (item != null)
            {
                HashCode ^= item.GetHashCode();
            }

            // now we can safely remove item
            base.RemoveItem(index);
        }

        #endregion

        #region Implementation of IRevertibleChangeTracking

        /// <summary>
        /// Rejects changes since the last call to <see cref="M:System.ComponentModel.IChangeTracking.AcceptChanges"/>.
        /// </summary>
        public void RejectChanges()
        {
            // With tracking off, the undo steps below are not recorded as new changes. They still
            // update HashCode through InsertItem and RemoveItem. Restored items are appended at
            // the end, not at their former positions.
            TrackChanges = false;

            // undo delete item
            this.DeletedItems.ForEach(item => base.Add(item));

            // undo add item
            this.AddedItems.ForEach(item => base.Remove(item));

            // Items that track their own changes roll back after membership is restored, so
            // re-added items are reverted too.
            Enumerable.OfType<IRevertibleChangeTracking>(this).ForEach(item => item.RejectChanges());

            // The records are cleared only after both undo passes have read them.
            this.AddedItems.Clear();
            this.DeletedItems.Clear();

            // restore listener of events
            TrackChanges = true;
        }

        #endregion

        #region Implementation of IChangeTracking

        /// <summary>
        /// Resets the object's state to unchanged by accepting the modifications.
        /// </summary>
        public void AcceptChanges()
        {
            // The hash is rebuilt from the current items after each one accepts its own changes,
            // because accepting can alter an item's hash code.
            HashCode = InitialHashCode;
            foreach (T item in this)
            {
                if (item is IChangeTracking)
                {
                    (item as IChangeTracking).AcceptChanges();
                }

                if (item != null)
                {
                    HashCode ^= item.GetHashCode();
                }
            }

            // After this, the current contents become the new baseline for both undo records.
            this.AddedItems.Clear();
            this.DeletedItems.Clear();
        }

        /// <summary>
        /// Gets a value indicating whether the object's content has been changed.
        /// </summary>
        /// <returns>
        /// true if the object's content has been changed; otherwise, false.
        /// </returns>
        public bool IsChanged
        {
            get
            {
                // List-level adds and deletes are checked first. After that, any item that tracks
                // its own changes can mark the list changed.
                if (this.AddedItems.Count > 0 || this.DeletedItems.Count > 0)
                {
                    return true;
                }

                return Enumerable.OfType<IChangeTracking>(this).Any(item => item.IsChanged);
            }
        }

        #endregion

        #region IEditableList implementation

        IList IEditableList.AddedItems
        {
            get 
            {
                // These are snapshot copies. Editing the returned lists does not affect tracking.
                return this.AddedItems.Cast<object>().ToList();
            }
        }

        IList IEditableList.DeletedItems
        {
            get
            {
                return this.DeletedItems.Cast<object>().ToList();
            }
        }

        bool IEditableList.RaiseListChangedEvents
        {
            get
            {
                return RaiseListChangedEvents;
            }

            set
            {
                RaiseListChangedEvents = value;
            }
        }

        #endregion
    }
}
