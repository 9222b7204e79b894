/*
 * Extends the project's observable collection with a switch that rejects changes and a queue that
 * holds back change notifications. Single-item edits pass through the overridden insert, remove,
 * set, move and clear methods, which throw InvalidOperationException while AllowModifying is
 * false. Each CollectionChanged event is first handed to an optional priority handler, then either
 * raised at once or queued while delayed. PushNotifications replays the queue in order. The paired
 * methods DelayNotificationsAndEnableModifying and PushNotificationsAndDisableModifying bracket a
 * batch of edits.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace TorteDex.ComponentModel
{
    public class EnhancedObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Called for every collection change before any queuing or suppression, so it sees changes
        /// that other listeners receive only later.
        /// </summary>
        private readonly NotifyCollectionChangedEventHandler _priorityNotification = null;
        private readonly Queue<NotifyCollectionChangedEventArgs> _queuedNotifications = new Queue<NotifyCollectionChangedEventArgs>();
        private bool _disregardNotifications = false;

        /// <summary>
        /// With this constructor, changes are allowed and notifications are raised immediately.
        /// </summary>
        public EnhancedObservableCollection()
        {
            AllowModifying = true;
        }

        public EnhancedObservableCollection(bool isNotificationsDelayed, bool allowModifying)
        {
            IsNotificationsDelayed = isNotificationsDelayed;
            AllowModifying = allowModifying;
        }

        public EnhancedObservableCollection(NotifyCollectionChangedEventHandler priorityNotification)
            : this()
        {
            _priorityNotification = priorityNotification;
        }

        protected override void ClearItems()
        {
            if (!AllowModifying)
            {
                throw new InvalidOperationException();
            }

            base.ClearItems();
        }

        protected override void InsertItem(int index, T item)
        {
            if (!AllowModifying)
            {
                throw new InvalidOperationException();
            }

            base.InsertItem(index, item);
        }

        protected override void MoveItem(int oldIndex, int newIndex)
        {
            if (!AllowModifying)
            {
                throw new InvalidOperationException();
            }

            base.MoveItem(oldIndex, newIndex);
        }

        protected override void RemoveItem(int index)
        {
            if (!AllowModifying)
            {
                throw new InvalidOperationException();
            }

            base.RemoveItem(index);
        }

        protected override void SetItem(int index, T item)
        {
            if (!AllowModifying)
            {
                throw new InvalidOperationException();
            }

            base.SetItem(index, item);
        }

        public void RemoveRange(IEnumerable<T> items)
        {
            List<T> removed = new List<T>();
            // Copied first, so the enumeration is unaffected when items is this collection itself.
            items = new List<T>(items);
            _disregardNotifications = true;

            // Items.Remove works on the inner list, so neither the AllowModifying check nor any
            // per-item event runs. Only items actually found are reported, and an item listed
            // twice removes two occurrences if both are present.
            foreach (T item in items)
                if (Items.Remove(item))
                    removed.Add(item);

            // A single Remove event carries all removed items and is raised even when none
            // matched. It still goes through OnCollectionChanged, so it can be queued.
            NotifyCollectionChangedEventArgs e =
                new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removed);
            _disregardNotifications = false;

            // Property notifications are not delayed; they fire now even while collection events
            // are queued.
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(e);
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (_priorityNotification != null)
                _priorityNotification(this, e);

            if (_disregardNotifications)
                return;

            if (!IsNotificationsDelayed)
            {
                base.OnCollectionChanged(e);
            }
            else
            {
                _queuedNotifications.Enqueue(e);
            }
        }

        public bool IsNotificationsDelayed
        {
            get;
            private set;
        }

        public bool AllowModifying
        {
            get;
            set;
        }

        public void DelayNotificationsAndEnableModifying()
        {
            AllowModifying = true;
            DelayNotifications();
        }

        public void PushNotificationsAndDisableModifying()
        {
            AllowModifying = false;
            PushNotifications();
        }

        public void DelayNotifications()
        {
            IsNotificationsDelayed = true;
        }

        public void PushNotifications()
        {
            // Raised through the base in arrival order, skipping the priority handler, which
            // already saw each event when it was queued.
            while (_queuedNotifications.Count > 0)
            {
                base.OnCollectionChanged(_queuedNotifications.Dequeue());
            }

            IsNotificationsDelayed = false;
        }
    }
}
