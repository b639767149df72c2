/*
 * Display models for contact persons, plus a WPF value converter that works with them. When a
 * person has no locations, Standorte yields a marker string, and KeinStandortKonverter turns that
 * marker into readable text while passing every other value through unchanged.
 * KontaktAnsprechpartnerAnschriftViewModel only groups entities and has no logic.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life;

public class AnsprechpartnerViewModel : ViewModelBase
{
    public int ID { get; set; }

    public NameType Name { get; set; }

    /// <summary>
    /// Null when Name is unset; otherwise the name is formatted with NameFormat.VornameNachname.
    /// </summary>
    public string NameString => Name?.ToString(NameType.NameFormat.VornameNachname);

    public PersonenAdressen Korrespondenzanschrift { get; set; }

    public IEnumerable<string> _Standorte;

    /// <summary>
    /// _Standorte must be assigned before this is read. An empty sequence gives KeinStandortString;
    /// otherwise ConcatString joins the entries with ", ".
    /// </summary>
    public string Standorte => _Standorte.Any() ? _Standorte.ConcatString(", ") : KeinStandortKonverter.KeinStandortString;

    public TechDatenType TechDaten { get; set; }

    protected override bool ChangeTrackingEnabled => false;
}

public class KontaktAnsprechpartnerAnschriftViewModel
{
    public KontakteAnsprechpartner Ansprechpartner { get; set; }
    public PersonenAdressen Korrespondenzanschrift { get; set; }
    public Positionen Position { get; set; }
    public IEnumerable<FirmenAdressen> Standorte { get; set; }
}

public class KeinStandortKonverter : IValueConverter
{
    internal static string KeinStandortString = "zzzzzz#";

    private static KeinStandortKonverter _Instance = null;

    private KeinStandortKonverter()
    {
    }

    public static KeinStandortKonverter Instance
    {
        get
        {
            // Created on first access and reused afterwards; with the constructor private, this
            // property is the only way to get an instance.
            if (_Instance == null)
                _Instance = new KeinStandortKonverter();

            return _Instance;
        }
    }

    public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
    {
        if (value?.ToString() == KeinStandortString)
            return "- kein Standort zugeordnet -";

        return value;
    }

    public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
    {
        return null;
    }
}
