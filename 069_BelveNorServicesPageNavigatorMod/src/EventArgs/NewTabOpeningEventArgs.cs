using BelveNor.Services.PageNavigatorModule.Page;

namespace BelveNor.Services.PageNavigatorModule.EventArgs;

/// <summary>Der mit dem <see cref="NewTabOpeningEventHandler"/>-Delegaten verwendete Ereignisargument.</summary>
public class NewTabOpeningEventArgs : System.EventArgs
{
    /// <summary>Diese Eigenschaft muss vom öffnenden Steuerelement auf den eigentlich zu öffnenden <see cref="IPageQueue.PageInTab"/> gesetzt werden.</summary>
    public virtual IPageParameter? PageInTab { get; set; }

    /// <summary>Diese Eigenschaft ist vom <see cref="NewTabOpeningEventHandler"/>-Delegaten
    /// aus <b>true</b> zu setzen, um das geplante Öffnen des neuen Tabs zu verhindern. Sie steht initial auf <b>false</b>.</summary>
    public bool Cancel { get; set; } = false;

    /// <summary>Diese Eigenschaft kann vom <see cref="NewTabOpeningEventHandler"/>-Delegaten
    /// zum Festlegen des Grundes, warum das Öffnen des neuen Tabs verhindert wird. Der Wert wird ignoriert, wenn die Eigenschaft <see cref="Cancel"/> nicht <b>true</b> ist.</summary>
    public string? CancelReason { get; set; }

    /// <summary>Liefert eine für die Ablaufverfolgung lesbare Darstellung des aktuellen <see cref="NewTabOpeningEventArgs"/>-Ereignisargumentes.</summary>
    /// <returns>Eine für die Ablaufverfolgung lesbare Zeichenkettendarstellung.</returns>
    public override string ToString()
    {
        // PageInTab may still be null here, and CancelReason is printed even though it only counts
        // when Cancel is true.
        return $"NewTabOpeningEventArgs[PageInTab: {PageInTab}, Cancel: {Cancel}, CancelReason: {CancelReason}]";
    }
}
