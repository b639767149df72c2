/*
 * Holds the current DrawingImage for IconImageSource bindings in ViewModelBase's value store, with
 * change tracking turned off.
 */
using Raldero.Components.UI;
using System.Windows.Media;

namespace Raldero.Components.Miscellaneous
{
    public class IconImageSourceViewModel : ViewModelBase
    {
        protected override bool ChangeTrackingEnabled => false;

        public DrawingImage CurrentImage
        {
            get => GetValue<DrawingImage>();
            set => SetValue(value);
        }
    }
}
