/*
 * Wraps one payment-terms view model for the edit dialog, with a read-only flag that the list view
 * model sets when the terms are already used by an invoice.
 */
using Raldero.Components.UI;

namespace Priletra.life.Options;

public class ZahlungsbedingungEditViewModel : ViewModelBase
{
    protected override bool ChangeTrackingEnabled => false;

    public ZahlungsbedingungEditViewModel()
    {
    }

    public ZahlungsbedingungEditViewModel(ZahlungsbedingungViewModel Zahlungsbedingung)
    {
        this.Zahlungsbedingung = Zahlungsbedingung;
    }

    public ZahlungsbedingungViewModel Zahlungsbedingung { get; private set; }

    public bool IsReadOnly { get; set; }
}
