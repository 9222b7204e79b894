/*
 * Checks that AddRange, called through the IObservableCollection interface, appends the items in
 * order. It must raise exactly one Add notification plus one property change each for Count and
 * Item[].
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using TorteDex.ComponentModel;
using Xunit;

namespace TorteDex.Tests
{
    public class ObservableCollectionTests
    {
        [Fact]
        public void AddRangeAddsAllItemsInOrderWithOneNotification()
        {
            IObservableCollection<int> collection = new ObservableCollection<int> { 1 };
            List<NotifyCollectionChangedEventArgs> changes = new List<NotifyCollectionChangedEventArgs>();
            List<string> properties = new List<string>();
            collection.CollectionChanged += (sender, e) => changes.Add(e);
            collection.PropertyChanged += (sender, e) => properties.Add(e.PropertyName);

            collection.AddRange(new[] { 2, 3 });

            Assert.Equal(new[] { 1, 2, 3 }, collection);
            Assert.Equal(3, collection[2]);
            NotifyCollectionChangedEventArgs change = Assert.Single(changes);
            Assert.Equal(NotifyCollectionChangedAction.Add, change.Action);
            Assert.Equal(new[] { 2, 3 }, change.NewItems);
            // The starting index is 1 because the range goes after the single existing item.
            Assert.Equal(1, change.NewStartingIndex);
            Assert.Equal(new[] { "Count", "Item[]" }, properties);

            // The source is a lazy query over the collection itself; the result shows that 2 and 3
            // are appended exactly once.
            collection.AddRange(collection.Where(i => i > 1));

            Assert.Equal(new[] { 1, 2, 3, 2, 3 }, collection);
            Assert.Equal(new[] { 2, 3 }, changes[1].NewItems);
        }
    }
}
