/*
 * Tracks additions, removals and edits of a collection of wrappers against a snapshot taken at
 * construction and at each AcceptChanges. The snapshot is compared by reference through Except and
 * Intersect, while edits come from each item's own IsChanged. Each item's PropertyChanged is
 * hooked while the item is in the collection, and both an item's IsChanged notice and any
 * collection change are passed on as this collection's IsChanged.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace IreneMVVMExtensions.Wrapper
{
    /// <summary>
    /// A collection of wrappers that knows what was added, removed or changed since the last
    /// AcceptChanges, and can put it back.
    /// </summary>
    public class ChangeTrackingCollection<T> : ObservableCollection<T>, IRevertibleChangeTracking
        where T : class, IRevertibleChangeTracking, INotifyPropertyChanged
    {
        /// <summary>
        /// The snapshot is replaced rather than mutated, so RejectChanges can go through it while
        /// it clears the collection.
        /// </summary>
        private List<T> _originalItems;

        public ChangeTrackingCollection(IEnumerable<T> items) : base(items)
        {
            _originalItems = this.ToList();
            // The base constructor raises no collection change, so the initial items are hooked
            // here rather than in OnCollectionChanged.
            foreach (var item in this)
            {
                item.PropertyChanged += ItemPropertyChanged;
            }
        }

        public IEnumerable<T> AddedItems => this.Except(_originalItems);

        public IEnumerable<T> RemovedItems => _originalItems.Except(this);

        /// <summary>
        /// Only items in both the snapshot and the collection count as modified; an added item that
        /// was also edited counts only as added.
        /// </summary>
        public IEnumerable<T> ModifiedItems => this.Intersect(_originalItems).Where(i => i.IsChanged);

        public bool IsChanged => AddedItems.Any() || RemovedItems.Any() || ModifiedItems.Any();

        public void AcceptChanges()
        {
            // Items removed since the last accept are not accepted; they simply leave the
            // snapshot.
            foreach (var item in this)
            {
                item.AcceptChanges();
            }
            _originalItems = this.ToList();
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsChanged)));
        }

        public void RejectChanges()
        {
            var originals = _originalItems;
            // Clear goes through ClearItems, which unhooks every item first, because the reset
            // event it raises carries no OldItems.
            Clear();
            // Items added since the last accept are dropped without being rejected; only the
            // original items are restored.
            foreach (var item in originals)
            {
                item.RejectChanges();
                // Each item is rejected before it is added, and the Add raises a collection change
                // that hooks it again.
                Add(item);
            }
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsChanged)));
        }

        /// <summary>
        /// Keeps the hooks in step with adds, removes and replaces, then reports IsChanged after
        /// every collection change.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (T item in e.OldItems) item.PropertyChanged -= ItemPropertyChanged;
            }
            if (e.NewItems != null)
            {
                foreach (T item in e.NewItems) item.PropertyChanged += ItemPropertyChanged;
            }
            base.OnCollectionChanged(e);
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsChanged)));
        }

        protected override void ClearItems()
        {
            foreach (var item in this) item.PropertyChanged -= ItemPropertyChanged;
            base.ClearItems();
        }

        private void ItemPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Only an item's IsChanged is passed on; its other property changes do not reach this
            // collection's listeners.
            if (e.PropertyName == nameof(IsChanged))
            {
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsChanged)));
            }
        }
    }
}
