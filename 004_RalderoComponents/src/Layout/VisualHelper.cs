/*
 * Walks WPF element trees. Two searches go depth-first through the visual children to find all
 * matches of a type, or only the first. Both step into a Popup's Child when the popup reports no
 * visual children. A third method climbs through visual, logical and templated parents to find the
 * Nth ancestor of a type.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Raldero.Components.Layout
{
    // <summary>
    /// Helper methods for retrieving specific visuals out of the visual tree.
    /// </summary>
    public static class VisualHelper
    {
        /// <summary>
        /// Looks for all child controls of a given type within a parent
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject ParentObject) where T : DependencyObject
        {
            // This is an iterator, so nothing runs until enumeration starts, and a null parent
            // yields an empty sequence.
            if (ParentObject == null) yield break;

            int ChildrenCount = VisualTreeHelper.GetChildrenCount(ParentObject);

            if (ChildrenCount == 0)
            {
                //  This will catch cases like Popups that don't get
                //  included in the VisualTreeHelper
                if (ParentObject is Popup popup)
                {
                    foreach (var col in FindVisualChildren<T>(popup.Child))
                    {
                        yield return col;
                    }
                }

                yield break;
            }

            // Pre-order traversal: each child is yielded before its descendants.
            for (int i = 0; i < ChildrenCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(ParentObject, i);

                // A matching child is still searched, so matches nested inside it are returned as
                // well.
                if (child is T element)
                {
                    yield return element;
                }

                //  Search this child's visual tree, and return any found
                //  element recursively
                foreach (var col in FindVisualChildren<T>(child))
                {
                    yield return col;
                }
            }
        }

        /// <summary>
        /// Returns the first match in the same depth-first order, or null when the parent is null
        /// or nothing matches.
        /// </summary>
        public static T FindFirstVisualChild<T>(DependencyObject ParentObject) where T : DependencyObject
        {
            if (ParentObject != null)
            {
                int count = VisualTreeHelper.GetChildrenCount(ParentObject);

                if (count == 0 && ParentObject is Popup)
                {
                    return FindFirstVisualChild<T>(((Popup)ParentObject).Child);
                }

                for (int i = 0; i < count; ++i)
                {
                    var child = VisualTreeHelper.GetChild(ParentObject, i);

                    if (child is T val)
                    {
                        return val;
                    }

                    // An earlier child's whole subtree is searched before later siblings, so a
                    // deep match under the first child wins over a direct match in the second.
                    T childresult = FindFirstVisualChild<T>(child);

                    if (childresult != null)
                    {
                        return childresult;
                    }
                }
            }

            return default;
        }

        /// <summary>
        /// Count picks which matching ancestor to return: 1 is the nearest T, 2 the next one above
        /// it, and values below 1 act as 1.
        /// </summary>
        public static T FindVisualParent<T>(DependencyObject ChildObject, int Count = 1) where T : DependencyObject
        {
            if (ChildObject != null)
            {
                DependencyObject ParentObject = null;

                // VisualTreeHelper.GetParent accepts only Visual or Visual3D, so other objects
                // skip straight to the logical tree.
                if (ChildObject is Visual || ChildObject is System.Windows.Media.Media3D.Visual3D)
                {
                    ParentObject = VisualTreeHelper.GetParent(ChildObject);
                }

                if (ParentObject == null)
                {
                    if (ChildObject is FrameworkElement || ChildObject is FrameworkContentElement)
                    {
                        ParentObject = LogicalTreeHelper.GetParent(ChildObject);
                    }
                }

                // The last fallbacks are Parent, then TemplatedParent, for elements with no visual
                // or logical parent.
                if (ParentObject == null && ChildObject is FrameworkElement fe)
                {
                    ParentObject = fe.Parent;

                    if (ParentObject == null)
                    {
                        ParentObject = fe.TemplatedParent;
                    }
                }
                else if (ParentObject == null && ChildObject is FrameworkContentElement fce)
                {
                    ParentObject = fce.Parent;

                    if (ParentObject == null)
                    {
                        ParentObject = fce.TemplatedParent;
                    }
                }

                if (ParentObject != null)
                {
                    if (Count <= 1 && ParentObject is T)
                    {
                        return ParentObject as T;
                    }
                    else
                    {
                        // Each matching ancestor below the wanted one lowers Count by one; with
                        // Count 2, the first Grid is skipped and the next one is returned. The
                        // recursion ends with null once no parent is found.
                        return FindVisualParent<T>(ParentObject, ParentObject is T ? Count - 1 : Count);
                    }
                }
            }

            return default;
        }
    }
}
