using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Pages.Finanzen.Reisekosten;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Travel costs of a participant (Reisekosten bearbeiten): a cost line counts its days
/// (ReisekostenBearbeitenPageKostenViewModel.CalculateValues, which also sets the counts of the
/// lines the trip dialog adds) from its period, less the participant's free days. The view models'
/// constructors need WPF, so they are made with their MVVM base's constructor.
/// </summary>
public class FinanzenReisekostenTests
{
    internal static T ViewModel<T>()
    {
        var vm = (T)RuntimeHelpers.GetUninitializedObject(typeof(T));
        typeof(DevExpress.Mvvm.ViewModelBase).GetConstructor(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes)!.Invoke(vm, null);
        return vm;
    }

    [Theory]
    [InlineData("2026-03-02T10:00", "2026-03-04T18:00", null)]
    [InlineData("2026-03-02", "2026-03-04", "2026-03-05")]
    public void A_flat_rate_meal_allowance_bills_the_calendar_days_of_the_trip(string Von, string Bis, string? FreierTag)
    {
        var seite = ViewModel<ReisekostenBearbeitenPageViewModel>();
        seite.DbEntry = new FahrkostenlistenTn { Fahrkostenliste = new Fahrkostenlisten { VerpflAbrechnungsart = (int)AbrechnungsartenVerpflegung.Pauschal, VerpflPreis1 = 14 } };
        seite.FreieTage = FreierTag is null ? Array.Empty<DateTime>() : new[] { DateTime.Parse(FreierTag, CultureInfo.InvariantCulture) };
        seite.Fehlzeiten = new();
        var verpflegung = ViewModel<ReisekostenBearbeitenPageKostenViewModel>();
        verpflegung.Parent = seite;
        typeof(ReisekostenBearbeitenPageKostenViewModel).GetField("dbEntry", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(verpflegung, new FahrkostenlistenTnPositionen
        {
            Art = (int)Reisekostenarten.Verpflegungskosten,
            Zeitraum = new ZeitraumType(DateTime.Parse(Von, CultureInfo.InvariantCulture), DateTime.Parse(Bis, CultureInfo.InvariantCulture)),
        });

        verpflegung.CalculateValues();

        Assert.Equal(3m, verpflegung.DbEntry.Anzahl);
    }
}
