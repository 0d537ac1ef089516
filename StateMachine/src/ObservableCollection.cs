/*
 * A Collection<T> that reports every change through CollectionChanged, listing removed items in
 * OldItems and added ones in NewItems. The overrides cover insert, replace, remove and clear,
 * through which Collection<T> routes all public edits. Each override raises the event after the
 * underlying list has changed, so handlers see the new contents.
 */
using System;
using System.Collections.Generic;

namespace StateMachine
{
	//this class exposes the CollectionChanged event
	public class ObservableCollection<T> : System.Collections.ObjectModel.Collection<T>
	{
        public ObservableCollection()
            : base()
        {
        }

	    private event EventHandler<CollectionChangedEventArgs<T>> CollectionChangedEvent;
	    
        public event EventHandler<CollectionChangedEventArgs<T>> CollectionChanged
	    {
	        add
	        {
	            CollectionChangedEvent += value;
	        }
	        remove
	        {
	            CollectionChangedEvent -= value;
	        }
	    }

	    protected override void InsertItem(int index, T newItem)
	    {
	        base.InsertItem(index, newItem);

	        if (CollectionChangedEvent != null)
	        {
	            CollectionChangedEventArgs<T> ccea = new CollectionChangedEventArgs<T>();
	            ccea.NewItems.Add(newItem);
	            CollectionChangedEvent(this, ccea);
	        }
	    }

	    protected override void SetItem(int index, T newItem)
	    {
	        // The old item is read before base.SetItem overwrites it; a replace reports both
	        // lists, with one item in each.
	        T oldItem = this.Items[index];

            base.SetItem(index, newItem);

	        if (CollectionChangedEvent != null)
	        {
	            CollectionChangedEventArgs<T> ccea = new CollectionChangedEventArgs<T>();
	            ccea.OldItems.Add(oldItem);
	            ccea.NewItems.Add(newItem);
	            CollectionChangedEvent(this, ccea);
	        }
	    }

	    protected override void RemoveItem(int index)
	    {
	        T oldItem = this.Items[index];

            base.RemoveItem(index);

	        if (CollectionChangedEvent != null)
	        {
	            CollectionChangedEventArgs<T> ccea = new CollectionChangedEventArgs<T>();
	            ccea.OldItems.Add(oldItem);
	            CollectionChangedEvent(this, ccea);
	        }
	    }

	    protected override void ClearItems()
	    {
	        if (CollectionChangedEvent != null)
	        {
	            CollectionChangedEventArgs<T> ccea = new CollectionChangedEventArgs<T>();
	            // Items is copied into OldItems before clearing because it is the live list that
	            // ClearItems empties; with no subscribers, the clear happens without an event.
	            ccea.OldItems.AddRange(this.Items);
	            base.ClearItems();
	            CollectionChangedEvent(this, ccea);
	        }
            else
                base.ClearItems();
	    }
	}

	public class CollectionChangedEventArgs<T> : EventArgs
	{
		public readonly List<T> OldItems = new List<T>();
		public readonly List<T> NewItems = new List<T>();
	}
}
