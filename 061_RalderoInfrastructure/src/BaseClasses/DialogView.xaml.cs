/*
 * Holds two building blocks. DialogViewBase is an abstract WPF ContentControl that adds vertical
 * and horizontal scroll bar visibility as dependency properties, both defaulting to Auto.
 * ListDataItemsViewModel<T> extends the navigation-aware data view model with a list of items, a
 * single selection and a multiple selection, each with an overridable change hook. ApplyFilter
 * connects the overridable FilterPredicate to the collection's default view, which every binding
 * to Items shares.
 */
using Raldero.Infrastructure.Authorization;
using Raldero.Infrastructure.Messages;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using DevExpress.Xpf.Ribbon.Customization;

using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Themes;
using DevExpress.Xpf.Bars.Themes;
using DevExpress.Xpf.NavBar;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Layout.Core;
using DevExpress.Xpf.Layout.Themes;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Navigation;
using DevExpress.Data.Filtering;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors.Helpers;
using Raldero.Infrastructure.Core;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Core.HandleDecorator;
using DevExpress.Xpf.Core.ServerMode;
using DevExpress.Xpf.Grid.HierarchyPresenter;
using Raldero.Infrastructure.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Extensions;

namespace Raldero.Infrastructure.BaseClasses
{
    public abstract class DialogViewBase : ContentControl
    {

        static DialogViewBase()
        {
            
            // Dependency property fields are static readonly and assigned here once per type. The
            // default Auto applies until a value comes from a local set, a style or a binding.
            VerticalScrollBarVisibilityProperty = DependencyProperty.Register("VerticalScrollBarVisibility",
                typeof(ScrollBarVisibility),
                typeof(DialogViewBase),
                new PropertyMetadata(ScrollBarVisibility.Auto, OnVerticalScrollBarVisibilityChanged));
            HorizontalScrollBarVisibilityProperty = DependencyProperty.Register("HorizontalScrollBarVisibility",
                typeof(ScrollBarVisibility),
                typeof(DialogViewBase),
                new PropertyMetadata(ScrollBarVisibility.Auto, OnHorizontalScrollBarVisibilityChanged));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(DialogViewBase), new FrameworkPropertyMetadata(typeof(DialogViewBase)));
        }

        public DialogViewBase()
        {
        }

        /// <summary>
        /// Gets or sets the vertical scroll bar visibility.
        /// </summary>
        /// <value>
        /// The vertical scroll bar visibility.
        /// </value>
        public ScrollBarVisibility VerticalScrollBarVisibility
        {
            // The cast cannot fail, because the property was registered with type
            // ScrollBarVisibility and WPF rejects values of any other type.
            get { return (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty); }
            set { SetValue(VerticalScrollBarVisibilityProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="VerticalScrollBarVisibility"/> dependency property..
        /// </summary>
        public static readonly DependencyProperty VerticalScrollBarVisibilityProperty;

        private static void OnVerticalScrollBarVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Gets or sets the horizontal scroll bar visibility.
        /// </summary>
        /// <value>
        /// The horizontal scroll bar visibility.
        /// </value>
        public ScrollBarVisibility HorizontalScrollBarVisibility
        {
            get { return (ScrollBarVisibility)GetValue(HorizontalScrollBarVisibilityProperty); }
            set { SetValue(HorizontalScrollBarVisibilityProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="HorizontalScrollBarVisibility"/> dependency property..
        /// </summary>
        public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty;

        private static void OnHorizontalScrollBarVisibilityChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }
    }
    /// <summary>
    /// Abstract list view model, where T is the item type held in Items and chosen in SelectedItem
    /// and SelectedItems.
    /// </summary>
    public abstract class ListDataItemsViewModel<T> : NavigationAwareDataViewModelBase
    {
        public ListDataItemsViewModel()
        {
            // Both collections start empty rather than null, so HasItems and HasSelectedItems read
            // false until items are added.
            SelectedItems = new List<T>();
            Items = new ObservableCollection<T>();
        }
        public ObservableCollection<T> Items
        {
            get { return GetProperty(() => Items); }
            set { SetProperty(() => Items, value); }
        }
        public T SelectedItem
        {
            get => GetProperty(() => SelectedItem);
            // Stores through the base SetValue with OnSelectedItemChanged as the callback.
            // Override that hook to react to a new selection.
            set => base.SetValue(value, OnSelectedItemChanged);
        }
        public virtual void OnSelectedItemChanged() { }
        public List<T> SelectedItems
        {
            get => GetProperty(() => SelectedItems);
            // Only replacing the list runs OnSelectedItemsChanged. Adding to or removing from the
            // existing List<T> does not, since List<T> raises no change events.
            set => base.SetValue(value, OnSelectedItemsChanged);
        }
        public virtual void OnSelectedItemsChanged() { }
        public bool HasSelectedItems => SelectedItems?.Any() ?? false;
        public bool HasItems => Items?.Any() ?? false;
        /// <summary>
        /// Whether an item is shown: ApplyFilter filters the default view of Items by it.
        /// </summary>
        public virtual bool FilterPredicate(T data) => true;
        public void ApplyFilter()
        {
            // The default view belongs to this exact collection instance and is shared by all its
            // bindings. After Items is replaced, call ApplyFilter again, because the filter stays
            // on the old collection's view. A null Items gives a null view.
            var view = System.Windows.Data.CollectionViewSource.GetDefaultView(Items);
            if (view == null)
                return;
            // The lambda calls the virtual FilterPredicate at each evaluation, so a subclass
            // override decides which items pass. The default returns true and shows all.
            view.Filter = o => FilterPredicate((T)o);
            // Re-evaluates the predicate over every item, so calling ApplyFilter again after the
            // predicate's inputs change updates the visible set.
            view.Refresh();
        }
    }
}
