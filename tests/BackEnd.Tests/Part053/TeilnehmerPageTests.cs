using System.Reflection;
using System.Runtime.CompilerServices;
using BackEnd.Tests.Part023;
using System.Text.Json.Nodes;
using Microsoft.EntityFrameworkCore;
using Priletra.life;
using Priletra.life.OData.Client.Data.Common;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Raldero.connect.core;
using QlIdentityClient = Raldero.connect.core.Clients.QlIdentityClient;
using Raldero.Types.Enums;
using Xunit;

namespace BackEnd.Tests.Part053;

/// <summary>
/// The participants list's data service (TeilnehmerPage): its client (053's QlDataContext, RALDERO_URL_DATA, the user's
/// token) against stubs/ODataService over the program's database. The page's own LoadDataAsync builds rows of
/// TeilnehmerPage.TeilnehmerAnschrift, a class nested in the WPF page, which doesn't load without WPF; so the client's
/// work is taken here with a query of the forms the page's queries use: a filter the service takes (the order ids) and
/// one it can't (the status functions), Concat of two projections, FirstOrDefault in a projection, ToListAsync. The
/// order's list holds its active and waiting participants (one with a stage, which is a second row), not one that
/// ended before the settings' follow-up days, whether its status says so or only its end date; without ids, those of
/// every order.
/// </summary>
[Collection("connect.core statics")]
public sealed class TeilnehmerPageTests : IClassFixture<ODataServer>, IDisposable
{
    private readonly ODataServer odata;

    public TeilnehmerPageTests(ODataServer odata)
    {
        this.odata = odata;
        Environment.SetEnvironmentVariable("RALDERO_URL_DATA", odata.Url);
        // signed in: the identity client holds the user's token
        var identity = (QlIdentityClient)RuntimeHelpers.GetUninitializedObject(typeof(QlIdentityClient));
        var result = (QlIdentityClientResult)RuntimeHelpers.GetUninitializedObject(typeof(QlIdentityClientResult));
        result.AccessToken = "token-7";
        typeof(QlIdentityClient).GetProperty(nameof(QlIdentityClient.Result))!.SetValue(identity, result);
        typeof(IdentityManager).GetField("Client", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(IdentityManager.Instance, identity);
    }

    public void Dispose() => Environment.SetEnvironmentVariable("RALDERO_URL_DATA", null);

    private record Row(string Nachname, int? AuftragID, string Auftrag, string Ort, int? Stufe, string Betreuer = null);

    [Fact]
    public async Task The_participant_sets_give_an_orders_active_and_waiting_participants_with_order_and_address()
    {
        int bvb;
        using (var db = odata.OpenDatabase())
        {
            var mandant = new Mandanten { Anzeigename = "Bildungswerk Nord" };
            Auftraege Auftrag(string Name) => new() { Anzeigename = Name, Leistungstitel = Name, Eigenschaften = "", GesetzlicheGrundlage = "", Leistungsbeschreibung = "", AuftragsNrIntern = "", AuftragsNrDebitor = "", Mandant = mandant, Zeitraum = new(), Controlling = new(), TechDaten = new() };
            var (bvbOrder, other) = (Auftrag("BvB 2026"), Auftrag("AGH"));
            Teilnahmeverlauf Teilnahme(string Nachname, Auftraege Order, Teilnahmestatus Status, DateTime? Bis = null) => new()
            {
                Teilnehmer = new Teilnehmer { Mandant = mandant, Name = new NameType { Vorname = "X", Nachname = Nachname }, TechDaten = new() },
                Auftrag = Order, Status = (int)Status, Zeitraum = new(new DateTime(2026, 1, 5), Bis), FoerderZeitraum = new(), Eigenschaften = "", Bemerkungen = "", TechDaten = new()
            };
            var berg = Teilnahme("Berg", bvbOrder, Teilnahmestatus.Aktiv);
            berg.Betreuer = new Mitarbeiter { Mandant = mandant, Name = new NameType { Vorname = "Anke", Nachname = "Kurz" }, TechDaten = new() };
            berg.Firma = new Kontakte { Anzeigename = "Werft", Mandant = mandant, Adressen = [new FirmenAdressen { Anzeigename = "Werft", Anschrift = new AdressenType { Plz = "24105", Ort = "Kiel" }, TechDaten = new() }] };
            var cordes = Teilnahme("Cordes", bvbOrder, Teilnahmestatus.Wartet);
            cordes.Qualifizierungsstufen.Add(new TeilnahmeverlaufsStufen { Status = (int)Teilnahmestatus.Wartet, Bemerkungen = "", Eigenschaften = "", GrundKeineStufe = "", GeplanterZeitraum = new(), RealerZeitraum = new(), TechDaten = new() });
            db.AddRange(new User { Username = "anke", Kürzel = "AKU", Person = berg.Betreuer, ActiveTimespan = new() }, berg, cordes, Teilnahme("Dahl", bvbOrder, Teilnahmestatus.Beendet, DateTime.Today.AddDays(-31)),
                Teilnahme("Ernst", other, Teilnahmestatus.Aktiv),
                // still active in the database, but its end lies 40 days back: its status is "ended"
                Teilnahme("Fink", bvbOrder, Teilnahmestatus.Aktiv, DateTime.Today.AddDays(-40)),
                new Config { Name = "PersonenAnzeigeProzess|DatenschutzNachbearbeitungAbTeilnahmeEndeTage", Value = "30" });
            db.SaveChanges();
            bvb = bvbOrder.ID;
        }
        using var qlc = new QlDataContext();

        var seit = DateTime.Now.AddDays(-qlc.Einstellungens.Key(EinstellungsSektion.PersonenAnzeigeProzess, EinstellungsEintrag.DatenschutzNachbearbeitungAbTeilnahmeEndeTage).Wert.AsInt());
        IQueryable<Row> Liste(int[] ids) => qlc.PersonenAbschnittsSet
            .Where(a => (ids == null || ids.Contains(a.AbschnittID)) && (seit <= QlSqlFunctions.DateTimeAdd(DateInterval.Day, 0, a.Teilnehmer.Teilnehmerende)
                || CleExpressions.PersonenAbschnitteQE_fnTeilnehmerStatus(a) != (int)Teilnahmestatus.Beendet))
            .Select(a => new Row(a.Nachname, a.AuftragsID, a.Auftrag.Ueberschrift, a.Firmenadressen.Firmenanschrifts.FirstOrDefault().Ort, null,
                qlc.MitarbeitersSet.Where(m => m.AdressenstammID == a.Mitarbeiter.AdressenstammID).Select(m => m.KürzelKomputed).FirstOrDefault()))
            .Concat(qlc.PersonenAbschnitteTeilnehmerverlaufsets.Where(tv => ids == null || ids.Contains(tv.Teilnehmerverläufe.AbschnittID))
                .Select(tv => new Row(tv.PersonenAbschnitts.Nachname, tv.AuftragsID, tv.Teilnehmerverläufe.Abschnitt.Auftrag.Ueberschrift, null, tv.Status, null)));
        var order = await Liste([bvb]).ToListAsync();
        var all = Liste(null).ToList();

        Assert.Equal([new("Berg", bvb, "BvB 2026", "Kiel", null, "AKU"), new("Cordes", bvb, "BvB 2026", null, null), new("Cordes", bvb, "BvB 2026", null, (int)Teilnahmestatus.Wartet)],
            order.OrderBy(r => r.Nachname).ThenBy(r => r.Stufe));
        Assert.Equal(["Berg", "Cordes", "Cordes", "Ernst"], all.Select(r => r.Nachname).Order());
        var requests = File.ReadAllLines(odata.Headers).Select(l => JsonNode.Parse(l)!).Where(x => ((string)x["path"]!).StartsWith("/odata/PersonenAbschnittsSet")).ToArray();
        Assert.Contains(requests, x => ((string)x["path"]!).Contains($"AbschnittID%20in%20({bvb})") && ((string)x["path"]!).Contains("Firmenadressen($expand=Firmenanschrifts)"));
        Assert.All(requests, x => Assert.Equal("Bearer token-7", (string)x["Authorization"]!));
    }
}
