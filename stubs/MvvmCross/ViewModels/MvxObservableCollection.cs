// Stands in for MvvmCross.ViewModels.MvxObservableCollection<T>: an ObservableCollection with range
// operations that raise one notification per operation.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace MvvmCross.ViewModels
{
    public class MvxObservableCollection<T> : ObservableCollection<T>
    {
        private int suppressEvents;

        public MvxObservableCollection()
        {
        }

        public MvxObservableCollection(IEnumerable<T> items) : base(items)
        {
        }

        public void AddRange(IEnumerable<T> items)
        {
            var added = items.ToList();
            if (added.Count == 0)
            {
                return;
            }
            var startIndex = Count;
            Suppressed(() =>
            {
                foreach (var item in added)
                {
                    Add(item);
                }
            });
            RaiseChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added, startIndex));
        }

        public void RemoveItems(IEnumerable<T> items)
        {
            var removed = items.ToList();
            Suppressed(() =>
            {
                foreach (var item in removed)
                {
                    Remove(item);
                }
            });
            RaiseReset();
        }

        public void RemoveRange(int start, int count)
        {
            Suppressed(() =>
            {
                for (var i = 0; i < count; i++)
                {
                    RemoveAt(start);
                }
            });
            RaiseReset();
        }

        /// <summary>
        /// Clears the collection and fills it with items, raising a single Reset.
        /// </summary>
        public void ReplaceWith(IEnumerable<T> items)
        {
            var replacement = items.ToList();
            Suppressed(() =>
            {
                Clear();
                foreach (var item in replacement)
                {
                    Add(item);
                }
            });
            RaiseReset();
        }

        public void SwitchTo(IEnumerable<T> items)
        {
            // Unlike MvvmCross, whose SwitchTo removes the items missing from the new list and
            // adds only the new ones, this stub clears and refills the collection and raises one
            // Reset. For example, [a, b] switched to [b, c] ends as [b, c] either way, but here b
            // is removed and added again.
            ReplaceWith(items);
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (suppressEvents == 0)
            {
                base.OnCollectionChanged(e);
            }
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (suppressEvents == 0)
            {
                base.OnPropertyChanged(e);
            }
        }

        private void Suppressed(System.Action action)
        {
            suppressEvents++;
            try
            {
                action();
            }
            finally
            {
                suppressEvents--;
            }
        }

        private void RaiseReset()
        {
            RaiseChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void RaiseChanged(NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(e);
        }
    }
}
