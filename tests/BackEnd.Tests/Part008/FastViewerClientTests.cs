/*
 * Drives FastViewerClient, the SupportManager's provider, against the conference service of the
 * RemoteSupport fixture through its request and response models. The tests create, update, query
 * and delete a conference, and download and start the master program. They also check how fault
 * answers, status-only answers and HTTP errors come back.
 */
using System.ComponentModel;
using Raldero.RemoteSupport;
using Raldero.RemoteSupport.Providers;
using Raldero.RemoteSupport.Providers.FastViewer;
using Raldero.RemoteSupport.Providers.FastViewer.XmlRpcModels;

namespace BackEnd.Tests.Part008;

[Collection("RemoteSupport")]
public class FastViewerClientTests(RemoteSupportServiceFixture service)
{
    private static FastViewerClient Client() => (FastViewerClient)new SupportManager().Provider;

    [Fact]
    public async Task Creates_updates_queries_and_deletes_a_conference()
    {
        var client = Client();
        // The password "geheim" ends up in the participant URL, and a start one minute back gives
        // state 1.
        var created = await client.SimpleCreateConference("Supportfall #NST00042", 30, 2, "geheim", DateTime.Now.AddMinutes(-1));
        Assert.Equal(StatusCode.NoError, created.StatusCode);
        Assert.NotEqual(Guid.Empty, created.Guid);
        Assert.Matches(@"/download/support_m_\w+\.exe$", created.masterUrl);
        Assert.Matches(@"_i_\w+_geheim\.exe$", created.participantUrl);

        Assert.Equal(1, (await client.SimpleGetConferenceState(created.Guid)).conferenceState);

        // The update keeps the Guid and the master URL. Without a password the participant URL
        // loses its suffix, and a start an hour ahead gives state 0.
        var updated = await client.SimpleUpdateConference(created.Guid, "Später", 15, 3, null, DateTime.Now.AddHours(1));
        Assert.Equal(StatusCode.NoError, updated.StatusCode);
        Assert.Equal(created.Guid, updated.Guid);
        Assert.Equal(created.masterUrl, updated.masterUrl);
        Assert.Matches(@"_i_\w+\.exe$", updated.participantUrl);
        Assert.Equal(0, (await client.SimpleGetConferenceState(created.Guid)).conferenceState);

        Assert.Equal(StatusCode.NoError, (await client.SimpleDeleteConference(created.Guid)).StatusCode);
        // A deleted conference is unknown to the service, so the query answers InvalidSessionID.
        Assert.Equal(StatusCode.InvalidSessionID, (await client.SimpleGetConferenceState(created.Guid)).StatusCode);
    }

    [Fact]
    public async Task Starting_a_session_downloads_the_client_program_to_the_temp_folder()
    {
        var client = Client();
        var session = await client.SimpleCreateConference("Fernwartung");
        // The program is saved in the temp folder's Priletra.RemoteSupportFiles folder, named
        // after the last segment of the master URL; it is deleted after the check.
        var file = Path.Combine(Path.GetTempPath(), "Priletra.RemoteSupportFiles", session.masterUrl.Split('/').Last());

        // Linux gives the downloaded file no execute bit, so starting it stops at Process.Start.
        var started = await Record.ExceptionAsync(() => client.StartMasterSession(session));
        Assert.IsType<Win32Exception>(started);
        // The downloaded file holds what the test service served, a shell script.
        Assert.StartsWith("#!/bin/sh", File.ReadAllText(file));
        File.Delete(file);
    }

    [Fact]
    public async Task A_fault_answer_fills_status_code_and_message()
    {
        var response = await Client().SimpleGetConferenceState(new SimpleGetConferenceStateRequest
        {
            LicenseNr = FastViewerClient.LicenseNo,
            LicensePassword = "falsch",
            Guid = Guid.NewGuid()
        });
        // A wrong license password comes back as a status code with a message, not as an
        // exception.
        Assert.Equal(StatusCode.InvalidLicenseInfo, response.StatusCode);
        Assert.Equal("Invalid license info", response.StatusMsg);
    }

    [Fact]
    public async Task A_status_answer_without_values_leaves_the_rest_unset()
    {
        var response = await Client().SimpleRegenerateConference(Guid.NewGuid());
        Assert.Equal(StatusCode.InvalidSessionID, response.StatusCode);
        // For an unknown Guid only the status is set, so Guid stays empty and masterUrl null.
        Assert.Equal(Guid.Empty, response.Guid);
        Assert.Null(response.masterUrl);
    }

    [Fact]
    public async Task An_http_error_is_thrown()
    {
        var endpoint = FastViewerClient.EndpointAddress;
        // EndpointAddress is static, so it is restored in finally. The "/nothing" path answers
        // with an HTTP error, which is thrown as HttpRequestException.
        FastViewerClient.EndpointAddress = service.BaseUrl + "/nothing";
        try
        {
            await Assert.ThrowsAsync<HttpRequestException>(() => Client().SimpleDeleteConference(Guid.NewGuid()));
        }
        finally
        {
            FastViewerClient.EndpointAddress = endpoint;
        }
    }
}
