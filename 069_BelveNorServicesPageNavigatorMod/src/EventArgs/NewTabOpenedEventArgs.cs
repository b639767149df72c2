using BelveNor.Services.PageNavigatorModule.Page;
using BelveNor.Services.PageNavigatorModule.Tab;

namespace BelveNor.Services.PageNavigatorModule.EventArgs;

/// <summary>Der mit dem <see cref="NewTabOpenedEventHandler"/>-Delegaten verwendete Ereignisargument.</summary>
public class NewTabOpenedEventArgs(IPageTab Tab) : System.EventArgs
{
    /// <summary>Diese Eigenschaft muss vom öffnenden Steuerelement auf den eigentlich zu öffnenden <see cref="IPageQueue.PageInTab"/> gesetzt werden.</summary>
    public virtual IPageParameter? PageInTab { get; set; }

    /// <summary>Die Eigenschaft kennzeichnet den aktuellen <see cref="IPageTab"/>-Tab, in dem die Seite angezeigt wird.</summary>
    public IPageTab Tab { get; } = Tab;

    /// <summary>Liefert eine für die Ablaufverfolgung lesbare Darstellung des aktuellen <see cref="NewTabOpenedEventArgs"/>-Ereignisargumentes.</summary>
    /// <returns>Eine für die Ablaufverfolgung lesbare Zeichenkettendarstellung.</returns>
    public override string ToString()
    {
        // PageInTab is null until the opening control sets it, so the trace shows an empty page
        // slot.
        return $"NewTabOpenedEventArgs[PageInTab: {PageInTab}, Tab: {Tab}]";
    }
}
