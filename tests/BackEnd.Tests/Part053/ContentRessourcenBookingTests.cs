using Priletra.life;
using Priletra.life.Content.Orga.Ressourcen.Managers;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// Resource booking: a resource's bookings count by their state, reserved ones apart from booked
/// ones; cancelled bookings and those ended before the day occupy nothing.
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
}
