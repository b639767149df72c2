/*
 * Signs in with an OAuth client-credentials token, then uses one shared HttpClient with that
 * bearer token to work through a fixed sequence against two generated API clients. It lists the
 * reports of one user and course and submits each, creates a new report, adds two participants and
 * one special marking per participant, and finally updates a teacher's weekly attendance. Each
 * step needs an id from an earlier response, so the order cannot change. Any failure is written to
 * the console and rethrown, so it surfaces through the Running task.
 */
namespace Raldero.bamf.berd;

using Raldero.bamf.berd.kurse;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading.Tasks;

public class test
{
    public test()
    {
        // The constructor returns before sign-in or any request finishes; Running is the run's
        // task, so whoever constructs this class can await it and catch what Run rethrows.
        Running = Run();
    }

    /// <summary>
    /// Completes when Run finishes and faults with whatever exception Run rethrows.
    /// </summary>
    public Task Running { get; }

    private async Task Run()
    {
        // The token request, the course client and the attendance client all send through this one
        // instance, so the Authorization default header set below reaches every API call.
        HttpClient httpClient = new();
        TokenHelper helper = new();
        // The token is fetched before the bearer header exists, so the token request itself
        // carries no Authorization header.
        string token = await helper.GetAccessTokenAsync(httpClient);

        Client kursClient = new(httpClient);
        // HttpClient adds its default headers to each request as it sends it, so setting this
        // after kursClient is built still covers all its calls.
        httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

        try
        {
            string UserID = "Beispiel 1";
            string kursNr = "2025-07122";
            MeldungList meldungenResponse;
            ICollection<Meldung> Meldungen;
            try
            {
                meldungenResponse = await kursClient.GetMeldungenAsync(UserId: UserID, KursNr: kursNr);
                Meldungen = meldungenResponse.Meldungen;
            }
            catch (BerdException<Problem> ex) when (ex.StatusCode == 200)
            {
                // Reached only when a 200 response was turned into an exception. The list is then
                // read from the "meldungen" entry in the problem's additional properties, and a
                // null entry raises JsonException.
                var rawMeldungen =
                    ex.Result.AdditionalProperties["meldungen"]?.ToString()
                    ?? throw new JsonException("Die BERD-Antwort enthält keinen JSON-Inhalt für 'meldungen'.");

                // Deserialize returns null for a JSON literal null, which is also turned into
                // JsonException rather than an empty loop.
                Meldungen = JsonSerializer.Deserialize<ICollection<Meldung>>(rawMeldungen)
                    ?? throw new JsonException("Die BERD-Antwort enthält keine Meldungsliste.");
            }
            // Submits every existing report. A BerdException<Problem> from one submission is
            // swallowed so the loop goes on, while any other exception leaves the loop and reaches
            // the outer handlers.
            foreach (Meldung m in Meldungen)
            {
                try
                {
                    await kursClient.PostMeldungTransitionAsync(m.Id, UserID, new TransitionCreate
                    {
                        Art = "EINREICHEN"
                    });
                }
                catch (BerdException<Problem>)
                {
                    // Ich bin zu faul, hier abzufangen, ob die Meldung denn schon eingereicht ist, daher ignoriere ich spezifische HTTP Fehlercodes einfach
                    // Ja, es ist also ungültige Logik, das Abfangen des Einreichens.
                    // Aber es ist vorerst praktisch, damit man gleich löschen und updaten kann, ohne daran zu denken, vorher erstmal zurückzuziehen
                    // (wenn Meldung bereits eingereicht war)
                }
                catch (Exception)
                {
                    throw;
                }
            }

            // The returned Meldung_id is the parent key for both participants and both special
            // markings created below.
            MeldungCreateResponse newM = await kursClient.PostMeldungAsync(UserID, kursNr, new MeldungCreate
            {
                Art = "KURSAENDERUNG_NACH_BEGINN"
            });

            #region Create Person
            TeilnehmerCreateResponse teilnehmer = await kursClient.PostMeldungsteilnehmerAsync(
                Meldung_Id: newM.Meldung_id,
                Person: UserID,
                new TeilnehmerCreate
                {
                    Kundennummer = "123X123456",
                    Anmeldedatum = DateTime.Now,
                    Geburtsdatum = new DateTime(2000, 12, 17),
                    Name = "Mustermann",
                    Vorname = "Max",
                    Sprachniveau = "B2",
                    Isced = "POST_SECONDARY", //Hier kann eine Kategorisierung angegeben werden
                    Kostenbeitragszahler = false,
                    Beschaeftigungsart = "Irgendeintext"
                }
            );
            // Kept so the first special marking is attached to this participant rather than to the
            // report as a whole.
            string tnId = teilnehmer.Teilnehmer_id;

            TeilnehmerCreateResponse teilnehmer2 = await kursClient.PostMeldungsteilnehmerAsync(
                Meldung_Id: newM.Meldung_id,
                Person: UserID,
                new TeilnehmerCreate
                {
                    Pkz = "B1234567", //Laut API werden die Kundennummer und PKZ nie beide gleichzeitig gesendet, daher hier PKZ statt Kundennummer
                    Anmeldedatum = DateTime.Now,
                    Geburtsdatum = new DateTime(2001, 10, 5),
                    Name = "Mustermann-Zwei",
                    Vorname = "Max-Zwei",
                    Sprachniveau = "B1",
                    Isced = "UPPER_SECONDARY", //Hier kann eine Kategorisierung angegeben werden
                    Kostenbeitragszahler = false,
                    Beschaeftigungsart = "Irgendeintext"
                }
            );
            string tnId2 = teilnehmer2.Teilnehmer_id;

            #endregion

            #region Create Besonderheit

            // Each marking is addressed by the report id plus one participant id, so each
            // participant gets exactly one NACHRUECKER entry.
            BesonderheitCreateResponse besResult = await kursClient.PostMeldungBesonderheitenAsync(
                Meldung_Id: newM.Meldung_id,
                Teilnehmer_Id: tnId,
                Person: UserID,
                new BesonderheitCreate
                {
                    Besonderheit = "NACHRUECKER", //muss laut API eine andere Einstellung haben als angegeben bei Erstellung des Teilnehmers
                    Datum = DateTime.Now
                }
            );
            BesonderheitCreateResponse besResult2 = await kursClient.PostMeldungBesonderheitenAsync(
                Meldung_Id: newM.Meldung_id,
                Teilnehmer_Id: tnId2,
                Person: UserID,
                new BesonderheitCreate
                {
                    Besonderheit = "NACHRUECKER", //muss laut API eine andere Einstellung haben als angegeben bei Erstellung des Teilnehmers
                    Datum = DateTime.Now
                }
            );

            int bes = besResult.Besonderheit_id; //kann gespeichert und bei weiteren Aufrufen hier mitgegeben werden

            #endregion

            // Create Anwesenheit
            var anwClient = new Raldero.bamf.berd.anw.Client(httpClient);
            // Sends attendance for calendar week 36 of 2025 with one teacher marked present on
            // Wednesday, through the second client, which reuses the authenticated HttpClient.
            await anwClient.UpdateAnwesenheitenLehrkraftAsync(
                Person: UserID,
                KursNr: kursNr,
                Jahr: 2025,
                Woche: 36,
                new anw.AnwesenheitenLehrkraefteCreateOrUpdate
                {
                    Anwesenheiten = new List<anw.AnwesenheitLehrkraftCreateOrUpdate>
                    {
                        new anw.AnwesenheitLehrkraftCreateOrUpdate
                        {
                            Geburtsdatum = new DateTime(1980, 12, 15),
                            Art = "LEHRKRAFT",
                            Vorname = "Hans",
                            Name = "Hansen",
                            Mittwoch = "ANWESEND"
                        }
                    }
                }
            );
        }
        catch (anw.BerdException<anw.Problem> e)
        {
            // Each handler logs and uses a bare throw, which keeps the original stack trace, so
            // Running faults with the very same exception.
            Console.WriteLine(e);
            throw;
        }
        catch (anw.BerdException e)
        {
            Console.WriteLine(e);
            throw;
        }
        catch (BerdException<Problem> e)
        {
            Console.WriteLine(e);
            throw;
        }
        catch (BerdException e)
        {
            Console.WriteLine(e);
            throw;
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            throw;
        }
    }

}
/// <summary>
/// Obtains an access token by posting client credentials as a form to the token endpoint.
/// </summary>
class TokenHelper
{
    public async Task<string> GetAccessTokenAsync(HttpClient httpClient)
    {
        // The endpoint comes from the BERD_TOKEN_URL environment variable when set, otherwise from
        // the built-in default.
        var request = new HttpRequestMessage(HttpMethod.Post,
            Environment.GetEnvironmentVariable("BERD_TOKEN_URL") ?? "https://test.login.bamf.de/oauth2/rest/token");
        request.Headers.Add("X-OAuth-Identity-Domain-Name", "berd-Domain");
        request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

        // Interpolated into the scope below, giving "berd.st_1037".
        int scopeId = 1037;

        var dict = new Dictionary<string, string>
        {
            { "grant_type", "client_credentials" },
            { "client_id", "<client-id>" },
            { "client_secret", "<client-secret>" },
            { "scope", $"berd.st_{scopeId}" }
        };

        // The four pairs are sent form-url-encoded, which is the body format the
        // client-credentials grant uses.
        request.Content = new FormUrlEncodedContent(dict);

        var response = await httpClient.SendAsync(request);
        // A non-2xx status throws HttpRequestException here, before the body is parsed.
        response.EnsureSuccessStatusCode();

        var responseString = await response.Content.ReadAsStringAsync();
        using var doc = JsonDocument.Parse(responseString);
        // GetProperty throws if "access_token" is absent. The string is extracted before the using
        // declaration disposes the document, so it stays valid after return.
        return doc.RootElement.GetProperty("access_token").GetString();
    }
}
