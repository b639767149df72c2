namespace Raldero.Components.Miscellaneous
{
    // Written from its caller (Priletra.life's contacts page hosts its list views in it): no part
    // holds this type.

    /// <summary>
    /// The navigation frame of the components' pages.
    /// </summary>
    public class NavigationFrame : DevExpress.Xpf.WindowsUI.NavigationFrame
    {
    }
}
