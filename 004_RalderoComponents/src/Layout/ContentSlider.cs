using System.Windows.Controls;
using System.Windows.Input;

namespace Raldero.Components.Layout
{
    // Written from its callers (the category list templates of Priletra.life's pages): no part
    // holds this type.

    /// <summary>
    /// Holds a list's scrolling content. A click on it raises SelectItem, so the page can select
    /// the item under the mouse, which the slider would otherwise keep from the list.
    /// </summary>
    public class ContentSlider : ContentControl
    {
        public event EventHandler SelectItem;

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);
            SelectItem?.Invoke(this, EventArgs.Empty);
        }
    }
}
