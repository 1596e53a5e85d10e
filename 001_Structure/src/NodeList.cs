/*
 * Keeps a list that raises ElementAdded and ElementRemoved for items passing through its own Add,
 * AddRange, Remove, RemoveAt, RemoveRange and Clear. These members hide the List<T> ones with new
 * instead of overriding them, so events fire only when the call is made through a NodeList<T>
 * reference; code holding the same object as List<T> changes it without any event. The single-item
 * methods raise their event after the change, while the range and clear methods raise it before,
 * so their handlers still see the items in the list.
 */
using System;
using System.Collections.Generic;

namespace Structure
{
    internal class NodeList<T> : List<T>
    {
        /// <summary>
        /// Event, welches gefeuert wird, sobald ein Knoten hinzugefügt wird.
        /// </summary>
        public event ElementAddedEventHandler ElementAdded;
        
        /// <summary>
        /// Event, welches gefeuert wird, sobald ein Knoten entfernt wird.
        /// </summary>
        public event ElementRemovedEventHandler ElementRemoved;

        public delegate void ElementAddedEventHandler(object sender, NodeListEventArgs e);
        
        public delegate void ElementRemovedEventHandler(object sender, NodeListEventArgs e);

        /// <summary>
        /// Eventargument, was beim feuern von Knoten mit übergeben wird.
        /// </summary>
        public class NodeListEventArgs : EventArgs
        {
            public object Element { get; set; }
        }

        /// <summary>
        /// The event fires after base.Add, so handlers already see the new item counted in the
        /// list.
        /// </summary>
        public new void Add(T item)
        {
            base.Add(item);
            if (ElementAdded != null)
            {
                NodeListEventArgs args = new NodeListEventArgs();
                args.Element = item;
                this.ElementAdded(this, args);
            }
        }

        /// <summary>
        /// Each item is reported before base.AddRange runs, so a handler reading the list sees none
        /// of the new items yet; the collection is enumerated twice, here and in the base call.
        /// </summary>
        public new void AddRange(IEnumerable<T> collection)
        {
            NodeListEventArgs args;
            foreach (T item in collection)
            {
                if (ElementAdded != null)
                {
                    args = new NodeListEventArgs();
                    args.Element = item;
                    this.ElementAdded(this, args);
                }
            }
            base.AddRange(collection);
        }

        /// <summary>
        /// The element is read before removal so it can still be reported once base.RemoveAt has
        /// shifted the later items down.
        /// </summary>
        public new void RemoveAt(int index)
        {
            object obj = this[index];
            base.RemoveAt(index);
            if (ElementRemoved != null)
            {
                NodeListEventArgs args = new NodeListEventArgs();
                args.Element = obj;
                this.ElementRemoved(this, args);
            }
        }

        public new void Remove(T item)
        {
            base.Remove(item);
            if (ElementRemoved != null)
            {
                NodeListEventArgs args = new NodeListEventArgs();
                args.Element = item;
                this.ElementRemoved(this, args);
            }
        }

        /// <summary>
        /// Items from index to index+count-1 are reported first, e.g. index 2 and count 3 reports
        /// items 2, 3 and 4, and only then does the base call remove them.
        /// </summary>
        public new void RemoveRange(int index, int count)
        {
            for (int i = index; i < (index + count); i++)
            {
                if (ElementRemoved != null)
                {
                    object obj = this[i];
                    NodeListEventArgs args = new NodeListEventArgs();
                    args.Element = obj;
                    this.ElementRemoved(this, args);
                }
            }
            base.RemoveRange(index, count);
        }

        public new void RemoveAll(Predicate<T> match)
        {
            throw new NotImplementedException("This function is not implemented in NodeList");
        }

        public new void Clear()
        {
            for (int i = 0; i < this.Count; i++)
            {
                if ( ElementRemoved != null)
                {
                    object obj = this[i];
                    NodeListEventArgs args = new NodeListEventArgs();
                    args.Element = obj;
                    this.ElementRemoved(this, args);
                }
            }
            base.Clear();

        }
    }
}
