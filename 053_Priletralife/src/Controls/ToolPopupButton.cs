using System.Windows.Controls.Primitives;
using Raldero.Components.Commands;

namespace Priletra.life
{
    /// <summary>
    /// A toolbar button whose popup is open while it is checked; ClosePopupCommand closes it.
    /// </summary>
    public class ToolPopupButton : ToggleButton
    {
        public RelayCommand ClosePopupCommand => new(_ => IsChecked = false);
    }
}
