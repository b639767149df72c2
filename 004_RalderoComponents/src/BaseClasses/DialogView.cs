using System.Windows.Controls;

namespace Raldero.Components.BaseClasses
{
    /// <summary>
    /// Base of the templated dialog views (message, error, login, edit) that DialogModern puts
    /// into its dialog window; each view's look comes from the style keyed on its type.
    /// </summary>
    public class DialogView : Control
    {
    }
}
