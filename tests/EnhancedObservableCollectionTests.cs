/*
 * Tests the delayed notifications, modification lock, priority handler and RemoveRange of
 * EnhancedObservableCollection. Most tests record the regular CollectionChanged arguments in the
 * _changes field. Because xUnit creates a new instance of the class for each test, the list starts
 * empty in every test.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using TorteDex.ComponentModel;
using Xunit;

namespace TorteDex.Tests
{
    public class EnhancedObservableCollectionTests
    {
        /// <summary>
        /// Holds the arguments in arrival order; the assertions check both the count and the order.
        /// </summary>
        private readonly List<NotifyCollectionChangedEventArgs> _changes = new List<NotifyCollectionChangedEventArgs>();

        [Fact]
        public void LockedCollectionRefusesEveryChange()
        {
            // The test expects this construction to start with notifications delayed and
            // modification refused.
            EnhancedObservableCollection<int> collection = new EnhancedObservableCollection<int>(true, false);
            Assert.True(collection.IsNotificationsDelayed);
            Assert.Throws<InvalidOperationException>(() => collection.Add(1));

            // Modification is enabled while notifications stay held back, so both adds are queued
            // and not raised.
            collection.DelayNotificationsAndEnableModifying();
            collection.Add(1);
            collection.Add(2);
            // The handler is attached only after the adds, yet it receives both queued changes at
            // the push. The queue therefore goes to whichever handlers are subscribed at push
            // time.
            collection.CollectionChanged += (sender, e) => _changes.Add(e);
            collection.PushNotificationsAndDisableModifying();

            Assert.Equal(2, _changes.Count);
            Assert.False(collection.IsNotificationsDelayed);
            // Once modification is disabled, every mutating member, including the indexer setter
            // and Move, is expected to throw, and the contents stay 1, 2.
            Assert.Throws<InvalidOperationException>(() => collection.Add(3));
            Assert.Throws<InvalidOperationException>(() => collection.Insert(0, 3));
            Assert.Throws<InvalidOperationException>(() => collection.Remove(1));
            Assert.Throws<InvalidOperationException>(() => collection.Clear());
            Assert.Throws<InvalidOperationException>(() => collection[0] = 3);
            Assert.Throws<InvalidOperationException>(() => collection.Move(0, 1));
            Assert.Equal(new[] { 1, 2 }, collection);
        }

        [Fact]
        public void DelayedNotificationsArePushedInOrder()
        {
            EnhancedObservableCollection<int> collection = new EnhancedObservableCollection<int>();
            collection.CollectionChanged += (sender, e) => _changes.Add(e);
            collection.DelayNotifications();
            collection.Add(1);
            collection.Add(2);
            collection.Remove(1);
            // Nothing reaches the regular handler before the push.
            Assert.Empty(_changes);

            collection.PushNotifications();

            Assert.Equal(new[] { NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Add, NotifyCollectionChangedAction.Remove },
                _changes.Select(e => e.Action).ToArray());
            // Add arguments carry NewItems and Remove arguments carry OldItems, so the coalesce
            // picks whichever is set. The sequence 1, 2, 1 shows that each change keeps its own
            // item.
            Assert.Equal(new object[] { 1, 2, 1 }, _changes.Select(e => (e.NewItems ?? e.OldItems)[0]));
        }

        [Fact]
        public void PriorityHandlerReceivesChangesWhileDelayed()
        {
            List<NotifyCollectionChangedEventArgs> priority = new List<NotifyCollectionChangedEventArgs>();
            // The handler passed to the constructor is expected to receive changes even while
            // delivery to regular handlers is delayed.
            EnhancedObservableCollection<int> collection = new EnhancedObservableCollection<int>((sender, e) => priority.Add(e));
            collection.CollectionChanged += (sender, e) => _changes.Add(e);
            collection.DelayNotifications();

            collection.Add(1);
            collection.AddRange(new[] { 2, 3 });

            // The count is two: one for Add(1) and one for the whole AddRange, so the range is
            // reported as a single change.
            Assert.Equal(2, priority.Count);
            Assert.Empty(_changes);
        }

        [Fact]
        public void RemoveRangeRemovesTheItemsWithOneNotification()
        {
            EnhancedObservableCollection<int> collection = new EnhancedObservableCollection<int> { 1, 2, 3, 4 };
            List<string> properties = new List<string>();
            collection.CollectionChanged += (sender, e) => _changes.Add(e);
            ((INotifyPropertyChanged)collection).PropertyChanged += (sender, e) => properties.Add(e.PropertyName);

            // 9 is not in the collection and is skipped, so OldItems holds only 1 and 3.
            collection.RemoveRange(new[] { 1, 3, 9 });

            Assert.Equal(new[] { 2, 4 }, collection);
            NotifyCollectionChangedEventArgs change = Assert.Single(_changes);
            Assert.Equal(NotifyCollectionChangedAction.Remove, change.Action);
            Assert.Equal(new[] { 1, 3 }, change.OldItems);
            // Count and Item[] are each raised once for the whole removal.
            Assert.Equal(new[] { "Count", "Item[]" }, properties);

            // The source is a lazy query over the collection itself; the test expects only 4 to be
            // removed, because 2 is not greater than 2.
            collection.RemoveRange(collection.Where(i => i > 2));
            collection.Add(5);

            Assert.Equal(new[] { 2, 5 }, collection);
            Assert.Equal(new[] { 4 }, _changes[1].OldItems);
            // Three changes are recorded: the first RemoveRange, the second RemoveRange and
            // Add(5).
            Assert.Equal(3, _changes.Count);
        }
    }
}
