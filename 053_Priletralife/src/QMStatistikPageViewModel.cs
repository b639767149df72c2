/*
 * Loads and presents every statistic query for the chosen period. LoadDataAsync uses reflection to
 * create one instance of each concrete QmAbfrageBase subclass in this assembly, runs all their
 * Load methods in parallel, and publishes them as Abfragen. SubEntryConverter turns a query or a
 * line item into display text, and spells out day counts as years, days, hours, minutes and
 * seconds.
 */
using DevExpress.Mvvm.DataAnnotations;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using Raldero.Components.UI;
using seltania.controlsWPF;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.Dialogs;

namespace Priletra.life;

public class QMStatistikPageViewModel : ViewModelBase
{
    public ConditionCommand GetValuesCommand { get; set; }

    private void GetValues(object Parameter)
    {
    }

    /// <summary>
    /// This is a plain property without change notification. Each query reads it when it runs, so
    /// it must be set before StartLoadData.
    /// </summary>
    public ZeitraumType Zeitraum { get; set; }

    public ObservableCollection<QmAbfrageBase> Abfragen { get => GetValue<ObservableCollection<QmAbfrageBase>>(); set => SetValue(value); }

    /// <summary>
    /// This is a one-way converter used through the single Instance, since the constructor is
    /// private. ConvertBack returns null.
    /// </summary>
    [ValueConversion(typeof(ISubEntry), typeof(string))]
    public class SubEntryConverter : IValueConverter
    {
        public static readonly SubEntryConverter Instance = new();

        private SubEntryConverter() { }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is ISubEntry isubEntry)
            {
                // Only the units "Tage" and "Jahre" get the spelled-out breakdown, and Wert is
                // read as a number of days.
                if (isubEntry is not null && isubEntry.Wert.HasValue && (isubEntry.Einheit == "Tage" || isubEntry.Einheit == "Jahre"))
                {

                    StringBuilder sb = new();
                    var time = isubEntry.Wert.Value;
                    int jahre = 0;


                    if (isubEntry.Einheit == "Jahre" && time >= 365)
                    {
                        // The year before the current one is used in January and February,
                        // otherwise the current year. Every pass of the loop uses that one year's
                        // length, and a leap year stops the loop if fewer than 366 days remain.
                        var jahr = DateTime.Now.Date.Month <= 2 ? DateTime.Now.Date.Year - 1 : DateTime.Now.Date.Year;
                        while (time >= 365)
                        {
                            if (DateTime.IsLeapYear(jahr))
                            {
                                if (time < 366)
                                    break;
                                time -= 366;
                            }
                            else
                                time -= 365;
                            jahre++;
                        }
                        if (jahre > 0)
                            sb.Append(jahre >= 2 ? $"{jahre:N0} Jahre" : "1 Jahr");
                    }

                    // For example, 400.5 with Jahre in a non-leap year leaves 35.5 after one year,
                    // giving "1 Jahr, 35 Tage, 12 Stunden". With Tage, years are skipped and the
                    // result is "400 Tage, 12 Stunden".
                    if (time >= 1)
                    {
                        if (sb.Length > 0) sb.Append(", ");
                        sb.Append(time >= 2 ? $"{Math.Floor(time):N0} Tage" : "1 Tag");
                    }

                    // Each step keeps only the fractional part and scales it to the next smaller
                    // unit: days to hours, hours to minutes, minutes to seconds.
                    time = (time - Math.Floor(time)) * 24;
                    if (time >= 1)
                    {
                        if (sb.Length > 0) sb.Append(", ");
                        sb.Append(time >= 2 ? $"{Math.Floor(time):N0} Stunden" : "1 Stunde");
                    }
                    time = (time - Math.Floor(time)) * 60;
                    if (time >= 1)
                    {
                        if (sb.Length > 0) sb.Append(", ");
                        sb.Append(time >= 2 ? $"{Math.Floor(time):N0} Minuten" : "1 Minute");
                    }
                    time = (time - Math.Floor(time)) * 60;
                    if (time >= 1)
                    {
                        if (sb.Length > 0) sb.Append(", ");
                        sb.Append(time >= 2 ? $"{Math.Floor(time):N0} Sekunden" : "1 Sekunde");
                    }
                    // When no unit reached 1, for example with Wert 0, the leftover fraction of a
                    // second is shown as milliseconds, so the text is never empty.
                    if (sb.Length == 0) sb.Append($"{time * 1000} Millisekunden");
                    return sb.ToString();
                }
                // Other units get the value with two decimals, followed by the unit if one is set.
                // For example, 7.5 with "Minuten" gives "7.50 Minuten", and a missing value gives
                // a single space.
                string? beschreibung = isubEntry?.Wert.HasValue == true ? isubEntry.Wert.Value.ToString("N2") : null;
                if(!string.IsNullOrWhiteSpace(beschreibung))
                    return beschreibung + (string.IsNullOrWhiteSpace(isubEntry.Einheit) ? "" : " " + isubEntry.Einheit);
                else
                    return " ";
            }
            else if (value is QmAbfrageBase qmAbfrage)
            {
                if (qmAbfrage is null || qmAbfrage.Wert.HasValue == false)
                    return (object)" ";

                return string.Format(qmAbfrage.Format, qmAbfrage.Wert);
            }
            else
                return (object)" ";
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    protected override bool ChangeTrackingEnabled => false;

    public async Task StartLoadData()
    {
        _ = LoadDataAsync();
    }
    private async Task LoadDataAsync()
    {
        SetBusy("Empfange Daten...");

        // Each matching type needs a public parameterless constructor. The order of instances
        // follows the assembly's type order, not OrderIndex.
        var types = typeof(QmAbfrageBase).Assembly.GetTypes().Where(t => typeof(QmAbfrageBase).IsAssignableFrom(t) && !t.IsAbstract);
        var instances = types.Select(t => (QmAbfrageBase)Activator.CreateInstance(t)).ToArray();
        try
        {
            // Awaiting WhenAll rethrows only the first failure. It is traced, and the queries,
            // including those that failed, are still published with whatever values they had set.
            await Task.WhenAll(instances.Select(t => Task.Run(() => t.Load(Zeitraum))).ToArray());
        }
        catch (Exception ex)
        {
            System.Diagnostics.Trace.TraceError(ex.ToString());
        }

        // A new collection is assigned as a whole, so bindings on Abfragen see a single change
        // instead of one per query.
        var erg = new ObservableCollection<QmAbfrageBase>();
        foreach (var item in instances)
        {
            erg.Add(item);
        }
        Abfragen = erg;

        ClearBusy();
    }
}
