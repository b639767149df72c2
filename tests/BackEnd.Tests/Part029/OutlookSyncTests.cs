/*
 * Runs the sync helper three ways. One test starts it as its own dotnet process and expects it to
 * quit with code 0 before it ever prints Sync.Initialized. One writes a series with a moved
 * occurrence into an Outlook folder through OutlookKonto. The longest signs in at the identity
 * service, seeds Outlook and the database, serves ComSystem in this process and talks to it
 * through Client: a calendar listing, two sync runs, then a token check after the session has
 * ended. The tests change process-wide values (RALDERO_URL_ACCOUNT,
 * PriletraKonto.DataContextFactory, WebProxyHandler.UserAgent, App.Log), and the collection keeps
 * them from running in parallel with other tests that share it.
 */
using System.Diagnostics;
using System.Text;
using BackEnd.Tests.Part049;
using BackEnd.Tests.Part050;
using Microsoft.EntityFrameworkCore;
using Microsoft.Office.Interop.Outlook;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.OutlookSync.Client;
using Priletra.OutlookSync.Client.Messages;
using Priletra.OutlookSync.Synchronisierung;
using Priletra.OutlookSync.Systems;
using Priletra.OutlookSync.Systems.Com;
using Raldero.connect.core;
using QlIdentityClient = Raldero.connect.core.Clients.QlIdentityClient;
using Raldero.OutlookSync;

namespace BackEnd.Tests.Part029;

/// <summary>
/// The sync helper as Priletra.life drives it: its pipe server (ComSystem) in this process, the client of 027 on the
/// other end, the Outlook stand-in as the calendar, QlDataContext on SQLite as the Priletra database and
/// stubs/IdentityService as the account server that checks the access token.
/// </summary>
[Collection("connect.core statics")]
public sealed class OutlookSyncTests
{
    [Fact]
    public void Without_its_licence_the_helper_ends_at_its_start()
    {
        // Priletra.life starts the helper with its own process id; App.Init sets the document library's licence first.
        var start = new ProcessStartInfo(StandInProcess.Dotnet) { UseShellExecute = false, RedirectStandardOutput = true };
        // The helper runs from its dll in the test output folder, started through dotnet.
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Priletra.OutlookSync.dll"));
        // The test process's own id is passed as the helper's only further argument.
        start.ArgumentList.Add(Environment.ProcessId.ToString());
        using var helper = Process.Start(start)!;
        // The helper gets thirty seconds at most. One still running is killed together with its
        // child processes, so it cannot outlive the test, and the assertion then fails.
        var ended = helper.WaitForExit(30_000);
        if (!ended)
            helper.Kill(true);
        Assert.True(ended);
        Assert.Equal(0, helper.ExitCode);
        // Standard output is read only after the process has ended. Without the licence the helper
        // must never print Sync.Initialized.
        Assert.DoesNotContain("Sync.Initialized", helper.StandardOutput.ReadToEnd());
    }

    [Fact]
    public async Task A_new_series_in_Outlook_gives_its_changed_occurrence_the_series_id()
    {
        // A calendar of its own beside the default one, so the listing below stays as it is.
        var folder = _NameSpace.Profile.OfType<Store>().Single().GetRootFolder().Folders.Add("Kurse");
        // SyncPair has no public constructor, so reflection creates one. It is given a log before
        // the account is built on it.
        var pair = (SyncPair)Activator.CreateInstance(typeof(SyncPair), nonPublic: true)!;
        pair.Log = new LogSystem();
        // The account works on the new folder, which it finds by its EntryID.
        var outlook = new OutlookKonto(pair, folder.EntryID, 0);
        // Tomorrow at 9:00, so the whole series lies ahead.
        var start = DateTime.Today.AddDays(1).AddHours(9);
        var id = Guid.NewGuid();
        // A daily series of five (Type 1) and its third occurrence moved by two hours (Type 3).
        var series = new SchedulerAppointments
        {
            Type = 1, AllDay = false, Subject = "Kurs", Description = "", StartDate = start, EndDate = start.AddHours(1), TimeZoneId = TimeZoneInfo.Local.Id,
            RecurrenceInfo = $"<RecurrenceInfo Id=\"{id}\" Start=\"{start.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)}\" Type=\"0\" Range=\"1\" OccurrenceCount=\"5\" />",
            TechDaten = new TechDatenType()
        };
        // The occurrence refers to the series through the same Id. Index 2 is the third
        // occurrence, counted from 0, which is moved two hours later on the third day.
        var moved = new SchedulerAppointments
        {
            Type = 3, AllDay = false, Subject = "Kurs", Description = "", StartDate = start.AddDays(2).AddHours(2), EndDate = start.AddDays(2).AddHours(3), TimeZoneId = TimeZoneInfo.Local.Id,
            RecurrenceInfo = $"<RecurrenceInfo Id=\"{id}\" Index=\"2\" />",
            TechDaten = new TechDatenType()
        };

        // SetAppointments writes the Outlook ids back into the passed objects, and the assertions
        // below read them there.
        await outlook.SetAppointments([series, moved], null);

        // The moved occurrence becomes part of the series in Outlook, not an item of its own, so
        // the folder holds a single item.
        var item = Assert.Single(folder.Items.OfType<AppointmentItem>());
        Assert.Equal(item.EntryID, series.OutlookCalendarId);
        // The occurrence's id is the series EntryID with its index appended, here "2".
        Assert.Equal(item.EntryID + "2", moved.OutlookCalendarId);
    }

    [Fact]
    public async Task Helper_lists_the_calendars_and_syncs_appointments_both_ways()
    {
        ComSystem? system = null;
        // The identity service is started with the user and password that FormBrowser enters
        // below.
        using var identity = new StandIn("IdentityService.dll", "--User=anna", "--Password=geheim");
        // Points the account URL at the started service. The finally block clears it again.
        Environment.SetEnvironmentVariable("RALDERO_URL_ACCOUNT", identity.Url);
        try
        {
            WebProxyHandler.UserAgent = "Tests/1.0";
            var login = new QlIdentityClient(false, true, true, new[] { QlIdentityConstants.ProfileScope }, new FormBrowser("anna", "geheim"));
            // The login must succeed before there is any token for the helper to check.
            Assert.True(await login.LoginAsync(false));
            var token = login.Result.AccessToken;

            // The profile's default store, as Outlook has it from the start.
            var calendar = _NameSpace.Profile.OfType<Store>().Single().GetDefaultFolder(OlDefaultFolders.olFolderCalendar);
            var dentist = (AppointmentItem)calendar.Items.Add(OlItemType.olAppointmentItem);
            dentist.Subject = "Zahnarzt";
            dentist.Body = "Kontrolle";
            // Priletra loads the single appointments that overlap the time since the last run.
            var earlier = DateTime.Now.AddHours(-3);
            // The start is rounded down to the full hour, three hours back. At 14:20 it is 11:00
            // with the end at 12:00, inside the window because LastSyncTime is yesterday.
            dentist.Start = earlier.Date.AddHours(earlier.Hour);
            dentist.End = dentist.Start.AddHours(1);
            dentist.Save();
            // Outlook keeps a formatted body as RTF.
            var meeting = (AppointmentItem)calendar.Items.Add(OlItemType.olAppointmentItem);
            meeting.Subject = "Elternabend";
            meeting.Body = "Treffen in der Aula";
            // The RTF sets Aula in bold, which the HTML check further down looks for.
            meeting.RTFBody = Encoding.ASCII.GetBytes(@"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0 Arial;}}\f0 Treffen in der {\b Aula}\par}");
            // Starts when the dentist appointment ends, so the two do not overlap.
            meeting.Start = dentist.Start.AddHours(1);
            meeting.End = meeting.Start.AddHours(1);
            meeting.Save();

            using var connection = QlDataContextTests.OpenDatabase();
            // Both Priletra rows belong to ResourceID 13, the resource the sync settings name, and
            // lie within the last two hours.
            using (var db = new QlDataContext(QlDataContextTests.SqliteOptions(connection)) { UserAcronym = "ABC" })
            {
                db.Add(new SchedulerAppointments
                {
                    ResourceID = 13, Type = 0, AllDay = false, Status = 2, Subject = "Kurs", Description = "Raum 4",
                    StartDate = DateTime.Now.AddHours(-2), EndDate = DateTime.Now.AddHours(-1), TimeZoneId = TimeZoneInfo.Local.Id,
                    TechDaten = new TechDatenType()
                });
                // Priletra keeps a formatted description as HTML.
                db.Add(new SchedulerAppointments
                {
                    ResourceID = 13, Type = 0, AllDay = false, Status = 2, Subject = "Beratung", Description = "<html><body><p>Raum <b>5</b></p></body></html>",
                    StartDate = DateTime.Now.AddHours(-2), EndDate = DateTime.Now.AddHours(-1), TimeZoneId = TimeZoneInfo.Local.Id,
                    TechDaten = new TechDatenType()
                });
                db.SaveChanges();
            }
            // Every context the sync opens uses the same open SQLite connection as the seeded
            // rows. The finally block resets the factory.
            PriletraKonto.DataContextFactory = _ => new QlDataContext(QlDataContextTests.SqliteOptions(connection));

            App.Log = new LogSystem();
            system = ComSystem.TryGetSystem();
            Assert.NotNull(system);
            // ComTask keeps running for the rest of the test without being awaited. The server's
            // pipe is disposed in finally.
            _ = system.ComTask();
            // Connects to that server. Errors passed to the callback are ignored.
            var client = await Client.TryConnect(e => { });
            Assert.NotNull(client);
            // Whenever the helper asks for a token, the client answers with the signed-in access
            // token.
            client.TokenRequested += _ => Task.FromResult<string?>(token);
            var runs = new List<TaskCompletionSource<SyncData>> { new(), new(), new() };
            // A message with an end or an exception marks a finished run. Each one completes the
            // first source not yet done, so runs[0], runs[1] and runs[2] get the first, second and
            // third finished runs in order.
            client.RecievedSync += d => { if (d.end != null || d.Exception != null) runs.First(r => !r.Task.IsCompleted).TrySetResult(d); };

            // Only the default calendar is listed.
            var listed = Assert.Single(await client.GetCalendarListAsync());
            Assert.Equal((@"\\Persönliche Ordner\Kalender", "Kalender", calendar.EntryID), (listed.Path, listed.Name, listed.EntryID));

            var settings = new SyncSettings
            {
                SyncID = 1, ResourceID = 13, CalendarID = listed.CalendarID, AccessToken = token, LastSyncTime = DateTime.Today.AddDays(-1),
                OutlookToPriletra = true, PriletraToOutlook = true, Recurring = true, NonRecurring = true, Private = true
            };
            // true only means the request was taken. The run's outcome arrives through
            // RecievedSync.
            Assert.True(await client.SendRequest<SyncSettings, bool>(settings, true));
            var first = await runs[0].Task.WaitAsync(TimeSpan.FromSeconds(60));
            Assert.Null(first.Exception);
            // OLEntryCount 2 counts the two Outlook appointments created above.
            Assert.Equal(("Konto_Priletra-1-LIFE_13", 2), (first.PriletraCalendarID, first.OLEntryCount));

            // Priletra's appointment is now in Outlook, Outlook's in Priletra, both linked by the Outlook EntryID.
            var course = Assert.Single(calendar.Items.OfType<AppointmentItem>(), i => i.Subject == "Kurs");
            // The plain description becomes the Outlook body unchanged.
            Assert.Equal("Raum 4", course.Body);
            // The HTML description reaches Outlook as text and as RTF.
            var advice = Assert.Single(calendar.Items.OfType<AppointmentItem>(), i => i.Subject == "Beratung");
            Assert.Equal("Raum 5", advice.Body.Trim());
            // RTFBody comes back as a byte array of ASCII RTF.
            var adviceRtf = Encoding.ASCII.GetString((byte[])advice.RTFBody);
            Assert.StartsWith(@"{\rtf1", adviceRtf);
            Assert.Contains(@"{\b 5}", adviceRtf);
            using (var check = new QlDataContext(QlDataContextTests.SqliteOptions(connection)))
            {
                var rows = check.SchedulerAppointments.AsNoTracking().OrderBy(a => a.Subject).ToArray();
                // Ordered by subject, the four rows hold both Priletra appointments and both
                // Outlook ones, each linked to its Outlook item's EntryID.
                Assert.Equal(["Beratung", "Elternabend", "Kurs", "Zahnarzt"], rows.Select(a => a.Subject));
                Assert.Equal([advice.EntryID, meeting.EntryID, course.EntryID, dentist.EntryID], rows.Select(a => a.OutlookCalendarId));
                // The Outlook body and start carry over into Description and StartDate.
                Assert.Equal(("Kontrolle", dentist.Start), (rows[3].Description, rows[3].StartDate));
                // Outlook's RTF body comes back as HTML.
                Assert.StartsWith("<html>", rows[1].Description);
                Assert.Contains("Treffen in der <b>Aula</b>", rows[1].Description);
            }

            // Deleted in Outlook: the next run deletes the synced partner in Priletra.
            dentist.Delete();
            Assert.True(await client.SendRequest<SyncSettings, bool>(settings, true));
            var second = await runs[1].Task.WaitAsync(TimeSpan.FromSeconds(60));
            Assert.Null(second.Exception);
            using (var check = new QlDataContext(QlDataContextTests.SqliteOptions(connection)))
            {
                var gone = check.SchedulerAppointments.AsNoTracking().Single(a => a.Subject == "Zahnarzt");
                // The row stays in the table. It is flagged Geloescht, and its link gets a DEL_
                // prefix instead of being removed.
                Assert.True(gone.TechDaten.Geloescht);
                Assert.Equal("DEL_" + dentist.EntryID, gone.OutlookCalendarId);
            }

            // The account server and Priletra.life have ended the session: the token check reports that once and stops.
            var pipe = ((List<ClientConnected>)typeof(ComSystem).GetField("Clients", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.GetValue(system)!)
                .First(c => c.Status == ClientConnected.ComStatus.ConnectionEstablished);
            var pair = (SyncPair)Activator.CreateInstance(typeof(SyncPair), nonPublic: true)!;
            pair.Log = new LogSystem();
            pair.Outlook = new OutlookKonto(pair, calendar.EntryID, 0);
            // A second PriletraKonto for resource 13 over that same pipe, separate from the sync
            // runs above.
            var konto = await PriletraKonto.ConnectToPriletraKonto(pair, pipe, 13, token);
            using (var http = new HttpClient())
                (await http.GetAsync(identity.Url + "/connect/endsession")).EnsureSuccessStatusCode();
            // A further handler is added, and the first one stays subscribed.
            client.TokenRequested += _ => Task.FromResult<string?>("UnknownSession");
            // CheckToken must complete within thirty seconds.
            await konto.CheckToken().WaitAsync(TimeSpan.FromSeconds(30));
            // The report of that check arrives as the third finished run and carries the exception
            // with this message.
            Assert.Equal("Session wurde abgebrochen ohne die automatische Synchronisation zu beenden.", (await runs[2].Task.WaitAsync(TimeSpan.FromSeconds(30))).Exception?.Message);
            // The account and the client are disposed before signing out at the identity service.
            konto.Dispose();
            client.Dispose();
            Assert.True(await login.LogoutAsync());
        }
        finally
        {
            // The helper process would end here and free the session's discovery pipe for the next helper.
            if (system != null)
                (typeof(ComSystem).GetField("pipeServer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)!.GetValue(system) as IDisposable)?.Dispose();
            // Clearing the variable and the factory leaves none of this test's state for the next
            // test in the collection.
            Environment.SetEnvironmentVariable("RALDERO_URL_ACCOUNT", null);
            PriletraKonto.DataContextFactory = null;
        }
    }
}
