/*
 * Holds the SEPA wizard's options as change-notifying properties, mostly through backing fields
 * and SetValue(ref ...), with SelektierteRechnungen and SelektierteRechnungenIds kept by the base
 * class through GetValue and SetValue. Defaults select all invoices, a two-day payment term, and
 * automatic purpose text and account detection.
 */
using System.Collections.ObjectModel;
using Raldero.Components.UI;

namespace Priletra.life;

public class SepaWizardOptionen : ViewModelBase
{
    private bool _AlleRechnungen = true;
    private bool _RechnungenMitZahlungsziel;
    private int _ZahlungszielTage = 2;
    private bool _VerwendungszweckAuto = true;
    private bool _KontoAutoErkennung = true;
    public bool AlleRechnungen
    {
        get => _AlleRechnungen;
        set => SetValue(ref _AlleRechnungen, value);
    }

    public bool SelektierteRechnungen
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    public int[] SelektierteRechnungenIds
    {
        get => GetValue<int[]>();
        // HasNotSelektierteRechnungen is derived from these ids, so its change is raised here
        // whenever the ids are set.
        set => SetValue(value, () => { RaisePropertyChanged(nameof(HasNotSelektierteRechnungen)); });
    }

    public bool HasNotSelektierteRechnungen
    {
        get
        {
            var ids = SelektierteRechnungenIds;
            // Null and empty both count as no selection.
            if (ids == null) return true;
            return ids.Any() == false;
        }
    }

    public bool RechnungenMitZahlungsziel
    {
        get => _RechnungenMitZahlungsziel;
        set => SetValue(ref _RechnungenMitZahlungsziel, value);
    }

    public int ZahlungszielTage
    {
        get => _ZahlungszielTage;
        set => SetValue(ref _ZahlungszielTage, value);
    }

    private ObservableCollection<SepaWizardBankverbindung> _Bankverbindungen;

    /// <summary>
    /// Created on first read, so callers never see null.
    /// </summary>
    public ObservableCollection<SepaWizardBankverbindung> Bankverbindungen =>
        _Bankverbindungen ?? (_Bankverbindungen = new ObservableCollection<SepaWizardBankverbindung>());

    private SepaWizardBankverbindung _SelectedBankverbindung;

    public SepaWizardBankverbindung SelectedBankverbindung
    {
        get => _SelectedBankverbindung;
        set => SetValue(ref _SelectedBankverbindung, value);
    }

    private string _GläubigerID;


    public string GläubigerID
    {
        get => _GläubigerID;
        set => SetValue(ref _GläubigerID, value);
    }

    public bool VerwendungszweckAuto
    {
        get => _VerwendungszweckAuto;
        set => SetValue(ref _VerwendungszweckAuto, value);
    }

    private string _Verwendungszweck;

    public string Verwendungszweck
    {
        get
        {
            return _Verwendungszweck;
        }

        set
        {
            SetValue(ref _Verwendungszweck, value);
        }
    }

    public bool KontoAutoErkennung
    {
        get => _KontoAutoErkennung;
        set => SetValue(ref _KontoAutoErkennung, value);
    }

    protected override bool ChangeTrackingEnabled => false;
}
