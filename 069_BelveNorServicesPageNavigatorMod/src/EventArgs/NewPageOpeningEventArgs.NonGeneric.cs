using BelveNor.Services.PageNavigatorModule.Page;
using BelveNor.Services.PageNavigatorModule.Tab;

namespace BelveNor.Services.PageNavigatorModule.EventArgs;

/// <summary>Der mit dem <see cref="NewPageOpeningEventHandler"/>-Delegaten verwendete Ereignisargument.</summary>
public class NewPageOpeningEventArgs : System.EventArgs
{
    /// <summary>Initialisiert das <see cref="NewPageOpeningEventArgs"/>-Objekt für den angegebenen <see cref="IPageTab"/>-Tab.</summary>
    protected NewPageOpeningEventArgs(IPageTab Tab)
    {
        // Protected, so only derived argument types can be created; the navigator hands out a
        // subclass.
        this.Tab = Tab;
    }

    /// <summary>Diese Eigenschaft ist vom <see cref="NewPageOpeningEventHandler"/>-Delegaten
    /// aus <b>true</b> zu setzen, um das geplante Öffnen der neuen Seite zu verhindern. Sie steht initial auf <b>false</b>.</summary>
    public bool Cancel { get; set; } = false;

    /// <summary>Diese Eigenschaft kann vom <see cref="NewPageOpeningEventHandler"/>-Delegaten
    /// zum Festlegen des Grundes, warum das Öffnen der neuen Seite verhindert wird. Der Wert wird ignoriert, wenn die Eigenschaft <see cref="Cancel"/> nicht <b>true</b> ist.</summary>
    public string? CancelReason { get; set; }

    /// <summary>Die Eigenschaft kennzeichnet den aktuellen <see cref="IPageTab"/>-Tab, in dem die Seite angezeigt wird.</summary>
    public IPageTab Tab { get; }

    /// <summary>Diese Eigenschaft ist vom <see cref="NewPageOpeningEventHandler"/>-Delegaten
    /// optional zu verwenden, um die Seite austauschen zu können.</summary>
    public virtual IPageParameter? Page { get; set; }

    /// <summary>Liefert eine für die Ablaufverfolgung lesbare Darstellung des aktuellen <see cref="NewPageOpeningEventArgs"/>-Ereignisargumentes.</summary>
    /// <returns>Eine für die Ablaufverfolgung lesbare Zeichenkettendarstellung.</returns>
    public override string ToString()
    {
        // Prints Cancel and CancelReason even when Cancel is false, so a stale reason can appear
        // in a trace although it is ignored.
        return $"NewPageOpeningEventArgs[Tab: {Tab}, Page: {Page}, Cancel: {Cancel}, CancelReason: {CancelReason}]";
    }
}
