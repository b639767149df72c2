/*
 * Exercises the SDK's data access classes against the service run by the "SdkService" collection
 * fixture. A Connector lists the databases for the fixture's activation number and secret. A
 * database logs in and hands out its tenants, and from a tenant come orders, participants, text
 * blocks, resources and their bookings. LoggedIn is the shared first step for the tests that need
 * a token. The error test maps five kinds of bad answer to ResponseModel.ErrorCode, one of them
 * from a local HtmlServer that answers with a page instead of JSON.
 */
using System.Net;
using System.Net.Sockets;
using Priletra.sdk.DataAccess;
using Priletra.sdk.DataAccess.Models.Common;
using Priletra.sdk.DataAccess.Models.Priletra.text;
using Priletra.sdk.DataAccess.Models.Priletra.text.RequestModels;
using Priletra.sdk.DataAccess.Models.Ressourcen.RequestModels;
using Priletra.sdk.DataAccess.Models.Ressources.Models;
using Priletra.sdk.DataAccess.Models.ResponseModels;
using Priletra.sdk.DataAccess.Models.ValueTypes;
using static BackEnd.Tests.Part025.SdkServiceFixture;

namespace BackEnd.Tests.Part025;

[Collection("SdkService")]
public class SdkDataAccessTests(SdkServiceFixture service)
{
    /// <summary>
    /// Returns the "Bildung" database after logging in as anna; the token stays on the returned
    /// DatenbankAccess, so tenants taken from it make authenticated calls. Single throws unless
    /// exactly one database has that name.
    /// </summary>
    private DatenbankAccess LoggedIn()
    {
        var db = new Connector { URL = service.Url }.GetDatenbanken(ActivationNo, ActivationSecret).Single(d => d.DbName == "Bildung");
        Assert.True(db.Login("anna", "pw-anna").OK);
        return db;
    }

    [Fact]
    public void Reads_tenants_orders_participants_and_edits_text_blocks_and_bookings()
    {
        var databases = new Connector { URL = service.Url }.GetDatenbanken(ActivationNo, ActivationSecret);
        Assert.True(databases.OK);
        Assert.Equal(new[] { "Bildung", "Archiv" }, databases.Select(d => d.DbName));
        var db = databases.First();
        var login = db.Login("anna", "pw-anna");
        Assert.True(login.OK);
        // Login both returns the token and stores it on db, which the later calls below go
        // through.
        Assert.Equal(login.Result.Token, db.Token);

        var mandant = db.GetMandanten().Single(m => m.Name == "Werkstatt");
        // Assert.Single checks that exactly one order matches "umschulung" and returns it.
        var auftrag = Assert.Single(mandant.GetAufträge("umschulung"));
        Assert.Equal(11, auftrag.ID);
        var teilnehmer = auftrag.GetTnListe();
        Assert.True(teilnehmer.OK);
        Assert.Equal(new[] { "Berg", "Said" }, teilnehmer.Select(t => t.Name.Nachname));

        var kategorie = mandant.AddTextBausteinKategorie(new TextbausteinKategorieModel { Name = "Briefe" });
        var baustein = mandant.AddTextBaustein(new TextbausteinModel
        {
            Titel = "Gruß", Text = "Mit freundlichen Grüßen", TextFormated = "<p>Mit freundlichen Grüßen</p>",
            KategorieID = new[] { kategorie.Result.ID.Value }
        });
        Assert.True(baustein.OK);
        // The lookup filters by the new category's id, so only the block added above can match.
        var gefunden = Assert.Single(mandant.GetTextbausteine(new TextBausteineAnfordernRequestModel { KategorieIDs = new[] { kategorie.Result.ID.Value } }));
        Assert.Equal("Mit freundlichen Grüßen", gefunden.Text);
        Assert.True(gefunden.RemoveTextBaustein().OK);
        // With null as the request the tenant's whole list comes back, and it is empty once the
        // one block is removed.
        Assert.Empty(mandant.GetTextbausteine(null));

        var raum = Assert.Single(mandant.GetRessources(new RessourcenRequestModel { RessourcenBezeichnung = "Raum 1" }));
        var tag = new DateTime(2026, 3, 2);
        var buchung = raum.AddZuweisung(new RessourceZuweisungsModel
        {
            Bezeichnung = "Prüfung", Status = RessourcenZuweisungStatus.Gebucht,
            Zeitraum = new Zeitraum { Von = tag.AddHours(9), Bis = tag.AddHours(12) }
        });
        Assert.True(buchung.OK);
        // Read back filtered by status Gebucht; the tuple compares id, resource and start in one
        // assertion.
        var gebucht = Assert.Single(raum.GetZuweisungen(new RessourceZuweisungenRequestModel { Status = new[] { RessourcenZuweisungStatus.Gebucht } }));
        Assert.Equal((buchung.Result.ID, 7, tag.AddHours(9)), (gebucht.ID, gebucht.RessourceID, gebucht.Zeitraum.Von));
        Assert.True(gebucht.Löschen().OK);
        // An empty request returns every booking of the room, so this shows the deletion took
        // effect.
        Assert.Empty(raum.GetZuweisungen(new RessourceZuweisungenRequestModel()));
    }

    [Fact]
    public void A_booking_loaded_from_its_own_place_is_OK()
    {
        var mandant = LoggedIn().GetMandanten().Single(m => m.Name == "Werkstatt");
        var halle = Assert.Single(mandant.GetRessources(new RessourcenRequestModel { RessourcenBezeichnung = "Halle 1" }));
        var tag = new DateTime(2026, 3, 3);
        var buchung = halle.AddZuweisung(new RessourceZuweisungsModel
        {
            Bezeichnung = "Training", Status = RessourcenZuweisungStatus.Gebucht,
            Zeitraum = new Zeitraum { Von = tag.AddHours(18), Bis = tag.AddHours(20) }
        });
        Assert.True(buchung.OK);

        // The booking is loaded through place 8 before it is deleted, so the loaded copy is
        // checked afterwards.
        var geladen = mandant.GetBRARIBEXAccess().GetPlatz(8).Result.GetBuchung(buchung.Result.ID.Value);
        // Deleting before the assertions on the loaded booking means a failing check below does
        // not leave the booking in the service.
        Assert.True(buchung.Result.Löschen().OK);
        Assert.True(geladen.OK);
        Assert.Equal((8, tag.AddHours(18)), (geladen.Result.PlatzID, geladen.Result.Zeitraum.Von));
    }

    [Theory]
    [InlineData("wrong activation", ErrorCodes.PermissionRequired)]
    [InlineData("no token", ErrorCodes.AuthenticationRequired)]
    [InlineData("unknown tenant", ErrorCodes.NoSuchEntry)]
    [InlineData("no server", ErrorCodes.HostNotResponding)]
    [InlineData("no JSON", ErrorCodes.InternalError)]
    public void A_bad_answer_maps_to_its_error_code(string answer, ErrorCodes expected)
    {
        // Only the "no JSON" case starts an HtmlServer; a null in a using declaration is allowed
        // and nothing is disposed.
        using var html = answer == "no JSON" ? new HtmlServer() : null;
        ResponseModel response = answer switch
        {
            "wrong activation" => new Connector { URL = service.Url }.GetDatenbanken(ActivationNo, "falsch"),
            "no token" => new Connector { URL = service.Url }.GetDatenbanken(ActivationNo, ActivationSecret).First().GetMandanten(),
            "unknown tenant" => new MandantAccess { ID = 99, Datenbank = LoggedIn() }.GetAufträge(),
            "no server" => new Connector { URL = $"http://127.0.0.1:{FreePort()}/" }.GetDatenbanken(ActivationNo, ActivationSecret),
            _ => new Connector { URL = html!.Url }.GetDatenbanken(ActivationNo, ActivationSecret),
        };
        Assert.False(response.OK);
        Assert.Equal(expected, response.ErrorCode);
    }

    [Fact]
    public void A_refused_login_keeps_the_earlier_token()
    {
        var db = LoggedIn();
        var token = db.Token;
        var refused = db.Login("anna", "falsch");
        // HasFlag is used because the code may carry InvalidPassword together with other flags.
        Assert.True(refused.ErrorCode.HasFlag(ErrorCodes.InvalidPassword));
        Assert.Equal(token, db.Token);
    }

    [Fact]
    public void A_participant_list_without_order_and_tenant_names_both_and_sends_nothing()
    {
        // Neither the order id nor the tenant id is set; both missing arguments are reported
        // together in ErrorInfo.
        var liste = new AuftragAccess().GetTnListe();
        Assert.Equal(ErrorCodes.ArgumentMissing, liste.ErrorCode);
        Assert.Equal(new[] { "AuftragsID muss gesetzt sein", "MandantenID muss gesetzt sein" }, liste.ErrorInfo);
    }

    /// <summary>
    /// Binding to port 0 lets the system choose a free port; after Stop another process could take
    /// it before it is used.
    /// </summary>
    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>Answers every request with an HTML page, as a proxy or maintenance page would.</summary>
    private sealed class HtmlServer : IDisposable
    {
        private readonly HttpListener listener = new();

        /// <summary>
        /// The Url is fixed when the field is initialized, before the constructor registers it as
        /// the listener's prefix.
        /// </summary>
        public string Url { get; } = $"http://127.0.0.1:{FreePort()}/";

        public HtmlServer()
        {
            listener.Prefixes.Add(Url);
            listener.Start();
            // Fire-and-forget loop: each request gets the same HTML page with status 200, so the
            // client's JSON reading fails.
            _ = Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    var context = await listener.GetContextAsync();
                    var page = "<html><body>Wartung</body></html>"u8.ToArray();
                    context.Response.ContentType = "text/html";
                    await context.Response.OutputStream.WriteAsync(page);
                    context.Response.Close();
                }
            });
        }

        /// <summary>
        /// Closing the listener stops it, which ends the loop's IsListening condition.
        /// </summary>
        public void Dispose() => listener.Close();
    }
}
