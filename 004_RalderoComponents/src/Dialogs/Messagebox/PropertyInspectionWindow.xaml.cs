/*
 * Window that shows one property's path and value text, backed by a view model built from the
 * given property model.
 */
using System.Windows;
using System.Windows.Controls;

using Raldero.Components.Windows;
using Raldero.Components.PropertyGridControl;

namespace Raldero.Components.Dialogs.Messagebox
{
    /// <summary>
    /// Interaktionslogik für PropertyInspectionWindow.xaml
    /// </summary>
    public partial class PropertyInspectionWindow : ThemedWindow
    {
        private readonly PropertyInspectionWindowViewModel ViewModel;

        public PropertyInspectionWindow(PropertyModel property)
        {
            ViewModel = new PropertyInspectionWindowViewModel(property);
            // The view model is assigned before InitializeComponent, so the XAML bindings see it
            // from the start.
            DataContext = ViewModel;

            InitializeComponent();
        }
    }
}
