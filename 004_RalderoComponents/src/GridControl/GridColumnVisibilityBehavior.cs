/*
 * Keeps a grid column's Visible property in step with the behavior's IsVisible dependency
 * property. Outside template mode, attaching binds the column's Visible two-way to IsVisible. In
 * template mode, every DataContext change on the column rebinds IsVisible to the path named in
 * VisibleBindingProperty. In both modes the change callback copies each new IsVisible value onto
 * the column.
 */
using System.Windows;
using System.Windows.Data;

using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;

namespace Raldero.Components.GridControl
{
    public class GridColumnVisibilityBehavior : Behavior<GridColumn>
    {
        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.Register("IsVisible", typeof(bool), typeof(GridColumnVisibilityBehavior), new PropertyMetadata(true, OnIsVisibleChanged));

        public bool IsInTemplateMode { get; set; }
        public string VisibleBindingProperty { get; set; }

        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // IsInTemplateMode has to be set before attaching. It is read here and again in
            // OnDetaching to decide which wiring to make and which to undo, so changing it in
            // between would leave the event handler attached.
            if (!IsInTemplateMode)
            {
                AttachValue();
                return;
            }

            AssociatedObject.DataContextChanged += OnGridColumnDataContextChanged;
        }

        void AttachValue()
        {
            Binding binding = new Binding("IsVisible")
            {
                Source = this,
                Mode = BindingMode.TwoWay,
            };

            BindingOperations.SetBinding(AssociatedObject, GridColumn.VisibleProperty, binding);
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            if (IsInTemplateMode)
            {
                AssociatedObject.DataContextChanged -= OnGridColumnDataContextChanged;
            }
        }

        private void OnGridColumnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // With no path set, IsVisible keeps its default of true or whatever value it was last
            // given.
            if (VisibleBindingProperty != null)
            {
                var b = new Binding(VisibleBindingProperty);
                BindingOperations.SetBinding(this, IsVisibleProperty, b);
            }
        }

        private static void OnIsVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridColumn column = ((GridColumnVisibilityBehavior)d).AssociatedObject;
            // AssociatedObject is null while the behavior is not attached, for example when
            // IsVisible is set before attaching.
            if (column != null)
            {
                column.Visible = ((bool)e.NewValue);
            }
        }
    }
}
