/*
 * Edits one account held by a KontoViewModel. The constructor takes that item as Data and seeds
 * Konto from it. Each later change of Konto looks the number up in ValidKonto and copies that
 * chart entry's details into Data. Copying waits until GenutzteKonten and a non-empty ValidKonto
 * have been assigned, so both should be set before the user edits the number. A key command flips
 * an F12 mode flag.
 */
using System.Collections.Generic;
using System.Linq;

using Raldero.Components.Commands;
using Raldero.Components.UI;
using Raldero.Reporting;
using Raldero.Types.Enums;
using System.Windows.Input;

namespace Priletra.life.Content.Finanzen.KontenKostenstellen.ViewModels;

internal class KontoEditViewModel : ViewModelBase
{
    public KontoEditViewModel(KontoViewModel konto)
    {
        Data = konto; // Workaround: binding does not work with metaviewmodels? (6.2.6.0187)
        Konto = Data.Konto;
        IsEdit = true;
        PreviewKeyCommand = new RelayCommand(PreviewKeyCommandExecuted);
        IsF12ModeActivated = false;
    }

    public ICommand PreviewKeyCommand { get; }

    /// <summary>
    /// Each execution flips the flag, so two presses return to the starting state.
    /// </summary>
    private void PreviewKeyCommandExecuted(object obj)
    {
        IsF12ModeActivated = !IsF12ModeActivated;
    }

    public bool IsEdit { get; set; }
    public bool IsF12ModeActivated { get => GetValue<bool>(); set => SetValue(value); }

    public KontoViewModel Data { get => GetValue<KontoViewModel>(); set => SetValue(value); }
    public KontenrahmenKontoDataViewModel[] ValidKonto { get => GetValue<KontenrahmenKontoDataViewModel[]>(); set => SetValue(value); }
    public IEnumerable<int> GenutzteKonten { get => GetValue<IEnumerable<int>>(); set => SetValue(value); }

    public int Konto { get => GetValue<int>(); set => SetValue(value, OnKontoChanged); }

    /// <summary>
    /// Runs through SetValue's callback on Konto. A number that is not in ValidKonto leaves Data
    /// unchanged.
    /// </summary>
    private void OnKontoChanged()
    {
        if (GenutzteKonten is null) { return; }

        if (ValidKonto != null && ValidKonto.Any())
        {
            var konto = ValidKonto.FirstOrDefault(konto => konto.Konto == Konto);
            if (konto is not null)
            {
                ApplyKontoDetails(konto);
            }
        }
    }

    /// <summary>
    /// IndividuelleBeschriftung is only ever set to true here, never back to false. A non-numeric
    /// Zusatzfunktion text keeps Data's previous value, while "3" becomes (Zusatzfunktionen)3.
    /// </summary>
    private void ApplyKontoDetails(KontenrahmenKontoDataViewModel selectedKonto)
    {
        Data.Konto = Konto;
        Data.Beschriftung = selectedKonto.Beschriftung;
        if (string.IsNullOrEmpty(selectedKonto.Beschriftung))
        {
            Data.IndividuelleBeschriftung = true;
        }

        Data.Kontenzweck = selectedKonto.Kontozweck;
        Data.Hauptfunktionstyp = (Hauptfunktionstypen)selectedKonto.Hauptfunktionstyp;
        Data.FE = selectedKonto.FE;
        if (selectedKonto.Funktion.HasValue)
        { Data.Hauptfunktion = (Hauptfunktionen)selectedKonto.Funktion.Value; }
        else
        {
            Data.Hauptfunktion = null;
        }

        if (int.TryParse(selectedKonto.Zusatzfunktion, out var zusatzfunktion))
        {
            Data.Zusatzfunktion = (Zusatzfunktionen)zusatzfunktion;
        }
    }

    public int SachkontenLaenge { get => GetValue<int>(); set => SetValue(value); }

    /// <summary>
    /// For a SachkontenLaenge of 4 this yields "d4".
    /// </summary>
    public string KontoInputMask => $"d{SachkontenLaenge}";

    public int WirtschaftsjahrID { get; set; }

    protected override bool ChangeTrackingEnabled => true;
}
