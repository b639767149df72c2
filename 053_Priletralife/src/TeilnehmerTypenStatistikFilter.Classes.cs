/*
 * `TnArt` is one category row of a participant status summary. Its `Key` (gesamt, prebeendet,
 * preabgebrochen, aktiv, beendet, abgebrochen) selects which count, share and person list it shows
 * from the summary in `DataContext`. `DataContext` is a dependency property, and its change
 * handler `Dc` raises `PropertyChanged` for the computed properties that read from it.
 * `OpenReferenceCommand` opens the selected person from that list.
 */
using System.ComponentModel;
using System.Windows;
using Priletra.Navigator;
using Raldero.Components.Commands;

namespace Priletra.life;

public class TnArt : DependencyObject, INotifyPropertyChanged
{
    public TnArt()
    {
        // The command can run only while `SelectedPerson` is non-null, so `OpenReference` never
        // receives null through it.
        OpenReferenceCommand = new RelayCommand(Parameter =>
        {
            OpenReference(SelectedPerson);
        }, Parameter => SelectedPerson != null);
    }

    public int ID { get; set; }
    public string Key { get; set; }
    public string Bezeichnung { get; set; }
    /// <summary>
    /// Registered under the name "DataContext" with a null default; `Dc` runs on every change of
    /// its value.
    /// </summary>
    public static readonly DependencyProperty DataContextProperty = DependencyProperty.Register("DataContext", typeof(StatisticTnStatusSummaryViewModel), typeof(TnArt), new PropertyMetadata(null, Dc));
    public StatisticTnStatusSummaryViewModel DataContext { get => (StatisticTnStatusSummaryViewModel)GetValue(DataContextProperty); set => SetValue(DataContextProperty, value); }
    /// <summary>
    /// `Key` is matched after `ToLower`, so "Aktiv" selects `AktivAnzahl`. An unknown key or a null
    /// `DataContext` gives 0, and `Key` must be non-null once `DataContext` is set.
    /// </summary>
    public int Anzahl => DataContext != null ? (Key.ToLower() == "gesamt" ? DataContext.GesamtAnzahl : Key.ToLower() == "prebeendet" ? DataContext.PreBeendetAnzahl : Key.ToLower() == "preabgebrochen" ? DataContext.PreAbgebrochenAnzahl : Key.ToLower() == "aktiv" ? DataContext.AktivAnzahl : Key.ToLower() == "beendet" ? DataContext.BeendetAnzahl : Key.ToLower() == "abgebrochen" ? DataContext.AbgebrochenAnzahl : 0) : 0;
    public double Anteil => DataContext != null ? (Key.ToLower() == "gesamt" ? DataContext.GesamtAnteil : Key.ToLower() == "prebeendet" ? DataContext.PreBeendetAnteil : Key.ToLower() == "preabgebrochen" ? DataContext.PreAbgebrochenAnteil : Key.ToLower() == "aktiv" ? DataContext.AktivAnteil : Key.ToLower() == "beendet" ? DataContext.BeendetAnteil : Key.ToLower() == "abgebrochen" ? DataContext.AbgebrochenAnteil : 0) : 0;
    /// <summary>
    /// Gesamt, aktiv and beendet always show. Prebeendet, preabgebrochen and abgebrochen show only
    /// when their count is above 0, and an unknown key is hidden.
    /// </summary>
    public bool IsVisible => DataContext != null ? (Key.ToLower() == "gesamt" ? true : Key.ToLower() == "prebeendet" ? DataContext.PreBeendetAnzahl > 0 : Key.ToLower() == "preabgebrochen" ? DataContext.PreAbgebrochenAnzahl > 0 : Key.ToLower() == "aktiv" ? true : Key.ToLower() == "beendet" ? true : Key.ToLower() == "abgebrochen" ? DataContext.AbgebrochenAnzahl > 0 : false) : false;

    /// <summary>
    /// None of these four properties store a value; each reads `DataContext` on demand, so each is
    /// raised here for bindings to read again.
    /// </summary>
    private static void Dc(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var d1 = (TnArt)d;
        d1.Changed(nameof(d1.Anzahl));
        d1.Changed(nameof(d1.Anteil));
        // Tn is raised here, so a list bound to it refreshes when DataContext changes.
        d1.Changed(nameof(d1.Tn));
        d1.Changed(nameof(d1.IsVisible));
    }

    /// <summary>
    /// An unknown key or a null `DataContext` yields an empty array rather than null, so a bound
    /// list just shows nothing.
    /// </summary>
    public IEnumerable<StatistikResultViewModel> Tn => DataContext != null ? (Key.ToLower() == "gesamt" ? DataContext.Gesamt : Key.ToLower() == "prebeendet" ? DataContext.PreBeendet : Key.ToLower() == "preabgebrochen" ? DataContext.PreAbgebrochen : Key.ToLower() == "aktiv" ? DataContext.Aktiv : Key.ToLower() == "beendet" ? DataContext.Beendet : Key.ToLower() == "abgebrochen" ? DataContext.Abgebrochen : Array.Empty<StatistikResultViewModel>()) : Array.Empty<StatistikResultViewModel>();

    private StatistikResultViewModel _SelectedPerson;
    public StatistikResultViewModel SelectedPerson { get => _SelectedPerson; set => _SelectedPerson = value; }


    public RelayCommand OpenReferenceCommand { get; set; }
    /// <summary>
    /// Passes `PersonID`, which may be null, together with the row's own `ID`.
    /// </summary>
    private void OpenReference(StatistikResultViewModel Reference)
    {
        Navigation.NavigationProvider.OpenPerson(Reference.PersonID, Reference.ID);
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Public so that the static `Dc` handler can raise notifications through an instance.
    /// </summary>
    public void Changed(string propetyname)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propetyname));
    }
}
