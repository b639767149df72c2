using System.Reflection;
using System.Runtime.CompilerServices;
using Priletra.life;
using Priletra.life.Content.Orga.Ressourcen.Managers;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Resource booking: a resource's bookings count by their state, reserved ones apart from booked
/// ones; cancelled bookings and those ended before the day occupy nothing. A booking's price rule counts a
/// slice it covers whole as a whole unit and hands on each unmatched hour once. A resource not
/// available by default takes a booking inside a released period, its first and last day included.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class ContentRessourcenBookingTests
{
    private static RessourcenZuweisung Booking(ResourceAssignmentState State, double Count, DateTime? Until = null) => new()
    {
        Status = (int)State, Anzahl = Count, QuelleArt = (int)ResourceAssignmentSourceType.Person, QuelleID = 1,
        ZeitraumReal = new ZeitraumType(new DateTime(2026, 12, 1), Until), ZeitraumGeplant = new ZeitraumType(), TechDaten = new TechDatenType()
    };

    [Theory]
    [InlineData(ResourceAvailabilityMode.Verfügbar, 10)]       // standard count less the blocked period
    [InlineData(ResourceAvailabilityMode.NichtVerfügbar, 4)]   // only the released periods count
    public async Task A_resource_is_occupied_by_its_reserved_and_booked_bookings(ResourceAvailabilityMode Mode, int Available)
    {
        using var database = new ConnectionManagerSqlite();
        var resource = new Ressourcen
        {
            Bezeichnung = "Beamer", AnzahlStandard = 12, VerfügbarkeitsmodusStandard = (int)Mode, TechDaten = new TechDatenType(),
            Ressourcenart = new Ressourcenarten { Bezeichnung = "Technik", TechDaten = new TechDatenType() },
            Verfügbarkeiten =
            [
                new RessourcenVerfügbarkeiten { Modus = (int)ResourceAvailabilityMode.NichtVerfügbar, Anzahl = 2, Zeitraum = new ZeitraumType(new DateTime(2026, 12, 1), null), TechDaten = new TechDatenType() },
                new RessourcenVerfügbarkeiten { Modus = (int)ResourceAvailabilityMode.Verfügbar, Anzahl = 4, Zeitraum = new ZeitraumType(new DateTime(2026, 12, 1), null), TechDaten = new TechDatenType() },
            ],
            Zuweisung =
            [
                Booking(ResourceAssignmentState.Reserved, 1), Booking(ResourceAssignmentState.Booked, 2), Booking(ResourceAssignmentState.Booked, 0.5),
                Booking(ResourceAssignmentState.Canceled, 3), Booking(ResourceAssignmentState.Booked, 5, new DateTime(2026, 12, 10)),
            ]
        };
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            db.Add(resource);
            db.SaveChanges();
        }

        var info = Assert.Single(await ResourceManager.Instance.LoadOccupanciesAsync([resource], new DateTime(2026, 12, 14)));

        Assert.Equal((resource.ID, 1d, 2.5d, Available), (info.ResourceId, info.ReservedSlots, info.BookedSlots, info.AvailableSlots));
    }

    [Theory]
    [InlineData(1)]    // on the first day of the released period
    [InlineData(10)]   // on its last day
    public async Task A_one_day_booking_inside_a_released_period_of_a_resource_not_available_by_default_is_free_of_conflicts(int Day)
    {
        using var database = new ConnectionManagerSqlite();
        var person = new Teilnehmer { Name = new NameType { Nachname = "Berg" } };
        var resource = new Ressourcen
        {
            Bezeichnung = "Beamer", AnzahlStandard = 1, VerfügbarkeitsmodusStandard = (int)ResourceAvailabilityMode.NichtVerfügbar, TechDaten = new TechDatenType(),
            Ressourcenart = new Ressourcenarten { Bezeichnung = "Technik", TechDaten = new TechDatenType() },
            Verfügbarkeiten = [new RessourcenVerfügbarkeiten { Anzahl = 1, Zeitraum = new ZeitraumType(new DateTime(2026, 12, 1), new DateTime(2026, 12, 10)), TechDaten = new TechDatenType() }],
        };
        using (var db = ConnectionManager.NewDataContext())
        {
            db.UserAcronym = "TST";
            db.AddRange(person, resource);
            db.SaveChanges();
            var day = new DateTime(2026, 12, Day);
            var booking = Booking(ResourceAssignmentState.Booked, 1);
            (booking.QuelleID, booking.StatusState, booking.ZeitraumReal, booking.Ressource) = (person.ID, 1, new ZeitraumType(day, day), resource);
            db.Add(booking);
            db.SaveChanges();
        }

        CommonValueTypeBase.UserAcronym = "TST";   // the check stores its result with the signed-in user's acronym
        await ResourceManager.Instance.ValidateResourceAvailabilties(resource.ID);

        using (var db = ConnectionManager.NewDataContext())
            Assert.Contains("keine Konflikte", db.Ressourcen.Single(x => x.ID == resource.ID).Eigenschaften);
    }

    [Theory]
    [InlineData(2 /* Tag */, 2026, 4, 1, 2, 20, 0d)]      // days 1 to 31 in April: two whole days
    [InlineData(3 /* Wochentag */, 2026, 12, 12, 3, 10, 48d)]   // Monday of Sat to Mon: Sat and Sun once left over
    public void A_booking_is_priced_by_whole_units_and_leaves_each_unmatched_hour_once(int Art, int Year, int Month, int Day, int Days, int Price, double LeftHours)
    {
        // the price rule's own constructor and 004's base need WPF, so it is made with its MVVM base's constructor
        var rule = (BillingProfilPreisViewModel)RuntimeHelpers.GetUninitializedObject(typeof(BillingProfilPreisViewModel));
        typeof(DevExpress.Mvvm.ViewModelBase).GetConstructor(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes)!.Invoke(rule, null);
        (rule.PreisArt, rule.Wochentag, rule.BerechnungArt, rule.PreisVoll, rule.PreisPart) = ((BillingProfilPreisViewModel.Zeitlichepreisart)Art, WochentagEnum.Montag, BillingProfilPreisViewModel.Berechnungsart.Festpreis, 10, 1);
        rule.Zeitraum = new ZeitraumType(new DateTime(2016, 1, 1), new DateTime(2016, 1, 31));
        var start = new DateTime(Year, Month, Day);
        IEnumerable<ZeitraumType> periods = [new ZeitraumType(start, start.AddDays(Days))];

        Assert.Equal((decimal)Price, rule.TryCalcPreis(ref periods, []));
        Assert.Equal(LeftHours, periods.Sum(z => (z.Bis.Value - z.Von.Value).TotalHours));
    }
}
