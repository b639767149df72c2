/*
 * Holds a background brush and an icon template for a dialog command, both looked up through App.
 * Each public constructor loads the icon through the private one. The background comes either from
 * a Color wrapped in a new SolidColorBrush or from a brush resource key.
 */
using Raldero.Components.UI;
using System.Windows;
using System.Windows.Media;

namespace Priletra.life
{
    public class DxDialogCommandViewModel : ViewModelBase
    {
        private DxDialogCommandViewModel(string IconResourceKey)
        {
            Icon = (DataTemplate)App.FindDataTemplate(IconResourceKey);
        }
        public DxDialogCommandViewModel(Color BackgroundColor, string IconResourceKey) : this(IconResourceKey)
        {
            this.BackgroundColor = new SolidColorBrush(BackgroundColor);
        }
        public DxDialogCommandViewModel(string BackgroundResourceKey, string IconResourceKey) : this(IconResourceKey)
        {
            BackgroundColor = (SolidColorBrush)App.GetBrush(BackgroundResourceKey, true);
        }

        public SolidColorBrush BackgroundColor { get; set; }
        public DataTemplate Icon { get; set; }

        protected override bool ChangeTrackingEnabled => false;
    }
}
