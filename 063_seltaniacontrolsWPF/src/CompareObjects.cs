using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace seltania.controlsWPF
{
    /// <summary>
    /// Static helpers that decide value equality or ordering of two arbitrary objects, working only
    /// when one runtime type is assignable from the other.
    /// </summary>
    public static class CompareObjects
    {
        /// <summary>
        /// Compares whether the values of the objects are the same
        /// </summary>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool Equal(object obj1, object obj2)
        {
            // Same reference, including both null, counts as equal before any type inspection.
            if (obj1 == obj2) return true;
            if (obj1 == null || obj2 == null) return false;
            // The 'nearest' class must implement IComparable
            if (obj1.GetType().IsAssignableFrom(obj2.GetType()))
            {
                // The interface lookup is by simple name, so any interface named IComparable in
                // another namespace also matches, and the cast would then throw.
                if (obj1.GetType().GetInterface(typeof(IComparable).Name)!= null) return ((IComparable)obj1).CompareTo(obj2) == 0;

                // An exception thrown from an overridden Equals is treated as not equal rather
                // than passed to the caller.
                try { return obj1.Equals(obj2); } catch { return false; }
            }
            else if (obj2.GetType().IsAssignableFrom(obj1.GetType()))
            {
                // Mirror of the branch above with obj2 as the base type; CompareTo is called on
                // obj2 so its implementation decides.
                if (obj2.GetType().GetInterface(typeof(IComparable).Name)!= null) return ((IComparable)obj2).CompareTo(obj1) == 0;

                try { return obj2.Equals(obj1); } catch { return false; }
            }
            else
                return false;
        }

        /// <summary>
        /// Returns a sign like CompareTo, or null when the two objects cannot be ordered: unrelated
        /// types, or not comparable and not equal.
        /// </summary>
        static int? Compare(object obj1, object obj2)
        {

            if (obj1 == obj2) return 0;
            // A null sorts before any non-null object.
            if (obj1 == null) return -1;
            if (obj2 == null) return 1;

            // The 'nearest' class must implement IComparable
            if (obj1.GetType().IsAssignableFrom(obj2.GetType()))
            {
                if (obj1.GetType().GetInterface(typeof(IComparable).Name) != null)
                    return ((IComparable)obj1).CompareTo(obj2);

                try
                {
                    if (obj1.Equals(obj2))
                        return 0;

                }
                catch { }
            }
            else if (obj2.GetType().IsAssignableFrom(obj1.GetType()))
            {
                // The result is negated because obj2 is the receiver here, keeping the sign
                // relative to obj1.
                if (obj2.GetType().GetInterface(typeof(IComparable).Name) != null)
                    return -((IComparable)obj2).CompareTo(obj1);

                try
                {
                    if (obj2.Equals(obj1))
                        return 0;
                }
                catch { }
            }

            // Reached for unrelated types and for comparable-less types whose Equals is false or
            // throws.
            return null;
        }
    }

    /// <summary>
    /// A comparer that checks references are the same.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class IsObjectComparer<T> : IEqualityComparer<T>
        where T : class
    {
        [DebuggerStepThrough]
        bool IEqualityComparer<T>.Equals(T x, T y)
        {
            // Reference equality only; an overridden == operator on T is not used because T is
            // constrained only to class.
            return x == y;
        }

        [DebuggerStepThrough]
        public bool Equals(T x, T y)
        {
            // The public overloads forward to the explicit interface members so both call paths
            // give the same answer.
            return ((IEqualityComparer<T>)this).Equals(x, y);
        }

        [DebuggerStepThrough]
        int IEqualityComparer<T>.GetHashCode(T obj)
        {
            // Identity hash that ignores any GetHashCode override, consistent with the
            // reference-only Equals above.
            return RuntimeHelpers.GetHashCode(obj);
        }

        [DebuggerStepThrough]
        public int GetHashCode(T obj)
        {
            return ((IEqualityComparer<T>)this).GetHashCode(obj);
        }
    }

    /// <summary>
    /// A comparer that checks references are the same otherwse compares the 'values' for simple types and checks Equals for complex types.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class IsObjectThenEqualComparer<T> : IEqualityComparer<T>
        where T : class
    {
        bool IEqualityComparer<T>.Equals(T x, T y)
        {
            return CompareObjects.Equal(x, y);
        }

        public bool Equals(T x, T y)
        {
            return ((IEqualityComparer<T>)this).Equals(x, y);
        }

        int IEqualityComparer<T>.GetHashCode(T obj)
        {
            // Uses the object's own hash so that distinct instances with equal values share a
            // hash bucket.
            return obj.GetHashCode();
        }

        public int GetHashCode(T obj)
        {
            return ((IEqualityComparer<T>)this).GetHashCode(obj);
        }
    }
}
