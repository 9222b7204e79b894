using System.Collections.Generic;
using System.Collections.Specialized;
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
            collection.CollectionChanged += (sender, e) => changes.Add(e);

            collection.AddRange(new[] { 2, 3 });

            Assert.Equal(new[] { 1, 2, 3 }, collection);
            Assert.Equal(3, collection[2]);
            NotifyCollectionChangedEventArgs change = Assert.Single(changes);
            Assert.Equal(NotifyCollectionChangedAction.Add, change.Action);
            Assert.Equal(new[] { 2, 3 }, change.NewItems);
        }
    }
}
