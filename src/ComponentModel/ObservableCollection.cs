/*
 * Adds bulk appending to the standard ObservableCollection, raising one Add notification instead
 * of one per item.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace TorteDex.ComponentModel
{
    public class ObservableCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>, IObservableCollection<T>
    {
        public void AddRange(IEnumerable<T> items)
        {
            // Start index of the new block: with 3 items, adding two places them at 3 and 4, and
            // the event reports index 3.
            int index = Count;
            List<T> added = new List<T>(items);
            // Inserting into Items skips InsertItem, so overrides of it in derived types do not
            // run.
            foreach (T item in added)
                Items.Insert(Count, item);

            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, added, index));
        }
    }
}
