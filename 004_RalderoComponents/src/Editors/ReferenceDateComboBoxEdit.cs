/*
 * Filters a combo box's items by a reference date. Whenever ReferenceDate or the typed ItemsSource
 * changes, InvalidateItemsSource rebuilds the base ItemsSource from only the items whose validity
 * window contains that date. The current selection is kept in the list even after it has expired.
 */
using DevExpress.Xpf.Editors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Raldero.Components.Editors
{
    public class ReferenceDateComboBoxEdit : ComboBoxEdit
    {
        /// <summary>
        /// The default DateTime.Now is read once, when this static field is initialized, so every
        /// instance that never sets ReferenceDate filters by that same moment.
        /// </summary>
        public static readonly DependencyProperty ReferenceDateProperty =
            DependencyProperty.Register(nameof(ReferenceDate), typeof(DateTime), typeof(ReferenceDateComboBoxEdit),
                new PropertyMetadata(DateTime.Now, ReferenceDateChanged));
        public DateTime ReferenceDate
        {
            get { return (DateTime)GetValue(ReferenceDateProperty); }
            set { SetValue(ReferenceDateProperty, value); }
        }

        static void ReferenceDateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ReferenceDateComboBoxEdit)d).InvalidateItemsSource();
        }

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(IList<IReferenceDateComboBoxEditItem>), typeof(ReferenceDateComboBoxEdit),
                new PropertyMetadata(null, OnItemsSourceChanged));
        /// <summary>
        /// Hides the base ItemsSource. This typed list is the unfiltered input, while
        /// base.ItemsSource receives the filtered array built from it.
        /// </summary>
        public new IList<IReferenceDateComboBoxEditItem> ItemsSource
        {
            get { return (IList<IReferenceDateComboBoxEditItem>)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ReferenceDateComboBoxEdit)d).InvalidateItemsSource();
        }

        private void InvalidateItemsSource()
        {
            if (ItemsSource == null)
            {
                base.ItemsSource = null;
                return;
            }

            // The start is inclusive and the end is exclusive, and a missing bound is open. For an
            // item valid from 1 Jan to 1 Feb, a reference date of 31 Jan keeps it and 1 Feb drops
            // it.
            var validItems = ItemsSource
                .Where(x =>
                    (!x.StartValidityDate.HasValue || ReferenceDate >= x.StartValidityDate) &&
                    (!x.EndValidityDate.HasValue || ReferenceDate < x.EndValidityDate))
                .ToArray();

            // An expired current selection is appended at the end so the editor can still show it
            // instead of losing the value.
            if (base.EditValue is IReferenceDateComboBoxEditItem current &&
                !validItems.Contains(current))
            {
                validItems = validItems.Append(current).ToArray();
            }

            base.ItemsSource = validItems;
        }
    }
}
