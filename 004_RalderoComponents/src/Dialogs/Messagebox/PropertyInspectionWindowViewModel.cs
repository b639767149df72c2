/*
 * Copies a property model's full path and its value's string form into bindable properties for
 * display.
 */
using Raldero.Infrastructure.Core;

using Raldero.Components.PropertyGridControl;


using Raldero.Components.Media;
using Raldero.Components.UI;
using Raldero.Components.Commands;

namespace Raldero.Components.Dialogs.Messagebox
{
    public class PropertyInspectionWindowViewModel : Raldero.Components.UI.ViewModelBase
    {
        protected override bool ChangeTrackingEnabled => false;
        public PropertyInspectionWindowViewModel(PropertyModel property)
        {
            PropertyPath = property.FullPath;
            // A null value gives null Text. Both values are copied once, so later changes to the
            // property model are not reflected.
            Text = property.Value?.ToString();
        }


        public string PropertyPath { get => GetValue<string>(); set => SetValue(value); }
        public string Text { get => GetValue<string>(); set => SetValue(value); }
    }
}
