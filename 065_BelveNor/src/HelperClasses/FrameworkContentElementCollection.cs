/*
 * A list of content elements that keeps each item's DataContext in step with a stored value. Only
 * the explicit non-generic IList members, as used by XAML and other untyped callers, set it on
 * insert and clear it to null on removal. The generic List<T> members, inherited unchanged, leave
 * DataContext alone.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace BelveNor.HelperClasses
{
    public class FrameworkContentElementCollection<T> : List<T>, System.Collections.IList where T : FrameworkContentElement
    {
        private object? DataContext;
        /// <summary>
        /// Signature fits a DataContextChanged handler; stores the new value and pushes it to every
        /// current item.
        /// </summary>
        public void DataContextChanged(object? c, DependencyPropertyChangedEventArgs e)
        {
            DataContext = e.NewValue;
            foreach (var q in this)
            {
                var t = (q as FrameworkContentElement);
                if (t is not null)
                    t.DataContext = DataContext;
            }
        }

        object? System.Collections.IList.this[int index]
        {
            get { return this[index]; }
            set
            {
                ((FrameworkContentElement)this[index]).DataContext = null;
                // The cast throws InvalidCastException for a value that is not T, after the old
                // item has already lost its DataContext.
                this[index] = (T)value;
                ((FrameworkContentElement)this[index]).DataContext = DataContext;
            }
        }

        int System.Collections.IList.Add(object? value)
        {
            var i = value as T;
            if (i is not null)
            {
                i.DataContext = DataContext;
                Add(i);
                // Returns the index of the appended item, as IList.Add requires.
                return Count - 1;
            }
            else
                throw new NotSupportedException("Item war kein FrameworkContentElement");
        }

        void System.Collections.IList.Clear()
        {
            foreach (var q in this)
            {
                var t = (q as FrameworkContentElement);
                if (t is not null)
                    t.DataContext = null;
            }
            Clear();
        }

        void System.Collections.IList.Insert(int index, object? value)
        {
            // Unlike Add, a non-T value is ignored silently here and in Remove.
            var i = value as T;
            if (i is not null)
            {
                i.DataContext = DataContext;
                Insert(index, i);
            }
        }

        void System.Collections.IList.Remove(object? value)
        {
            var i = value as T;
            if (i is not null)
            {
                i.DataContext = null;
                Remove(i);
            }
        }

        void System.Collections.IList.RemoveAt(int index)
        {
            ((FrameworkContentElement)this[index]).DataContext = null;
            RemoveAt(index);
        }
    }
}
