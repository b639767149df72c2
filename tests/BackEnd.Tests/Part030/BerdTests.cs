/*
 * Checks the sample flow in test.cs and the generated clients against the service that
 * BerdServiceFixture runs for the whole collection. RunSampleFlow runs the flow to its end and
 * hands back any exception it threw. The tests then read the results through Client, and through
 * raw GETs that use a bearer token from SignedInAsync. The service keeps its reports from one run
 * to the next, so later assertions see what earlier runs left. Error answers are checked for their
 * mapping to BerdException<Problem>, or to plain BerdException when there is no problem body.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using Raldero.bamf.berd;
using Raldero.bamf.berd.kurse;

namespace BackEnd.Tests.Part030;

[Collection("Berd")]
public class BerdTests(BerdServiceFixture berd)
{
    /// <summary>
    /// The course the sample flow reports on, as the reads below expect.
    /// </summary>
    private const string Kurs = "2025-07122";

    [Fact]
    public async Task Sample_flow_signs_in_submits_reports_adds_participants_and_posts_attendance()
    {
        Assert.Null(await RunSampleFlow());

        var http = await SignedInAsync();
        // After one run exactly one report exists for the course, and it is still a draft.
        var first = Assert.Single((await new Client(http).GetMeldungenAsync("Beispiel 1", Kurs)).Meldungen);
        Assert.Equal(("KURSAENDERUNG_NACH_BEGINN", "draft"), (first.Art, first.Status));
        // The participants are read as raw JSON through GetAsync.
        var teilnehmer = await GetAsync(http, $"meldungen/{first.Id}/teilnehmer");
        Assert.Equal(["Mustermann", "Mustermann-Zwei"], teilnehmer.EnumerateArray().Select(t => t.GetProperty("name").GetString()));
        Assert.Equal("2000-12-17", teilnehmer[0].GetProperty("geburtsdatum").GetString());
        Assert.All(teilnehmer.EnumerateArray(), t => Assert.Equal("NACHRUECKER", t.GetProperty("besonderheiten")[0].GetProperty("besonderheit").GetString()));
        var lehrkraft = (await GetAsync(http, $"kurse/{Kurs}/anwesenheiten/lehrkraefte/2025/36")).GetProperty("lehrkraft");
        // Week 36 of 2025 holds one attendance entry for the teacher, compared as raw JSON text.
        Assert.Equal("""[{"datum":"2025-09-03","status":"ANWESEND"}]""", lehrkraft[0].GetProperty("anwesenheiten").GetRawText());

        // Later runs submit the open report and pass over the refusal (409) for the one already submitted.
        Assert.Null(await RunSampleFlow());
        Assert.Null(await RunSampleFlow());
        var meldungen = (await new Client(http).GetMeldungenAsync("Beispiel 1", Kurs)).Meldungen;
        // Three runs leave two accepted reports and one new draft.
        Assert.Equal(["accepted", "accepted", "draft"], meldungen.Select(m => m.Status));
    }

    [Fact]
    public async Task Sample_flow_stops_when_sign_in_fails()
    {
        // The service does not serve this token path, so sign-in fails. The finally block restores
        // the working path for the other tests.
        Environment.SetEnvironmentVariable("BERD_TOKEN_URL", berd.Root + "oauth2/rest/unknown");
        try
        {
            // The failed sign-in surfaces as an HttpRequestException.
            Assert.IsType<HttpRequestException>(await RunSampleFlow());
        }
        finally
        {
            Environment.SetEnvironmentVariable("BERD_TOKEN_URL", berd.Root + "oauth2/rest/token");
        }
        // After the restore, a signed-in query works again; this course number has no reports.
        Assert.Empty((await new Client(await SignedInAsync()).GetMeldungenAsync("Beispiel 1", "2025-99999")).Meldungen);
    }

    [Theory]
    [InlineData("unknown report", 404)]
    [InlineData("pkz and kundennummer", 400)]
    [InlineData("submitted report", 409)]
    [InlineData("no token", 401)]
    public async Task A_problem_answer_surfaces_as_BerdException_of_Problem(string fault, int status)
    {
        // For the no-token case, a bare HttpClient with no Authorization header.
        var http = fault == "no token" ? new HttpClient() : await SignedInAsync();
        var client = new Client(http);
        // Each case creates its report on a course of its own, for example 2025-10404 for the 404
        // case. The no-token case cannot create one and uses a random id instead.
        var meldung = fault == "no token" ? Guid.NewGuid() : (await client.PostMeldungAsync("Beispiel 1", $"2025-10{status}", new MeldungCreate { Art = "KURSAENDERUNG_NACH_BEGINN" })).Meldung_id;
        // Submitting the report first turns the later participant request into a conflict.
        if (fault == "submitted report")
            await client.PostMeldungTransitionAsync(meldung, "Beispiel 1", new TransitionCreate { Art = "EINREICHEN" });
        // Pkz is always set. Kundennummer is added only in the 400 case, where the two together
        // are refused.
        var tn = new TeilnehmerCreate
        {
            Pkz = "B1234567", Kundennummer = fault == "pkz and kundennummer" ? "123X123456" : null, Name = "Muster", Vorname = "Eva",
            Sprachniveau = "B1", Isced = "UPPER_SECONDARY", Beschaeftigungsart = "x", Geburtsdatum = new DateTime(1990, 1, 2), Anmeldedatum = DateTime.Today
        };

        var e = await Assert.ThrowsAsync<BerdException<Problem>>(() =>
            client.PostMeldungsteilnehmerAsync(fault == "unknown report" ? Guid.NewGuid() : meldung, "Beispiel 1", tn));

        Assert.Equal(status, e.StatusCode);
        Assert.Equal(status, e.Result.Status);
        // Only the validation failure carries a violations property in the problem body.
        Assert.Equal(fault == "pkz and kundennummer", e.Result.AdditionalProperties.ContainsKey("violations"));
    }

    [Fact]
    public async Task Attendance_for_a_week_the_year_lacks_surfaces_as_BerdException_of_Problem()
    {
        var client = new Raldero.bamf.berd.anw.Client(await SignedInAsync());
        var e = await Assert.ThrowsAsync<Raldero.bamf.berd.anw.BerdException<Raldero.bamf.berd.anw.Problem>>(() =>
            client.UpdateAnwesenheitenLehrkraftAsync("Beispiel 1", Kurs, 2025, 53, new Raldero.bamf.berd.anw.AnwesenheitenLehrkraefteCreateOrUpdate { Anwesenheiten = [] }));
        Assert.Equal(400, e.Result.Status);
    }

    [Fact]
    public async Task An_answer_without_problem_body_surfaces_as_plain_BerdException()
    {
        // A base URL under a path the service does not serve gives a 404 without a problem body.
        var client = new Client(await SignedInAsync()) { BaseUrl = berd.Root + "missing" };
        var e = await Assert.ThrowsAsync<BerdException>(() => client.GetMeldungenAsync("Beispiel 1", Kurs));
        Assert.Equal(404, e.StatusCode);
    }

    private async Task<HttpClient> SignedInAsync()
    {
        var http = new HttpClient();
        // A client-credentials token request with the id and secret the fixture starts the service
        // with.
        var request = new HttpRequestMessage(HttpMethod.Post, berd.Root + "oauth2/rest/token")
        {
            Content = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["grant_type"] = "client_credentials", ["client_id"] = "<client-id>", ["client_secret"] = "<client-secret>", ["scope"] = "berd.st_1037"
            })
        };
        // The identity-domain header is sent along with the token request.
        request.Headers.Add("X-OAuth-Identity-Domain-Name", "berd-Domain");
        var token = (await (await http.SendAsync(request)).Content.ReadFromJsonAsync<JsonElement>()).GetProperty("access_token").GetString();
        // Every later request made with this HttpClient carries the token.
        http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
        return http;
    }

    private async Task<JsonElement> GetAsync(HttpClient http, string path)
    {
        var request = new HttpRequestMessage(HttpMethod.Get, berd.Root + path);
        // The Person header names the same person that the Client calls pass.
        request.Headers.Add("Person", "Beispiel 1");
        // Any answer that is not a success throws here, instead of its error body being parsed as
        // JSON.
        return await (await http.SendAsync(request)).EnsureSuccessStatusCode().Content.ReadFromJsonAsync<JsonElement>();
    }

    /// <summary>Runs test.cs's flow to its end and returns what it threw, if anything.</summary>
    private static async Task<Exception> RunSampleFlow()
    {
        try
        {
            // The flow's Running task gets thirty seconds at most.
            await new test().Running.WaitAsync(TimeSpan.FromSeconds(30));
            return null;
        }
        catch (Exception e) when (e is not TimeoutException)
        {
            // Timeouts are not caught, so a flow that hangs fails the test instead of being
            // returned as its result.
            return e;
        }
    }
}
