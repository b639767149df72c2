/*
 * Holds one invoice row for the SEPA wizard. Its number, invoice kind, customer, amount, selection
 * and info text are bindable properties that announce changes through SetValue. The invoice
 * entity, billing view model, account, debtor number and offset flag are plain properties that
 * raise no notifications.
 */
using System.Windows;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.Content.Auftrag.Agh;
using Priletra.life.data.EntityClasses;

namespace Priletra.life;

public class SepaWizardRechnung : ViewModelBase
{
    private int? _VorgangsNr;

    private RechnungArten _Vorgangsart;

    private int? _KundenNr;

    private string _Kunde;

    /// <summary>
    /// SaveCommandExecuted writes this amount unchanged as the Betrag of the payment it books for
    /// the row.
    /// </summary>
    private decimal _Betrag;

    private bool _IsSelected;

    private string _NotSelectedInfo;

    public int? VorgangsNr
    {
        get
        {
            return _VorgangsNr;
        }
        set
        {
            SetValue(ref _VorgangsNr, value, "VorgangsNr");
        }
    }

    public RechnungArten Vorgangsart
    {
        get
        {
            return _Vorgangsart;
        }
        set
        {
            SetValue(ref _Vorgangsart, value, "Vorgangsart");
        }
    }

    public int? KundenNr
    {
        get
        {
            return _KundenNr;
        }
        set
        {
            SetValue(ref _KundenNr, value, "KundenNr");
        }
    }

    public string Kunde
    {
        get
        {
            return _Kunde;
        }
        set
        {
            SetValue(ref _Kunde, value, "Kunde");
        }
    }

    public decimal Betrag
    {
        get
        {
            return _Betrag;
        }
        set
        {
            SetValue(ref _Betrag, value, "Betrag");
        }
    }

    /// <summary>
    /// SepaWizardViewModel.SaveCommandExecuted books a payment only for rows where this is true and
    /// Rechnung is not null.
    /// </summary>
    public bool IsSelected
    {
        get
        {
            return _IsSelected;
        }
        set
        {
            SetValue(ref _IsSelected, value, "IsSelected");
        }
    }

    public string NotSelectedInfo
    {
        get
        {
            return _NotSelectedInfo;
        }
        set
        {
            SetValue(ref _NotSelectedInfo, value, "NotSelectedInfo");
        }
    }

    /// <summary>
    /// A selected row whose Rechnung is null gets no payment, because booking needs Rechnung.ID.
    /// </summary>
    public Rechnungen Rechnung { get; set; }

    public AghAbrechnungenTnViewModel AbhAbrechnung { get; set; }

    public data.ValueTypeClasses.BankkontoType Konto { get; set; }

    public int? DebitorNr { get; set; }

    public bool IsVerrechnung { get; set; }

    protected override bool ChangeTrackingEnabled => false;
}
