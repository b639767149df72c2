using System.Reflection;
using BackEnd.Tests.Part050;
using Priletra.life;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Xunit;
using static BackEnd.Tests.Part053.FinanzenReisekostenTests;
using static BackEnd.Tests.Part053.PageLoadsAdministrationTests;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The sections of an order (AuftraegeStufenTypBig): each section counts its booked participants through the
/// program's ConnectionManager, here on the SQLite replacement of 050; the delete command refuses a section by that
/// count. The view models' constructors need WPF, so they are made with their MVVM base's constructor.
/// </summary>
[Collection(ConnectionManagerSqlite.Name)]
public class AuftraegeStufenTests
{
    [Fact]
    public async Task A_sections_bookings_are_counted_with_the_statistics_hidden_too()
    {
        AuftraegeStufen grundstufe = null;
        using var connection = Database(db =>
        {
            var bvb = Auftrag("BvB");
            grundstufe = new AuftraegeStufen { Auftrag = bvb, Bezeichnung = "Grundstufe", Kuerzel = "GS", Zeitraum = new ZeitraumType() };
            db.AddRange(bvb, new Teilnahmeverlauf { ID = 7, Teilnehmer = new Teilnehmer { ID = 5, Name = new NameType { Nachname = "Berg" } }, Auftrag = bvb, Zeitraum = new ZeitraumType(), FoerderZeitraum = new ZeitraumType(),
                Qualifizierungsstufen = [new TeilnahmeverlaufsStufen { Auftragsstufe = grundstufe, GeplanterZeitraum = new ZeitraumType(), RealerZeitraum = new ZeitraumType() }] });
        });
        var abschnitte = ViewModel<AuftraegeStufenViewModel>();
        abschnitte.ShowAbschnittStatistik = false;
        var abschnitt = ViewModel<AuftraegeStufenEntryViewModel>();
        abschnitt.DbEntry = grundstufe;

        ConnectionManager.DataContextOptions = () => QlDataContextTests.SqliteOptions(connection);
        try
        {
            await (Task)typeof(AuftraegeStufenViewModel).GetMethod("CalcTnCountAsync", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(abschnitte, [abschnitt])!;
        }
        finally
        {
            ConnectionManager.DataContextOptions = null;
        }

        Assert.Equal(1, abschnitt.Eingebucht);
    }
}
