using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace TorteDex.ComponentModel
{
    /// <summary>
    /// Represents a dynamic data collection that provides notifications when items get added, removed, or when the whole list is refreshed.
    /// </summary>
    public interface IObservableCollection<T> : ICollection<T>,
        INotifyCollectionChanged, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the element at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the element to get.</param>
        T this[int index]
        {
            // Read-only here; assigning by index needs the concrete collection.
            get;
        }
    }
}
