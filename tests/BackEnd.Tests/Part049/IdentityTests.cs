using System.Net;
using System.Text.RegularExpressions;
using IdentityModel.OidcClient.Browser;
using Raldero.connect.core;
using Raldero.connect.core.Clients;

namespace BackEnd.Tests.Part049;

/// <summary>
/// A browser without a window: it fills in the login form of the identity server and hands the
/// form_post answer back to the client, as the login window of the desktop program does.
/// </summary>
public class FormBrowser(string user, string password) : IBrowser
{
    static Dictionary<string, string> HiddenFields(string html)
        => Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]*)\" value=\"([^\"]*)\"")
            .ToDictionary(m => m.Groups[1].Value, m => WebUtility.HtmlDecode(m.Groups[2].Value));

    public async Task<BrowserResult> InvokeAsync(BrowserOptions options, CancellationToken cancellationToken = default)
    {
        using var http = new HttpClient();
        var page = await http.GetStringAsync(options.StartUrl, cancellationToken);
        if (options.DisplayMode == DisplayMode.Hidden)
            return new BrowserResult { ResultType = BrowserResultType.Success };
        var fields = HiddenFields(page);
        fields["username"] = user;
        fields["password"] = password;
        var answer = await http.PostAsync(new Uri(new Uri(options.StartUrl), "/connect/authorize"), new FormUrlEncodedContent(fields), cancellationToken);
        var posted = HiddenFields(await answer.Content.ReadAsStringAsync(cancellationToken));
        return new BrowserResult
        {
            ResultType = BrowserResultType.Success,
            Response = await new FormUrlEncodedContent(posted).ReadAsStringAsync(cancellationToken)
        };
    }
}

/// <summary>
/// Sign-in with QlIdentityClient against stubs/IdentityService, which RALDERO_URL_ACCOUNT points at.
/// The access tokens live 2 s, so the client's refresh timer fires within the test.
/// </summary>
[Collection("connect.core statics")]
public sealed class IdentityTests : IDisposable
{
    private readonly StandIn server = new("IdentityService.dll", "--User=anna", "--Password=geheim", "--TokenSeconds=2", "--Claims:given_name=Anna", "--DbId=3");

    public IdentityTests()
    {
        Environment.SetEnvironmentVariable("RALDERO_URL_ACCOUNT", server.Url);
        WebProxyHandler.UserAgent = "Tests/1.0";
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("RALDERO_URL_ACCOUNT", null);
        server.Dispose();
    }

    [Fact]
    public async Task Sign_in_keep_the_session_and_sign_out()
    {
        var client = new QlIdentityClient(false, true, true, new[] { QlIdentityConstants.ProfileScope }, new FormBrowser("anna", "geheim"));
        var refreshed = new TaskCompletionSource<QlIdentityClientResult>();
        client.ResultChanged += (s, e) => { if (e.NewResult?.User != null && client.Result != null && e.NewResult.RefreshToken != null) refreshed.TrySetResult(e.NewResult); };

        Assert.True(await client.LoginAsync(false));
        var first = client.Result;
        Assert.Equal(("anna", "Anna", 3), (first.User.UserName, first.User.Firstname, first.User.DbId));
        refreshed = new TaskCompletionSource<QlIdentityClientResult>();

        var renewed = await refreshed.Task.WaitAsync(TimeSpan.FromSeconds(15));
        Assert.NotEqual(first.AccessToken, renewed.AccessToken);
        Assert.Same(first.User, renewed.User);
        Assert.Equal(renewed.AccessToken, client.GetAccessToken());

        Assert.True(await client.LogoutAsync());
        Assert.Throws<InvalidOperationException>(() => client.GetAccessToken());
        // The server ended the session: the last access token no longer opens the user info. The
        // error result throws its error text already while it is built (QlIdentityClientResult).
        var ex = await Assert.ThrowsAsync<Exception>(() => client.GetUserInfoAsync(renewed.AccessToken, StartUserInfoTimer: false));
        Assert.Equal("Unauthorized", ex.Message);
    }

    [Fact]
    public async Task A_second_refresh_sends_the_refresh_token_of_the_first()
    {
        var client = new QlIdentityClient(false, true, true, new[] { QlIdentityConstants.ProfileScope }, new FormBrowser("anna", "geheim"));
        var results = 0;
        var secondRefresh = new TaskCompletionSource<QlIdentityClientResult>(TaskCreationOptions.RunContinuationsAsynchronously);
        client.ResultChanged += (s, e) => { if (e.NewResult?.RefreshToken != null && Interlocked.Increment(ref results) == 3) secondRefresh.TrySetResult(e.NewResult); };
        client.Logout += (s, e) => secondRefresh.TrySetException(e.Exception ?? new Exception("logged out"));

        Assert.True(await client.LoginAsync(false));
        var renewed = await secondRefresh.Task.WaitAsync(TimeSpan.FromSeconds(15));
        Assert.False(renewed.IsError);
        Assert.Equal(renewed.AccessToken, client.GetAccessToken());
        // The refresh sets its next timer after it has published the result; signing out after
        // that stops it.
        await Task.Delay(200);
        Assert.True(await client.LogoutAsync());
    }

    [Fact]
    public async Task A_refused_login_raises_a_connection_error()
    {
        var client = new QlIdentityClient(false, true, true, new[] { QlIdentityConstants.ProfileScope }, new FormBrowser("anna", "falsch"));
        var ex = await Assert.ThrowsAsync<ConnectionException>(() => client.LoginAsync(false));
        Assert.Equal((ResponseErrorType.Protocol, "access_denied"), (ex.ErrorType, ex.Message));
        Assert.Throws<InvalidOperationException>(() => client.CreateSpecialDataClient());
    }
}
