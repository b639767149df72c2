using System.Windows;
using System.Windows.Controls;

namespace Raldero.Components.Ribbon
{
    /// <summary>
    /// A button in a ribbon's header area: its icon (a resource key), its size and where it stands.
    /// </summary>
    public class RibbonWindowButton : Button
    {
        public string Icon { get; set; }
        public RibbonWindowButtonSize Size { get; set; }
        public HorizontalAlignment HorizontalPosition { get; set; }
    }

    public enum RibbonWindowButtonSize { Small, Large }
}
